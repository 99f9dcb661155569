/*
 * Runs the application's startup and login window. The constructor does the work in order: it
 * turns the configured distributor name into a distributor code, encrypts the connection-strings
 * config section, creates the working folders, and stops if another process with the same name is
 * running. It then starts the auto-updater, checks the database version through testerversionbdd,
 * and loads practitioners with initialisepraticien. If that check throws, the catch path either
 * updates the database password and exits, or shows the InitialisationBDD dialog and retries once.
 * Logging in, whether by the OK button or in embedded mode, goes through ouvrirsoft, which
 * searches the _praticiens collection, so initialisepraticien must have filled it first.
 */
using System;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using Infralution.Localization.Wpf;
using Ionic.Zip;
using InitBdd_winshoe;
using Personnalisation;
using TranslationRes;
using ZalvaNex;
using Winshoes_wpf.Properties;
using AutoUpdaterDotNET;

namespace Winshoes_wpf
{
    public partial class Splashscreen : Window
    {
        private MainWinshoe lamain;


        /// <summary>
        /// Lower-cases the distributor name and writes its three-digit code into
        /// Varglobales.CODEDISTRIBUTEUR; for example "Norvatec" becomes "norvatec" and gives "073".
        /// Any unlisted name falls to the default "035", the same code as "teltenix".
        /// </summary>
        private static void Modifiercodesecu(string distri)
        {
            switch (distri.ToLower())
            {
                case "teltenix":
                    Varglobales.CODEDISTRIBUTEUR = "035";
                    break;
                case "jalvozo":
                    Varglobales.CODEDISTRIBUTEUR = "040";
                    break;
                case "torravio":
                    Varglobales.CODEDISTRIBUTEUR = "041";
                    break;
                case "eltalor":
                    Varglobales.CODEDISTRIBUTEUR = "055";
                    break;
                case "lorvofen":
                    Varglobales.CODEDISTRIBUTEUR = "058";
                    break;
                case "pridevik":
                    Varglobales.CODEDISTRIBUTEUR = "065";
                    break;
                case "zenlerio":
                    Varglobales.CODEDISTRIBUTEUR = "070";
                    break;
                case "norvatec":
                    Varglobales.CODEDISTRIBUTEUR = "073";
                    break;
                case "renvora":
                    Varglobales.CODEDISTRIBUTEUR = "074";
                    break;
                    case "torravex":
                    Varglobales.CODEDISTRIBUTEUR = "082";
                    break;
                default:
                    Varglobales.CODEDISTRIBUTEUR = "035";
                    break;
            }
        }

        /// <summary>
        /// Supplies the localized message texts; every dialog in this window builds its text from
        /// GetString keys.
        /// </summary>
        private readonly ResourceManager lemanagerderesources = new ResourceManager(typeof(SourceLangue));

        /// <summary>
        /// One entity context serves the whole window: practitioners are queried from it, and the
        /// same instance is handed to MainWinshoe on login.
        /// </summary>
        private readonly WinshoedatabaseEntities1 Contextentity = new WinshoedatabaseEntities1();
        /// <summary>
        /// Holds every practitioner, including Superadministrator, which the combo box leaves out;
        /// ouvrirsoft searches this collection, not the combo items.
        /// </summary>
        private readonly ObservableCollection<Praticien> _praticiens = new ObservableCollection<Praticien>();


        public Splashscreen()
        {
            // The code must be set before appliquercodesecu reads it; an empty setting leaves
            // whatever value CODEDISTRIBUTEUR already holds.
            if (Settings.Default.distributeur != "")
            {
                Modifiercodesecu(Settings.Default.distributeur);
            }
            parametresactifs.appliquercodesecu(Varglobales.CODEDISTRIBUTEUR);

            #region *****  Configuration de la bdd dans le fichier de configuration  *****

            // If the executable's config has an entry named WinshoedatabaseEntities1, the whole
            // connectionStrings section is encrypted with the DPAPI provider and saved; later runs
            // see IsProtected and skip this step, and the break stops at the first matching entry.
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            var ConnectionstringSS = config.ConnectionStrings;
            foreach (ConnectionStringSettings Conss in ConnectionstringSS.ConnectionStrings)
            {
                if (Conss.Name == "WinshoedatabaseEntities1")
                {
                    var section = config.GetSection("connectionStrings") as ConnectionStringsSection;
                    if (!section.SectionInformation.IsProtected)
                    {
                        // Encrypt the section.
                        section.SectionInformation.ProtectSection("DataProtectionConfigurationProvider");

                        // Save the encrypted section.
                        config.Save(ConfigurationSaveMode.Modified);
                    }
                    break;
                }
            }

            #endregion


            // Folders sit under Documents\<NomProduitDistributeur>; CreateDirectory also builds
            // missing parents, so Rapport\Actif creates Rapport as well.
            string repsofttourjour = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar + parametresactifs.NomProduitDistributeur + Path.DirectorySeparatorChar + "Android";
            if (!Directory.Exists(repsofttourjour))
            {
                Directory.CreateDirectory(repsofttourjour);
            }

            string rapportActif = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar + parametresactifs.NomProduitDistributeur + Path.DirectorySeparatorChar + "Rapport" + Path.DirectorySeparatorChar + "Actif";
            if (!Directory.Exists(rapportActif))
            {
                Directory.CreateDirectory(rapportActif);
            }


            string reptvideo = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar + parametresactifs.NomProduitDistributeur + Path.DirectorySeparatorChar + "Videos";
            if (!Directory.Exists(reptvideo))
            {
                Directory.CreateDirectory(reptvideo);
            }

            // Unlike the folders above, this one has a fixed name under AppData and does not
            // depend on the distributor.
            string repsoftkagami = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)+Path.DirectorySeparatorChar+"Winshoe";
            if (!Directory.Exists(repsoftkagami))
            {
                Directory.CreateDirectory(repsoftkagami);
            }

            // Instances are matched by process name alone; a match shuts down and returns before
            // InitializeComponent, so no window content is built.
            if (!Settings.Default.multilaunch)
            {
                Process current = Process.GetCurrentProcess();
                Process[] processes = Process.GetProcesses();
                foreach (Process process in processes)
                    if (current.Id != process.Id)
                        if (current.ProcessName == process.ProcessName)
                        {
                            Application.Current.Shutdown();
                            return;
                        }
            }

            InitializeComponent();
            // Logo, adresse et nom du distributeur, lus apres appliquercodesecu.
            DataContext = new SplashScreenViewModel();

            Mouse.OverrideCursor = Cursors.Wait;

            forcetoloadclass fore = new forcetoloadclass();

            // The localization extension's UI culture follows the thread's formatting culture.
            CultureManager.UICulture = Thread.CurrentThread.CurrentCulture;
            versionname.Content = Varglobales.versionsoft;

            if(parametresactifs.NomProduitDistributeur.ToLower()=="w-inshoe") nomsoftlbl.Content = parametresactifs.NomSoftDistributeur;


            // A failing auto-update start is only written to the console, and startup goes on.
            AutoUpdater.CurrentCulture = CultureInfo.CurrentUICulture;
            try
            {
                AutoUpdater.Start(parametresactifs.AdressInfoAutoUpdate);
            }
            catch
            {
                System.Console.WriteLine("problème autoupdate");
            }
            

            // A result of 0 loads the practitioners; 1 or -1 shows a message and shuts down. Any
            // exception from the version check or the practitioner query is handled by the catch
            // below.
            try
            {
                int testversion = testerversionbdd();
                if (testversion == 0)
                {
                    initialisepraticien();
                    Mouse.OverrideCursor = null;
                }
                else
                {
                    MessageBox.Show(lemanagerderesources.GetString("miseajoursyst") + lemanagerderesources.GetString("fermeturesoft"), lemanagerderesources.GetString("informations"), MessageBoxButton.OK, MessageBoxImage.Information);
                    Application.Current.Shutdown();
                }

            }
            catch
            {
                InitBdd_winshoe.Program initprog = new InitBdd_winshoe.Program();
                // The connection is tested with the InitBdd credentials; if it succeeds, the
                // database password update runs and the app shuts down either way, and only the
                // message differs. If it fails, the database setup dialog is offered instead.
                if (UtilitairesBDD.Testerconnexion(Varglobales.MachineServeurSql, InitBdd_winshoe.Program.utilisa, InitBdd_winshoe.Program.motdp, false))
                {
                    if (initprog.updatepassworddatabase(Varglobales.MachineServeurSql))
                    {
                        MessageBox.Show(lemanagerderesources.GetString("miseajoursyst") + Environment.NewLine + lemanagerderesources.GetString("fermeturesoft") + Environment.NewLine + lemanagerderesources.GetString("reboot") + parametresactifs.NomSoftDistributeur, lemanagerderesources.GetString("informations"), MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    else MessageBox.Show(lemanagerderesources.GetString("fermeturesoft") + Environment.NewLine + lemanagerderesources.GetString("redemmarordi") + "?", lemanagerderesources.GetString("informations"), MessageBoxButton.OK, MessageBoxImage.Information);


                    Application.Current.Shutdown();

                }
                else
                {
                    var initbdd = new InitialisationBDD();
                    Mouse.OverrideCursor = null;
                    // After a confirmed setup, the version check and practitioner load run one
                    // more time; any further failure ends the application.
                    if (initbdd.ShowDialog().Value)
                    {

                        try
                        {
                            Mouse.OverrideCursor = Cursors.Wait;
                            int testversion = testerversionbdd();
                            if (testversion == 0)
                            {

                                initialisepraticien();
                                Mouse.OverrideCursor = null;

                            }
                            else
                            {
                                Mouse.OverrideCursor = null;
                                MessageBox.Show(lemanagerderesources.GetString("fermeturesoft"), lemanagerderesources.GetString("informations"), MessageBoxButton.OK, MessageBoxImage.Information);
                                Application.Current.Shutdown();
                            }
                        }
                        catch
                        {

                            Mouse.OverrideCursor = null;
                            MessageBox.Show(lemanagerderesources.GetString("fermeturesoft") + Environment.NewLine + lemanagerderesources.GetString("redemmarordi") + "?", lemanagerderesources.GetString("informations"), MessageBoxButton.OK, MessageBoxImage.Information);
                            Application.Current.Shutdown();
                        }

                    }
                    else
                    {
                        MessageBox.Show(lemanagerderesources.GetString("fermeturesoft") + Environment.NewLine + lemanagerderesources.GetString("redemmarordi") + "?", lemanagerderesources.GetString("informations"), MessageBoxButton.OK, MessageBoxImage.Information);
                        Application.Current.Shutdown();
                    }
                }
            }
            // Embedded mode logs in automatically with the name and password read from the XML
            // link file; a missing or empty name falls back to "Admin" with an empty password,
            // which must still match in ouvrirsoft.
            if (parametresactifs.EmbededMode)
            {
                string[] leuser = utilisateurFromembededXML(Varglobales.fichierXMLliendataembeded);
                if (!string.IsNullOrEmpty(leuser[0]))
                {
                    ouvrirsoft(leuser[0], leuser[1]);
                }
                else ouvrirsoft("Admin", "");
            }
        }

        /// <summary>
        /// Returns {nom, mdp} from the first nom and mdp elements found after the first utilisateur
        /// element; for example,
        /// &lt;utilisateur&gt;&lt;nom&gt;x&lt;/nom&gt;&lt;mdp&gt;y&lt;/mdp&gt;&lt;/utilisateur&gt;
        /// gives ["x","y"]. A missing file or element leaves that entry null, and any exception is
        /// swallowed, keeping whatever was already read.
        /// </summary>
        public string[] utilisateurFromembededXML(string lefichier)
        {
            string[] latr_util = new string[2];
            try
            {
                if (File.Exists(lefichier))
                {
                    StringBuilder str = new StringBuilder();
                    using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(lefichier))
                    {
                        str = new StringBuilder();
                        bool ffins = reader.ReadToFollowing("utilisateur");
                        ffins = reader.ReadToFollowing("nom");
                        // If ReadToFollowing found nothing, the reader is at end of file and not
                        // on an Element, so the entry stays null.
                        if (reader.NodeType == System.Xml.XmlNodeType.Element)
                        {
                            latr_util[0] = str.Append(reader.ReadElementContentAsString()).ToString();
                        }

                        str = new StringBuilder();
                        // ReadElementContentAsString has already moved past the closing nom tag,
                        // so the search for mdp continues forward from there.
                        reader.ReadToFollowing("mdp");

                        if (reader.NodeType == System.Xml.XmlNodeType.Element)
                        {
                            latr_util[1] = str.Append(reader.ReadElementContentAsString()).ToString();
                        }
                    }

                }
            }
            catch
            {
            }
            
            return latr_util;
        }

        /// <summary>
        /// Compares BddversionSet.Version with Varglobales.versionbddactuellesoft. It returns 0
        /// when the versions match or a migration succeeds, 1 when the database is newer than the
        /// software, and -1 when the version is missing, the migration fails, or the database is
        /// locked to another distributor. Example: a stored "1.05" against software 1.06 triggers a
        /// backup, then UpgradeBddManager(1.05, 1.06), and returns 0 on success.
        /// </summary>
        private int testerversionbdd()
        {
            int resu = 0;
            string lautreversion = "";
            double vbase = 0;
            UtilitairesBDD util = new UtilitairesBDD();
            lautreversion = util.lirevaleur("BddversionSet", "Version");          
            if (lautreversion != "")
            {
                // Only a decimal point is allowed, with no sign or group separator; text that
                // fails to parse, such as "1,05", leaves vbase at 0, which then takes the
                // migration branch.
                double.TryParse(lautreversion, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out vbase);
                if (vbase > Varglobales.versionbddactuellesoft)
                {
                    resu = 1;
                    MessageBox.Show(lemanagerderesources.GetString("logipaajour") + ". " + lemanagerderesources.GetString("fermeturesoft"), lemanagerderesources.GetString("bdd"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
                if (vbase < Varglobales.versionbddactuellesoft)
                {
                    try
                    {
                        MessageBox.Show(lemanagerderesources.GetString("bddpasajour"), lemanagerderesources.GetString("bdd"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        string parentDirecto = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                        // The backup goes to the root of the drive holding the executable, for
                        // example C:\<product>_Database_Backup\SaveBddAuto.bak.
                        string pathdo = Path.GetPathRoot(parentDirecto) + parametresactifs.NomProduitDistributeur + "_Database_Backup" + Path.DirectorySeparatorChar + "SaveBddAuto.bak";
                        util.BackupDatabaseFormatBak(pathdo,Varglobales.CODEDISTRIBUTEUR);
                       
                        var migration = new MigrationBdd();
                        // vbase keeps the old version after a migration, so the distributor-lock
                        // check below does not run on this start.
                        if (migration.UpgradeBddManager(vbase, Varglobales.versionbddactuellesoft))
                            resu = 0;
                        else resu = -1;
                    }
                    catch
                    {
                        resu = -1;
                    }
                }
                // The lock applies only from database version 1.02. An empty IDcode is claimed
                // with the current code. Otherwise both codes are compared as Int16, so "35" and
                // "035" match, and a mismatch names the owning distributor and returns -1.
                if (vbase == Varglobales.versionbddactuellesoft && vbase>=1.02)
                {
                    string valeurvergrouge = util.lirevaleur("BddversionSet", "IDcode");
                    if (valeurvergrouge == "")
                    {
                        string lecodedistri = Varglobales.CODEDISTRIBUTEUR;
                        util.changervaleurstring("BddversionSet", "IDcode", lecodedistri);
                    }
                    else
                    {
                        if (Convert.ToInt16(valeurvergrouge) != Convert.ToInt16(Varglobales.CODEDISTRIBUTEUR))
                        {
                            MessageBox.Show(lemanagerderesources.GetString("bddverrou") + " " + parametresactifs.QuelDistri(Convert.ToInt16(valeurvergrouge)), parametresactifs.QuelDistri(Convert.ToInt16(Varglobales.CODEDISTRIBUTEUR)));
                            resu = -1;
                        }
                    }
                }
            }
            else
            {
                // An empty version returns -1 after offering the setup dialog here; the caller
                // then shows its own closing message and shuts down.
                resu = -1;
                MessageBox.Show(lemanagerderesources.GetString("bddpaversion"));
                var initbdd = new InitialisationBDD();
                Mouse.OverrideCursor = null;
                initbdd.ShowDialog();
            }
            return resu;
        }

        private void butanul_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        private void butok_Click(object sender, RoutedEventArgs e)
        {
            ouvrirsoft(identifpraticienCbox.Text, pwdtextbox.Password);
        }

        /// <summary>
        /// The name must match Identifiant exactly (case-sensitive) and the password is compared as
        /// a plain string. Success saves the name as the default, opens MainWinshoe with the shared
        /// context, and closes this window; a wrong password only shows a message, while an unknown
        /// name shuts the application down.
        /// </summary>
        void ouvrirsoft(string nompratitien, string mdppratitien)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            var LeP = from c in _praticiens where c.Identifiant == nompratitien select c;
            if (LeP.Count() > 0)
            {
                Praticien lepr = LeP.First();
                if (lepr.Mdp == mdppratitien)
                {
                    Settings.Default.identifiantdefaut = lepr.Identifiant;
                    Settings.Default.Save();

                    lamain = new MainWinshoe(Contextentity, lepr);
                    lamain.Show();
                    // Only the two-letter language codes are compared, so any French culture such
                    // as fr-CA ("fr") shows the notice when the affcnil setting is on.
                    if ((CultureInfo.CurrentCulture.TwoLetterISOLanguageName.ToLower() == CultureInfo.GetCultureInfo("fr-FR").TwoLetterISOLanguageName.ToLower()))
                    {
                        if (Settings.Default.affcnil)
                        {
                            var frm_cnil = new Cnil_splash();
                            Mouse.OverrideCursor = null;

                            frm_cnil.ShowDialog();
                        }
                    }

                    Mouse.OverrideCursor = null;
                    // The main window is shown before this one closes.
                    Close();
                }
                else MessageBox.Show(lemanagerderesources.GetString("mdperr") + "!");
            }
            else
            {
                MessageBox.Show(lemanagerderesources.GetString("nomutilispaspresent") + "." + Environment.NewLine + lemanagerderesources.GetString("nomutilispaspresent2") + ".");
                Mouse.OverrideCursor = null;
                Application.Current.Shutdown();
            }

        }

        /// <summary>
        /// Reloads the practitioners from the database each time it runs. Superadministrator goes
        /// into _praticiens but not into the combo list, so that account can log in only if its
        /// name is typed. The last saved login name is then shown as the combo's text.
        /// </summary>
        void initialisepraticien()
        {
            _praticiens.Clear();
            identifpraticienCbox.Items.Clear();
            IQueryable<Praticien> c = from o in Contextentity.PraticienSet
                                      select o;
            foreach (Praticien p in c)
            {
                _praticiens.Add(p);
                if (p.Identifiant != "Superadministrator")
                {
                    identifpraticienCbox.Items.Add(p.Identifiant);
                }
            }
            identifpraticienCbox.Text = Settings.Default.identifiantdefaut;
        }

    }
}
