/*
 * Window offering two ways to set up the local SQL database before closing: a fresh initialisation
 * through InitBdd_winshoe, or a drop, re-create and restore of "winshoedatabase", both on this
 * machine's name. Both handlers show a wait cursor and report failures through localized messages
 * from the shared ResourceManager. They set DialogResult to true only on success, then reset the
 * cursor and close whatever the outcome. Cancel just closes the window.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ZalvaNex;
using InitBdd_winshoe;
using System.Threading;
using Ionic.Zip;

namespace Winshoes_wpf
{
    /// <summary>
    /// Logique d'interaction pour InitialisationBDD.xaml
    /// </summary>
    public partial class InitialisationBDD : Window
    {
        System.Resources.ResourceManager lemanagerderesources = new System.Resources.ResourceManager(typeof(TranslationRes.SourceLangue));
        public InitialisationBDD()
        {
            InitializeComponent();
            // Label text has the form "<distributor software name> <software version> / BDD
            // <database version>".
            versionname.Content = Personnalisation.parametresactifs.NomSoftDistributeur + " " + Varglobales.versionsoft + " / BDD " + Varglobales.versionbddactuellesoft;
        }

        private void initbddbut_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                // A false result means the connection failed and shows pbconnbdd. An exception
                // anywhere in the block, including the user steps below, shows pbinitbdd instead.
                if (InitBdd_winshoe.Program.Remplirbdd(Environment.MachineName, Personnalisation.parametresactifs.NomProduitDistributeur))
                {
                    Mouse.OverrideCursor = null;
                    MessageBox.Show(lemanagerderesources.GetString("initreussi")+ Environment.NewLine + lemanagerderesources.GetString("okstart"), lemanagerderesources.GetString("informations"));
                    DialogResult = true;
                    // After a successful fill, the distributor's database login is tried first.
                    // The user is created only when that login fails, so an existing user is left
                    // as it is.
                    if (!UtilitairesBDD.Testerconnexion(Varglobales.MachineServeurSql, Personnalisation.parametresactifs.NomUtilbdddistri, Personnalisation.parametresactifs.Mdpbdddistri, false))
                    {
                        UtilitairesBDD.AjoutUtilisateur(Varglobales.MachineServeurSql, Personnalisation.parametresactifs.NomUtilbdddistri, Personnalisation.parametresactifs.Mdpbdddistri, false);
                    }
                }
                else
                    MessageBox.Show(lemanagerderesources.GetString("pbconnbdd"));
                
            }
            catch
            {
                MessageBox.Show(lemanagerderesources.GetString("pbinitbdd"));
            }

            // Reached on every path, including the catch path, where the cursor is still set to
            // Wait.
            Mouse.OverrideCursor = null;
            Close();

        }

       

        private void Restaurer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                
                Mouse.OverrideCursor = Cursors.Wait;
               MessageBox.Show(lemanagerderesources.GetString("supprbdd"));
               UtilitairesBDD utilitbdd = new UtilitairesBDD();
                string[] basesexis;
                basesexis = utilitbdd.GetDatabaseNames(Environment.MachineName);
                // Every database name is compared; the drop happens only when one of them
                // matches.
                if((Enumerable.Count(basesexis)>0))
                    {
                        if (basesexis.Contains("winshoedatabase"))
                        {
                            utilitbdd.EffacerDatabase(Environment.MachineName, "winshoedatabase");
                            // Blocks the UI thread for 4 seconds between the drop and the
                            // re-creation under the same name.
                            Thread.Sleep(4000);
                            
                        }

                    }

               // Only a result above zero leads to the restore. Zero or less closes the window
               // with no message and with DialogResult left unset.
               int tabcreerbase = utilitbdd.CreerDatabase(Environment.MachineName, true, "winshoedatabase");
               if (tabcreerbase > 0)
               {
                   // Restores into the newly created database, using the distributor code and the
                   // product name. A false result shows pbrestaurbdd and leaves DialogResult
                   // unset.
                   if (utilitbdd.RestaureDatabase(Varglobales.CODEDISTRIBUTEUR, Personnalisation.parametresactifs.NomProduitDistributeur, "winshoedatabase",false))
                   {
                       Mouse.OverrideCursor = null;
                       DialogResult = true;
                   }
                   else
                       MessageBox.Show(lemanagerderesources.GetString("pbrestaurbdd"));
               }    
        
            }
            catch
            {
                MessageBox.Show(lemanagerderesources.GetString("pbconnbdd"));
            }

            Mouse.OverrideCursor = null;
            Close();

        }

        private void Annuler_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
