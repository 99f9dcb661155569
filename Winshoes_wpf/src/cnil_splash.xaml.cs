/*
 * Window that closes when its button is clicked, first saving the affcnil user setting as false if
 * the nepasaffichcheck box is ticked.
 */
using System.Windows;
using System.Windows.Controls;

using System.IO.Compression;

namespace Winshoes_wpf
{
    /// <summary>
    /// Logique d'interaction pour Cnil_splash.xaml
    /// </summary>
    public partial class Cnil_splash : Window
    {
        public Cnil_splash()
        {
            InitializeComponent();
        }

        

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (nepasaffichcheck.IsChecked.Value) 
            {
                Properties.Settings.Default.affcnil = false;
                Properties.Settings.Default.Save();
            }
            Close();
        }
    }
}
