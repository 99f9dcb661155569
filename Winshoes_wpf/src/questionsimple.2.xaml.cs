using System.Windows;
using System.Windows.Controls;

namespace Winshoes_wpf
{
    /// <summary>
    /// Logique d'interaction pour questionsimple.xaml
    /// </summary>
    public partial class questionsimple : UserControl
    {
        /// <summary>
        /// Column 0 shows the question text and column 1 holds the answer box.
        /// </summary>
        public questionsimple()
        {
            this.InitializeComponent();
        }
    }
}
