/*
 * Window that lists the model files pulled from an Android phone into a local folder, lets the
 * user pick one and previews sensor parameters in a Surface2D_min. The static telechargerdutel
 * pulls the phone's data folder into that local folder, deletes the matching files on the phone
 * and returns how many files were added. When the window is built it lists the folder's contents.
 * The OK button stores the chosen file's full path in adressefichierselect and sets DialogResult.
 * Both buttons hide the window rather than close it, so the caller can still read its public
 * fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using RegawMOD.Android;

namespace Winshoes_wpf
{
    /// <summary>
    /// Logique d'interaction pour Memoiresmartphone.xaml
    /// </summary>
    public partial class memoireSmartphone : Window
    {
        public List<string> listmemoirewinsh2 ;
        System.Resources.ResourceManager lemanagerderesources;
        string dossierimportandroid;
        public string adressefichierselect;
        Surface2D_min lasurf2Dmin ;
        public parametrecapteur paracaptactuel;
        bool messagedebugloc;
        bool _listboxItemEnable;
        public memoireSmartphone(bool messagedebug)
        {
            listmemoirewinsh2 = new List<string>();
            lemanagerderesources = new System.Resources.ResourceManager(typeof(TranslationRes.SourceLangue));
            // Pulled files land in <Documents>\<product name>\Android. telechargerdutel builds the
            // same path on its own, so the two paths must stay equal.
            dossierimportandroid = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar +
                Personnalisation.parametresactifs.NomProduitDistributeur + Path.DirectorySeparatorChar + "Android";
            adressefichierselect = "";
            lasurf2Dmin = new Surface2D_min(new parametrecapteur ());
            paracaptactuel = new parametrecapteur();
            messagedebugloc =true;
            _listboxItemEnable = true;
            InitializeComponent();
            // Holds true while InitializeComponent runs, then takes the caller's value, which is
            // passed on when a model is loaded.
            messagedebugloc = messagedebug;
            string[] filePaths ;
            // A missing or unreadable folder gives an empty list rather than an exception.
            try
            {
                filePaths  = Directory.GetFiles(dossierimportandroid);

            }
            catch
            {
            filePaths = new string[0];
            }
            foreach (string result in filePaths)
            {
                // Items are file names without their extension. button2_Click adds ".xml" back to
                // rebuild the full path.
                listBox1.Items.Add(Path.GetFileNameWithoutExtension(result));
            }
        }
        /// <summary>
        /// Only Window_Loaded and image_MouseDown put lasurf2Dmin into apercumodele. Call this
        /// before the window loads if these parameters are to be the ones previewed.
        /// </summary>
        public void remplirinfoparametre(parametrecapteur lespara)
        {
            lasurf2Dmin = new Surface2D_min(lespara);
            paracaptactuel = lespara;
        }
        public static int telechargerdutel()
        {

            int nbressources;
            int nbressourcesnew = -1;
            var devicecontrol = AndroidController.Instance;
            try
            {
                string dossierimportandroidloc = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar +
                    Personnalisation.parametresactifs.NomProduitDistributeur + Path.DirectorySeparatorChar + "Android";
                // Counts the local files before the pull. For example, 3 files before and 5 after
                // gives a result of 2. A pulled file that overwrites one with the same name adds
                // nothing to the count.
                nbressources = Directory.Exists(dossierimportandroidloc) ? Directory.GetFiles(dossierimportandroidloc).Count() : 0;
                if (devicecontrol.HasConnectedDevices)
                {
                    // Only the first connected device is used. With no device, the method returns
                    // -1 without creating or reading the folder.
                    var serial = devicecontrol.ConnectedDevices[0];
                    var device = devicecontrol.GetConnectedDevice(serial);
                    if(!Directory.Exists (dossierimportandroidloc))
                    {Directory.CreateDirectory(dossierimportandroidloc);}  
                    
                    device.PullDirectory(@"sdcard/Download/datas_winshoe", dossierimportandroidloc, -1);
                    string[] filePaths = Directory.GetFiles(dossierimportandroidloc);
                    nbressourcesnew = filePaths.Count() - nbressources;
                     
                    // Deletes on the phone a file of the same name for every file now in the local
                    // folder, including files that were there before this pull. Single quotes in
                    // names are escaped so that each path stays one quoted shell argument.
                    foreach (string fichier in filePaths)
                    { 
                        device.ShellCommand(new string[] { "rm '" + ("/sdcard/Download/datas_winshoe/" + Path.GetFileName(fichier)).Replace("'", "'\\''") + "'" }, 500);
                    }
                }
            }
            catch
            { 
                
            }
            finally
            {
                // The controller is disposed on every path. Any exception above is swallowed, and
                // the result is -1, or the computed count if the failure came during the
                // deletions.
                if (devicecontrol != null)
                    devicecontrol.Dispose();
            }
            return nbressourcesnew ;
        }

        public bool ListboxItemEnable
        {
            get { return _listboxItemEnable; }
            set { _listboxItemEnable = value; }
        }

        private void button3_Click(object sender, RoutedEventArgs e)
        {
            
            // Hides without setting DialogResult, so adressefichierselect and paracaptactuel keep
            // their previous values.
            this.Hide();
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            bool validation =false;
            if (listBox1.SelectedIndex >= 0)
            {
                // For example, the item "modele1" gives <folder>\modele1.xml. With no selection,
                // DialogResult is false and the path is unchanged.
                adressefichierselect = Path.Combine (dossierimportandroid,listBox1.SelectedItem.ToString() + ".xml");
                validation= true;

                }
            this.DialogResult = validation;
            // Hiding instead of closing keeps the instance alive, so the caller can read
            // adressefichierselect and paracaptactuel afterwards.
            this.Hide();
        }

        private void listBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            apercumodele.Content = lasurf2Dmin ;
        }

        private void Window_Initialized(object sender, EventArgs e)
        {

        }

        private void image_MouseDown(object sender, MouseButtonEventArgs e)
        {
            parametrecapteur CurrentPara = FonctionsCommunes.chargermodele(messagedebugloc);
            // An invalid model leaves the preview and the current parameters unchanged.
            if (CurrentPara.paravalide)
            {
                lasurf2Dmin = new Surface2D_min(CurrentPara);
                apercumodele.Content = lasurf2Dmin;
                paracaptactuel = CurrentPara;
                lasurf2Dmin.repositionnercapt(true,false);
            }
        }
    }
}
