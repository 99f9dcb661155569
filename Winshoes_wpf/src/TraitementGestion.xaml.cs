/*
 * Closing through the button sets DialogResult to false, so a ShowDialog call on this window
 * returns false.
 */
using System.Windows;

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
            this.DialogResult = false;
            this.Close();
        }
    }
}
