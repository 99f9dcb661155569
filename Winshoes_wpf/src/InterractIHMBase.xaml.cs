using System.Windows;
using System.Windows.Controls;
using BDD_winshoeV2;
using Winshoes_wpf.Properties;

namespace Winshoes_wpf
{

    /// <summary>
    /// partie code de IHMBase
    /// </summary>  
    public partial class IHMbase : Window
    {
        private bool _butokenable = true;

        /// <summary>
        /// Write-only. It enables or disables the OK button.
        /// </summary>
        public bool Butokenable
        {
            set
            {
                _butokenable = value;
                butok.IsEnabled = _butokenable;
            }
        }

        public IHMbase(UserControl lecontentcontrol)
        {
            InitializeComponent();
            initialiser(lecontentcontrol);
        }
        ///surcharge du constructeur avec param largeur et hauteur.
        public IHMbase(UserControl lecontentcontrol, int largeur, int hauteur)
        {
            InitializeComponent();
            // Applied after InitializeComponent so they override the 600×450 size from XAML.
            Width = largeur;
            Height = hauteur;
            initialiser(lecontentcontrol);
        }

        ///la fin de l'initialisation du base
        private void initialiser(UserControl lecontentcontrol)
        {
            //on associe ce qui nous intéresse dans le control 
            contentctrlIHM.Content = lecontentcontrol;
            //si c'est la liste des mesures, on cable en plus pour le double clique.
            if (lecontentcontrol is MesureUC)
            {
                MesureUC lalistemesure = (MesureUC)lecontentcontrol;
                lalistemesure.lalistedesmesures.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(lalistedesmesures_MouseDoubleClick);
            }
        }

        //callBack sur le doclic
        private void lalistedesmesures_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Setting DialogResult works only while the window is shown with ShowDialog. Otherwise
            // WPF throws.
            DialogResult = true;
            Close();
        }

        ///la commande du bouton annuler
        private void butanul_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        //la commande du bouton ok
        private void butok_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }
    }
}
