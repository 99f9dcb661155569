using System.Windows;
using System.Windows.Controls;

namespace Winshoes_wpf
{
    /// <summary>
    /// Logique d'interaction pour Langueschange.xaml
    /// </summary>
    public partial class Langueschange : Window
    {
        public Langueschange()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only closes the window; no choice from listlangues is read here.
        /// </summary>
        private void boutvalid_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
