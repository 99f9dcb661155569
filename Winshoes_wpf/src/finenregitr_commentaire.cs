using System.Windows.Controls;

namespace Winshoes_wpf
{
    /// <summary>
    /// Interaction logic for finenregistr_commentaire.xaml
    /// </summary>
    public partial class finenregitr_commentaire : UserControl
    {
        /// <summary>
        /// The form is only built here. Nothing in this class fills its labels or comment box.
        /// </summary>
        public finenregitr_commentaire()
        {
            InitializeComponent();
        }
    }
}
