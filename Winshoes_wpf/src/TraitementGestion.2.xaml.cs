/*
 * Dialog window whose button closes it with a false result.
 */
using System.Windows;
using System.Windows.Controls;

namespace Winshoes_wpf
{
    /// <summary>
    /// Logique d'interaction pour TraitementGestion.xaml
    /// </summary>
    public partial class TraitementGestion : Window
    {
        public TraitementGestion()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult works only when the window was opened with ShowDialog, which
            // returns this value to the caller.
            this.DialogResult = false;
            this.Close();
        }
    }
}
