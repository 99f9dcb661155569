using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using Infralution.Localization.Wpf;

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
        /// Applique la langue choisie dans listlangues ; sans choix, la langue reste celle en cours.
        /// </summary>
        private void boutvalid_Click(object sender, RoutedEventArgs e)
        {
            if (listlangues.SelectedItem is CultureInfo lalangue) CultureManager.UICulture = lalangue;
            Close();
        }

        /// <summary>
        /// Liste les langues de la table des textes : sa langue neutre, puis chaque langue dont le
        /// dossier satellite (ex. en\TranslationRes.resources.dll) est à côté de TranslationRes.dll.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Assembly latable = typeof(TranslationRes.SourceLangue).Assembly;
            var laneutre = (NeutralResourcesLanguageAttribute)Attribute.GetCustomAttribute(latable, typeof(NeutralResourcesLanguageAttribute));
            listlangues.Items.Add(laneutre != null ? new CultureInfo(laneutre.CultureName) : CultureInfo.InvariantCulture);
            string nomsatellite = latable.GetName().Name + ".resources.dll";
            foreach (string ledossier in Directory.GetDirectories(Path.GetDirectoryName(latable.Location)))
            {
                if (File.Exists(Path.Combine(ledossier, nomsatellite))) listlangues.Items.Add(new CultureInfo(Path.GetFileName(ledossier)));
            }
        }
    }
}
