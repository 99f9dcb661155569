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
        /// Only loads the XAML. The fields are reached through the names reponse and question.
        /// </summary>
        public questionsimple()
        {
            InitializeComponent();
        }
    }
}
