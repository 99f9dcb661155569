/*
 * Runs the ribbon commands, serial connection, video playback and step analysis of the main
 * window, all through the static state in Varglobales, where recording 0 holds the two devices
 * LesWinshoes[0] and LesWinshoes[1]. Choosing a command in the gallery sets
 * Varglobales.commandeactuelle and modetemp, and the processing handlers later read
 * commandeactuelle to decide whether binary bytes are processed or only listed as text. Processing
 * appends to a device's processed list, then calls finaliserimport and the graph refresh methods
 * in that order. limitesdepasparcdp finds where the two devices' mean pressure curves cross, then
 * returns the lowest and highest centre-of-pressure points between each pair of crossings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls.Ribbon;
using Visifire.Charts;
using Utility_Class;
using ZendeRia;



namespace Winshoes_wpf
{
    /// <summary>
    /// Logique d'interaction pour MainWinshoe.xaml
    /// </summary>
    public partial class MainWinshoe : System.Windows.Window
    {

        #region ribbon



        #region ribbonbueno

        #region ribbontempsréel
        /// <summary>
        /// Processes the received buffer of the first device of recording 0, then refreshes the
        /// graphs; traitement2_Click does the same for the second device, so a change here usually
        /// belongs there too.
        /// </summary>
        private void traitement_Click(object sender, RoutedEventArgs e)
        {
                Mouse.OverrideCursor = Cursors.Wait;
                Varglobales.effacergraph(false);
                // CompareOrdinal returns 0 only on an exact, case-sensitive match, so any other
                // format string, such as "ASCII", goes down the binary branch.
                if (0 == string.CompareOrdinal("ascii",Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].ModeactuelFormatdata))
                    Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatastringtraite.AddRange(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].traitementascii(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatastring));
                else
                {
                    // After a "list" command the bytes are a text listing, so they are shown in
                    // the list box and nothing is added to listedatabytetraite; finaliserimport
                    // and the graph refresh still run afterwards.
                    if (Varglobales.commandeactuelle == "list")
                    {
                        traitementlistbin(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabyte);
                    }

                   else Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite.AddRange(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].traitementbinaire(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabyte, true));
                }
                // Runs after the processed data has been appended, so the import is finalised on
                // the new samples before the child views and graphs are redrawn.
                Varglobales.leswinshoesparenregistrements[0].finaliserimport();
                reactualisationenfants(true);
                paraaffichagegraph(true, true);
                graphaffichselection();
                Mouse.OverrideCursor = null;
            
        }

        /// <summary>
        /// Same sequence as traitement_Click, but on LesWinshoes[1] of recording 0.
        /// </summary>
        private void traitement2_Click(object sender, RoutedEventArgs e)
        {

            
            Mouse.OverrideCursor = Cursors.Wait;
            Varglobales.effacergraph(false);
            if (0 == string.CompareOrdinal("ascii", Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].ModeactuelFormatdata))
                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].listedatastringtraite.AddRange(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].traitementascii(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].listedatastring));
            else
            {
                if (Varglobales.commandeactuelle == "list")
                {
                    traitementlistbin(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].listedatabyte);
                }
                else Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].listedatabytetraite.AddRange(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].traitementbinaire(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].listedatabyte, true));
            }
            Varglobales.leswinshoesparenregistrements[0].finaliserimport();
            reactualisationenfants(true);
            paraaffichagegraph(true, true);
            graphaffichselection();
            Mouse.OverrideCursor = null;
           
        }

        /// <summary>
        /// Decodes the whole byte list as one ASCII string and adds it to the list box as a single
        /// item, keeping any line breaks inside that item; the byte list itself is left unchanged.
        /// </summary>
        private void traitementlistbin(List<byte> listedatabyteloc)
        {
            string lecontenu = "";
            // Encoding.ASCII turns every byte above 127 into '?', so only 7-bit text comes through
            // as sent.
            lecontenu = Encoding.ASCII.GetString(listedatabyteloc.ToArray());
            Varglobales.Lamesurecontrol.listbox1.Items.Add(lecontenu);
        }
        #endregion


        #region ribbonfichier



        #endregion


        #region ribbonconfig
        private void RibbonGalleryItem_Selected(object sender, RoutedEventArgs e)
        {


            // The item's content text becomes the command itself, so the gallery items must read
            // exactly like the case labels below and like the "list" test in the processing
            // handlers.
            RibbonGalleryItem Laselection =(RibbonGalleryItem) sender;
            Varglobales.commandeactuelle = Laselection.Content.ToString();
            // Clearing the boxes raises their TextChanged handlers when the text was not already
            // empty, so the parameters stored in Varglobales are reset to "" too.
            parametre1.Text = "";parametre2.Text = "";
            // ascii is the default, and only start_online, start_offline, list and editb switch to
            // binaire. A command with no matching case keeps ascii and leaves the status label as
            // it was.
            modetemp = "ascii";
            switch (Varglobales.commandeactuelle)
            {
                case "tc_view":
                    StatusLabel1.Content = "quel est le timecode actuel";
                    break;
                case "tc_reset":
                    StatusLabel1.Content = "Remise a 0 du timecode";
                    break;
                case "mac":
                    StatusLabel1.Content = "Adresse mac bluetooth";
                    break;
                case "help":
                    StatusLabel1.Content = "Liste des commandes disponibles";
                    break;
                case "go":
                    StatusLabel1.Content = "Début enregistrement online ASCII";
                    break;
                case "start_online":
                    StatusLabel1.Content = "Début enregistrement online binaire";
                    modetemp = "binaire";
                    break;
                case "run":
                    StatusLabel1.Content = "Offline spécifique géré par bouton ASCII";
                    break;
                case "start_offline":
                    StatusLabel1.Content = "Offline spécifique géré par bouton binaire";
                    modetemp = "binaire";
                    break;
                case "list":
                    StatusLabel1.Content = "Liste des enregistrements mode simple";
                    modetemp = "binaire";
                    break;
                case "dir":
                   StatusLabel1.Content = "Liste des enregistrements mode ASCII";
                    break;
                case "erase":
                    StatusLabel1.Content = "effacer tous les enregistrements";
                    break;
                case "config":
                    StatusLabel1.Content = "modifier les parametres de config";
                    break;
                case "status":
                    StatusLabel1.Content = "lire les parametres de config";
                    break;
                case "edit":
                    StatusLabel1.Content = "lire un enregistrement en mémoire ascii";
                    break;
                case "editb":
                    StatusLabel1.Content = "lire un enregistrement en mémoire binaire";
                    modetemp = "binaire";
                    break;
                case "sync":
                    StatusLabel1.Content = "synchronisation cable";
                    break;
                case "calibrate":
                    StatusLabel1.Content = "mesure à vide";
                    break;
                case "echo":
                    StatusLabel1.Content = "mode débug ou mode automatique, automatique obligatoire ici";
                    break;
                case "charger_on":
                    StatusLabel1.Content = "Active le chargeur";
                    break;
                case "charger_off":
                    StatusLabel1.Content = "désactive le chargeur";
                    break;
                case "timer":
                    StatusLabel1.Content = "période du timer 5 a 15 ms :10 100hz";
                    break;
                case "tczero_on":
                    StatusLabel1.Content = "Remise zero timecode automatique actif";
                    break;
                case "tczero_off":
                    StatusLabel1.Content = "Pas de remise à zero automatique";
                    break;
                case "sole":
                    StatusLabel1.Content = "num id capteurs ascii,attention manque dernier hex";
                    break;
                case "soleb":
                    StatusLabel1.Content = "num id capteurs";
                    break;
                case "unlock":
                    StatusLabel1.Content = "interdit start online,offline,run,go pendant la charge; commande cachée";
                    break;
                case "configsole":
                    StatusLabel1.Content = "configurer des propriétés semelle registre 0 à 11.configsole n hex1 hex2 hex3 hex4 en ASCII par exemple ( configsole 2 AB 7E 45 A2 ) ";
                    break;
                case "statussole":
                    StatusLabel1.Content = "Lire propriétés semelle registre 0 à 11";
                    break;
            }





        }
        #endregion


        #region ribbonparametres

        /// <summary>
        /// Copies the box text on every change, so Varglobales.parametre1 always matches what is
        /// typed.
        /// </summary>
        private void parametre1_TextChanged(object sender, TextChangedEventArgs e)
        {
            Varglobales.parametre1 =parametre1.Text;
        }

        private void parametre2_TextChanged(object sender, TextChangedEventArgs e)
        {
            Varglobales.parametre2 = parametre2.Text;
        }
        #endregion


        #region ribbongraph



        private void zoomauto_Click(object sender, RoutedEventArgs e)
        {

            // A negative numgraph3Dactif means no recording is active; otherwise it serves as the
            // index into leswinshoesparenregistrements.
            if (Varglobales.numgraph3Dactif>=0) recadrerauto(Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif]);
            else System.Windows.MessageBox.Show(lemanagerderesources.GetString("commdesactiv"));

        }

        /// <summary>
        /// Sets the time range to the full length of the longer of the two devices' processed data,
        /// applies it to the chart's X axis and the slider limits, and then redraws.
        /// </summary>
        public void recadrerauto(unenregistrement cetenregist)
        {
            // Does nothing while the 2D grid has no child; otherwise its first child must be a
            // Chart, or the cast below throws.
            if (Varglobales.legraph2D.grillegraph1.Children.Count > 0)
            {
                double dureemax = 0;
                // Duration is the sample count over freqacq: 1500 and 1200 samples at 100 gives
                // 15. When the counts are equal, the second device's count is used, which gives
                // the same value.
                if (cetenregist.LesWinshoes[0].listedatabytetraite.Count > cetenregist.LesWinshoes[1].listedatabytetraite.Count)
                    dureemax = (double)cetenregist.LesWinshoes[0].listedatabytetraite.Count / Varglobales.freqacq;
                else dureemax = (double)cetenregist.LesWinshoes[1].listedatabytetraite.Count / Varglobales.freqacq;
                Chart legraph = (Chart)Varglobales.legraph2D.grillegraph1.Children[0];
                // The X axis is only rescaled in COURBETEMPS mode, but the slider limits below are
                // set in every mode.
                if (Varglobales.legraph2D.modemanipulation == Modegraph.Modemanipulation.COURBETEMPS)
                {
                    legraph.AxesX[0].AxisMinimum = 0;
                    legraph.AxesX[0].AxisMaximum = dureemax;
                }
                // The limits are written before reactualisationenfants, so the refresh works on
                // the new 0 to dureemax range.
                cetenregist.Limitesslider[0] = 0;
                cetenregist.Limitesslider[1] = dureemax;
                reactualisationenfants(true);
                main.graph2Dautomatique(Personnalisation.parametresactifs.LesAnimations2D);
            }
        }


        /// <summary>
        /// exportation des courbes 3D au format CSV
        /// </summary>
        /// 
        private void Exporter_Click(object sender, RoutedEventArgs e)
        {
            // Always exports recording 0, whichever recording is active.
            Varglobales.leswinshoesparenregistrements[0].exporterdata();
        }
        #endregion


        #region ribbonreseau




        #endregion


        #region ribbonbluethooth

        #endregion


        #region ribboncapteurs


        private void Centrepresscheck_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, and .Value throws if it is null; a check box that is
            // not three-state gives only true or false when clicked.
            Varglobales.cdepvisible = Centrepresscheck.IsChecked.Value;
        }
        #endregion

        #endregion
        private void connecter_but2_Click(object sender, RoutedEventArgs e)
        {
            // The button's Tag holds its state: "Connecter" means the next click connects, and any
            // other value means it disconnects.
            if (connecter_but2.Tag.ToString() == "Connecter")
            {
                StatusLabel1.Content = lemanagerderesources.GetString("connencours");
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                // The port is closed first because SerialPort does not allow PortName to change
                // while the port is open.
                if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.IsOpen) Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.Close();
                // The port name is "COM" followed by the number stored in the numcomWinshoe2
                // setting.
                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.PortName = "COM" + Winshoes_wpf.Properties.Settings.Default.numcomWinshoe2;
                // The tag and image change only when connectmodule returns 1, so a failed attempt
                // leaves the button ready to try again.
                if (connectmodule(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1) == 1)
                {
                    connecter_but2.Tag = "Deconnecter";
                    fond_connectbut2.ImageSource = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/Images/ouiconnect.png"));
                }

                Mouse.OverrideCursor = null;

            }
            else
            {
                // The tag goes back to "Connecter" only when deconnectermodule returns 1, but the
                // image line after it runs either way.
                if (deconnectermodule(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1) == 1) connecter_but2.Tag = "Connecter";
                fond_connectbut2.ImageSource = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/Images/nonconnect.png"));
            }
        }
        private void synchrobut_Click(object sender, RoutedEventArgs e)
        {
            // Synchronises the two devices of recording 0 before finaliserimport, so the finalised
            // data and the redraw use the synchronised samples.
            Varglobales.leswinshoesparenregistrements[0].synchroniserpost();
            Varglobales.leswinshoesparenregistrements[0].finaliserimport();
            reactualisationenfants(true);
            graphaffichselection();
        }

        /// <summary>
        /// Sends the tc_reset command, ended by a carriage return, to both devices so their
        /// timecodes restart together.
        /// </summary>
        private void multisynch_Click(object sender, RoutedEventArgs e)
        {

            modetemp = "ascii";
            // Byte 13 is the carriage return that ends the command on each port.
            byte[] Buffer1 = new byte[] { 13 };
            Varglobales.commandeactuelle = "tc_reset";
            // Both ports must be open; if either is closed, nothing is sent and a message is
            // shown. The non-short-circuit & evaluates both IsOpen checks, which has no side
            // effect.
            if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.IsOpen & Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.IsOpen)
            {
                // Both command texts are written before either terminator, so the two devices get
                // their carriage returns as close together as these calls allow.
                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.Write(Varglobales.commandeactuelle);
                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.Write(Varglobales.commandeactuelle);
                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.Write(Buffer1, 0, Buffer1.Length);
                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.Write(Buffer1, 0, Buffer1.Length);
            }
            else System.Windows.MessageBox.Show(lemanagerderesources.GetString("ouvrezcom"));


        }
        #endregion

        #region eventsappelésparcontrole

        
        #region videocontrol
        /// <summary>
        /// Starts playback. The timer drives it when video is off, in super slow motion, or when
        /// the time slider is outside the video's span; otherwise the video itself plays from the
        /// slider position.
        /// </summary>
        private void playbut_Click(object sender, RoutedEventArgs e)
        {
            if (!leMainWindowVM.Videoenable)
            {
                letimer.Start();
            }
            else
            {
                if (leMainWindowVM.Superralenti)
                {
                    letimer.Start();
                }
                else
                {
                    // The video span is the open interval from SyncroTempsVideo to
                    // SyncroTempsVideo plus frame count over frame rate: an offset of 2 with 300
                    // frames at 30 per second gives 2 to 12.
                    if (Varglobales.Lanalysecontrol.changetempslider2.middleSlider.Value > leMainWindowVM.SyncroTempsVideo & Varglobales.Lanalysecontrol.changetempslider2.middleSlider.Value < leMainWindowVM.SyncroTempsVideo + (double)leMainWindowVM.LeWrapperVideo.nbimagestotaldevideo / (double)leMainWindowVM.LeWrapperVideo.freqdelavideo)
                    {
                        //la lecture ne redémarre plus a zero
                        if (OuvrirVideo(Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].adresseVideo1))
                            {
                                // The offset is parsed with the current culture, so its decimal
                                // separator must match the system settings.
                                leMainWindowVM.SyncroTempsVideo = Convert.ToDouble(leMainWindowVM.Lamesurecourant.Synchrovideo, CultureInfo.CurrentCulture);

                            }
                        // The start frame is (slider minus offset) times the frame rate, cut to an
                        // int: a slider at 5 with offset 2 at 30 frames per second starts at frame
                        // 90, and 3.99 of video time gives 119, not 120.
                        leMainWindowVM.LeWrapperVideo.lecture(leMainWindowVM.Vitesselecture,
                                                    (int)((Varglobales.Lanalysecontrol.changetempslider2.middleSlider.Value - leMainWindowVM.SyncroTempsVideo) * leMainWindowVM.LeWrapperVideo.freqdelavideo));       
                        // Turns off dragging of the middle slider while the video drives playback.
                        Varglobales.Lanalysecontrol.changetempslider2.leRangeVM.MiddleSliderManipEnable = false;
                    }
                    else letimer.Start();
           
                }
            }

        }

        /// <summary>
        /// Stops both the timer and the video, whichever of them was playing.
        /// </summary>
        private void Pausebut_Click(object sender, RoutedEventArgs e)
        {
            letimer.Stop();
            leMainWindowVM.LeWrapperVideo.pause();
        }

        
        #endregion

        #endregion

        #region methodesgraphique
       /// <summary>
       /// dessine la dérivée (vitesse)
       /// </summary>
       /// <param name="lewinshoe"></param>
       /// <param name="numvoie"></param>
       /// <returns></returns>
        private DataPointCollection derivee(Winshoe lewinshoe,int numvoie)
        {
             // Takes channel numvoie from each processed sample, so every sample array must be
             // longer than numvoie.
             List<double> listebrute = new List<double>();
             foreach (double[] indsemelle in lewinshoe.listedatabytetraite){listebrute.Add(indsemelle[numvoie]);} Array brutpos = listebrute.ToArray();
            // Array.CreateInstance fills the array with zeros, so entries the loop skips stay 0.
            Array deriv = Array.CreateInstance(typeof(double), brutpos.Length);
                
                 // Stops two entries before the end, so the last two differences stay 0: values 1,
                 // 4, 9, 16 give 3, 5, 0, 0. An empty list gives an empty collection, and one or
                 // two samples give all zeros.
                 for (int i = 0; i < brutpos.Length - 2; i++)
                {
                    deriv.SetValue((double)brutpos.GetValue(i + 1) - (double)brutpos.GetValue(i), i); // X2 ?X1
                }
                 DataPointCollection resultatderiv = new DataPointCollection();
                 foreach (double valeur in deriv)
                 {
                     // X is the point's index over freqacq, and Y is the raw difference between
                     // neighbouring samples with no time scaling.
                     resultatderiv.Add(new DataPoint() { XValue = (double)resultatderiv.Count / Varglobales.freqacq, YValue = valeur });
                 }
             
                 return resultatderiv;
        }
       /// <summary>
       /// Returns the forward difference of a position array scaled to a rate; the last entry stays
       /// 0, and every element must be a boxed double or the casts throw.
       /// </summary>
       private Array derivee(Array position) {
            Array deriv = Array.CreateInstance(typeof(double), position.Length);

            double ratio = 25.0 / 4100.0;

            for (int i = 0; i < position.Length - 1; i++)
            {
                // Each difference is multiplied by 25/4100 and then divided by 1/freqacq:
                // positions 100 and 264 differ by 164, which becomes 1.0 before the time division.
                deriv.SetValue(((double)position.GetValue(i + 1) - (double)position.GetValue(i)) * ratio / (1 / Varglobales.freqacq), i);
            }
            return deriv;
        }
      
        /// <summary>
        /// renvoi une liste de courts pour graphique, provoque la symétrie si il existe un winshoe 2 check et affiche tous les points correspondants au seuil définit
        /// </summary>
        /// <param name="cetenregistrement"></param>
        /// <param name="numwinshoebase"></param>
        /// <returns></returns>
        private List<List<System.Windows.Point>> limitesdepasparcdp(unenregistrement cetenregistrement, int numwinshoebase)
        {
            

            // numwinshoebase counts devices from 1, and the lists are indexed from 0.
            int numwinshoearg=numwinshoebase - 1;
            bool activation = false;
            

            Chart graphtemp = (Chart)Varglobales.legraph2D.grillegraph1.Children[0];
            List<List<System.Windows.Point>> leretour = new List<List<System.Windows.Point>>();
            // When the chosen device has no processed data, the method returns an empty list.
            if (cetenregistrement.LesWinshoes[numwinshoearg].listedatabytetraite.Count > 0)
            {

                
                
                DataPointCollection Liste1 = new DataPointCollection();
                DataPointCollection ListeDiff1 = new DataPointCollection();
                List<double> Liste1discr = new List<double>();
                List<double> ListeDiff1discr = new List<double>();
                // The mean curves are always built from both devices of recording 0, not from
                // cetenregistrement. Each mean covers the 9 values after element 0 of a sample, so
                // every sample needs at least 10 values.
                foreach (double[] indsemellegauchetrait in Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite)
                {
                    double[] capteurs = new double[9];
                    System.Array.Copy(indsemellegauchetrait, 1, capteurs, 0, 9);
                    double lmoyennereelle = GeneralMethods.moyenne(capteurs);
                    Liste1.Add(new DataPoint() { XValue = (double)Liste1.Count / Varglobales.freqacq, YValue = lmoyennereelle });
                    Liste1discr.Add(lmoyennereelle);
                }
                foreach (double[] indsemelledroittrait in Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].listedatabytetraite)
                {
                    double[] capteurs = new double[9];
                    System.Array.Copy(indsemelledroittrait, 1, capteurs, 0, 9);
                    double lmoyennereelle = GeneralMethods.moyenne(capteurs);
                    ListeDiff1.Add(new DataPoint() { XValue = (double)ListeDiff1.Count / Varglobales.freqacq, YValue = lmoyennereelle });
                    ListeDiff1discr.Add(lmoyennereelle);
                }
                // When activation is true, both mean curves are drawn, blue for the first device
                // and red for the second, after clearing the graph for device 1.
                if (activation)
                {


                    if (numwinshoebase == 1)
                        Varglobales.effacergraph(false);
                    ChartVisifireUtility.SerieclassiqueLine laserie = new ChartVisifireUtility.SerieclassiqueLine(Liste1, true) { Color = new SolidColorBrush(Colors.Blue) };
                    graphtemp.Series.Add(laserie);
                    laserie = new ChartVisifireUtility.SerieclassiqueLine(ListeDiff1, true) { Color = new SolidColorBrush(Colors.Red) };
                    graphtemp.Series.Add(laserie);
                }
                DataPointCollection Liste2 = new DataPointCollection();
                //liste des index qui concorde entre les courbes
                List<int> positionindex = new List<int>();
                // A step limit is a sample where the two mean curves cross. Only indices present
                // in both lists are tested, because the same index i reads both
                // lists. The first and last samples are never tested.
                for (int i = 1; i < Math.Min(Liste1discr.Count, ListeDiff1discr.Count) - 1; i++)
                {
                    //seuil forcé semelle gauche egale au winshoe 1 et semelle droite égale au 2
                    if (cetenregistrement.LesWinshoes[numwinshoearg].indexdebvoie == 0)
                    {                        
                            if ((Liste1discr[i - 1] < ListeDiff1discr[i - 1]) & (Liste1discr[i] > ListeDiff1discr[i]))
                            {
                                // The crossing is placed half a sample back, at (i - 0.5) /
                                // freqacq, at the height of the average of the first device's two
                                // values.
                                Liste2.Add(new DataPoint() { XValue = ((double)i - 0.5 ) / Varglobales.freqacq, YValue = ((Liste1discr[i] + Liste1discr[i - 1]) / 2) });
                                positionindex.Add(i);
                            }                       
                    }
                    else
                    {
                        if ((ListeDiff1discr[i - 1] < Liste1discr[i - 1]) & (ListeDiff1discr[i] > Liste1discr[i]))
                        {
                            Liste2.Add(new DataPoint() { XValue = ((double)i - 0.5) / Varglobales.freqacq, YValue = ((Liste1discr[i] + Liste1discr[i - 1]) / 2) });
                            positionindex.Add(i);
                        }
                    }

                }
                if (activation)
                {
                    ChartVisifireUtility.SerieclassiqueLine lerenduunecross = new ChartVisifireUtility.SerieclassiqueLine(Liste2, false);
                    lerenduunecross.Color = new SolidColorBrush(Colors.Transparent);
                    lerenduunecross.MarkerEnabled = true;
                    if (numwinshoebase == 1)
                        lerenduunecross.MarkerColor = new SolidColorBrush(Colors.Green);
                    else lerenduunecross.MarkerColor = new SolidColorBrush(Colors.HotPink);
                    graphtemp.Series.Add(lerenduunecross);

                }
                DataPointCollection CDPcourt = new DataPointCollection();
                List<double> sigbrutdiscr = new List<double>();
                Point coordpriorite = new Point();
                for (int k = 0; k < cetenregistrement.LesWinshoes[numwinshoearg].listedatabytetraite.Count; k++)
                {


                    // Takes the centre of pressure of sample k, using only sensors above the seuil
                    // setting.
                    DataPoint result = Varglobales.barycentrepression(cetenregistrement,numwinshoebase,k, Winshoes_wpf.Properties.Settings.Default.seuil);
                    // A NaN result is replaced by the last valid point, or by (0, 0) if no valid
                    // point has come yet, so the curve has no gaps.
                    if (double.IsNaN((double)result.XValue) | double.IsNaN(result.YValue))
                    {
                        result = new DataPoint()
                        {
                            XValue = coordpriorite.X,
                            YValue = coordpriorite.Y
                        };
                    }
                    else coordpriorite = new Point()
                    {
                        X = (double)result.XValue,
                        Y = result.YValue
                    };

                    // The Y value is flipped against the sensor grid height nbcase.Y of recording
                    // 0: a height of 20 and a barycentre at 6 give 14.
                    CDPcourt.Add(new DataPoint() { XValue = (double)k / Varglobales.freqacq, YValue = Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.nbcase.Y - result.YValue });
                    sigbrutdiscr.Add(Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.nbcase.Y - result.YValue);

                }
                if (activation)
                {
                    ChartVisifireUtility.SerieclassiqueLine lebarycentre = new ChartVisifireUtility.SerieclassiqueLine(CDPcourt, true) { Color = new SolidColorBrush(Colors.Black) };
                    graphtemp.Series.Add(lebarycentre);
                }

                List<System.Windows.Point> listeposretour1noms = new List<System.Windows.Point>();
                List<System.Windows.Point> listeposretour2noms = new List<System.Windows.Point>();
                // Each pair of neighbouring crossings bounds a span [start, end) where the lowest
                // and highest flipped barycentre values are found; n crossings give n - 1 points
                // of each kind.
                for (int i = 0; i < positionindex.Count - 1; i++)
                {
                    double idinmax = 0;
                    int numerominmax = 0;
                    // Starting at 0 and 4096 means a span with no value above 0 keeps index 0 as
                    // its maximum, and a span with no value below 4096 keeps index 0 as its
                    // minimum.
                    double idinmin = 4096;
                    int numerominmin = 0;
                    for (int k = positionindex[i]; k < positionindex[i + 1]; k++)
                    {
                        if (sigbrutdiscr[k] > idinmax)
                        {
                            idinmax = sigbrutdiscr[k];
                            numerominmax = k;
                        }
                        if (sigbrutdiscr[k] < idinmin)
                        {
                            idinmin = sigbrutdiscr[k];
                            numerominmin = k;
                        }
                    }
                    // Points are stored as time, index over freqacq, and value times 10.
                    listeposretour1noms.Add(new System.Windows.Point() { X = ((double)numerominmin / Varglobales.freqacq), Y =( sigbrutdiscr[numerominmin]*10)});
                    listeposretour2noms.Add(new System.Windows.Point() { X = ((double)numerominmax / Varglobales.freqacq), Y = (sigbrutdiscr[numerominmax] * 10) });

                }
                List<System.Windows.Point> listeposretour1 = new List<System.Windows.Point>();
                List<System.Windows.Point> listeposretour2 = new List<System.Windows.Point>();
                int premieretochigore = 0;
                // Finds the first maximum that comes after the first minimum, so each minimum is
                // paired with a later maximum. If there is none, the offset stays 0 and the pairs
                // are not shifted.
                for (int i = 0; i < listeposretour2noms.Count; i++)
                { if (listeposretour2noms[i].X > listeposretour1noms[0].X) { premieretochigore = i; break; } }
                for (int i = 0; i < listeposretour1noms.Count; i++)
                {
                    // Pairs that would run past the end of the maxima are dropped. With minima at
                    // 1, 2 and 3 and maxima at 0.5, 1.5 and 2.5, the offset is 1, giving the pairs
                    // (1, 1.5) and (2, 2.5), and the third minimum is dropped.
                    if ((i + premieretochigore) < listeposretour2noms.Count)
                    {
                        listeposretour1.Add(listeposretour2noms[i + premieretochigore]);
                        listeposretour2.Add(listeposretour1noms[i]);
                    }
                }
                // The result holds the minima first and the matching maxima second, always of
                // equal length.
                leretour.Add(listeposretour2);
                leretour.Add(listeposretour1);
            }
            return leretour;
        }
        #endregion
       
    }
}
