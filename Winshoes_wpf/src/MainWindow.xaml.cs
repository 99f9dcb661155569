/*
 * Part of the main window's code-behind. It covers three areas: a recording timer callback that
 * detects stalled frame reception on two serial devices, the comparison view that holds several
 * imported recordings side by side, and the 2D analysis redraw. All state is shared through the
 * static Varglobales lists and the leMainWindowVM view model.
 * Varglobales.leswinshoesparenregistrements holds the recordings, and Varglobales.numgraph3Dactif
 * holds the selected index, where a negative value means "all recordings". Comparison entries flow
 * in this order: import from the database, ajoutgraph3Dcompare appends a docked pane,
 * changeselectionmultiple highlights the entry, and graph2Dautomatique redraws the charts. The
 * file ends with serial connect and disconnect helpers that return 1 on success and 0 otherwise.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO.Ports;
using System.Xml.Serialization;
using Winshoes_wpf;
using Visifire.Charts;
using Microsoft.Win32;
using System.Windows.Threading;
using ZalvaNex;
using System.Threading;
using Utility_Class;
using System.Data;
using System.Windows.Controls.Ribbon;
using Ionic.Zip;
using System.Timers;
using System.Windows.Media.Media3D;
using Xceed.Wpf.AvalonDock.Layout;
using System.ComponentModel;
using System.Resources;
using System.Runtime;
using InitBdd_winshoe;


using System.Drawing;
using Point = System.Windows.Point;
using SUT.PrintEngine;
using SUT.PrintEngine.Utils;
using Personnalisation;


using BDD_winshoeV2;

using win = Winshoes_wpf;

namespace Winshoes_wpf
{
    /// <summary>
    /// Logique d'interaction pour MainWinshoe.xaml
    /// </summary>
    public partial class MainWinshoe : Window
    {
        //-------------------------------------------------- GESTION CHRONO
        void OnChronoEvent(Object source, ElapsedEventArgs e)
        {
            // Each call adds one to the counter, and the counter is then read as a number of
            // seconds for the elapsed-time display below.
            Varglobales.tempsecoule++;
            TimeSpan t = TimeSpan.FromSeconds(Varglobales.tempsecoule);
            // ladiff is the number of frames device 0 received since the previous tick;
            // derntrameencours holds the count seen at that tick. For example, a previous count of
            // 1200 and a current count of 1290 give 90, and 0 means no new frame arrived during
            // this tick.
            int ladiff = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].leregistreWinshoe.Lenbtramerecu - derntrameencours;
            int ladiff2 = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].leregistreWinshoe.Lenbtramerecu - derntrameencours2;
            // The stored counts are updated only after both differences are computed; updating
            // them first would make every difference zero.
            derntrameencours = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].leregistreWinshoe.Lenbtramerecu;
            derntrameencours2 = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].leregistreWinshoe.Lenbtramerecu;
            // framerate is the number of 3D frames drawn since the last tick; derntrameaff3D is
            // refreshed at the end of this method.
            int framerate = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0]._nbtrame3daffich - derntrameaff3D;

            // Stall test. & binds tighter than |, so this is four alternatives ORed together and
            // the whole group is ANDed with "more than five ticks elapsed". The non-short-circuit
            // operators evaluate every operand. A device in Treel mode counts as stalled only once
            // it has received at least one frame. Otherwise it counts as stalled while its
            // download (TelechargementTermine) is unfinished. A stall on either device triggers
            // the block.
            if (Varglobales.tempsecoule > 5 &
                (ladiff == 0 & Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].Treel & Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].leregistreWinshoe.Lenbtramerecu != 0 |
                 ladiff == 0 & !Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].Treel & !TelechargementTermine[0] |
                 ladiff2 == 0 & Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].Treel & Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].leregistreWinshoe.Lenbtramerecu != 0 |
                 ladiff2 == 0 & !Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].Treel & !TelechargementTermine[1]))
            {
                // The timer is stopped first so that no further ticks repeat this test while the
                // blocking dialogs below are open.
                Chrono.Stop();
                // ResourceManager.GetString without an explicit culture uses CurrentUICulture, so
                // the texts fetched on this timer thread follow the thread's culture.
                Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
                
                // If device 0 is not in Treel mode, the download was interrupted: ports are closed
                // and the user is only informed. In Treel mode the signal was lost, and the user
                // is offered a reconnection.
                if (!Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].Treel)
                {
                   // Controls and view-model properties are changed through the window's
                   // dispatcher. The queued work runs asynchronously and may run after the message
                   // box below has already appeared.
                   this.Dispatcher.BeginInvoke(new ThreadStart(() =>
                    {
                        if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.IsOpen)
                        {
                            Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.Close();
                        }
                        if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.IsOpen)
                        {
                            Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.Close();
                        }
                       this.analysegrid.Visibility = Visibility.Hidden;

                        // All six ribbon flags are re-enabled and the connection group is unlocked
                        // so a new connection can be started.
                        leMainWindowVM.Ribbontabenable(true, true, true, true, true, true);
                        leMainWindowVM.Assistantconnexiongroup = true;
                        leMainWindowVM.Pretaenrwinshoe = true;
                        
                    }));
                   
                    // This message box is shown from the handler's own thread and blocks it until
                    // the user dismisses it.
                    MessageBox.Show(lemanagerderesources.GetString("telecharginterup") + " !" + Environment.NewLine + lemanagerderesources.GetString("attendre10s") + Environment.NewLine + lemanagerderesources.GetString("sereconnecter"));

                   
                }
                else {
                    // The wait cursor set here is cleared by the second dispatcher call below.
                    // Both are queued on the same dispatcher in that order, so the cursor is set
                    // and then reset.
                    this.Dispatcher.BeginInvoke(new ThreadStart(() =>
                {
                    

                    leMainWindowVM.Ribbontabenable(true, true, true, true, true, true);
                    leMainWindowVM.Assistantconnexiongroup = true;
                    leMainWindowVM.Pretaenrwinshoe = true;
                    Mouse.OverrideCursor = Cursors.Wait;

                }));


                    // The ports are closed directly on this thread, not through the dispatcher,
                    // before the user is asked about reconnecting.
                    if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.IsOpen)
                        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.Close();
                    if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.IsOpen)
                        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.Close();

                        this.Dispatcher.BeginInvoke(new ThreadStart(() =>
                       {
                           Mouse.OverrideCursor = null;



                       }));
                        // Frame indices of both devices restart from zero before any reconnection.
                        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].Numtrameencours = 0;

                        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].Numtrameencours = 0;

                    // Yes reopens the ports and resumes monitoring. No restores the idle ribbon
                    // state.
                    MessageBoxResult result = MessageBox.Show(lemanagerderesources.GetString("signalperdu") + " ?", lemanagerderesources.GetString("signal"), MessageBoxButton.YesNo,
                            MessageBoxImage.Warning);

                         
                    // Only device 0's error counter is reset here.
                    Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].nberreurrecup = 0;
                    if (result == MessageBoxResult.Yes)
                    {
                        try
                        {
                            // Device 0's port is always reopened. Device 1's port is reopened only
                            // when the first recording's 3D surface is in "2P" mode. tempsecoule
                            // is not reset, so the five-tick grace period does not apply again:
                            // the next tick with no new frame stops the timer once more.
                            Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.Open();

                            if (Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.ModeActuelLoc == "2P") Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.Open();
                                
                            // While recording resumes, only the third ribbon flag stays enabled.
                            leMainWindowVM.Ribbontabenable(false, false, true, false, false, false);
                            leMainWindowVM.Assistantconnexiongroup = false;
                            Chrono.Start();
                        }
                        catch
                        {
                            // Any exception from opening a port lands here. The dispatcher
                            // restores the idle ribbon, clears the end-of-recording button and
                            // warns the user, while the data-wait flags are cleared directly on
                            // this thread.
                            this.Dispatcher.BeginInvoke(new ThreadStart(() =>
                            {
                                leMainWindowVM.Ribbontabenable(true, true, true, true, true, true);
                                leMainWindowVM.Assistantconnexiongroup = true;
                                leMainWindowVM.Pretaenrwinshoe = true;
                                leMainWindowVM.Finenregistrbut = false;
                                MessageBox.Show(lemanagerderesources.GetString("connexionechoue"), lemanagerderesources.GetString("connexion"), MessageBoxButton.OK, MessageBoxImage.Warning);

                                
                            }));
                            


                            // The second device's flag is cleared only in "2P" mode, matching the
                            // ports that were reopened.
                            Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].AttendreData = false;

                            if (Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.ModeActuelLoc == "2P") Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].AttendreData = false;
                            
                        }
                    
                    }
                    else{
                        // Declining reconnection clears the wait flags and restores the idle
                        // ribbon. Chrono.Stop repeats the stop done at the start of the stall
                        // block.
                        this.Dispatcher.BeginInvoke(new ThreadStart(() =>
                        {
                            Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].AttendreData = false;

                            if (Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.ModeActuelLoc == "2P")
                            {
                                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].AttendreData = false;

                            }
                            leMainWindowVM.Ribbontabenable(true, true, true, true, true, true);
                           
                            leMainWindowVM.Assistantconnexiongroup = true;
                            leMainWindowVM.Pretaenrwinshoe = true;
                            leMainWindowVM.Finenregistrbut = false;
                            Chrono.Stop();
                           
                        }));
                        }
                }//fin du else correspondant à if (!Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].Treel)
                

         
        }

            // The status label is refreshed on every tick, stalled or not. t.Minutes and t.Seconds
            // are the TimeSpan components formatted with two digits: 125 ticks display as "02 min
            // :05 sec".
            this.Dispatcher.BeginInvoke(new ThreadStart(() =>
            {

                if (leMainWindowVM.Editeurvisible)
                {
                    // The editor view adds ladiff divided by 3 using integer division, so 100
                    // gives 33, and also the 3D frames drawn during this tick.
                    StatusLabel1.Content = "Temps d'enregistrement: " + String.Format("{0:D2} min :{1:D2} sec nb trames traitées /s: " + (ladiff / 3).ToString() +" Nombre trames affichées 3D /s: "+framerate +"", t.Minutes, t.Seconds);
                }
                else
                {
                    StatusLabel1.Content = lemanagerderesources.GetString("tempsenregistr") + ": " + String.Format("{0:D2} min :{1:D2} sec", t.Minutes, t.Seconds);
                }

            }));

            // The lambda above already captured framerate as a local, so updating the reference
            // count here after queuing it does not change the displayed value.
            derntrameaff3D = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0]._nbtrame3daffich;
        }





        //-----------------------------------------------GESTION DE LA MULTIMESURE


       
        #region Evenement multi comparaison


       

        private void ScrollBarElement_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The first child of grillegraph1 must be a Visifire Chart; otherwise the cast throws.
            // The chart's actual X-axis bounds are copied to the range slider's thumbs.
            Chart chart = (Chart)Varglobales.legraph2D.grillegraph1.Children[0];
            Varglobales.Lanalysecontrol.changetempslider2.UpperSlider.Value = (double)chart.AxesX[0].ActualAxisMaximum;
            Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Value = (double)chart.AxesX[0].ActualAxisMinimum;
        }

        private void MainWindow_OnZoom(object sender, AxisZoomEventArgs e)
        {
            
        }

        /// <summary>
        /// Lets the user pick a stored measurement, imports it as a new recording and adds it to
        /// the comparison layout as its own pane.
        /// </summary>
        private void ouverturemultiple_Click(object sender, RoutedEventArgs e)
       {
           


            // The picker opens on the current patient and exam, with patient selection enabled and
            // deletion hidden.
            MesureUC Laselectionmesures = new MesureUC(_contextEntity, leMainWindowVM.LePatientCourant, leMainWindowVM.Lexamencourant);
            Laselectionmesures.lamesureVM.SelectionpatientVisible = true;
            Laselectionmesures.lamesureVM.SupprimVisible = false;

            IHMbase Lafenetreselectionmesures = new IHMbase(Laselectionmesures);
            Lafenetreselectionmesures.titre.Text = lemanagerderesources.GetString("chargmescomp") ;
            Lafenetreselectionmesures.Width = 770;
            // A true dialog result means the user accepted; nothing happens if no measurement was
            // chosen.
            if ((bool)Lafenetreselectionmesures.ShowDialog())
            {
 
                    if (Laselectionmesures.lamesureVM.MesureCourant != null)
                    {
                        // The constructor receives the current count, which equals the index the
                        // entry gets when ajoutgraph3Dcompare appends it.
                        unenregistrement ceregistrement = new unenregistrement(Varglobales.leswinshoesparenregistrements.Count);
                        // The pane title combines last name, first name, exam date ("d", short
                        // date) and measurement time ("t", short time). Both formats follow the
                        // current culture.
                        ceregistrement.nomfichierorigine = String.Format("{0} {1} . {2}  {3} ", Laselectionmesures.lamesureVM.MesureCourant.ExamenSet.PatientSet.Nom, Laselectionmesures.lamesureVM.MesureCourant.ExamenSet.PatientSet.Prenom,
                                                                                 Laselectionmesures.lamesureVM.MesureCourant.ExamenSet.Date.ToString("d"), Laselectionmesures.lamesureVM.MesureCourant.Heure.ToString("t"));
                       
                        

                        ceregistrement.commentaire = Laselectionmesures.lamesureVM.MesureCourant.Commentaire;
                        // The data is loaded with the unit-system coefficient. If the import
                        // fails, nothing is added and no message is shown.
                        bool ok = ceregistrement.importdataBDD(_contextEntity, Laselectionmesures.lamesureVM.MesureCourant, leMainWindowVM.Coefdusystemedunite);
                        if (ok)
                        {
                            ajoutgraph3Dcompare(ceregistrement);
                            if (ok)
                            {
                                // The children are refreshed, then the 2D charts are redrawn using
                                // the 2D animation setting from the active parameters.
                                reactualisationenfants(false);graph2Dautomatique(Personnalisation.parametresactifs.LesAnimations2D);
                            }

                        }



                    }
            }
        }
        /// <summary>
        /// Resets the comparison to the base entry 0 and imports the current measurement as entry
        /// 1.
        /// </summary>
        private void AjoutMesureEncoursComparaison()
        {
            if (leMainWindowVM.Lamesurecourant != null)
            {
                    // Entries are removed from the end down to index 1, which keeps the remaining
                    // indices valid during RemoveAt. With 4 entries, indices 3, 2 and then 1 are
                    // removed, and entry 0 is kept.
                    for (int i = Varglobales.leswinshoesparenregistrements.Count - 1; i > 0; i--)
                    {
                        
                        Varglobales.leswinshoesparenregistrements.RemoveAt(i);
                    }
                    // Entry 1 becomes active here. It falls back to entry 0 if the import below
                    // fails.
                    Varglobales.numgraph3Dactif = 1;
                    multimodecheckbx.IsChecked = false;
                    unenregistrement ceregistrement = new unenregistrement(Varglobales.leswinshoesparenregistrements.Count);
                    ceregistrement.nomfichierorigine = String.Format("{0} {1} . {2}  {3} ", leMainWindowVM.Lamesurecourant.ExamenSet.PatientSet.Nom, leMainWindowVM.Lamesurecourant.ExamenSet.PatientSet.Prenom,
                                                                             leMainWindowVM.Lamesurecourant.ExamenSet.Date.ToString("d"), leMainWindowVM.Lamesurecourant.Heure.ToString("t"));
                    ceregistrement.commentaire =leMainWindowVM.Lamesurecourant.Commentaire;

                    bool ok = ceregistrement.importdataBDD(_contextEntity,leMainWindowVM.Lamesurecourant, leMainWindowVM.Coefdusystemedunite);
                    if (ok)
                    {
                        ajoutgraph3Dcompare(ceregistrement);
                        if (ok)
                        {
                            reactualisationenfants(false); graph2Dautomatique(Personnalisation.parametresactifs.LesAnimations2D);
                        }

                    }
                    else
                    {
                        Varglobales.numgraph3Dactif = 0;
                    }
                

                // These steps run whenever a current measurement exists, even when the import
                // failed.
                effacerfondsliderappui();//pour laisser la possibilité de rejouer les miniatures
                laminiature.Visibility = Visibility.Visible;
                typeunitecbox.IsEnabled = false;
                leMainWindowVM.Ribbontabenable(true, true, true, true, true, true);

            }

        }
        


        /// <summary>
        /// Appends a recording, selects it, subscribes its click handlers once, and wraps its view
        /// in a new docked pane.
        /// </summary>
        private void ajoutgraph3Dcompare(unenregistrement cetenregistrement)
        {
            if (Varglobales.leswinshoesparenregistrements.Count > 0)
            {
               
                multimodecheckbx.IsChecked = false;
                // Highlights are cleared on entries 1 and up before the new entry is highlighted.
                // Entry 0 is never touched here.
                if (Varglobales.numgraph3Dactif >= 0)
                {
                    for (int j = 1; j < Varglobales.leswinshoesparenregistrements.Count; j++)
                    {
                        Varglobales.leswinshoesparenregistrements[j].legraph3D.Background = null;
                    }
                }
            }
            Varglobales.leswinshoesparenregistrements.Add(cetenregistrement);

            // The new entry is selected by its index. If numgraph3Dactif already equals that
            // index, changeselectionmultiple takes its else branch and only redraws without
            // animation. This is the case after AjoutMesureEncoursComparaison sets the index to 1
            // and the entry lands at index 1.
            changeselectionmultiple(Varglobales.leswinshoesparenregistrements.Count - 1);
            // The flag keeps the handler from being subscribed twice if the same recording is
            // added again. The 3D graph and the force surface share one handler.
            if (!cetenregistrement.legraph3D.evennementclicsouscrit)
            {
                cetenregistrement.legraph3D.MouseDown +=new MouseButtonEventHandler(legraph3DouSurfforce_MouseDown);
                cetenregistrement.lasurfaceforce.MouseDown +=new MouseButtonEventHandler(legraph3DouSurfforce_MouseDown);
                cetenregistrement.legraph3D.evennementclicsouscrit = true;
            }
            LayoutAnchorablePane pane = new LayoutAnchorablePane();
            LayoutAnchorable docanchorable = new LayoutAnchorable();
            docanchorable.Title = cetenregistrement.legraph3D.Tag.ToString() + ") " + cetenregistrement.nomfichierorigine + "   // " + cetenregistrement.commentaire;
            docanchorable.CanHide = false;
            docanchorable.CanAutoHide = false;
            // VisuType 1 shows the 3D graph and 2 shows the force surface. Any other value leaves
            // the pane without content.
            switch (cetenregistrement.VisuType)
            {
                case 1:
                    docanchorable.Content = cetenregistrement.legraph3D;
                    break;
                case 2:
                    docanchorable.Content = cetenregistrement.lasurfaceforce;
                    break;
                default:
                    break;
            }

            pane.Children.Add(docanchorable);

            // Each recording gets its own pane in the comparison control's document group. CanHide
            // and CanAutoHide are false, so the user cannot hide the pane.
            Varglobales.lacomparecontrol.lelayoutdocumentgroup.Children.Add(pane);

        }


        private void lelayoutdocument_Hiding(object sender, CancelEventArgs e)
        {
            
        }

        /// <summary>
        /// Selects the recording whose 3D graph or force surface was clicked, using the index
        /// stored in the sender's Tag. Clicks are ignored while the "all recordings" mode (negative
        /// index) is active. Any exception, for example a Tag that is not an int, is swallowed.
        /// </summary>
        void legraph3DouSurfforce_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (Varglobales.numgraph3Dactif >= 0)
                {
                    multimodecheckbx.IsChecked = false;
                    int indexdelenvoyeur = 0;
                    // GetType() is compared exactly, so a subclass of either control keeps the
                    // default index 0.
                    if (sender.GetType() == typeof(Graphique3D))
                    {
                        Graphique3D legraphcheck3D = (Graphique3D)sender;
                        indexdelenvoyeur = (int)legraphcheck3D.Tag;
                    }
                    if (sender.GetType() == typeof(SurfaceForce))
                    {
                        SurfaceForce lasurfacecheck = (SurfaceForce)sender;
                        indexdelenvoyeur = (int)lasurfacecheck.Tag;
                    }

                    changeselectionmultiple(indexdelenvoyeur);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// A non-negative index selects one recording. A negative index switches to "all
        /// recordings" mode, which graph2Dautomatique reads from numgraph3Dactif.
        /// </summary>
        void changeselectionmultiple(int indexdelenvoyeur)
        {
            int borne ;
            if (indexdelenvoyeur >= 0)
            {
                if (Varglobales.numgraph3Dactif != indexdelenvoyeur)
                {
                    // The test is > 0, so entry 0's background is never cleared here. Example:
                    // with entry 2 active, clicking entry 3 clears 2, highlights 3 and redraws
                    // with the animation setting.
                    if (Varglobales.numgraph3Dactif > 0)
                    {
                        
                        Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].lasurfaceforce.Background = null;
                        Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].legraph3D.Background = null;

                    }
                    Varglobales.numgraph3Dactif = indexdelenvoyeur;

                    Varglobales.leswinshoesparenregistrements[indexdelenvoyeur].lasurfaceforce.Background =new SolidColorBrush(Varglobales.lacouleur);
                    Varglobales.leswinshoesparenregistrements[indexdelenvoyeur].legraph3D.Background = new SolidColorBrush(Varglobales.lacouleur);
                    reactualisationenfants(false);
                    graph2Dautomatique(Personnalisation.parametresactifs.LesAnimations2D);
                }
                else {

                    // Clicking the already-active entry only redraws the 2D charts, without
                    // animation.
                    graph2Dautomatique(false);
                }
            }
            else
            {

                // In "all" mode every highlight from entry 1 up is removed, and the negative index
                // is stored as the active one.
                borne = Varglobales.leswinshoesparenregistrements.Count;
                for (int h = 1; h < borne; h++)
                {
                    Varglobales.leswinshoesparenregistrements[h].lasurfaceforce.Background = null;
                    Varglobales.leswinshoesparenregistrements[h].legraph3D.Background = null;
                }
                Varglobales.numgraph3Dactif = indexdelenvoyeur;


            } 

        }
        #endregion
        #region changement 2D commun
        /// <summary>
        /// Redraws the 2D analysis for the current modeanalyse. With a selected recording, only
        /// that recording is drawn and its 3D overlay and background image are set. In "all" mode,
        /// each recording is drawn over the range of the analysis control's time slider.
        /// </summary>
        public void graph2Dautomatique(bool animation2D = false)
        {
            Uri imageanalys = null;
            if (Varglobales.numgraph3Dactif >= 0)
            {
               
                // In the "all" branch below, 11 is passed for the modes that then call
                // gerernbgraph2D and 10 for the others. The single-recording branch always passes
                // 10.
                Varglobales.legraph2D.parametrernbgraphbinaire(10, false);


                switch (Varglobales.legraph2D.modeanalyse)
                {
                    // Modes that set an image URI get that picture as the background of the 3D
                    // info panel. Modes that set null clear it.
                    case Modegraph.Modeanalyse.TEMPSACTIVATION:
                        Varglobales.legraph2D.tempspression(Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif], animation2D);
                        imageanalys = new Uri("pack://application:,,,/Images/-RT-03.png");
                        break;

                    case Modegraph.Modeanalyse.PAPILLON:

                        // The butterfly view uses the recording's own Limitesslider range and the
                        // boulepapillon setting, and ignores animation2D.
                        Varglobales.legraph2D.barypapillon(Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif], Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].Limitesslider[0], Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].Limitesslider[1], true, Winshoes_wpf.Properties.Settings.Default.boulepapillon);
                        Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].legraph3D.bar3Dactive = true;

                        // Recomputes the sensor values at the current frame so the 3D bars and
                        // color gradient show that frame.
                        Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].calculcapteursactuels(Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].numtrameactuelle, true);

                        Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].legraph3D.degradevisible(true);

                        imageanalys = null;
                        break;
                    case Modegraph.Modeanalyse.MAXPRESSIONCAPT:

                        // The second argument selects the statistic: 1 here for the maximum per
                        // sensor, 0 below for the mean.
                        Varglobales.legraph2D.MoyMaxparcaptfunc(Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif], 1, animation2D);

                        imageanalys = new Uri("pack://application:,,,/Images/pression-capteur-03.png");
                        break;
                    case Modegraph.Modeanalyse.MOYPRESSCAPT:
                        Varglobales.legraph2D.MoyMaxparcaptfunc(Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif], 0, animation2D);
                        imageanalys = new Uri("pack://application:,,,/Images/pression-capteur-03.png");
                        break;

                    case Modegraph.Modeanalyse.PRESSIONCAPT:
                        Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].legraph3D.bar3Dactive = true;

                        Varglobales.legraph2D.afficherlespressions(true);
                        imageanalys = null;
                        break;

                    case Modegraph.Modeanalyse.MOYPRESSIONPIED:

                        Varglobales.legraph2D.moyennepressionparpied(Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif], animation2D);
                        Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].calculcapteursactuels(Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].numtrameactuelle, true);
                        Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].legraph3D.bar3Dactive = true;
                        Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].legraph3D.degradevisible(true);
                        imageanalys = null;
                        break;
                    case Modegraph.Modeanalyse.IMPULSE:

                        Varglobales.legraph2D.impulse(Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif], animation2D);
                        // IMPULSE turns the 3D bars off. TEMPSACTIVATION and the two per-sensor
                        // modes leave bar3Dactive as it was.
                        Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].legraph3D.bar3Dactive = false;
                        imageanalys = new Uri("pack://application:,,,/Images/impulse-03.png");
                        break;
                    case Modegraph.Modeanalyse.CDPXY:
                        Varglobales.legraph2D.cdpXYaffiche(Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif], Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].Limitesslider[0], Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].Limitesslider[1], true, animation2D);
                        Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].calculcapteursactuels(Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].numtrameactuelle, true);
                        Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].legraph3D.bar3Dactive = true;
                        Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].legraph3D.degradevisible(true);
                        imageanalys = null;
                        break;
                    case Modegraph.Modeanalyse.CDPYFT:
                        Varglobales.legraph2D.Yft(animation2D);

                        Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].calculcapteursactuels(Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].numtrameactuelle, true);
                        Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].legraph3D.bar3Dactive = true;
                        Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].legraph3D.degradevisible(true);
                        imageanalys = null;
                        break;
                    case Modegraph.Modeanalyse.CDPXFT:
                        Varglobales.legraph2D.Xft(animation2D);

                        Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].calculcapteursactuels(Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].numtrameactuelle, true);
                        Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].legraph3D.bar3Dactive = true;
                        Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].legraph3D.degradevisible(true);
                        imageanalys = null;
                        break;

                }

                // One brush is shared by the active graph's info panel and by the mouse-follow
                // panel of every entry from index 1. Entry 0's suitsouris is not changed.
                if (imageanalys != null)
                {
                    System.Windows.Media.ImageBrush laimg = new ImageBrush();
                    laimg.ImageSource = (ImageSource)(new BitmapImage(imageanalys));
                    laimg.Stretch = Stretch.Fill;
                    Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].legraph3D.infocalc3Daffich.Background = laimg;

                    for (int h = 1; h <Varglobales.leswinshoesparenregistrements.Count(); h++)
                    {
                        Varglobales.leswinshoesparenregistrements[h].legraph3D.suitsouris.Background = laimg;
    
                    }
                    
                }
                else
                {
                    Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].legraph3D.infocalc3Daffich.Background = null;
                    for (int h = 1; h < Varglobales.leswinshoesparenregistrements.Count(); h++)
                    {
                        Varglobales.leswinshoesparenregistrements[h].legraph3D.suitsouris.Background = null;

                    }
                }
            }
            else
            {
                // MAXPRESSIONCAPT has no case here, so in "all" mode nothing is redrawn for it.
                switch (Varglobales.legraph2D.modeanalyse)
                {
                    case Modegraph.Modeanalyse.TEMPSACTIVATION:
                        Varglobales.legraph2D.parametrernbgraphbinaire(11, false);
                        
                        Varglobales.legraph2D.tempspressiontous(Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Value, Varglobales.Lanalysecontrol.changetempslider2.UpperSlider.Value, animation2D);
                        Varglobales.legraph2D.gerernbgraph2D();
                        break;

                    case Modegraph.Modeanalyse.PAPILLON:
                        Varglobales.legraph2D.parametrernbgraphbinaire(10, false);
                        // If any comparison entry from index 1 is not in "2P" mode, the
                        // center-of-pressure XY view is used instead of the butterfly. With only
                        // entry 0 present, the loop does not run and barypapillontous is drawn.
                        bool pasde2P = false;
                        for (int h = 1; h <  Varglobales.leswinshoesparenregistrements.Count ; h++)
                        {
                            if (Varglobales.leswinshoesparenregistrements[h].legraph3D.graphSurface.ModeActuelLoc != "2P") pasde2P = true;

                        }
                        if (pasde2P)
                        {
                            Varglobales.legraph2D.cdpXYaffichetous(0, 0, true);
                        }
                        else {
                            Varglobales.legraph2D.barypapillontous(Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Value, Varglobales.Lanalysecontrol.changetempslider2.UpperSlider.Value);
                        
                        }
                       
                        break;
                    case Modegraph.Modeanalyse.MOYPRESSCAPT:
                        Varglobales.legraph2D.parametrernbgraphbinaire(11, false);
                        Varglobales.legraph2D.moyenneparcaptfunctous(animation2D);
                        Varglobales.legraph2D.gerernbgraph2D();
                        break;

                    case Modegraph.Modeanalyse.PRESSIONCAPT:
                        Varglobales.legraph2D.parametrernbgraphbinaire(10, false);
                        // Only the X-axis range of an existing chart is narrowed to the slider
                        // bounds. Without a chart, nothing changes.
                        if (Varglobales.legraph2D.grillegraph1.Children.Count > 0)
                        {
                            Visifire.Charts.Chart chart = ((Visifire.Charts.Chart)Varglobales.legraph2D.grillegraph1.Children[0]);
                            chart.AxesX[0].AxisMinimum = Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Value;
                            chart.AxesX[0].AxisMaximum = Varglobales.Lanalysecontrol.changetempslider2.UpperSlider.Value;
                        }
                        break;

                    case Modegraph.Modeanalyse.MOYPRESSIONPIED:
                        Varglobales.legraph2D.parametrernbgraphbinaire(11, false);
                        Varglobales.legraph2D.moyennepressionparpiedtous(Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Value, Varglobales.Lanalysecontrol.changetempslider2.UpperSlider.Value, animation2D);
                        Varglobales.legraph2D.gerernbgraph2D();
                        break;
                    case Modegraph.Modeanalyse.IMPULSE:
                        Varglobales.legraph2D.parametrernbgraphbinaire(11, false);
                        Varglobales.legraph2D.impulsetous(Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Value, Varglobales.Lanalysecontrol.changetempslider2.UpperSlider.Value, animation2D); 
                        Varglobales.legraph2D.gerernbgraph2D();
                        break;
                    case Modegraph.Modeanalyse.CDPXY:
                        Varglobales.legraph2D.parametrernbgraphbinaire(10, false);
                        Varglobales.legraph2D.cdpXYaffichetous(0,0,true);
                        break;
                    // For both time-based center-of-pressure modes, "all" mode only sets the chart
                    // parameter and draws nothing.
                    case Modegraph.Modeanalyse.CDPYFT:
                        Varglobales.legraph2D.parametrernbgraphbinaire(10, false);
                        break;
                    case Modegraph.Modeanalyse.CDPXFT:
                        Varglobales.legraph2D.parametrernbgraphbinaire(10, false);
                        break;
                }
            }
        }
        #endregion

        #region Fonction commune aux modes de comparaison et adaptation

        private void playbutcomp_Click(object sender, RoutedEventArgs e)
        {
            letimer.Start();
        }



        private void vitesselecturecomp_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The label may not exist yet when ValueChanged fires while the window is loading. The
            // int cast truncates, so 2.7 is shown as "2".
            if (vitlectlblcomp != null)
            {
                vitlectlblcomp.Text = ((int)vitesselecturecomp.Value).ToString();
            }
        }

        /// <summary>
        /// Returns 1 only when the port was open and closed without an exception. It returns 0 if
        /// the port was already closed or an error occurred, and the status label then shows the
        /// problem text.
        /// </summary>
        public int deconnectermodule(SerialPort leserialport)
        {
            int retourattendu=0;
            try
            {
                if (leserialport.IsOpen)
                {
                    // Input still buffered is read and discarded before the port is closed.
                    leserialport.ReadExisting();
                    leserialport.Close(); 
               
                StatusLabel1.Content = lemanagerderesources.GetString("deconnecte"); retourattendu = 1;}
            }
            catch {StatusLabel1.Content = lemanagerderesources.GetString("probleme"); }
            return retourattendu;
        }

        /// <summary>
        /// Returns 1 only when a closed port was opened successfully. An already-open port returns
        /// 0 and leaves the status label unchanged.
        /// </summary>
        public int connectmodule(SerialPort leportserie)
        {
            int retourattendu = 0;
            try
            {
                if (!(leportserie.IsOpen))
                {
                    
                    leportserie.Open(); StatusLabel1.Content = lemanagerderesources.GetString("connecte") + "!"; retourattendu = 1;
                }
            }
            catch {
             StatusLabel1.Content = lemanagerderesources.GetString("probconnexion") + "!";
            // After a failed open, the port is closed if it ended up open, and 0 is returned.
            if(leportserie.IsOpen) leportserie.Close();
            retourattendu=0;
            }
            return retourattendu;}

        #endregion


    }//fin class
}
