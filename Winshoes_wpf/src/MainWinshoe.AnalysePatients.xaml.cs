/*
 * Drives the main window's analysis, report and record-keeping commands: starting offline
 * recording on one or two devices, choosing the 2D bar-graph analysis mode, snapshotting and
 * printing the analysis view, and creating, editing and deleting patients and exams. Device
 * traffic for offline start runs on a worker thread, and any control updates are posted back
 * through a dispatcher. Patient and exam edits go through the shared entity context
 * `_contextEntity` and are persisted with `SaveChanges`. Each saved patient is also appended as a
 * text record to an exchange file, and a message is then posted to another window. Ribbon tabs and
 * the `Doitvalider` flag are toggled in pairs by the new, modify, validate and cancel handlers to
 * control what the user may do while an edit is pending.
 */
using Infralution.Localization.Wpf;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Winshoes_wpf;
using Winshoes_wpf.Properties;
using ZalvaNex;
using WpfAnimatedGif;


namespace Winshoes_wpf
{
    public partial class MainWinshoe : Window
    {

        /// <summary>
        /// Starts offline recording. On the UI thread it disables the assistant group, stops
        /// automatic acquisition and decides whether two devices are used. On a worker thread it
        /// then unlocks the devices, erases them, reads the sole, configures it with the insole ID,
        /// and finally sends start_offline and closes the ports back on the UI thread.
        /// </summary>
        void debacquioffline()
        {
            leMainWindowVM.Assistantconnexiongroup = false;
            stopautomatique();
            // The two-device case is decided from the first recording's 3D surface mode ("S" or
            // "2P"), before the thread starts. The worker lambda captures it.
            bool _2winshoes = (Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.ModeActuelLoc == "S" || Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.ModeActuelLoc == "2P");
            StatusLabel1.Content = lemanagerderesources.GetString("initenreg");
            // Device exchanges run on a new thread, and every change to a control below is routed
            // through a dispatcher, because controls can only be touched from the UI thread.
            new Thread(delegate ()
            {
                bool tav = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].questionauwinshoe("unlockprod " + Varglobales.CODEDISTRIBUTEUR, true);
                // Carries on only if the first device answered the unlock request with true and
                // its register does not report Verrouillage as "lock".
                if (tav == true && Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].leregistreWinshoe.Verrouillage != "lock")
                {
                    bool bav = false;
                    if (_2winshoes)
                        bav = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].questionauwinshoe("unlockprod " + Varglobales.CODEDISTRIBUTEUR, true);
                    // Repeats the full condition per mode. With one device, only the first must be
                    // unlocked. With two, both unlock answers must be true and neither register
                    // may be locked. For example, `_2winshoes` true, `tav` true and `bav` false
                    // goes to the else branch, which only clears the status.
                    if ((!_2winshoes && tav && Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].leregistreWinshoe.Verrouillage != "lock") || (_2winshoes && tav && bav && Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].leregistreWinshoe.Verrouillage != "lock" && Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].leregistreWinshoe.Verrouillage != "lock"))
                    {
                        // Index 1 is used here and when closing ports below whatever the mode, so
                        // `LesWinshoes` must hold two entries even when only one device is in use.
                        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].Treel = true;
                        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].Treel = true;
                        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].questionauwinshoe("erase", false);
                        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].questionauwinshoe("erase", false);
                        // Waits 100 ms after both erase commands before asking for the sole. The
                        // sole request and then config 3 are sent in that order for each device
                        // used.
                        Thread.Sleep(100);
                        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].questionauwinshoe("sole", true);
                        // Configuration 3 is sent with the `IDNumber` of the insole register held
                        // for that device.
                        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].questionauwinshoe("config 3 " + Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].leregistreSemelle.IDNumber, false);
                        if (_2winshoes)
                        {
                            Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].questionauwinshoe("sole", true);
                            Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].questionauwinshoe("config 3 " + Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].leregistreSemelle.IDNumber, false);
                        }
                        // Back on the UI thread, start_offline is sent only to devices whose
                        // serial port is still open. The second device is only addressed in
                        // two-device mode.
                        this.Dispatcher.BeginInvoke(new ThreadStart(() =>
                        {
                            modetemp = "binaire"; //on passe l'enregistreur en mode binaire

                            if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.IsOpen)
                            {
                                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].questionauwinshoe("start_offline", false);
                            }
                            if (_2winshoes)
                            {
                                if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.IsOpen)
                                {
                                    Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].questionauwinshoe("start_offline", false);
                                }
                            }
                            // The assistant group, disabled at the start, is re-enabled only on
                            // this successful path.
                            leMainWindowVM.Assistantconnexiongroup = true;

                            // Once start_offline has been sent, any open port on either entry is
                            // closed. The status label then shows the completion message.
                            if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.IsOpen)
                                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.Close();
                            if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.IsOpen)
                                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.Close();
                            StatusLabel1.Content = lemanagerderesources.GetString("paramterminofflin");
                        }
                        ),null);
                    }
                    else
                        Application.Current.Dispatcher.BeginInvoke(new ThreadStart(() =>
                        {
                            StatusLabel1.Content = "";
                        }
                        ), null);
                }
                else
                    Application.Current.Dispatcher.BeginInvoke(new ThreadStart(() =>
                    {
                        StatusLabel1.Content = "";
                    }
                    ), null);
            }


            ).Start();
        }


        #region Events

        /// <summary>
        /// Switches the 2D graph to a bar graph of mean pressure per sensor and redraws it with the
        /// configured 2D animation setting. It does this only when the first device has processed
        /// data.
        /// </summary>
        private void moyenneparcapt_Click(object sender, RoutedEventArgs e)
        {
            if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite.Count > 0)
            {
                Varglobales.legraph2D.modemanipulation = Modegraph.Modemanipulation.BARGRAPH;
                Varglobales.legraph2D.modeanalyse = Modegraph.Modeanalyse.MOYPRESSCAPT;
                graph2Dautomatique(Personnalisation.parametresactifs.LesAnimations2D);
            }
        }

        /// <summary>
        /// Reads the clicked data point's `XValue` as a sensor number. The value is not used
        /// further in this handler.
        /// </summary>
        public void dataPoint_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            int numcapteur = Convert.ToInt32((sender as Visifire.Charts.DataPoint).XValue);


        }


        //#### Visifire methodes ####

        private Grid gridanimfonctionnum(int numgraph3dorigine, string lenumcapteur)
        {
            // Searches the sensor canvas of recording `numgraph3dorigine` for the first Canvas
            // whose Tag equals `lenumcapteur`. It returns the first Grid found inside that
            // canvas's first child. If nothing matches, the freshly created empty Grid is returned
            // instead.
            Surface2D maSurface = Varglobales.leswinshoesparenregistrements[numgraph3dorigine].legraph3D.graphSurface;
            var gri0 = new Grid();
            bool transition = false;
            // on cherche la grid contenant toutes les capteurs
            foreach (var obj in maSurface.Capteurcanvas.Children)
            {

                // The exact type is compared, so subclasses of Canvas and Grid are not matched.
                if (obj.GetType() == typeof(Canvas))
                {
                    Canvas cano = (Canvas)obj;
                    if ((string)cano.Tag == lenumcapteur)
                    {

                        // The matching canvas must have a Grid as its first child, otherwise this
                        // cast throws.
                        var gri1 = (Grid)cano.Children[0];
                        foreach (var obj2 in gri1.Children)
                        {
                            if (obj2.GetType() == typeof(Grid))
                            {
                                gri0 = (Grid)obj2;
                                transition = true;
                            }
                            // The `transition` flag stops the inner loop and then the outer loop
                            // at the first match.
                            if (transition) break;
                        }

                    }
                }
                if (transition) break;
            }
            return gri0;
        }


        /// <summary>
        /// On hover, shows the hand cursor, finds the overlay grid of the sensor tied to the data
        /// point and plays an animated GIF in it. The point's Tag holds the recording index and its
        /// Name holds the sensor tag.
        /// </summary>
        public void ledatapoint_MouseEnter(object sender, MouseEventArgs e)
        {

            Mouse.OverrideCursor = Cursors.Hand;
            Visifire.Charts.DataPoint leDataPt = sender as Visifire.Charts.DataPoint;
            // The Tag is converted with `ToInt16`, so it must hold a numeric value that fits in a
            // short.
            Grid gri0 = gridanimfonctionnum(Convert.ToInt16(leDataPt.Tag), leDataPt.Name);
            var image = new BitmapImage();
            image.BeginInit();
            image.UriSource = new Uri("pack://application:,,,/Images/croixanimeB.gif", UriKind.RelativeOrAbsolute);
            image.EndInit();
            // The overlay grid must hold an Image at child index 1. That Image receives the GIF
            // through `WpfAnimatedGif`, which animates the frames.
            System.Windows.Controls.Image gif = (System.Windows.Controls.Image)gri0.Children[1];
            ImageBehavior.SetAnimatedSource(gif, image);
            gri0.Visibility = Visibility.Visible;
        }


        /// <summary>
        /// Restores the default cursor and hides the same overlay grid. The GIF source stays
        /// assigned to the image.
        /// </summary>
        public void ledatapoint_MouseLeave(object sender, MouseEventArgs e)
        {
            Mouse.OverrideCursor = null;
            Visifire.Charts.DataPoint leDataPt = sender as Visifire.Charts.DataPoint;
            Grid gri0 = gridanimfonctionnum(Convert.ToInt16(leDataPt.Tag), leDataPt.Name);
            gri0.Visibility = Visibility.Hidden;

        }



        /// <summary>
        /// Same pattern as the mean-pressure button, but shows sensor activation time. It only
        /// draws when the first device has processed data.
        /// </summary>
        private void tempstrait_Click(object sender, RoutedEventArgs e)
        {
            if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite.Count > 0)
            {
                Varglobales.legraph2D.modemanipulation = Modegraph.Modemanipulation.BARGRAPH;
                Varglobales.legraph2D.modeanalyse = Modegraph.Modeanalyse.TEMPSACTIVATION;
                graph2Dautomatique(Personnalisation.parametresactifs.LesAnimations2D);
            }
        }

        /// <summary>
        /// Shows activation time like the button above, without checking for processed data first.
        /// </summary>
        private void tempstraitcomp_Click(object sender, RoutedEventArgs e)
        {


            Varglobales.legraph2D.modemanipulation = Modegraph.Modemanipulation.BARGRAPH;
            Varglobales.legraph2D.modeanalyse = Modegraph.Modeanalyse.TEMPSACTIVATION;
            graph2Dautomatique(Personnalisation.parametresactifs.LesAnimations2D);

        }
        /// <summary>
        /// Shows the impulse per sensor as a bar graph, again only when the first device has
        /// processed data.
        /// </summary>
        private void Impulse_Click(object sender, RoutedEventArgs e)
        {
            if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite.Count > 0)
            {
                Varglobales.legraph2D.modemanipulation = Modegraph.Modemanipulation.BARGRAPH;
                Varglobales.legraph2D.modeanalyse = Modegraph.Modeanalyse.IMPULSE;
                graph2Dautomatique(Personnalisation.parametresactifs.LesAnimations2D);
            }
        }

        /// <summary>
        /// Impulse view for the comparison button. Unlike `Impulse_Click`, it draws without
        /// checking for processed data.
        /// </summary>
        private void impulsepulsecomp_Click(object sender, RoutedEventArgs e)
        {
                Varglobales.legraph2D.modemanipulation = Modegraph.Modemanipulation.BARGRAPH;
                Varglobales.legraph2D.modeanalyse = Modegraph.Modeanalyse.IMPULSE;
                graph2Dautomatique(Personnalisation.parametresactifs.LesAnimations2D);
        }

        #endregion //Events


        /// <summary>
        /// Renders the analysis grid into a bitmap at 96 dpi using its current laid-out size. For
        /// example, an 800×600 grid gives an 800×600-pixel image. The snapshot is queued in the
        /// report's print list with an empty caption.
        /// </summary>
        private void ajoutrapport_Click(object sender, RoutedEventArgs e)
        {
            Grid lagrid = Varglobales.Lanalysecontrol.gridanalyse2det3d;
            RenderTargetBitmap captureimage = new RenderTargetBitmap((int)lagrid.ActualWidth,
                       (int)lagrid.ActualHeight,
                       96d,
                       96d,
                       PixelFormats.Pbgra32);
            captureimage.Render(lagrid as System.Windows.Media.Visual);
            Varglobales.Listeimagesaimprimer.Add(new ObjetAImprimer(captureimage, "", null));
        }


        private void imprim_Click(object sender, RoutedEventArgs e)
        {

            // Report images are deselected first. The print control is then built for the report
            // sheet at its current actual size, and its preview is opened.
            Varglobales.lerapport.deselectalliumageaimprim();

            System.Windows.Size size = new System.Windows.Size(Varglobales.lerapport.gridfeuille.ActualWidth, Varglobales.lerapport.gridfeuille.ActualHeight);
            var printControl = SUT.PrintEngine.Utils.PrintControlFactory.Create(size,
                                                                                Varglobales.lerapport.gridfeuille);
            printControl.ShowPrintPreview();
        }

        /// <summary>
        /// Shows a fixed document in a `DocumentViewer` inside a new window. `ShowDialog` blocks
        /// until that window is closed.
        /// </summary>
        public void ShowPrintPreview(FixedDocument fixedDoc)
        {
            Window win = new Window();
            DocumentViewer viewer = new DocumentViewer();
            viewer.Document = fixedDoc;
            win.Content = viewer;
            win.ShowDialog();
        }

        /// <summary>
        /// Prints a visual scaled to fit the printable area. If V is not a `FrameworkElement`, the
        /// scale and layout go to a new empty element, and V is printed without them.
        /// </summary>
        private void printfittopage(Visual V)
        {
            FrameworkElement element = V as FrameworkElement ?? new FrameworkElement();
            string Titre = lemanagerderesources.GetString("imprbilan");

            System.Windows.Controls.PrintDialog dialog = new System.Windows.Controls.PrintDialog();
            bool? print = dialog.ShowDialog();
            // `ShowDialog` returns a nullable bool, so printing only happens on an explicit true.
            if (print.HasValue && print.Value)
            {
                System.Printing.PrintCapabilities capabilities = dialog.PrintQueue.GetPrintCapabilities(dialog.PrintTicket);

                // The scale comes from the window's own size, not the element's, and the smaller
                // ratio is kept so that both sides fit. For example, a 700×1000 area and a
                // 1400×800 window give min(0.5, 1.25) = 0.5.
                double scale = Math.Min(capabilities.PageImageableArea.ExtentWidth / this.ActualWidth,
                                        capabilities.PageImageableArea.ExtentHeight / this.ActualHeight);

                element.LayoutTransform = new System.Windows.Media.ScaleTransform(scale, scale);

                System.Windows.Size sz = new System.Windows.Size(capabilities.PageImageableArea.ExtentWidth,
                                                    capabilities.PageImageableArea.ExtentHeight);
                // Measure and Arrange apply the new layout transform, placed at the printable
                // area's origin, before the visual is sent to `PrintVisual`.
                element.Measure(sz);
                element.Arrange(new Rect(new System.Windows.Point(capabilities.PageImageableArea.OriginWidth,
                                                   capabilities.PageImageableArea.OriginHeight), sz));

                dialog.PrintVisual(V, Titre);
            }
        }

        private void multimodecheckbx_Click(object sender, RoutedEventArgs e)
        {
            // When multiple-file mode is switched on, the time range is set to the shortest
            // recording. Every recording from index 1 upward is checked, and index 0 is skipped.
            if (multimodecheckbx.IsChecked == true)
            {
                changeselectionmultiple(-1);

                //on prend le fichier le plus court
                double lemin = 100000;
                // `lemin` starts at 100000. If there are no recordings beyond index 0, the loop
                // does not run and that value becomes the range. For example, spans of 12.345 and
                // 8.7 give 8.7, and the labels show 0, 8.7 and 8.7.
                for (int i = 1; i < Varglobales.leswinshoesparenregistrements.Count; i++)
                {
                    double ladif = (double)Varglobales.leswinshoesparenregistrements[i].Limitesslider[1] - (double)Varglobales.leswinshoesparenregistrements[i].Limitesslider[0];
                    if (ladif < lemin) lemin = ladif;
                }
                Varglobales.Lanalysecontrol.tempsdebselect.Content = 0;
                Varglobales.Lanalysecontrol.tempsfinselect.Content = Math.Round(lemin, 2).ToString();
                Varglobales.Lanalysecontrol.dureeselect.Content = Math.Round(lemin, 2).ToString();
                // Slider handling is switched off while the range and the three thumbs are set,
                // then switched back on afterwards.
                Varglobales.Lanalysecontrol.changetempslider2.leRangeVM.Sliderventenable = false;
                Varglobales.Lanalysecontrol.changetempslider2.ModifierExtremes(0, lemin);
                Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Value = 0;
                // The middle thumb starts at 0.01, just after the lower thumb at 0.
                Varglobales.Lanalysecontrol.changetempslider2.middleSlider.Value = 0.01;
                Varglobales.Lanalysecontrol.changetempslider2.UpperSlider.Value = lemin;
                Varglobales.Lanalysecontrol.changetempslider2.leRangeVM.Sliderventenable = true;
                Varglobales.effacergraph(false);

                effacerfondslidertrigger();
            }
            else
            {
                // When the mode is switched off, single selection is restored, the graph is
                // cleared, child views are refreshed and the binary graph count is reset to 10.
                changeselectionmultiple(1);
                Varglobales.effacergraph(false);
                reactualisationenfants(false);

                Varglobales.legraph2D.parametrernbgraphbinaire((int)10,false);
            }
            // Both branches end with a redraw using the configured 2D animation setting.
            graph2Dautomatique(Personnalisation.parametresactifs.LesAnimations2D);
        }

        /// <summary>
        /// Prepares a blank patient for entry. It records the creating practitioner's Id and the
        /// creation time, and sets the birth date to 1 January 1900 as a default. Every field is
        /// made editable, validation is marked as required, and only the first ribbon tab stays
        /// enabled.
        /// </summary>
        private void NouvPatbt_Click(object sender, RoutedEventArgs e)
        {
            // ajout de patients
            ZalvaNex.PatientSet lenouv = new ZalvaNex.PatientSet();
            lenouv.CreateurId = leMainWindowVM.PraticienCourant.Id;
            lenouv.DateCreation = DateTime.Now;
            DateTime date1 = new DateTime(1900, 1, 1);
            lenouv.DateNaissance = date1;
            lepatientuc.lepatientucVM.LePatientCourant = lenouv;
            lepatientuc.lepatientucVM.Modifiable = true;
            lepatientuc.lepatientucVM.ModifiableEssentiel = true;
            leMainWindowVM.Doitvalider = true;

            leMainWindowVM.Ribbontabenable(true, false, false, false, false, false);

            lepatientuc.focusanom();
        }

        /// <summary>
        /// Opens the current patient for editing. Unlike a new patient, `ModifiableEssentiel` is
        /// false, so the essential fields stay locked. Nothing happens when no patient is selected.
        /// </summary>
        private void ModifPatientbt_Click(object sender, RoutedEventArgs e)
        {
            if (lepatientuc.lepatientucVM.LePatientCourant != null)
            {
                //modif de patients
                lepatientuc.lepatientucVM.Modifiable = true;
                lepatientuc.lepatientucVM.ModifiableEssentiel = false;
                leMainWindowVM.Doitvalider = true;
                leMainWindowVM.Ribbontabenable(true, false, false, false, false, false);
            }
        }

        /// <summary>
        /// After a Yes confirmation, deletes every context entry with the current patient's
        /// `PatientId` and saves. It then clears the current patient and reloads the patient view
        /// through `patientuc`.
        /// </summary>
        private void supprPatientbt_Click(object sender, RoutedEventArgs e)
        {
            if (lepatientuc.lepatientucVM.LePatientCourant != null)
            {
                // suppression de patient
                System.Windows.MessageBoxResult leresult =
                        System.Windows.MessageBox.Show(lemanagerderesources.GetString("confirmsuppr") + "?"
                        + Environment.NewLine + lemanagerderesources.GetString("confirmsuppr2"), lemanagerderesources.GetString("suppression"), System.Windows.MessageBoxButton.YesNo,
                                         MessageBoxImage.Warning);
                if (leresult == MessageBoxResult.Yes)
                {
                    //on cherche dans le contexte
                    var resultrecherche =
                        from o in _contextEntity.PatientSet
                        where o.PatientId == lepatientuc.lepatientucVM.LePatientCourant.PatientId
                        select o;
                    // `Count()` runs the query once, and the foreach runs it again to remove the
                    // matches.
                    if (resultrecherche.Count() > 0)
                    {
                        foreach (var item in resultrecherche) _contextEntity.PatientSet.Remove(item);
                        _contextEntity.SaveChanges();
                        leMainWindowVM.LePatientCourant = null;
                        patientuc();
                    }

                }
            }
        }

        /// <summary>
        /// Editing is locked, and the first two ribbon tabs enabled, only if `validerpatient`
        /// reports success.
        /// </summary>
        private void Validerbut1_Click(object sender, RoutedEventArgs e)
        {
            if (validerpatient())
            {
                lepatientuc.lepatientucVM.Modifiable = false;
                lepatientuc.lepatientucVM.ModifiableEssentiel = false;
                leMainWindowVM.Doitvalider = false;
                leMainWindowVM.Ribbontabenable(true, true, false, false, false, false);
            }
        }


        /// <summary>
        /// validation d'un patient
        /// verif patient existant et update, ou ajout si nouveau
        /// </summary>
        private bool validerpatient()
        {
            // Success requires a current patient with Nom, Prenom, DateNaissance, Pointure, Taille
            // and Masse all non-null. Otherwise the missing-information message is shown and false
            // is returned.
            bool efficace = false;
            if (lepatientuc.lepatientucVM.LePatientCourant != null)
            {
                ZalvaNex.PatientSet lepatientencours = lepatientuc.lepatientucVM.LePatientCourant;
                if (lepatientencours.Nom != null && lepatientencours.Prenom != null && lepatientencours.DateNaissance != null && lepatientencours.Pointure != null && lepatientencours.Taille != null && lepatientencours.Masse != null)
                {
                    double temp;
                    // Each of Taille, Pointure and Masse that does not parse as a number in the
                    // current culture is replaced by "1". For example, Taille "abc" becomes "1".
                    if (!double.TryParse(lepatientencours.Taille, out temp))
                    {
                        lepatientencours.Taille = "1";
                    }
                    if (!double.TryParse(lepatientencours.Pointure, out temp))
                    {
                        lepatientencours.Pointure = "1";
                    }
                    if (!double.TryParse(lepatientencours.Masse, out temp))
                    {
                        lepatientencours.Masse = "1";
                    }
                    //on cherche dans la DB si le patient existe deja
                    var resultrecherche =
                        from h in _contextEntity.PatientSet
                        where
                           h.Nom.Equals(lepatientuc.lepatientucVM.LePatientCourant.Nom) &&
                           h.Prenom.Equals(lepatientuc.lepatientucVM.LePatientCourant.Prenom) &&
                           h.DateNaissance.Equals(lepatientuc.lepatientucVM.LePatientCourant.DateNaissance)

                        select h;

                    // When a match exists, the user must confirm. No returns false without saving.
                    // Yes recomputes the age, saves the tracked changes and writes an "M" record
                    // to the exchange file.
                    if (resultrecherche.Count() > 0)

                    {
                        System.Windows.MessageBoxResult leresult =
                      MessageBox.Show(lemanagerderesources.GetString("modificationpatien"), lemanagerderesources.GetString("modifications"),
                                      MessageBoxButton.YesNo);
                        if (leresult == MessageBoxResult.No) return false;
                        else
                        {
                            // The age counts calendar years only and ignores month and day. For
                            // example, someone born in December is counted a year older from
                            // January onward.
                            lepatientencours.Age = (DateTime.Now.Year - lepatientencours.DateNaissance.Year).ToString();
                            _contextEntity.SaveChanges();
                            FichesPatientsWinpodEchangetxt(lepatientencours, "M");
                        }


                    }
                    else
                    {

                        // A new patient has its age set, is added to both the context and the view
                        // model's list, and a message is shown. It is then saved and written as an
                        // "A" record.
                        lepatientencours.Age = (DateTime.Now.Year - lepatientencours.DateNaissance.Year).ToString();
                        _contextEntity.PatientSet.Add(lepatientencours);
                        lepatientuc.lepatientucVM.Patients.Add(lepatientencours);
                        MessageBox.Show(lemanagerderesources.GetString("ajoutpatient") + ": " + lepatientencours.Nom + " " + lepatientencours.Prenom);
                        _contextEntity.SaveChanges();
                        FichesPatientsWinpodEchangetxt(lepatientencours, "A");
                    }
                    efficace = true;

                }
                else MessageBox.Show(lemanagerderesources.GetString("manqueinfos"));
            }
            return efficace;
        }

        private string ConvertirSexe(string SexeEnLettre)
        {
            // Returns "0" for "M" and "1" for anything else, including null or an empty string.
            string SexeASupp = "0";
            if (SexeEnLettre == "M") SexeASupp = "0";
            else SexeASupp = "1";
            return SexeASupp;
        }

        private void FichesPatientsWinpodEchangetxt(ZalvaNex.PatientSet cepatient, string action, bool messages = true)
        {
            // Does nothing when the exchange folder setting is empty. Otherwise the record goes to
            // Exchange.txt under the full path of that folder.
            if (Properties.Settings.Default.AdresseExchangeWinpod != "")
            {
                string fichier = System.IO.Path.Combine(System.IO.Path.GetFullPath(Properties.Settings.Default.AdresseExchangeWinpod), "Exchange.txt");
                // Each record is the action code followed by one field per line, with the birth
                // date as unpadded day/month/year (day 5, month 3 gives "5/3/…"). It then adds the
                // value `codageexchange` returns for the surname and ends with a "#" line.
                string lestrainserreurchampvide = action + Environment.NewLine
                    + cepatient.Nom + Environment.NewLine
                    + cepatient.Prenom + Environment.NewLine
                    + cepatient.DateNaissance.Day.ToString() + "/" + cepatient.DateNaissance.Month.ToString() + "/" + cepatient.DateNaissance.Year.ToString() + Environment.NewLine
                    + cepatient.Sexe + Environment.NewLine
                    + cepatient.Masse + Environment.NewLine
                    + cepatient.Taille + Environment.NewLine
                    + cepatient.Pointure + Environment.NewLine
                    + cepatient.Adresse + Environment.NewLine
                    + cepatient.Ville + Environment.NewLine
                    + cepatient.CodePostal + Environment.NewLine
                    + cepatient.TelFixe + Environment.NewLine
                    + cepatient.TelPortable + Environment.NewLine
                    + cepatient.Mail + Environment.NewLine
                    + cepatient.Notes + Environment.NewLine
                    + codageexchange(cepatient.Nom) + Environment.NewLine + "#" + Environment.NewLine;
                try
                {
                    // `AppendAllText` creates the file if it is missing and otherwise adds to the
                    // end, so records accumulate until something else consumes them.
                    System.IO.File.AppendAllText(fichier, lestrainserreurchampvide);
                    // With `messages` (true by default), a confirmation is shown when the editor
                    // is visible. A message is then posted to the window found by `FindWindow`
                    // with the name "TfmTwinMain".
                    if (messages)
                    {
                        if (leMainWindowVM.Editeurvisible) MessageBox.Show(lemanagerderesources.GetString("majwinpod"));
                        IntPtr lefenetrewinpod = FindWindow("TfmTwinMain", null);
                        PostMessage(lefenetrewinpod, 0x7F13, IntPtr.Zero, IntPtr.Zero);
                    }
                }
                catch
                {
                    // Any exception while appending or notifying ends up here and shows the
                    // software-not-found message. Nothing is rethrown.
                    MessageBox.Show(lemanagerderesources.GetString("logicielnontrouve") + lemanagerderesources.GetString("winpodsoftabs"));
                }
            }
        }

        /// <summary>
        /// Discards pending edits by replacing the entity context with a new one, so unsaved
        /// changes to tracked entities are dropped. It then clears the patient list and current
        /// patient, reloads the patient view, locks editing and enables all six ribbon tabs.
        /// </summary>
        private void Annulerbut1_Click(object sender, RoutedEventArgs e)
        {
            contentcontrolgal.Content = null;
            _contextEntity = new ZalvaNex.WinshoedatabaseEntities1();
            lepatientuc.lepatientucVM.Patients = null;
            leMainWindowVM.LePatientCourant = null;
            patientuc();
            lepatientuc.lepatientucVM.Modifiable = false;
            leMainWindowVM.Doitvalider = false;
            leMainWindowVM.Ribbontabenable(true, true, true, true, true, true);
        }

        private void NouvExambt_Click(object sender, RoutedEventArgs e)
        {
            //créarion d'un examen
            ZalvaNex.ExamenSet lexamennouv = new ZalvaNex.ExamenSet();
            // The new exam is dated now and linked to the current patient and the examiner's
            // identifier.
            lexamennouv.Date = DateTime.Now;
            lexamennouv.PatientSet = leMainWindowVM.LePatientCourant;
            lexamennouv.Examinateur = leMainWindowVM.PraticienCourant.Identifiant;
            //on va ensuite chercher les examens dans le contexte
            var result =
                from h in _contextEntity.ExamenSet
                where h.PatientSet.PatientId == leMainWindowVM.LePatientCourant.PatientId
                select h;
            bool prembool = false;
            //on cherche si il y a un examen avec la même date du jour
            foreach (var item in result)
            {
                // Comparing short date strings in the same culture amounts to comparing calendar
                // days, so any exam dated today blocks a new one.
                if (item.Date.ToShortDateString() == DateTime.Today.ToShortDateString())
                {
                    prembool = true;
                    break;
                }


            }
            // Shoe size, height and mass are copied from the patient as the exam's starting
            // values. The exam is then opened for editing with only the second ribbon tab enabled.
            if (prembool == false)
            {
                lexamennouv.PointureExam = leMainWindowVM.LePatientCourant.Pointure;
                lexamennouv.TailleExam = leMainWindowVM.LePatientCourant.Taille;
                lexamennouv.MasseExam = leMainWindowVM.LePatientCourant.Masse;


                lexamenuc.lexamucVM.LexamenCourant = lexamennouv;
                lexamenuc.lexamucVM.Modifiable = true;
                leMainWindowVM.Doitvalider = true;

                leMainWindowVM.Ribbontabenable(false, true, false, false, false, false);

                lexamenuc.Focusapointure();
            }
            else
            {

                // A patient may have only one exam per day, so the user is told no new exam can be
                // created.
                System.Windows.MessageBox.Show(lemanagerderesources.GetString("patientaujdui") + "," + Environment.NewLine + lemanagerderesources.GetString("nouvexamnon"));
            }
        }

        /// <summary>
        /// Opens the current exam for editing, and leaves only the second ribbon tab enabled until
        /// it is validated.
        /// </summary>
        private void ModifExambt_Click(object sender, RoutedEventArgs e)
        {
            //modif d'un examen
            if (lexamenuc.lexamucVM.LexamenCourant != null)
            {
                lexamenuc.lexamucVM.Modifiable = true;
                leMainWindowVM.Doitvalider = true;
                leMainWindowVM.Ribbontabenable(false, true, false, false, false, false);
            }
        }

        /// <summary>
        /// After a Yes confirmation, removes every context entry with the current exam's
        /// `ExamenId`. It then saves, clears the current exam and rebuilds the exam view through
        /// `nouvexamuc`.
        /// </summary>
        private void supprExambt_Click(object sender, RoutedEventArgs e)
        {

            if (lexamenuc.lexamucVM.LexamenCourant != null)
            {
                System.Windows.MessageBoxResult leresult =
                        System.Windows.MessageBox.Show(lemanagerderesources.GetString("confirmsupprexam") + Environment.NewLine +
                            lemanagerderesources.GetString("confirmsupprexam2"), lemanagerderesources.GetString("suppression"), System.Windows.MessageBoxButton.YesNo,
                                         MessageBoxImage.Warning);
                if (leresult == MessageBoxResult.Yes)
                {
                    //on cherche dans le contexte
                    var resultrecherche =
                        from o in _contextEntity.ExamenSet
                        where o.ExamenId == lexamenuc.lexamucVM.LexamenCourant.ExamenId
                        select o;
                    if (resultrecherche.Count() > 0)
                    {
                        foreach (var item in resultrecherche) _contextEntity.ExamenSet.Remove(item);
                        _contextEntity.SaveChanges();
                        leMainWindowVM.Lexamencourant = null;
                        nouvexamuc();
                    }

                }
            }

        }

        /// <summary>
        /// When `validerexamen` succeeds, exam editing is locked and the first four ribbon tabs are
        /// enabled.
        /// </summary>
        private void Validerbut2_Click(object sender, RoutedEventArgs e)
        {
            if (validerexamen())
            {
                lexamenuc.lexamucVM.Modifiable = false;
                leMainWindowVM.Doitvalider = false;
                leMainWindowVM.Ribbontabenable(true, true, true, true, false, false);

            }
        }

    }
}
