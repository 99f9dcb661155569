/*
 * Drives a setup window that connects one or two Winshoe devices over serial ports, lays out their
 * sensors on a 2D surface, detects left and right sides, calibrates zero offsets and sets the
 * video input before a session starts. The view model in lesplashconnVM owns the surface, its mode
 * string (G, D, S or 2P) and the sensor parameters, and most handlers read or rewrite those shared
 * values. Connecting runs on a worker thread that calls testinitialisation and verifconnect, then
 * posts the results to the window's dispatcher and raises ConnexionReussieEvent. The validate
 * handler copies the chosen layout into the 3D graph held in Varglobales, sends closing status and
 * side commands to the devices, saves settings and closes the dialog with DialogResult true.
 * Devices are reached through Varglobales.leswinshoesparenregistrements[0].LesWinshoes, where
 * index 0 is the first device and index 1 the second.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Utility_Class;
using System.IO.Ports;
using System.IO;
using ZalvaNex;
using ZendeRia;
using System.Threading;
using System.Windows.Media.Media3D;
using System.Windows.Media.Effects;
using System.Media;
using Microsoft.Win32;
using TranslationRes;
using System.Windows.Controls;
using System.Resources;
using System.Windows.Threading;
using Ionic.Zip;

namespace Winshoes_wpf
{
    public partial class splashconnect :System.Windows.Window
    {
        /// <summary>
        /// View model set as the DataContext; its Surface2dSplashConn holds the mode and sensor
        /// layout that the handlers here edit and that the validate handler copies to the 3D graph.
        /// </summary>
        public SplashConnectViewModel lesplashconnVM;
        /// <summary>
        /// Raised with true after a successful connection attempt and with false after a failed
        /// attempt or a disconnect; subscribers read the outcome from BoolEventArgs.
        /// </summary>
        public event ConnexionReussieHandler ConnexionReussieEvent;
        /// <summary>
        /// Entity context passed in by the caller; used to look up Semelle records by serial number
        /// and to save placements linked to a sole.
        /// </summary>
        private WinshoedatabaseEntities1 _contextentity;
        /// <summary>
        /// Holds only the latest connection thread, because it is cleared before each add, so its
        /// first entry tells whether an attempt is still running.
        /// </summary>
        private List<Thread> ListThredConnect;
        /// <summary>
        /// Returns localized UI strings from the SourceLangue resources; GetString follows the
        /// calling thread's UI culture.
        /// </summary>
        private ResourceManager lemanagerderesources = new ResourceManager(typeof(SourceLangue));
        /// <summary>
        /// Debug flag from the constructor, passed on to FonctionsCommunes.chargermodele when a
        /// placement file is loaded.
        /// </summary>
        private Boolean messagedebugloc=true;

        /// <summary>
        /// Signature that handlers of ConnexionReussieEvent must match.
        /// </summary>
        public delegate void ConnexionReussieHandler(object sender, BoolEventArgs e);

        /// <summary>
        /// Builds the window around the caller's sensor parameters and mode string; the view model
        /// is created from them before anything reads Surface2dSplashConn.
        /// </summary>
        public splashconnect(parametrecapteur lesparacapt, string modeactuel,WinshoedatabaseEntities1 contextentity, Boolean messagedebug)
        {
            InitializeComponent();
            // Kept so that later placement loads use the same debug setting as the caller.
            messagedebugloc = messagedebug;
            _contextentity = contextentity;
            var forceInitClass = new forcetoloadclass();
            // The view model must exist before the mouse hook at the end of the constructor, which
            // reaches into its surface grid.
            lesplashconnVM = new SplashConnectViewModel( lesparacapt,modeactuel);
            DataContext = lesplashconnVM;
            // Labels and combo items are built from the distributor's product name, so this text
            // follows the active personalisation instead of the resource file.
            this.label2.Content = Personnalisation.parametresactifs.NomProduitDistributeur +" 1:";
            this.label3.Content = Personnalisation.parametresactifs.NomProduitDistributeur + " 2:";
            this.label4.Content = lemanagerderesources.GetString("nbwinsh");
            this.cboxitem1.Content = "1 " + Personnalisation.parametresactifs.NomProduitDistributeur;
            this.cboxitem2.Content = "2 " + Personnalisation.parametresactifs.NomProduitDistributeur;
            // Starts empty, so the first click on connect finds no running thread.
            this.ListThredConnect = new List<Thread>();
            // Any click on the 2D grid counts as a manual edit of the layout, which stops the
            // validate handler from replacing it with the placement stored for the sole.
            lesplashconnVM.Surface2dSplashConn.gridgeneralgraph2D.MouseDown += new System.Windows.Input.MouseButtonEventHandler(gridgeneralgraph2D_MouseDown);

        }

        private void gridgeneralgraph2D_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // With Modifdumodele true, button1_Click skips reading the placement from the
            // connected sole and keeps the layout as drawn.
            lesplashconnVM.Modifdumodele = true;
        }

        /// <summary>
        /// Fills the instruction texts once the window is loaded, then selects the combo entries
        /// for the starting mode so the combos agree with the view model.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.consigneconnect.Text = lemanagerderesources.GetString("consigneconnect1") + Environment.NewLine + lemanagerderesources.GetString("consigneconnect2");
            this.consignelater.Text = lemanagerderesources.GetString("consignelater1") + Environment.NewLine + lemanagerderesources.GetString("consignelater2") + Environment.NewLine + lemanagerderesources.GetString("consignelater3");
            this.consigneetalon.Text = lemanagerderesources.GetString("consigneetalon1") + Environment.NewLine + lemanagerderesources.GetString("consigneetalon2") + Environment.NewLine + lemanagerderesources.GetString("consigneetalon3");

            // Selecting the device-count entry starts the chain that refills the placement combo
            // for that count.
            comboboxfonctionmode(lesplashconnVM.Surface2dSplashConn.ModeActuelLoc);
        }

        
        /**
     * Raise the ConnexionReussieEvent.            
     */
        protected virtual void RaiseConnexionReussieEvent(Boolean Argument)
        {
            // Changenbwinsh goes back to true before subscribers run, undoing the false that
            // button2_Click sets when it starts an attempt.
            lesplashconnVM.Changenbwinsh = true;
            // Copying the delegate to a local first means a subscriber removed on another thread
            // between the null test and the call cannot cause a call on null.
            ConnexionReussieHandler handler = ConnexionReussieEvent;
            if (handler != null)
            {
                handler(this, new BoolEventArgs(Argument));
            }
        }
        /// <summary>
        /// Opens and checks the serial link to the first device, then to the second in S or 2P
        /// mode, and returns true only when each required device answered. It runs on the worker
        /// thread started by button2_Click, so image changes go through MainWinshoe.main's
        /// dispatcher.
        /// </summary>
        public Boolean testinitialisation()
        {
            // fonction de test de l'init
            Boolean test1 = false;
            
            // An open port is closed and given 200 ms before PortName changes, since SerialPort
            // does not accept a new PortName while open.
            if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.IsOpen)
            {
                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.Close();
                System.Threading.Thread.Sleep(200);
            }
            // The COM number comes from user settings; for example numcomWinshoe1 set to 3 gives
            // the port name COM3.
            Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.PortName = "COM" + Winshoes_wpf.Properties.Settings.Default.numcomWinshoe1;
            test1 = verifconnect(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0]);
         
            // The image update is posted without waiting, so the worker goes on to the second
            // device while the UI thread draws the first result.
            MainWinshoe.main.Dispatcher.BeginInvoke(new ThreadStart(() =>
            {
                ImageBrush monImageBrush = new ImageBrush();
                // The brush is built inside the posted callback, on the UI thread that owns
                // connectimgwinsh1.
                if(test1)
            monImageBrush.ImageSource = new BitmapImage(  new Uri("pack://application:,,,/Images/connexion-ok.png"));
                else
              monImageBrush.ImageSource = new BitmapImage( new Uri("pack://application:,,,/Images/connexion-err.png"));
                connectimgwinsh1.Background = monImageBrush;
            }));
            // The second port is closed even in the single-device modes G and D, so a link left
            // open by an earlier two-device session is released.
            if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.IsOpen)
            {
                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.Close();
                System.Threading.Thread.Sleep(200);

            }
            // A second device is only tested in symmetric S or two-foot 2P mode; in G or D the
            // first result alone is returned.
            if ((lesplashconnVM.Surface2dSplashConn.ModeActuelLoc == "S")| lesplashconnVM.Surface2dSplashConn.ModeActuelLoc == "2P")
            {
                Boolean test2 = false;
                // When the first device failed, the second is not tried: test2 stays false, the
                // combined result is false and the second image keeps its pending picture.
                if (test1)
                {
                    Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.PortName = "COM" + Winshoes_wpf.Properties.Settings.Default.numcomWinshoe2;
                    test2 = verifconnect(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1]);
                    // Same posting as for the first device, targeting connectimgwinsh2.
                    MainWinshoe.main.Dispatcher.BeginInvoke(new ThreadStart(() =>
                    {
                        ImageBrush monImageBrush = new ImageBrush();
                        if (test2)
                            monImageBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/connexion-ok.png"));
                        else
                            monImageBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/connexion-err.png"));
                        connectimgwinsh2.Background = monImageBrush;
                    }));
                }
                // Combines both outcomes; for example test1 true and test2 false returns false.
                test1 &= test2;
            }
            return test1;
        }
        /// <summary>
        /// Opens the given device's port in text mode, waits for the connection signal and then
        /// asks for status 1; returns true only when that question completes. Any exception closes
        /// the port and returns false, so callers never receive it.
        /// </summary>
        private Boolean verifconnect(Winshoe lewinshoe)
        {
            // fonction de test de l'init
            byte[] chrfin = new byte[] { 13 };
            
          // Stays false on every path except a completed status 1 question.
          Boolean test1 = false;
            try
            {

                // The device object is put into its ascii data format before the text exchange;
                // button5_Click and button6_Click switch it to binaire for streamed frames.
                lewinshoe.ModeactuelFormatdata = "ascii";
                lewinshoe.serialPort1.Open();
                // Sends the bytes 65 and 13; 13 is the same terminator byte held in chrfin
                // elsewhere in this class.
                lewinshoe.serialPort1.Write(new byte[] { 65, 13 }, 0, 2);
                // A fresh AutoResetEvent replaces any earlier one, so a signal left from a
                // previous attempt cannot satisfy the wait below.
                lewinshoe.waitHandleconnected = new AutoResetEvent(false);

                // In USB mode the handle is signalled at once, so WaitOne returns true immediately
                // and the 5000 ms wait only matters for the other link type.
                if (Winshoes_wpf.Properties.Settings.Default.modeusb)
                    lewinshoe.waitHandleconnected.Set();
                // The byte in chrcancel is written right away, before the wait starts.
                byte[] chrcancel = new byte[] { 27 };
                lewinshoe.serialPort1.Write(chrcancel,0,chrcancel.Length);
                // Blocks this worker thread for up to 5000 ms; it returns false unless the handle
                // is set within that time, either in USB mode above or by other code holding
                // lewinshoe.
                Boolean testconnexion = lewinshoe.waitHandleconnected.WaitOne(5000);
                if (testconnexion)
                {
                    // The buffer is cleared before and after the status question so handshake
                    // bytes are not read as its answer and its answer is not left for the next
                    // command.
                    lewinshoe.effacerbuffer();
                    Boolean testquestioncompleted = lewinshoe.questionauwinshoe("status 1",true);
                    if (testquestioncompleted)
                        test1 = true;
                    else
                    {
                     
                            // The device connected but did not complete status 1: a message is
                            // shown, the port stays open and the method returns false.
                            MessageBox.Show(lemanagerderesources.GetString("compb"));
                    }
                    lewinshoe.effacerbuffer();
                }
                else
                {
                    //affichage de message que l'on a pas inserer la languette
                    if (lewinshoe.serialPort1.IsOpen)
                    {
                        // No signal within the timeout: the user is told the device did not
                        // answer, and the port is closed so a later attempt can open it again.
                        MessageBoxResult msgresult= MessageBox.Show(lemanagerderesources.GetString("winshpasrep") + Environment.NewLine + lemanagerderesources.GetString("horslignereconn"), lemanagerderesources.GetString("informations"), MessageBoxButton.OK,MessageBoxImage.Exclamation);
                      
                            lewinshoe.serialPort1.Close();

                    }
                }
            
            }
            catch { if (lewinshoe.serialPort1.IsOpen) lewinshoe.serialPort1.Close(); }
            // False for a timeout, a failed status question or any exception.
            return test1;
        }

        /// <summary>
        /// Validate handler: may load the placement stored for the connected soles, copies the
        /// final layout and mode to the 3D graph, sends closing status and side commands to the
        /// devices, saves the model, video type and webcam mask, then closes the dialog with
        /// DialogResult true.
        /// </summary>
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            // first we read the eeprom of the captors.
            if (!lesplashconnVM.Modifdumodele & Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.IsOpen)
            {
                    // Reached only when the layout was not edited by hand and the first port is
                    // open; otherwise the layout on screen is used unchanged.
                    string numseriedelasemelle;


                    // statussole 10 and then sole are asked in turn; if either fails, nothing is
                    // loaded and the current layout is kept.
                    if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].questionauwinshoe("statussole 10",true))
                    {

                        if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].questionauwinshoe("sole",true))
                        {
                            // After the sole question, leregistreSemelle holds the sole's
                            // IDNumber, which is the key into the Semelle table.
                            numseriedelasemelle = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].leregistreSemelle.IDNumber;
                            Semelle lasemelle = new Semelle();
                            // Matches records whose Numeroserie, lowercased, equals the IDNumber
                            // as it was read.
                            var lessemelles = from sem in _contextentity.SemelleSet
                                              where sem.Numeroserie.ToLower().Equals(numseriedelasemelle)
                                              select sem;
                            int resultatdelarecherchededoublon = 0;
                            // Count runs the query against the database; zero means the serial has
                            // no record.
                            if (lessemelles != null) resultatdelarecherchededoublon = lessemelles.Count();
                            // A stored placement is used when the serial has a record or when
                            // register 9 of the sole holds one of the two codes handled by the
                            // switch below; otherwise nothing is loaded.
                            if (  resultatdelarecherchededoublon > 0 ||( Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].leregistreSemelle.Regsemelle[9].ToLower()=="11111111")|| Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].leregistreSemelle.Regsemelle[9].ToLower() == "11111112")
                            { //cas on a une semelle avec unmode protegé:
                                parametrecapteur paractiftempo=new parametrecapteur();
                                String lestringdictio = "";
                                // The two codes select placement strings held in Varglobales; any
                                // other value here means a database record exists, and the first
                                // match supplies the placement text.
                                switch (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].leregistreSemelle.Regsemelle[9].ToLower())
                                {
                                    case "11111111": // cas semelle iee
                                    lestringdictio = Varglobales.PlacementIEE8capt;
                                    break;
                                    case "11111112": // cas semelle pesction cutané
                                    lestringdictio = Varglobales.PlacementPressionCutan;
                                    break;
                                    default:
                                        // First is safe here because this branch is only reached
                                        // when the count above was greater than zero.
                                        lasemelle = lessemelles.First();
                                        lestringdictio = lasemelle.Placement;
                                        break;
                                }
                                // The placement is text with one entry per line; splitting on any
                                // line ending and dropping blank entries gives the lines
                                // liretramepara parses.
                                string[] astringsplit = lestringdictio.Split(new string[] { "\n", "\r\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);
                                // The parsed layout replaces the surface's parameters in every
                                // mode, before the two-device cases below adjust it.
                                lesplashconnVM.Surface2dSplashConn.parametrecapteurloc=FonctionsCommunes.liretramepara(lesplashconnVM.Surface2dSplashConn.parametrecapteurloc, astringsplit , "");

                                // In S or 2P the placement is parsed again to check which mode it
                                // declares.
                                if (lesplashconnVM.Surface2dSplashConn.ModeActuelLoc == "2P" | lesplashconnVM.Surface2dSplashConn.ModeActuelLoc == "S")

                                {
                                    paractiftempo = FonctionsCommunes.liretramepara(lesplashconnVM.Surface2dSplashConn.parametrecapteurloc, astringsplit, "");
                                    // A stored single-foot placement (G or D) while two devices
                                    // are selected: the first device's side decides which half is
                                    // kept and the surface mode drops to that single foot.
                                    if ((paractiftempo.mode == "G") |(paractiftempo.mode == "D"))
                                        {
                                        // cas des semelle protegée lecture de la course d'un seul tenant en s alors que le placement est des capteurs separé chaque semelle doit être lu.
                                        if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].questionauwinshoe("statussole 11", true))
                                        {
                                            // For a right-side device, stored sensors 9 to 17 move
                                            // into slots 0 to 8; for example stored sensor 12
                                            // becomes slot 3. A left-side device keeps slots 0 to
                                            // 8 as parsed.
                                            if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].lateralitecewinsh== "D")
                                            {
                                                for (int i = 0; i < 9; i++)
                                                {
                                                    lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.positioncapt[i] = paractiftempo.positioncapt[i + 9];
                                                    lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.lescapteursactifs[i] = paractiftempo.lescapteursactifs[i+9];
                                                }
                                                lesplashconnVM.Surface2dSplashConn.ModeActuelLoc = "D";
                                            }
                                            else {
                                                // Left side: the slots already hold the left half,
                                                // so only the mode changes.
                                                lesplashconnVM.Surface2dSplashConn.ModeActuelLoc = "G";
                                                }
                                                
                                        }

                                    }
                                }
                                // In 2P the second device's sole is read the same way, and its
                                // stored layout fills the half that matches its side.
                                if (lesplashconnVM.Surface2dSplashConn.ModeActuelLoc == "2P")
                                {
                                    // lecture du  tramepara de la semelle droite:
                                    // verification de la semelle.
                                    if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].questionauwinshoe("statussole 10",true))
                                    {
                                        if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].questionauwinshoe("sole",true))
                                        {

                                            lestringdictio = "";
                                            parametrecapteur lesparacapttemp = new parametrecapteur();
                                            Semelle lasemelletemp = new Semelle();
                                            // The second device's IDNumber replaces the first
                                            // one's as the search key.
                                            numseriedelasemelle = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].leregistreSemelle.IDNumber;
                                            var lessemellestemp = from sem in _contextentity.SemelleSet
                                                              where sem.Numeroserie.ToLower().Equals(numseriedelasemelle)
                                                              select sem;
                                            if (lessemellestemp != null) resultatdelarecherchededoublon = lessemellestemp.Count();
                                            // For the second device only a database record or the
                                            // code that selects PlacementIEE8capt leads to
                                            // loading.
                                            if (resultatdelarecherchededoublon > 0 || Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].leregistreSemelle.Regsemelle[9].ToLower() == "11111111")
                                            { //cas on a une semelle avec unmode protegé:
                                                lestringdictio = "";
                                                if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].leregistreSemelle.Regsemelle[9].ToLower() == "11111111")
                                                {
                                                    lestringdictio = Varglobales.PlacementIEE8capt;
                                                }
                                                else
                                                {
                                                    // Record found for the second sole; its first match
                                                    // supplies the placement text.
                                                    lasemelletemp = lessemellestemp.First();
                                                    lestringdictio = lasemelletemp.Placement;


                                                }
                                                astringsplit = lestringdictio.Split(new string[] { "\n", "\r\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);
                                                // The second layout is parsed starting from a fresh
                                                // parametrecapteur, not from the surface's
                                                // parameters.
                                                lesparacapttemp = FonctionsCommunes.liretramepara(lesparacapttemp, astringsplit, "");

                                                if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].questionauwinshoe("statussole 11",true))
                                                {
                                                   
                                                    // A left-side second device supplies slots 0 to 8 of
                                                    // its own layout; any other side supplies slots 9 to
                                                    // 17, each copied to the same slot on the surface.
                                                    if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].lateralitecewinsh == "G")
                                                    {
                                                        for (int i = 0; i < 9; i++)
                                                        {
                                                            lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.positioncapt[i] = lesparacapttemp.positioncapt[i];
                                                            lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.lescapteursactifs[i] = lesparacapttemp.lescapteursactifs[i];
                                                        }
                                                    }
                                                    else
                                                    {

                                                        for (int i = 0; i < 9; i++)
                                                        {
                                                            lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.positioncapt[i + 9] = lesparacapttemp.positioncapt[i + 9];
                                                            lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.lescapteursactifs[i + 9] = lesparacapttemp.lescapteursactifs[i + 9];
                                                        }
                                                    }


                                                }
                                            }

                                        }
                                    }


                                }


                            }
                        }
                    
                    }

            }

            //creation des parametres actif
            Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc = lesplashconnVM.Surface2dSplashConn.parametrecapteurloc;
                // S mode is stored in the graph as a two-foot layout: the width doubles and each
                // right-hand sensor mirrors a left-hand one.
                if (lesplashconnVM.Surface2dSplashConn.ModeActuelLoc=="S")
                {
                    // The doubled width is needed before the mirror formula below, which reads
                    // nbcase.X.
                    Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.nbcase = new System.Windows.Point { X = 2* parametrecapteur.NBCASEREF.X, Y = parametrecapteur.NBCASEREF.Y };
                    for (int i = 0; i < 9; i++)
                    {
                        // Mirror across the doubled width, X' = nbcase.X - X + 1 with Y unchanged;
                        // for example with nbcase.X of 20 a sensor at X 3 gets its copy at X 18.
                        Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.positioncapt[i + 9].X = Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.nbcase.X - Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.positioncapt[i].X+1;
                        Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.positioncapt[i + 9].Y = Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.positioncapt[i].Y;
                    }
                    // The graph runs in 2P from here, so the 2P tests below also cover a symmetric
                    // setup.
                    Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.ModeActuelLoc = "2P";
                }
                else
                {
                    // Other modes copy the surface's grid size into a new Point and keep the
                    // surface's mode.
                    Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.nbcase = new System.Windows.Point { X = lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.nbcase.X, Y = lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.nbcase.Y };
                    Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.ModeActuelLoc = lesplashconnVM.Surface2dSplashConn.ModeActuelLoc;
                }
                // status 1 and then status 13 go to the first device, and to the second only when
                // the graph mode is 2P, each with the second argument false.
                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].questionauwinshoe("status 1",false);

                if (Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.ModeActuelLoc =="2P")
                {
                    Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].questionauwinshoe("status 1",false);
                    
                }
                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].questionauwinshoe("status 13",false);
                if (Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.ModeActuelLoc == "2P")
                {
                    Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].questionauwinshoe("status 13",false);

                }
                // Single-foot modes end with the side written to the sole and then read back
                // through statussole 11.
                if (Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.ModeActuelLoc!="2P")
                {
                    // Soles carrying either special code keep their side as it is; with ?. a null
                    // register 9 also counts as not special and gets the side written.
                    if ((Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].leregistreSemelle.Regsemelle[9]?.ToLower() != "11111111") &(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].leregistreSemelle.Regsemelle[9]?.ToLower() != "11111112"))
                    {
                        // cas pour des proto defini avec placement unique S on force le lateral 

                        string lelat="";
                        if (Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.ModeActuelLoc == "G")
                        {
                            // The value sent for G differs from the one sent otherwise;
                            // button5_Click uses the same pair when it assigns sides from pressure
                            // sums.
                            lelat = "00 00 00 47";
                        }
                        else lelat = "00 00 00 44";
                        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].questionauwinshoe("configsole 11 "+lelat,false);
                        // A 100 ms pause follows the configsole write before the side is read
                        // back.
                        System.Threading.Thread.Sleep(100);
                    }


                    Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].questionauwinshoe("statussole 11",false);
                }
                // The 3D bars and the cdp display are hidden and the sensors repositioned so the
                // graph shows the layout just set.
                Varglobales.leswinshoesparenregistrements[0].legraph3D.cachertoutesbarres3D();
                Varglobales.leswinshoesparenregistrements[0].legraph3D.cachercdp3D();
                Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.repositionnercapt(true);
                // The final layout is turned into text by creertramepara and kept in settings as
                // modeledernier; it uses the surface's own mode, so an S setup is saved as S even
                // though the graph now runs in 2P.
                Winshoes_wpf.Properties.Settings.Default.modeledernier = FonctionsCommunes.creertramepara(lesplashconnVM.Surface2dSplashConn.ModeActuelLoc, lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.nbcase, lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.positioncapt, lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.AdrFond2Pieds.AbsoluteUri," " ,lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.lescapteursactifs," " );

                Winshoes_wpf.Properties.Settings.Default.Save();
                
             

                // The video type is saved and then acted on: 1 reconnects the last known GoPro
                // wifi, 2 records which webcams are active, and other values do nothing more.
                Winshoes_wpf.Properties.Settings.Default.videoInType = lesplashconnVM.Typevideo;
                Winshoes_wpf.Properties.Settings.Default.Save();
                switch (lesplashconnVM.Typevideo)
                {
                    // Only runs when a network name is stored; the else belongs to the connecter
                    // test, so a missing name shows no message.
                    case 1:
                        // cas de l'activation du wifi on se reconnnect au dernier reseau connu par ce poste:
                        if (Winshoes_wpf.Properties.Settings.Default.gopronom != null)
                            if (NativeWifi.Utils_wifi.connecter(Winshoes_wpf.Properties.Settings.Default.gopronom, Winshoes_wpf.Properties.Settings.Default.gopromdp))
                                MessageBox.Show("wifi gopro ok");
                            else MessageBox.Show("pb wifi gopro");
                        break;
                    case 2:
                        
                        // controle des webcam activé.
                        int webcammasqueactivation = 0;
                        // No mask is saved when the webcam view was never created, so the stored
                        // mask keeps its previous value.
                        if (lesplashconnVM.Imagewebcam != null)
                        {
                            for (int i = 0; i < lesplashconnVM.Imagewebcam.lalistwebcamobj.Count; i++)
                            {
                                McVideoCapture.Webcam unewebcam = lesplashconnVM.Imagewebcam.lalistwebcamobj[i];
                                // Each active webcam sets the bit of its list index; for example
                                // cameras 0 and 2 active give 1 | 4 = 5.
                                if (unewebcam.CamActive) webcammasqueactivation |= 1 << i;
                            }
                            Winshoes_wpf.Properties.Settings.Default.webcammasqueactivation = webcammasqueactivation;
                            Winshoes_wpf.Properties.Settings.Default.Save();
                        }
                        break;
                }
                // Setting DialogResult tells the caller of ShowDialog that setup was validated;
                // Close then ends the window.
                this.DialogResult=true;
            this.Close();
        }



        /// <summary>
        /// Connect handler: starts one background attempt at a time, shows the pending image for
        /// both devices, and when done sends tc_reset, colours the tab and raises
        /// ConnexionReussieEvent.
        /// </summary>
        private void button2_Click(object sender, RoutedEventArgs e)
        {

            Boolean exist = false;
            // controle du thread en cours
            if (ListThredConnect.Count > 0)
            {
                // Only the latest thread is checked; while it is alive, another click only shows
                // the please-wait message.
                exist = ListThredConnect[0].IsAlive;
            }
            if (!exist)
            {
                int j = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].indexdebvoie;

                // Both devices show the pending image until testinitialisation posts its own
                // result images.
                ImageBrush monImageBrush = new ImageBrush();
                monImageBrush.ImageSource = new BitmapImage(new
                Uri("pack://application:,,,/Images/connexion-02.png"));
                connectimgwinsh1.Background = monImageBrush;
                connectimgwinsh2.Background = monImageBrush;
                // The wait cursor is set here and cleared by the posted callback once the worker
                // ends, whatever the result.
                Mouse.OverrideCursor = Cursors.Wait;
                Thread t1 = new Thread(() =>
                {
                    // The worker copies its CurrentCulture into its CurrentUICulture, so resource
                    // lookups made on this thread, such as the messages in verifconnect, follow
                    // that culture.
                    Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
                    Boolean resultat = false;
                    byte[] chrfin = new byte[] { 13 };
                    // Blocks only this worker, for up to about 5 seconds per device in
                    // verifconnect.
                    resultat = testinitialisation();
                    
                    // Results are applied on the window's dispatcher because the tab, the cursor
                    // and the event subscribers belong to the UI thread.
                    this.Dispatcher.BeginInvoke(new ThreadStart(() =>
                    {
                        if (resultat)
                        {
                            // tc_reset plus the terminator byte goes to both devices in S or 2P,
                            // but only when both ports are open; in G or D only the first device
                            // gets it.
                            Varglobales.commandeactuelle = "tc_reset";
                            if ((lesplashconnVM.Surface2dSplashConn.ModeActuelLoc == "S") | lesplashconnVM.Surface2dSplashConn.ModeActuelLoc == "2P")
                            {
                                if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.IsOpen & Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.IsOpen)
                                {
                                    Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.Write(Varglobales.commandeactuelle);
                                    Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.Write(Varglobales.commandeactuelle);
                                    Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.Write(chrfin, 0, chrfin.Length);
                                    Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.Write(chrfin, 0, chrfin.Length);
                                }
                            }
                            else
                            {
                                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.Write(Varglobales.commandeactuelle);
                                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.Write(chrfin, 0, chrfin.Length);
                            }
                            // The brush comes from the window's resources under the key degradOK;
                            // degradERR marks a failure.
                            this.tabconnect.Background = (SolidColorBrush)this.Resources["degradOK"];
                            RaiseConnexionReussieEvent(true);
                        }
                        else
                        {
                            this.tabconnect.Background = (SolidColorBrush)this.Resources["degradERR"];
                            RaiseConnexionReussieEvent(false);
                        }

                        // Cleared in both outcomes so the cursor never stays busy after an
                        // attempt.
                        Mouse.OverrideCursor = null;
                    }));
                     });
                t1.Start();
                // Changenbwinsh is off while the attempt runs and set back on by
                // RaiseConnexionReussieEvent; the list is reset so it holds only this thread.
                lesplashconnVM.Changenbwinsh = false;
                this.ListThredConnect.Clear();
                this.ListThredConnect.Add(t1);
                

            }
            else System.Windows.MessageBox.Show(lemanagerderesources.GetString("connencours") + " " + lemanagerderesources.GetString("patienter"));
        }




        private void button4_Click(object sender, RoutedEventArgs e)
        {
           
        }



        /// <summary>
        /// Any change of placement choice rebuilds the mode and grid.
        /// </summary>
        private void modeselectcombbox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            calculcadriage();
        }

        /// <summary>
        /// Turns the two combo choices into a mode string, a grid size and a sensor layout. The
        /// outer index is the device count (0 for one, 1 for two) and the inner one the placement;
        /// an inner index of -1, set while a combo is refilled, leaves the mode unchanged.
        /// </summary>
        private void calculcadriage()
        {
            // The warning text is cleared first and only set again for 2P.
            infoplacementtxtblc.Text = "";
            switch (nbwinshmodeCcbox.SelectedIndex)
            {
                // un winshoe
                case 0:
                    switch (modeselectcombbox.SelectedIndex)
                    {
                        // on se met en piedgauche
                        case 0:
                            // One device, left foot: reference grid, sensors redrawn from their
                            // current positions.
                            lesplashconnVM.Surface2dSplashConn.ModeActuelLoc = "G";
                            lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.nbcase = parametrecapteur.NBCASEREF;
                            lesplashconnVM.Surface2dSplashConn.repositionnercapt(false,true);

                            break;
                        // on se met en pied droit
                        case 1:
                            // One device, right foot: same reference grid as the left foot.
                            lesplashconnVM.Surface2dSplashConn.ModeActuelLoc = "D";
                            lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.nbcase = parametrecapteur.NBCASEREF;
                            lesplashconnVM.Surface2dSplashConn.repositionnercapt(false, true);
                            break;
                            

                    }
                    // Single-foot modes re-apply the current background addresses, which repeats
                    // the ModeActuelLoc assignment inside adressedesfond.
                    adressedesfond(lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.AdrFondGauche, lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.AdrFondDroit, lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.AdrFond2Pieds);
                    break;
                // deux winshoes
                case 1:
                    switch (modeselectcombbox.SelectedIndex)
                    {
                        // on met en mode symetrique
                        case 0:
                            // Symmetric mode keeps the reference grid; the right-hand side is only
                            // mirrored out when the setup is validated.
                            lesplashconnVM.Surface2dSplashConn.ModeActuelLoc = "S";
                            lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.nbcase = parametrecapteur.NBCASEREF;
                            lesplashconnVM.Surface2dSplashConn.repositionnercapt(true,true);
                            break;
                        // on met en mode 2 pieds droit/gauche
                        case 1:
                            lesplashconnVM.Surface2dSplashConn.ModeActuelLoc = "2P";
                            // Two-foot mode doubles the width to fit both soles side by side; for
                            // example a reference width of 10 becomes 20 with the height
                            // unchanged.
                            lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.nbcase = new System.Windows.Point { X = 2 * parametrecapteur.NBCASEREF.X, Y = parametrecapteur.NBCASEREF.Y };
                            lesplashconnVM.Surface2dSplashConn.repositionnercapt(true,true);
                             // Shows a warning about side assignment, since each sole's half
                             // depends on the side its device reports.
                             infoplacementtxtblc.Text = Environment.NewLine+Environment.NewLine+lemanagerderesources.GetString("attention")+"! "+Environment.NewLine+lemanagerderesources.GetString("lateralconsigne");

                            break;
                    }
                       
                    break;
                    


            }
        }

        /// <summary>
        /// A background whose URI scheme is not pack is a user image file, so it is bundled with
        /// the layout in a zip; built-in pack backgrounds only need the .par text.
        /// </summary>
        private void savplacbut_Click(object sender, RoutedEventArgs e)
        {
            //save des placements
            if (lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.AdrFond2Pieds.Scheme != "pack")
            {    saveplacementzip();}
            else      saveplacement();
        }

        /// <summary>
        /// Asks for a zip path, writes the layout to a .par file beside it, zips that file with the
        /// background image at the archive root and then deletes the .par.
        /// </summary>
        private void saveplacementzip()
        {
                 String nomfichier = "placement.zip";
            // The default folder is the user's Documents, then the product name, then Placements;
            // it is created when missing so the dialog can open there.
            String sPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + System.IO.Path.DirectorySeparatorChar + Personnalisation.parametresactifs.NomProduitDistributeur + System.IO.Path.DirectorySeparatorChar + "Placements";
            String fullPath = System.IO.Path.Combine(sPath, nomfichier);
            if (!Directory.Exists(sPath))
            {
                Directory.CreateDirectory(sPath);
            }
            String nomPath = "";
            
            Microsoft.Win32.SaveFileDialog saveFileDialog1 = new Microsoft.Win32.SaveFileDialog();
            saveFileDialog1.DefaultExt = ".zip";
            saveFileDialog1.InitialDirectory = sPath;
            saveFileDialog1.Filter = lemanagerderesources.GetString("fichierimplant") + " (.zip)|*.zip";
            if (saveFileDialog1.ShowDialog() == true)
            {
                nomPath = saveFileDialog1.FileName;
            }
            // Cancelling the dialog leaves nomPath empty and nothing is written.
            if (nomPath == "") return;
            // The text file takes the chosen name with a .par extension; for example a.zip gives
            // a.par in the same folder.
            String fullpathdatatxt = System.IO.Path.ChangeExtension(nomPath, ".par");
            StreamWriter unstream = new StreamWriter(fullpathdatatxt);
                
            
            // The wait cursor covers the write and the zip, and is cleared at the end.
            Mouse.OverrideCursor = Cursors.Wait;
                  
            if (!unstream.Equals(StreamWriter.Null))
            {

               // The literal zip stands where a background path goes, as the image travels inside
               // the archive.
               unstream.Write( FonctionsCommunes.creertramepara(lesplashconnVM.Surface2dSplashConn.ModeActuelLoc, lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.nbcase, lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.positioncapt, "zip", " ", lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.lescapteursactifs, " "));

                    unstream.Close();
            }

            using (ZipFile zip = new ZipFile())
            {
                // An empty directory name puts both entries at the root of the archive.
                zip.AddFile(fullpathdatatxt, "");
                // LocalPath turns the background's file URI into the file path that AddFile reads.
                zip.AddFile(lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.AdrFond2Pieds.LocalPath, "");

                zip.Save(nomPath);
            }
            // Only the zip remains on disk once the temporary .par is deleted.
            File.Delete(fullpathdatatxt);   

            Mouse.OverrideCursor = null;
        }


        /// <summary>
        /// Same folder and dialog as saveplacementzip, but writes the layout straight to the chosen
        /// .par file with the background's LocalPath inside it.
        /// </summary>
        private void saveplacement()
        {
            String nomfichier = "placement.par";
            String sPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + System.IO.Path.DirectorySeparatorChar + Personnalisation.parametresactifs.NomProduitDistributeur + System.IO.Path.DirectorySeparatorChar + "Placements";
            String fullPath = System.IO.Path.Combine(sPath, nomfichier);
            if (!Directory.Exists(sPath))
            {
                Directory.CreateDirectory(sPath);
            }
            String nomPath = "";

            Microsoft.Win32.SaveFileDialog saveFileDialog1 = new Microsoft.Win32.SaveFileDialog();
            saveFileDialog1.DefaultExt = ".par";
            saveFileDialog1.InitialDirectory = sPath;
            saveFileDialog1.Filter = lemanagerderesources.GetString("fichierimplant") + " (.par)|*.par";
            if (saveFileDialog1.ShowDialog() == true)
            {
                nomPath = saveFileDialog1.FileName;
            }
            // Cancelling leaves nomPath empty and nothing is written.
            if (nomPath == "") return;
            
            StreamWriter unstream = new StreamWriter(nomPath);


            Mouse.OverrideCursor = Cursors.Wait;

            if (!unstream.Equals(StreamWriter.Null))
            {
                unstream.Write(FonctionsCommunes.creertramepara(lesplashconnVM.Surface2dSplashConn.ModeActuelLoc, lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.nbcase, lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.positioncapt, lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.AdrFond2Pieds.LocalPath, " ", lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.lescapteursactifs," "));
                unstream.Close();
            }

            
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Loading a file counts as a manual edit, so validation will not replace it with the
        /// sole's stored placement.
        /// </summary>
        private void chargplacbut_Click(object sender, RoutedEventArgs e)
        {
            chargermodelesplashcon();
            lesplashconnVM.Modifdumodele = true;
        }
        /// <summary>
        /// Applies a placement from FonctionsCommunes.chargermodele only when it is flagged valid;
        /// otherwise the surface is left as it was.
        /// </summary>
        private void chargermodelesplashcon()
        {
            parametrecapteur paracapttemp = FonctionsCommunes.chargermodele(messagedebugloc);
            if (paracapttemp.paravalide)
            {
                lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.lescapteursactifs = paracapttemp.lescapteursactifs;
                // The three backgrounds are set through adressedesfond so the mode assignment it
                // makes runs as well.
                adressedesfond(paracapttemp.AdrFondGauche, paracapttemp.AdrFondDroit, paracapttemp.AdrFond2Pieds);
                lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.nbcase = paracapttemp.nbcase;
                // Positions are copied into the surface's existing array starting at index 0, so
                // that array must be at least as long as the loaded one.
                paracapttemp.positioncapt.CopyTo(lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.positioncapt,0);
                lesplashconnVM.Surface2dSplashConn.ModeActuelLoc = paracapttemp.mode;
                // The combos are set to match the loaded mode before the sensors are redrawn.
                comboboxfonctionmode(lesplashconnVM.Surface2dSplashConn.ModeActuelLoc);
                lesplashconnVM.Surface2dSplashConn.repositionnercapt(false,true);
            }
          
        }
        /// <summary>
        /// Maps a mode to the device-count combo: G and D mean one device (index 0), S and 2P two
        /// (index 1); any other value leaves it at -1.
        /// </summary>
        public void comboboxfonctionmode(string lemode)
        {
            // Resetting to -1 first makes the next assignment a real change even when the index is
            // already right, so the combo raises SelectionChanged again.
            nbwinshmodeCcbox.SelectedIndex = -1;
            switch (lemode)
            {
                case "G":
                    nbwinshmodeCcbox.SelectedIndex = 0;
                    break;
                case "D":
                    nbwinshmodeCcbox.SelectedIndex = 0;
                    break;
                case "S":
                    nbwinshmodeCcbox.SelectedIndex = 1;
                    break;
                case "2P":
                    nbwinshmodeCcbox.SelectedIndex = 1;
                    break;

            }
        }

        /// <summary>
        /// Side detection for two devices: unlocks both, checks both soles, streams a short burst
        /// of binary frames from each and gives the heavier reading one side value and the other
        /// the opposite. It runs on a new thread, and UI updates go back through the dispatcher.
        /// </summary>
        private void button5_Click(object sender, RoutedEventArgs e)
        {
            resultatlatera.Text = "";
            // on demande la detection du mode
            if ((lesplashconnVM.Surface2dSplashConn.ModeActuelLoc == "2P") | (lesplashconnVM.Surface2dSplashConn.ModeActuelLoc == "S"))
            {
                new Thread(() =>
                {
                    int statuspb = 0;
                    Boolean pbunlockwinsh2 = false;
                    // The second device is unlocked and checked only if the first one unlocked;
                    // statuspb counts successful statussole 10 answers and must reach 2.
                    Boolean pbunlockwinsh1 = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].questionauwinshoe("unlockprod " + Varglobales.CODEDISTRIBUTEUR,true);

                    if (pbunlockwinsh1)
                    {
                        if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].questionauwinshoe("statussole 10",true))
                            statuspb += 1;

                        pbunlockwinsh2 = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].questionauwinshoe("unlockprod " + Varglobales.CODEDISTRIBUTEUR,true);
                        if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].questionauwinshoe("statussole 10",true))
                            statuspb += 1;

                    }
                    // Both unlocks must succeed, neither device may report Verrouillage as lock,
                    // and both soles must have answered.
                    if ((pbunlockwinsh1 & (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].leregistreWinshoe.Verrouillage!="lock") & (pbunlockwinsh2 & (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].leregistreWinshoe.Verrouillage != "lock")) & (statuspb == 2)))
                    {
                        byte[] chrfin = new byte[] { 13 };

                        // Both buffers are cleared and both devices set to binaire before
                        // start_online is sent to each.
                        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].effacerbuffer();
                        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].effacerbuffer();

                        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].ModeactuelFormatdata = "binaire";
                        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.Write("start_online");
                        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.Write(chrfin, 0, chrfin.Length);
                        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].ModeactuelFormatdata = "binaire";
                        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.Write("start_online");
                        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.Write(chrfin, 0, chrfin.Length);
                        // Both devices stream for about 200 ms, then the byte in chrcancel is sent
                        // to each to end the stream.
                        System.Threading.Thread.Sleep(200);
                        byte[] chrcancel = new byte[] { 27 };
                        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.Write(chrcancel,0,chrcancel.Length);
                        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.Write(chrcancel, 0, chrcancel.Length);

                        List<double[]> lalistmatriceW1 = new List<double[]>();
                        List<double[]> lalistmatriceW2 = new List<double[]>(); 
                        // traitementbinaire decodes the bytes gathered in listedatabyte into a
                        // list of value arrays, one per frame.
                        lalistmatriceW1 = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].traitementbinaire(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabyte, false);
                        lalistmatriceW2 = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].traitementbinaire(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].listedatabyte, false);
                        // verification que l'on recoit bien des donnée:
                        if (lalistmatriceW1.Count > 0 & lalistmatriceW2.Count > 0)
                        {


                            // Only the last frame of each device is summed; for example sums of 40
                            // and 12 give the first device the value used for G and the second the
                            // value used for D.
                            double somme1 = 0;
                            double somme2 = 0;
                            foreach (var valeur in lalistmatriceW1[lalistmatriceW1.Count - 1])
                            {
                                somme1 += valeur;
                            }
                            foreach (var valeur in lalistmatriceW2[lalistmatriceW2.Count - 1])
                            {
                                somme2 += valeur;
                            }
                            String rectification1 = "";
                            String rectification2 = "";
                            // A tie falls to the else branch and gives the first device the D
                            // value.
                            if (somme1 > somme2)
                            {
                                rectification1 = "00 00 00 47";
                                rectification2 = "00 00 00 44";
                            }
                            else
                            {
                                rectification1 = "00 00 00 44";
                                rectification2 = "00 00 00 47";
                            }
                            // Each side is written with configsole 11, then after 100 ms read back
                            // with statussole 11 so each device's stored side is refreshed.
                            Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].questionauwinshoe("configsole 11 " + rectification1,false);
                            Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].questionauwinshoe("configsole 11 " + rectification2,false);

                            System.Threading.Thread.Sleep(100);
                            Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].questionauwinshoe("statussole 11",true);
                            Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].questionauwinshoe("statussole 11",true);
                            Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].effacerbuffer();
                            Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].effacerbuffer();
                            //nousnous serous dans le thread de la fenetre
                            this.Dispatcher.BeginInvoke((ThreadStart)delegate
                            {
                                this.tablateral.Background = (SolidColorBrush)this.Resources["degradOK"];
                                resultatlatera.Text = lemanagerderesources.GetString("detectok");
                                
                            });

                        }
                        else
                        {
                            // Both devices answered the checks but at least one produced no frame.
                            this.Dispatcher.BeginInvoke((ThreadStart)delegate
                            {
                                this.tablateral.Background = (SolidColorBrush)this.Resources["degradERR"];
                                resultatlatera.Text = lemanagerderesources.GetString("unwinshnorep");

                            });

                        }

                    }
                    else
                        
                    
                    {
                        // Reached when an unlock or a sole check failed, or when a device is
                        // locked.
                        this.Dispatcher.BeginInvoke((ThreadStart)delegate
                        {
                            this.tablateral.Background = (SolidColorBrush)this.Resources["degradERR"];
                            resultatlatera.Text = lemanagerderesources.GetString("lateralitepb");
                        });
                    }

                }).Start();
                

            }
            else
            {
                // Single-device modes get a message instead, since this detection compares two
                // devices.
                resultatlatera.Text = "{1 "+Personnalisation.parametresactifs.NomProduitDistributeur+" } " + lemanagerderesources.GetString("latautoma")+"."+Environment.NewLine+ lemanagerderesources.GetString("etapepanecess")+".";
            }


        }
        /// <summary>
        /// Zero calibration: for each connected, unlocked device with a sole, streams about 200 ms
        /// of frames and stores the mean of each of the nine sensor channels as its offset. The
        /// second device is included only when two devices are selected. This handler runs on the
        /// UI thread, so the window waits until it ends.
        /// </summary>
        private void button6_Click(object sender, RoutedEventArgs e)
        {
            resultatetalon.Text = "";

            byte[] chrcancel = new byte[] { 27 };
            // statuspb is a bit mask: bit value 1 for the first device's sole, 2 for the second.
            int statuspb = 0;
            String messagetxt="";
                Boolean pbunlockwinsh1 = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].questionauwinshoe("unlockprod " + Varglobales.CODEDISTRIBUTEUR,true);

                if (pbunlockwinsh1)
                {
                    if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].questionauwinshoe("statussole 10",true))
                        statuspb |= 1;
                }

            if ((statuspb & 1) == 1 & (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].leregistreWinshoe.Verrouillage != "lock"))
            {

                // Offsets are reset to nine zeros before sampling.
                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].leregistreSemelle.Offsets = new double[9];
                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].effacerbuffer();


                // start_online goes through questionauwinshoe here, while button5_Click writes it
                // directly to the port.
                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].questionauwinshoe("start_online",false);
                System.Threading.Thread.Sleep(200);
                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.Write(chrcancel, 0, chrcancel.Length);
                List<double[]> lalistmatrice = new List<double[]>();
                lalistmatrice = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].traitementbinaire(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabyte, false);
                // calcul de l'offset
                double[] sommecapteurs= new double[] {0,0,0,0,0,0,0,0,0 };
                foreach (var trame in lalistmatrice)
                {
                    // Column 0 of each frame is skipped; columns 1 to 9 feed sensors 0 to 8.
                    for(int i = 1; i < 10; i++)
                    {
                        sommecapteurs[i-1] += trame[i];
                     }
                }
                // The short cast truncates each mean toward zero, and Math.Max(1, ...) keeps every
                // offset at zero when no frame arrived instead of dividing by zero.
                for (int i = 0; i < 9; i++)
                {
                    // Each sensor total is divided by the number of frames. For example, totals of
                    // 90 over 9 frames give an offset of 10 for that sensor.
                    Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].leregistreSemelle.Offsets[i] =(short) (sommecapteurs[i] / Math.Max(1, lalistmatrice.Count));

                }

            }
            else messagetxt += lemanagerderesources.GetString("semnonconn")+Environment.NewLine;


            // The second device is calibrated only when the two-device choice is selected; a
            // failure there adds its own line to messagetxt.
            if(nbwinshmodeCcbox.SelectedIndex == 1)
            {
                if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].questionauwinshoe("unlockprod " + Varglobales.CODEDISTRIBUTEUR,true))
                {
                    if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].questionauwinshoe("statussole 10",true))
                        statuspb |= 2;
                }
                if ((statuspb & 2) == 2 & (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].leregistreWinshoe.Verrouillage != "lock"))
                {

                  

                    double[] sommecapteurs = new double[] { 0, 0, 0, 0, 0, 0, 0, 0, 0};
                    // The second device's offsets are reset to nine zeros before its own sampling.
                    Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].leregistreSemelle.Offsets = new double[9];
                    Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].effacerbuffer();

                    Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].questionauwinshoe("start_online",false);
                    System.Threading.Thread.Sleep(200);
                    Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.Write(chrcancel, 0, chrcancel.Length);
                    List<double[]> lalistmatrice = new List<double[]>();
                    lalistmatrice = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].traitementbinaire(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].listedatabyte, false);
                    // calcul de l'offset
                    
                    foreach (var trame in lalistmatrice)
                    {
                        // As for the first device, columns 1 to 9 of each frame feed sensors 0 to
                        // 8.
                        for (int i = 1; i < 10; i++)
                        {
                            sommecapteurs[i-1] += trame[i];
                        }
                    }
                    for (int i = 0; i < 9; i++)
                    {
                        // Mean per sensor over the frames, zero when none arrived.
                        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].leregistreSemelle.Offsets[i] = sommecapteurs[i] / Math.Max(1, lalistmatrice.Count);
                        
                    }

                }
                else {
                    messagetxt += lemanagerderesources.GetString("semnonconn2") + Environment.NewLine;
                }
            }
            // Any failure line turns the tab red and shows the collected lines followed by a check
            // hint; an empty message means every requested device was calibrated.
            if (messagetxt != "")
            {
               messagetxt+= lemanagerderesources.GetString("etalonpaverif")+Environment.NewLine+lemanagerderesources.GetString("verifetalon");
                this.tabetalon.Background = (SolidColorBrush)this.Resources["degradERR"];
                resultatetalon.Text = messagetxt;
            }
            else
            {
                this.tabetalon.Background = (SolidColorBrush)this.Resources["degradOK"];
                resultatetalon.Text = lemanagerderesources.GetString("etalonok")+"!";
            }



        }

        /// <summary>
        /// Clears any leftover wait cursor and stops the webcams if the view model created them.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            Mouse.OverrideCursor = null;
            if (lesplashconnVM.Imagewebcam != null) lesplashconnVM.Imagewebcam.arretwebcams();
        }

        /// <summary>
        /// Opens the automatic placement dialog; on OK its positions replace the surface's and the
        /// mode becomes S.
        /// </summary>
        private void Detectauto_but_Click(object sender, RoutedEventArgs e)
        {
            Position_automatique lIHMautomatique = new Position_automatique();
            if (lIHMautomatique.ShowDialog() == true)
            {
                lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.positioncapt = lIHMautomatique.positioncapteurstemp;
                lesplashconnVM.Surface2dSplashConn.ModeActuelLoc = "S";
                lesplashconnVM.Surface2dSplashConn.repositionnercapt(true);
            }

        }

        /// <summary>
        /// Refills the placement combo for one device (type 1: left or right foot) or two (any
        /// other type: symmetric or free), then selects the entry for the current mode. Unknown
        /// modes default to left foot for one device and to free placement for two.
        /// </summary>
        private void remplirmodeseleccombo( int type)
        {
            // Clearing the selection and the items first may raise SelectionChanged with index -1,
            // which calculcadriage treats as no choice.
            modeselectcombbox.SelectedIndex = -1;
            modeselectcombbox.Items.Clear();
            if (type==1)
            {
                ComboBoxItem linterm = new ComboBoxItem();
                linterm.Content = lemanagerderesources.GetString("piedgauche");
                modeselectcombbox.Items.Add(linterm);
                linterm = new ComboBoxItem();
                linterm.Content = lemanagerderesources.GetString("pieddroit");
            modeselectcombbox.Items.Add(linterm);
                switch (lesplashconnVM.Surface2dSplashConn.ModeActuelLoc)
                {
                    case "G":
                        modeselectcombbox.SelectedIndex = 0;
                        break;
                    case "D":
                        modeselectcombbox.SelectedIndex = 1;
                        break;
                    default:
                        modeselectcombbox.SelectedIndex = 0;
                        break;
                }
            }
            else
            {
                ComboBoxItem linterm = new ComboBoxItem();
                linterm.Content = lemanagerderesources.GetString("plasym");
                
                modeselectcombbox.Items.Add(linterm);
                linterm = new ComboBoxItem();
                linterm.Content = lemanagerderesources.GetString("plalibre");
                modeselectcombbox.Items.Add(linterm);
                // A single-foot mode found while refilling for two devices falls to the default
                // and selects free placement.
                switch (lesplashconnVM.Surface2dSplashConn.ModeActuelLoc)
                {
                    case "S":
                        modeselectcombbox.SelectedIndex = 0;
                        break;
                    case "2P":
                        modeselectcombbox.SelectedIndex = 1;
                        break;
                    default:
                        modeselectcombbox.SelectedIndex = 1;
                        break;
                }
            }

           
           
        }

        /// <summary>
        /// Lets the user pick one image used as the left, right and two-foot background alike;
        /// cancelling or a missing file shows a message and leaves the model unmarked.
        /// </summary>
        private void persofond_but_Click(object sender, RoutedEventArgs e)
        {
            String nomPath = "";
            Microsoft.Win32.OpenFileDialog saveFileDialog1 = new Microsoft.Win32.OpenFileDialog();
            saveFileDialog1.DefaultExt = ".png";
            saveFileDialog1.Filter = lemanagerderesources.GetString("imagefich")+ " (.png),(.jpg),(.bmp)|*.png;*.jpg;*.bmp;*.jpeg";
            if (saveFileDialog1.ShowDialog() == true)
            {
                nomPath = saveFileDialog1.FileName;
            }
            // A cancelled dialog leaves nomPath empty, and File.Exists is false for it.
            if (File.Exists(nomPath))
            {
                adressedesfond(new Uri(nomPath, UriKind.Absolute), new Uri(nomPath, UriKind.Absolute), new Uri(nomPath, UriKind.Absolute));
                lesplashconnVM.Surface2dSplashConn.ModeActuelLoc = lesplashconnVM.Surface2dSplashConn.ModeActuelLoc;
            }
            else
            {
                System.Windows.MessageBox.Show(lemanagerderesources.GetString("pasfichselect"), lemanagerderesources.GetString("selection"),MessageBoxButton.OK,MessageBoxImage.Asterisk);
                return;
            }
            // A custom background counts as a manual edit.
            lesplashconnVM.Modifdumodele = true;
            
        }

        /// <summary>
        /// Restores the three built-in pack backgrounds, which also makes savplacbut_Click choose
        /// the plain .par save again.
        /// </summary>
        private void restaurerfond_but_Click(object sender, RoutedEventArgs e)
        {

            adressedesfond(new Uri("pack://application:,,,/Images/1piedG2.png", UriKind.Absolute), new Uri("pack://application:,,,/Images/1piedD2.png", UriKind.Absolute), new Uri("pack://application:,,,/Images/2pieds2.png", UriKind.Absolute));
             lesplashconnVM.Modifdumodele = true;
        }
        /// <summary>
        /// Sets all three background addresses, then assigns ModeActuelLoc its own value; the mode
        /// is unchanged and only what that assignment triggers runs again.
        /// </summary>
        private void adressedesfond( Uri Gauche,Uri droit,Uri gaucheetdroit)
        {
            lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.AdrFondGauche = Gauche;
            lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.AdrFondDroit = droit;
            lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.AdrFond2Pieds = gaucheetdroit;
            lesplashconnVM.Surface2dSplashConn.ModeActuelLoc = lesplashconnVM.Surface2dSplashConn.ModeActuelLoc;
        }
        /// <summary>
        /// Index 0 shows only the first device's connection image, index 1 both; -1, set while
        /// resetting, changes nothing.
        /// </summary>
        private void nbwinshmodeCcbox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // on rempli la combo pour une ou deux winshoes
            if (nbwinshmodeCcbox.SelectedIndex == 0)
            {
                imageconnectwinsh1.Visibility = Visibility.Visible;
                imageconnectwinsh2.Visibility = Visibility.Hidden;
                remplirmodeseleccombo(1);
            }
            if (nbwinshmodeCcbox.SelectedIndex == 1)
            {
                imageconnectwinsh1.Visibility = Visibility.Visible;
                imageconnectwinsh2.Visibility = Visibility.Visible;
                remplirmodeseleccombo(2);
            }
        }

        /// <summary>
        /// Closes both ports with a 200 ms pause after each, marks closed devices with the error
        /// image and raises ConnexionReussieEvent with false. It refuses while a connection thread
        /// is still alive.
        /// </summary>
        private void toutdeconnecter()
        {
            Mouse.OverrideCursor = Cursors.Wait;

            Boolean exist = false;
            // controle du thread en cours
            if (ListThredConnect.Count > 0)
            {
                exist = ListThredConnect[0].IsAlive;
            }
            if (!exist)
            {
                // One error brush is shared by both images.
                ImageBrush monImageBrush = new ImageBrush();
                monImageBrush.ImageSource = new BitmapImage(new
               Uri("pack://application:,,,/Images/connexion-err.png"));
                try
                {

                    if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.IsOpen)
                    {
                        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.Close();
                        System.Threading.Thread.Sleep(200);

                        connectimgwinsh1.Background = monImageBrush;
                    }
                    if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.IsOpen)
                    {
                        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.Close();
                        System.Threading.Thread.Sleep(200);
                        connectimgwinsh2.Background = monImageBrush;
                    }

                }

                catch
                {
                    // If closing throws, both images take the error state and the false event is
                    // still raised.
                    connectimgwinsh1.Background = monImageBrush;
                    connectimgwinsh2.Background = monImageBrush;
                }
                RaiseConnexionReussieEvent(false);
            }

            else System.Windows.MessageBox.Show(lemanagerderesources.GetString("connencours") + " " + lemanagerderesources.GetString("patienter"));
            Mouse.OverrideCursor = null;
        }
        private void deconnectbut_Click(object sender, RoutedEventArgs e)
        {
            toutdeconnecter();
        }

        /// <summary>
        /// Mirrors sensor X positions in place and redraws. In G, D and S each sensor flips across
        /// the whole width; in 2P each half flips within itself.
        /// </summary>
        private void miroir_but_Click(object sender, RoutedEventArgs e)
            {
            //inverse les valeurs en X 
            for (int i = 0; i < 9; i++)
            {
                if ((lesplashconnVM.Surface2dSplashConn.ModeActuelLoc == "G") |
                     (lesplashconnVM.Surface2dSplashConn.ModeActuelLoc == "D") |
                     (lesplashconnVM.Surface2dSplashConn.ModeActuelLoc == "S"))
                {
                   // Whole-width flip, X' = nbcase.X + 1 - X; for example on a width of 10 a
                   // sensor at 3 moves to 8.
                   lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.positioncapt[i].X =
                    lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.nbcase.X + 1
                    - lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.positioncapt[i].X;
                }
                else
                {
                    // Left half of 2P flips within the first nbcase.X / 2 columns; for example on
                    // a width of 20 a sensor at 3 moves to 10 + 1 - 3 = 8.
                    lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.positioncapt[i].X =
                     lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.nbcase.X/2 + 1
                     - lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.positioncapt[i].X;
                    // Right half of 2P flips within columns nbcase.X / 2 + 1 to nbcase.X; for
                    // example on a width of 20 a sensor at 12 moves to 20 - 12 + 10 + 1 = 19.
                    lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.positioncapt[i+9].X =
                  lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.nbcase.X 
                  - lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.positioncapt[i+9].X +
                    lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.nbcase.X / 2+1;
                }
            }
            lesplashconnVM.Surface2dSplashConn.repositionnercapt(false, true);
        }

        /// <summary>
        /// Links the current layout to the connected sole in the database: finds the Semelle record
        /// by serial or creates one, stores the layout text in its Placement, and in 2P does the
        /// same for the second sole. Soles with either special code in register 9 are refused.
        /// </summary>
        private void lierplacbut_Click(object sender, RoutedEventArgs e)
        {
            String numseriedelasemelle;


            // Here sole is asked before statussole 10, the reverse of the order in the validate
            // handler.
            if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].questionauwinshoe("sole",true))
            {

                if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].questionauwinshoe("statussole 10",true))
                {
                    if ((Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].leregistreSemelle.Regsemelle[9].ToLower() != "11111111")& (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].leregistreSemelle.Regsemelle[9].ToLower() != "11111112"))
                    {
                    numseriedelasemelle = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].leregistreSemelle.IDNumber;
                        Semelle lasemelle = new Semelle();
                        var lessemelles = from sem in _contextentity.SemelleSet
                                          where sem.Numeroserie.ToLower().Equals(numseriedelasemelle)
                                          select sem;
                        // No match: a new record carrying the serial is added to the context, and
                        // it is written only by SaveChanges below.
                        if (lessemelles.Count() != 0)
                        {
                            lasemelle = lessemelles.First();
                        }
                        else
                        {
                            lasemelle.Numeroserie = numseriedelasemelle;
                            _contextentity.SemelleSet.Add(lasemelle);
                        }
                        string lefondenpath = "";
                        // The stored layout names the background for the current mode: right for
                        // D, left for G and the two-foot image otherwise.
                        switch (lesplashconnVM.Surface2dSplashConn.ModeActuelLoc)
                        {
                            case "D":
                                lefondenpath = lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.AdrFondDroit.LocalPath;
                                break;
                            case "G":
                                lefondenpath = lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.AdrFondGauche.LocalPath;
                                break;
                            default:
                                lefondenpath = lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.AdrFond2Pieds.LocalPath;
                                break;

                        }
                        lasemelle.Placement = FonctionsCommunes.creertramepara(lesplashconnVM.Surface2dSplashConn.ModeActuelLoc, lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.nbcase, lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.positioncapt, lefondenpath, " ", lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.lescapteursactifs, " ");
                        if (lesplashconnVM.Surface2dSplashConn.ModeActuelLoc == "2P")
                        {
                            if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].questionauwinshoe("sole",true))
                            {
                                if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].questionauwinshoe("statussole 10",true))
                                {
                                    if ((Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].leregistreSemelle.Regsemelle[9].ToLower() != "11111111") & (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].leregistreSemelle.Regsemelle[9].ToLower() != "11111112"))
                                    {
                                        numseriedelasemelle = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].leregistreSemelle.IDNumber;
                                        Semelle lasemelle2 = new Semelle();
                                        var lessemelles2 = from sem in _contextentity.SemelleSet
                                                          where sem.Numeroserie.ToLower().Equals(numseriedelasemelle)
                                                          select sem;
                                        if (lessemelles2.Count() != 0)
                                        {
                                            lasemelle2 = lessemelles2.First();
                                        }
                                        else
                                        {
                                            lasemelle2.Numeroserie = numseriedelasemelle;
                                            _contextentity.SemelleSet.Add(lasemelle2);
                                        }
                                        // The second sole gets the same full two-foot layout, with
                                        // the two-foot background.
                                        lasemelle2.Placement = FonctionsCommunes.creertramepara(lesplashconnVM.Surface2dSplashConn.ModeActuelLoc, lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.nbcase, lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.positioncapt, lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.AdrFond2Pieds.LocalPath, " ", lesplashconnVM.Surface2dSplashConn.parametrecapteurloc.lescapteursactifs, " ");

                                    }
                                    else MessageBox.Show(lemanagerderesources.GetString("semproteg"));
                                }
                            }
                            else MessageBox.Show(lemanagerderesources.GetString("sempasconnect"));
                        }
                        // One SaveChanges commits the first record and, in 2P, the second
                        // together; a refusal for the second sole only shows a message and the
                        // first is still saved.
                        _contextentity.SaveChanges();
                    }
                    else MessageBox.Show(lemanagerderesources.GetString("semproteg"));
                }
            }
            else MessageBox.Show(lemanagerderesources.GetString("sempasconnect"));
        }

        private void reactualisebut_MouseDown(object sender, MouseButtonEventArgs e)
        {

            // Refreshes the wifi list in the GoPro setup control.
            lesplashconnVM.setupgoprocontrol.listwifiactualise();
        }

        /// <summary>
        /// Tries the GoPro wifi with the name and password held in settings; on failure offers a
        /// dialog to change the stored password.
        /// </summary>
        private void testgoprobut_MouseDown(object sender, MouseButtonEventArgs e)
        {
            //verifenentreedelaliste

            if (lesplashconnVM.setupgoprocontrol.listwifilstbx.SelectedItems != null)
            if (NativeWifi.Utils_wifi.connecter(Winshoes_wpf.Properties.Settings.Default.gopronom, Winshoes_wpf.Properties.Settings.Default.gopromdp))
                    MessageBox.Show("wifi gopro ok");
                else
                {
                    //affichage d'une iu pour permettre de changer le mot de passe pour la gopro

                    questionsimple lafenetreqr = new questionsimple();
                    lafenetreqr.question.Text = "Probleme gopro changer le mdp? le wifi doit être allumé";
                    lafenetreqr.reponse.Text = Winshoes_wpf.Properties.Settings.Default.gopromdp;
                    IHMbase lafenetre = new IHMbase(lafenetreqr, 500, 350);
                    lafenetre.titre.Text = lemanagerderesources.GetString("probconnexion");
                    // ShowDialog returns a nullable bool; .Value reads it, and the new password is
                    // saved only on OK.
                    if (lafenetre.ShowDialog().Value)
                    {
                        Winshoes_wpf.Properties.Settings.Default.gopromdp = lafenetreqr.reponse.Text;
                        Winshoes_wpf.Properties.Settings.Default.Save();
                    }
                }

        }

        /// <summary>
        /// SelectionChanged is a routed event that also bubbles up from combo boxes and list boxes
        /// inside the tabs, so only events raised by a TabControl itself are handled.
        /// </summary>
        private void tabControl1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.Source.GetType() == typeof(System.Windows.Controls.TabControl))
            {
                TabControl tabcontrol = (TabControl)sender;
                TabItem tabitem = (TabItem)tabcontrol.SelectedItem;
                if (tabitem.Name == "tabvideo")
                {
                    // The webcams start when the video tab opens with webcam type 2, or when Webcam is ticked.
                    if (lesplashconnVM.Typevideo == 2) { lesplashconnVM.initwebcam(); }

                }
            }
        }
 
        
    }
  
}
