/*
 * Panel that lists Wi-Fi networks from Utils_wifi.listerwifi and stores the one the user picks in
 * the gopronom user setting. The saved name is shown again when the panel is created. A button
 * passes a GoPro command string to GoproLink.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using NativeWifi;
using GoproAssembly;


namespace Winshoes_wpf
{
    /// <summary>
    /// Logique d'interaction pour gopro_setup.xaml
    /// </summary>
    public partial class gopro_setup : UserControl
    {
        public gopro_setup()
        {
            InitializeComponent();
            listwifiactualise();

            if (Winshoes_wpf.Properties.Settings.Default.gopronom != null)
            {
                wifichoisi.Text = Winshoes_wpf.Properties.Settings.Default.gopronom;
            }

        }

        /// <summary>
        /// If listing throws, the error goes to the console and the list box keeps its previous
        /// items, since Clear runs only after a successful listing.
        /// </summary>
        public void listwifiactualise()
        {
            try
            {
                List<string> listewifi = Utils_wifi.listerwifi();

                listwifilstbx.Items.Clear();
                foreach (string s in listewifi) listwifilstbx.Items.Add(s);
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc.ToString());

            }
        }

        private void listwifilwtbx_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Each selection is saved immediately, with no separate confirm step.
            if (listwifilstbx.SelectedItem != null)
            {
                wifichoisi.Text = listwifilstbx.SelectedItem.ToString();
                Winshoes_wpf.Properties.Settings.Default.gopronom = wifichoisi.Text;
                Winshoes_wpf.Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// A single click sends the CAMERASDCARDDELETE command string through
        /// GoproLink.commandepourgopro, with no confirmation here.
        /// </summary>
        private void supprbut_Click(object sender, RoutedEventArgs e)
        {
            GoproLink.commandepourgopro(GoproCommandList.GoprocommandToString(nomdecommande.CAMERASDCARDDELETE));
        }
    }
}
