/*
 * Part of the main window that joins the editing views to the Entity Framework context
 * `_contextEntity` and to the shared static state in `Varglobales`. It validates and saves the
 * current exam. It can undo or reload tracked changes. It loads a recording into slot 0 of
 * `Varglobales.leswinshoesparenregistrements`, from a CSV import or from a measure picked in the
 * database, and then sets up the display: status text, video path and sync, slider limits,
 * visualisation, trigger marks and 2D graph mode. It also adds recordings to the database, edits
 * the printable report list, edits practitioner accounts, syncs patients with an exchange folder
 * and imports a patient from an XML file. Loading paths first call `sauvegarderchangements` so
 * pending edits are saved or rejected before the context is used again. `configureinterface` must
 * run after the recording's data has been filled.
 */
using System;

using System.Linq;
using System.IO;
using System.IO.Compression;
using System.Xml;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;


using Xceed.Wpf.AvalonDock.Layout;
using System.Text;
using System.ComponentModel.DataAnnotations;

using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Data.Entity.Infrastructure;


using ZalvaNex;
using BDD_winshoeV2;

using Modegraph;
using Personnalisation;


using Utility_Class;

using System.Windows.Input;
using System.Windows.Threading;

using AutoUpdaterDotNET;
using System.Windows.Interop;
namespace Winshoes_wpf
    {
    /// <summary>
    /// Logique d'interaction pour MainWinshoe.xaml
    /// </summary>
    public partial class MainWinshoe : Window
        {

        #region methodes attribut base de donnees
        /// <summary>
        /// Returns true only when `SaveChanges` succeeds. It returns false on a missing patient or
        /// field, on a null exam, or when the user declines to modify an existing exam. Validation
        /// failures are logged and rethrown.
        /// </summary>
        private bool validerexamen()
            {
            //version pour MVVM
            ExamenSet cetexamen = lexamenuc.lexamucVM.LexamenCourant;
            #region verification et ajout d'un examen existant
            // `TryParse` uses the current culture and fails on null, so a null or non-numeric
            // value such as "abc" becomes "1" before the checks below.
            double lavaleur;
            if (cetexamen != null && !double.TryParse(cetexamen.TailleExam, out lavaleur))
                cetexamen.TailleExam = "1";
            
            if (cetexamen != null && !double.TryParse(cetexamen.PointureExam, out lavaleur))
                cetexamen.PointureExam = "1";
            
            if (cetexamen != null && !double.TryParse(cetexamen.MasseExam, out lavaleur))
                cetexamen.MasseExam = "1";
            
            bool objetsaved = false;

            // The defaults above are applied only to a non-null exam, so a null exam reaches this
            // check and shows the message.
            if (cetexamen != null)
                {
                if (cetexamen.PatientSet != null && cetexamen.MasseExam != null && cetexamen.TailleExam != null && cetexamen.PointureExam != null)
                    {

                    // The query is deferred and only runs at the `Count()` further down. It
                    // matches the same patient id on the same calendar day, whatever the time.
                    // Because it runs against the database, an exam added but not yet saved is not
                    // counted.
                    var lesexamens = from h in _contextEntity.ExamenSet
                                     where h.PatientSet.PatientId.Equals(cetexamen.PatientSet.PatientId)
                                     where h.Date.Year == cetexamen.Date.Year && h.Date.Month == cetexamen.Date.Month && h.Date.Day == cetexamen.Date.Day
                                     select h;

                    // The exam's measures are copied onto the current patient before any
                    // confirmation. On a No at the prompt below, these edits stay pending in the
                    // context.
                    leMainWindowVM.LePatientCourant.Pointure = lexamenuc.lexamucVM.LexamenCourant.PointureExam;
                    leMainWindowVM.LePatientCourant.Taille = lexamenuc.lexamucVM.LexamenCourant.TailleExam;
                    leMainWindowVM.LePatientCourant.Masse = lexamenuc.lexamucVM.LexamenCourant.MasseExam;

                    //pour les pathologies
                    if (lexamenuc.lexamucVM.Lapathologiecourante != null)
                        {
                        // The typed pathology name is stored on the exam. A name not yet in
                        // `PathologiesSet` (exact match) is added, so the shared `SaveChanges`
                        // below inserts it together with the exam.
                        cetexamen.Pathologie = lexamenuc.lexamucVM.Lapathologiecourante;

                        var lesdifferentespathologies = from h in _contextEntity.PathologiesSet
                                                        where h.Nompathologie.Equals(cetexamen.Pathologie)
                                                        select h;

                        if (lesdifferentespathologies.Count() == 0)
                            {
                            Pathologies lapathologie = new Pathologies();
                            lapathologie.Nompathologie = cetexamen.Pathologie;
                            _contextEntity.PathologiesSet.Add(lapathologie);
                            }
                        }

                    if (lexamenuc.lexamucVM.NomDuCorrespondant != null)
                        {
                        // Same pattern as for pathologies: the correspondent name goes on the
                        // exam, and an unknown name is added to `CorrespondantsSet` to be saved
                        // with the exam.
                        cetexamen.Correspondant = lexamenuc.lexamucVM.NomDuCorrespondant;

                        var lescorrespondants = from h in _contextEntity.CorrespondantsSet
                                                        where h.Nom.Equals(lexamenuc.lexamucVM.NomDuCorrespondant)
                                                        select h;

                        if (lescorrespondants.Count() == 0)
                            {
                            Correspondants lecorrespondant = new Correspondants();
                            lecorrespondant.Nom = lexamenuc.lexamucVM.NomDuCorrespondant;
                            _contextEntity.CorrespondantsSet.Add(lecorrespondant);
                            }
                        }
                    // An exam already on that day means an edit. The tracked entity's changes are
                    // saved after confirmation. On No the method returns false, and the new lookup
                    // rows and patient edits stay pending in the context.
                    if (lesexamens.Count() > 0)//on valide une modif
                        {
                        MessageBoxResult lavalidation = MessageBox.Show(lemanagerderesources.GetString("modifexam") + cetexamen.Date.ToShortDateString() + "?", lemanagerderesources.GetString("modifier"), MessageBoxButton.YesNo);
                        if (lavalidation == MessageBoxResult.No)
                            return false;
                        }
                    else//on ajoute un nouvel examen
                        {
                        // A new exam goes into both the context and the view model's list, so the
                        // view shows it without reloading.
                        _contextEntity.ExamenSet.Add(cetexamen);
                        lexamenuc.lexamucVM.Examens.Add(cetexamen);
                        }
                    try
                        {
                        // One `SaveChanges` commits everything pending: exam, patient measures and
                        // any new pathology or correspondent.
                        _contextEntity.SaveChanges();
                        objetsaved = true;
                        }
                    catch (DbEntityValidationException dbEx)
                        {
                        // Each failing entity and property is written to the console before the
                        // exception is rethrown, so the caller still sees the failure.
                        foreach (var validationErrors in dbEx.EntityValidationErrors)
                            {
                            Console.WriteLine("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                            foreach (var validationError in validationErrors.ValidationErrors)
                                {
                                Console.WriteLine("- Property: \"{0}\", Error: \"{1}\"",
                                                    validationError.PropertyName, validationError.ErrorMessage);
                                }
                            }
                        throw;
                        }


                    }
                else
                    {
                    // The patient check comes first, so a missing patient gives the patient
                    // message even when other fields are also empty.
                    if (cetexamen.PatientSet == null)
                        MessageBox.Show(lemanagerderesources.GetString("selectpat"));
                    else
                        MessageBox.Show(lemanagerderesources.GetString("remplchampsoblig"));
                    }
                }
            else
                MessageBox.Show(lemanagerderesources.GetString("erreurcreaexam"));
            return objetsaved;
            #endregion

            }

        /// <summary>
        /// Cancel clears the gallery, rolls back every pending change and drops the exam list and
        /// current exam. It then starts a blank exam view, locks patient editing, clears the
        /// must-validate flag and re-enables all six ribbon tabs.
        /// </summary>
        private void Annulerbut2_Click(object sender, RoutedEventArgs e)
            {
            contentcontrolgal.Content = null;
            RejectChanges();
            lexamenuc.lexamucVM.Examens = null;
            leMainWindowVM.Lexamencourant = null;
            nouvexamuc();
            lepatientuc.lepatientucVM.Modifiable = false;
            leMainWindowVM.Doitvalider = false;
            leMainWindowVM.Ribbontabenable(true, true, true, true, true, true);

            }

        /// <summary>
        /// Puts each tracked entry back as it was loaded. Modified entries get their original
        /// property values back, and deleted ones return to Unchanged. Added entries are detached,
        /// so the next `SaveChanges` does not insert them. Unchanged entries are left as they are.
        /// </summary>
        public void RejectChanges()
            {
            // https://github.com/dotnet/ef6/issues/486
            foreach (DbEntityEntry entry in _contextEntity.ChangeTracker.Entries())
                {
                switch (entry.State)
                    {
                    case EntityState.Modified:
                        // Copies the stored original property values over the current ones, which
                        // undoes edits to scalar properties.
                        entry.CurrentValues.SetValues(entry.OriginalValues);
                        break;
                    case EntityState.Deleted:
                        // You can not set the state of a deleted entity as unchanged: 
                        // InvalidOperationException: Entities in 'ObjectContext' with state 'Deleted' 
                        // can't be changed to 'Unchanged' when calling 'ApplyCurrentValues'.

                        // Instead you need to first set it to Modified and
                        // then to Unchanged:
                        entry.State = EntityState.Modified;
                        entry.State = EntityState.Unchanged;
                        break;
                    case EntityState.Added:
                        // Detaching removes the new entity from tracking entirely rather than
                        // marking it for deletion, since it was never in the database.
                        entry.State = EntityState.Detached;
                        break;
                    }
                }
                
            }

        /// <summary>
        /// Reloads every tracked entry from the database, one query per entry, overwriting any
        /// unsaved values with the stored ones.
        /// </summary>
        public void RefreshAll()
            {
           

            // Http://stackoverflow.com/questions/1889816/detach-all-entities-from-an-ef4-object-context
            //last part of result, but watch out for navigation properties

            foreach (DbEntityEntry entry in _contextEntity.ChangeTracker.Entries())
                {
                entry.Reload();
                }


 

           }

        

        private void Bddservices_Click(object sender, RoutedEventArgs e)
            {
            }



        private void Bddcreertable_Click(object sender, RoutedEventArgs e)
            {
            }

        #endregion


        #region methodes menu des enregistrements

        /// <summary>
        /// Pending changes are settled before the import replaces the recording in slot 0. If
        /// `importdata` returns false, nothing else on screen changes.
        /// </summary>
        private void importcsv_Click(object sender, RoutedEventArgs e) 
            {
            sauvegarderchangements();

            if (Varglobales.leswinshoesparenregistrements[0].importdata(leMainWindowVM.Editeurvisible))
                {
                // The unit text is compared exactly. "metrique" selects index 0, and any other
                // value, null included, selects index 1. `modifierletypedunite(true)` then applies
                // the chosen unit.
                if (Varglobales.leswinshoesparenregistrements[0].Unitedecetenregistrement == "metrique")
                    typeunitecbox.SelectedIndex = 0;
                else
                    typeunitecbox.SelectedIndex = 1;
                modifierletypedunite(true);
                // Newlines in the recording's comment become dots so the comment fits on the
                // single status line.
                StatusLabel1.Content = Varglobales.leswinshoesparenregistrements[0].commentaire.Replace(System.Environment.NewLine, ".");
                effacerfondsliderappui();
                Varglobales.leswinshoesparenregistrements[0].legraph3D.cachertoutesbarres3D(false);
                Changerlavisu(Varglobales.leswinshoesparenregistrements[0].VisuType);
                reactualisationenfants();
                // The 2D per-sensor statistics are computed for the recording at
                // `numgraph3Dactif`, which can differ from the slot 0 just imported.
                Varglobales.legraph2D.MoyMaxparcaptfunc(Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif],0);

                }
            }

        private void exportcsv_Click(object sender, RoutedEventArgs e)
            { 
                // Exports the recording held in slot 0, whichever recording is active.
                Varglobales.leswinshoesparenregistrements[0].exporterdataZipmode();
           
            }

        
        /// <summary>
        /// Acts on the recording at `numgraph3Dactif`, and does nothing if that index is out of
        /// range. With `valide` set, it fills the display from `lamesureencours` and returns true.
        /// Otherwise it clears the graphs and sliders, puts an empty recording in slot 0 and
        /// returns false. `initialisation` also resets the 2D analysis mode.
        /// </summary>
        private bool configureinterface(bool valide, MesureSet lamesureencours, bool initialisation=false)
            {
            bool retaffich = false;
            if (Varglobales.numgraph3Dactif < Varglobales.leswinshoesparenregistrements.Count)
                {
                if (valide)
                    {
                    // The header has the form "<name> <first name> . <short date>  <short time>
                    // // <informations>: <comment>". Newlines in the comment become dots so the
                    // header stays on one status line.
                    Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].nomfichierorigine = string.Format("{0} {1} . {2}  {3}  // " + lemanagerderesources.GetString("informations") + ": {4}", leMainWindowVM.LePatientCourant.Nom, leMainWindowVM.LePatientCourant.Prenom, leMainWindowVM.Lexamencourant.Date.ToString("d"), lamesureencours.Heure.ToString("t"), lamesureencours.Commentaire.Replace(Environment.NewLine, "."));
                    StatusLabel1.Content = Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].nomfichierorigine;

                    // The video path is the user's Personal folder, then the distributor product
                    // name, then "Videos", then the measure's `Video1` file name.
                    Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].adresseVideo1 =
                        Environment.GetFolderPath(Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar +
                        Personnalisation.parametresactifs.NomProduitDistributeur + Path.DirectorySeparatorChar + "Videos" + Path.DirectorySeparatorChar + lamesureencours.Video1;


                    // Emptying the cached frame list makes the next `OuvrirVideo` load the frames
                    // again.
                    leMainWindowVM.ListeFramesVideoStream.Clear(); //pour recharger la video si besoin

                    if ((OuvrirVideo(Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].adresseVideo1)))
                        {
                        leMainWindowVM.SyncroTempsVideo = Convert.ToDouble(lamesureencours.Synchrovideo?.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        }
                    double value2 =0;
                    if (lamesureencours.Cadremin != null)
                        {
                        // Lower slider limit, clamped to 0. For example, "-2,5" parses to -2.5 and
                        // is stored as 0. A null value also gives 0.
                        value2 = Convert.ToDouble(lamesureencours.Cadremin.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        if (value2 < 0)
                            value2 = 0;
                        Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].Limitesslider[0] = value2;
                        }
                    else
                        Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].Limitesslider[0] = 0;

                    if (lamesureencours.Cadremax != null)
                        {
                        // Upper slider limit, at least 0.1. For example, "0,05" is raised to 0.1.
                        // A null value falls back to element 2 of `Limitesslider`.
                        value2 = Convert.ToDouble(lamesureencours.Cadremax.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        if (value2 < 0.1)
                            value2 = 0.1;
                        Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].Limitesslider[1] = value2;
                        }
                    else
                        Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].Limitesslider[1] = Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].Limitesslider[2];

                    // The visualisation type comes from the saved user settings and overwrites
                    // whatever the recording had.
                    Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].VisuType = Properties.Settings.Default.visutype;
                    Changerlavisu(Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].VisuType);
                    reactualisationenfants();
                    leMainWindowVM.superralentioupas();
                   

                    effacerfondsliderappui();
                    // Trigger marks are drawn from slot 0, while the limits above were set on the
                    // recording at `numgraph3Dactif`.
                    TriggerAfficherSlider(Varglobales.leswinshoesparenregistrements[0]);

                    if (initialisation)
                        {
                        // On first display, per-sensor statistics are computed and the 2D view
                        // switches to the `MOYPRESSCAPT` analysis mode with `BARGRAPH`
                        // manipulation. The branch below then picks the automatic 2D display.
                        Varglobales.legraph2D.MoyMaxparcaptfunc(Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif], 0);
                        Varglobales.legraph2D.modeanalyse =  Modeanalyse.MOYPRESSCAPT;
                        Varglobales.legraph2D.modemanipulation = Modemanipulation.BARGRAPH;
                        }

                    // `PRESSIONCAPT` mode redraws the user's current selection. Every other mode
                    // uses the automatic 2D display with the configured animation setting.
                    if (Varglobales.legraph2D.modeanalyse == Modeanalyse.PRESSIONCAPT)
                        graphaffichselection();
                    else
                        graph2Dautomatique(Personnalisation.parametresactifs.LesAnimations2D);


                    retaffich = true;
                    }
                else
                    {
                    // Failed load: the 2D graph is set up with 10 bins and false, all data is
                    // zeroed and both slider backgrounds are cleared. Slot 0 then gets a fresh
                    // empty recording so nothing from the previous one stays visible.
                    Varglobales.legraph2D.parametrernbgraphbinaire(10, false);
                      Varglobales.effacergraph(); //on passe tout a zero
                    effacerfondsliderappui();
                    effacerfondslidertrigger();
                   
                    Varglobales.leswinshoesparenregistrements[0] = new unenregistrement(0);
                    

                    reactualisationenfants();
                    }

                }
            return retaffich;
            }

        /// <summary>
        /// When the display changed, the user chooses: Yes saves every pending change, and No
        /// undoes them with RejectChanges, keeping the context whose entities the views hold.
        /// </summary>
        private void sauvegarderchangements()
            {
            //si changdevisu on demande si on veut enregistrer
            if (leMainWindowVM.Changementdansvisu)
                {
                // The prompt text is fixed rather than taken from the resource manager. Yes
                // commits every pending change in the context, not only display changes.
                MessageBoxResult lavalidation = MessageBox.Show("Sauvegarder les changements ?", "Sauvegarder", MessageBoxButton.YesNo);
                if (lavalidation == MessageBoxResult.Yes)
                    {
                    _contextEntity.SaveChanges();
                    }
                else
                    {
                    RejectChanges();
                    }
                // Resetting the flag means the next load does not ask again until the display
                // changes once more.
                leMainWindowVM.Changementdansvisu = false;
                }

             }

        /// <summary>
        /// Stops the timer, settles pending changes and pauses the video. It closes and disposes
        /// the shared video reader, if any, before opening the measure picker. On OK, slot 0 is
        /// replaced and filled from the chosen measure. On Cancel, the previous video is reopened,
        /// because its reader was closed above.
        /// </summary>
        private void ouvparbdd_Click (object sender, RoutedEventArgs e)
            {            
            letimer.Stop();
            sauvegarderchangements();
            leMainWindowVM.LeWrapperVideo.pause();

            leMainWindowVM.LeWrapperVideo.readerglobal?.Close();
            leMainWindowVM.LeWrapperVideo.readerglobal?.Dispose();

            leMainWindowVM.Videoenable = false;
            MesureUC lamesureuc = new MesureUC(_contextEntity, leMainWindowVM.LePatientCourant,leMainWindowVM.Lexamencourant);
            IHMbase lafenetremesureuc = new IHMbase(lamesureuc);
            lafenetremesureuc.titre.Text = lemanagerderesources.GetString("creermesbdd");
            lafenetremesureuc.Width = 550;
            if (lafenetremesureuc.ShowDialog().Value)
                {
                // A fresh recording is put in slot 0, and its 3D graph is bound to the display,
                // before `importdataBDD` fills it. Whether that import succeeded is passed on as
                // `valide` to `configureinterface`.
                Varglobales.leswinshoesparenregistrements[0] = new unenregistrement(0);
                Varglobales.laffichagegraphique.Graph3Dcontent.Content = Varglobales.leswinshoesparenregistrements[0].legraph3D;
                leMainWindowVM.Lamesurecourant = lamesureuc.lamesureVM.MesureCourant;
                // The frame index restarts at 0 so playback of the new measure starts from its
                // first frame.
                leMainWindowVM.LeWrapperVideo.numimageencours = 0;
                configureinterface(Varglobales.leswinshoesparenregistrements[0].importdataBDD(_contextEntity, leMainWindowVM.Lamesurecourant, leMainWindowVM.Coefdusystemedunite), leMainWindowVM.Lamesurecourant);                
                }
            else
                {
                if (OuvrirVideo(Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].adresseVideo1))
                    {
                    // Restores the sync offset from the current measure, parsed as in
                    // `configureinterface`.
                    leMainWindowVM.SyncroTempsVideo = Convert.ToDouble(leMainWindowVM.Lamesurecourant.Synchrovideo?.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                    }
                }


            }


        /// <summary>
        /// Rebuilds the trigger strip from scratch: the old marks are removed, and a new container
        /// grid is always added, even when it has no marks.
        /// </summary>
        private void TriggerAfficherSlider(unenregistrement cetenregistrement)
        {
            effacerfondslidertrigger();
            Grid newgrid = new Grid();
            newgrid.Name = "cadretriggerslider";
            double lalargsliderutile = Varglobales.Lanalysecontrol.fondslidertrigger.ActualWidth;
            // The width is the rendered `ActualWidth`, while the height is the set `Height`.
            double lahautsliderutile = Varglobales.Lanalysecontrol.fondslidertrigger.Height;

            // Marks are only drawn when there is at least one trigger frame and the time span of
            // the slider is not zero, since that span is a divisor below.
            if (cetenregistrement.triggernumtrame.Count > 0 & (cetenregistrement.Limitesslider[2] - Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Minimum) != 0)
                {
                
                   
                    for (int i = 0; i < cetenregistrement.triggernumtrame.Count();i++)
                        {
                        Grid newgrid2 = new Grid();
                        double laLargBarre = 1; //en seconde
                        double laHautBarre = lahautsliderutile;//en newtons
                        // The width is fixed at 1, so a mark is drawn whenever the slider height
                        // is positive. A height of 0 draws no marks.
                        if (laLargBarre > 0 & laHautBarre > 0)
                            {

                            newgrid2.Width = (laLargBarre);//en pixel
                            newgrid2.Height = (laHautBarre);//en pixel
                            newgrid2.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                            newgrid2.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                            newgrid2.Background = new SolidColorBrush(Colors.Green);

                            // The x position is 20 + (width − 40) × (frame / `freqacq` − slider
                            // minimum) / (`Limitesslider[2]` − minimum), which leaves a 20-pixel
                            // margin on each side. For example, with width 440, `freqacq` 100,
                            // frame 250, minimum 0 and limit 10, the mark sits at 20 + 400 × 0.25
                            // = 120 pixels.
                            newgrid2.Margin = new Thickness(20 + (lalargsliderutile - 40) * ((double)(cetenregistrement.triggernumtrame.ElementAt(i)) / Varglobales.freqacq - Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Minimum) / (Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].Limitesslider[2] - Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Minimum), 0, 0, 0);
                        
                            newgrid.Children.Add(newgrid2);

                            }
                    }

                }

            Varglobales.Lanalysecontrol.fondslidertrigger.Children.Add(newgrid);
        }

        /// <summary>
        /// Needs both a current exam and a current patient. The dialog is prefilled with the
        /// current time, practitioner identifier, patient names and the slot 0 comment. Only on OK
        /// is a new `mesurecontrol` bound to the context and exam, and the edited comment passed to
        /// `ajoutmesureBdd`.
        /// </summary>
        private void Inclurebdd_Click(object sender, RoutedEventArgs e)
            {
            if (leMainWindowVM.Lexamencourant != null && leMainWindowVM.LePatientCourant!=null)
                {
       
                    finenregitr_commentaire lesinfospourmesureuc = new finenregitr_commentaire();
                    lesinfospourmesureuc.dateheuremesurelbl.Content = DateTime.Now.ToString();
                    lesinfospourmesureuc.nommanipulateurlbl.Content = leMainWindowVM.PraticienCourant.Identifiant;
                    lesinfospourmesureuc.Nompatient.Content = leMainWindowVM.LePatientCourant.Nom;
                    lesinfospourmesureuc.Prenompatient.Content = leMainWindowVM.LePatientCourant.Prenom;
                    lesinfospourmesureuc.commentrichtxt.Text = Varglobales.leswinshoesparenregistrements[0].commentaire;
                    IHMbase lafenetremesureuc = new IHMbase(lesinfospourmesureuc);
                    lafenetremesureuc.titre.Text = lemanagerderesources.GetString("inclmesbdd");

                    if (lafenetremesureuc.ShowDialog().Value)
                        {
                        Varglobales.Lamesurecontrol = new mesurecontrol(_contextEntity, leMainWindowVM.Lexamencourant);
                        ajoutmesureBdd(lesinfospourmesureuc.commentrichtxt.Text);

                    }

                    }
            else
                MessageBox.Show(lemanagerderesources.GetString("choispatexem"));
            }

        private void supprimpression_Click(object sender, RoutedEventArgs e)
            {
            if (Varglobales.lerapport.imageaimprimselected != null)
                {
            
                // The index among the photos only (not the page spacers) is used to remove the
                // matching entry in Listeimagesaimprimer. The list removal is skipped when it is
                // shorter than the panel.
                int result = Varglobales.lerapport.bilanaimprimer.Children.OfType<ImagesAImprimer>().ToList().IndexOf(Varglobales.lerapport.imageaimprimselected);
                // A negative index means the selected item is not one of the photos, and then
                // nothing is removed.
                if(result<Varglobales.lerapport.bilanaimprimer.Children.Count & result>=0)
                    {
                    Varglobales.lerapport.bilanaimprimer.Children.Remove(Varglobales.lerapport.imageaimprimselected);
                    if(result<Varglobales.Listeimagesaimprimer.Count)
                        {
                        // The image stream is closed before its entry leaves the list, so the
                        // stream is released and not just dropped.
                        if (Varglobales.Listeimagesaimprimer[result].Limagestream != null) Varglobales.Listeimagesaimprimer[result].Limagestream.Close();
                        Varglobales.Listeimagesaimprimer.RemoveAt(result);
                        }
                    }

                // Pagination is recalculated even when nothing was removed.
                Varglobales.lerapport.reactualiserpagination();
                }
            else
                MessageBox.Show(lemanagerderesources.GetString("selectelem"));
            }

        private void ajoutcommentimpress_Click(object sender, RoutedEventArgs e)
            {
            if (Varglobales.lerapport.imageaimprimselected != null)
                {
                // Toggles the selected item's comment. Any state other than Visible, including
                // Hidden, makes it Visible.
                if (Varglobales.lerapport.imageaimprimselected.lecommentaire.Visibility == Visibility.Visible)
                    {
                    Varglobales.lerapport.imageaimprimselected.lecommentaire.Visibility = Visibility.Collapsed;
                    }
                else
                    Varglobales.lerapport.imageaimprimselected.lecommentaire.Visibility = Visibility.Visible;
                }
            else
                MessageBox.Show(lemanagerderesources.GetString("selectelem"));
            }

        private void onlinebut_Click(object sender, RoutedEventArgs e)
            {
            // Starts acquisition in online mode by passing true.
            debacquionline(true);          

            }

        private void ajoutrapportcomp_Click(object sender, RoutedEventArgs e)
            {
            Grid panneldisplay = Varglobales.Lanalysecontrol.gridanalyse2det3d;
            // The bitmap size is the panel's rendered size truncated to whole pixels, at 96 DPI.
            // The snapshot is added to the print list with an empty comment.
            RenderTargetBitmap renderBitmap = new RenderTargetBitmap((int)panneldisplay.ActualWidth, (int)panneldisplay.ActualHeight, 96, 96, PixelFormats.Pbgra32);
            renderBitmap.Render(panneldisplay);
            Varglobales.Listeimagesaimprimer.Add(new ObjetAImprimer(renderBitmap, "", null));
            }
        private void offlinebut_Click(object sender, RoutedEventArgs e)
            {
            // Starts acquisition in offline mode.
            debacquioffline();

         
            }
        /// <summary>
        /// Edits or creates a practitioner account through a dialog. An identifier is required and
        /// a null password becomes an empty string. An existing identifier asks for confirmation,
        /// and "Superadministrator" is never saved here. A new identifier is added. After saving,
        /// the report logo is updated and the view returns to the patient tab.
        /// </summary>
        private void parapraticien_Click (object sender, RoutedEventArgs e)
            {
            // The practitioner is taken from the current context, which a Cancel may have replaced.
            Praticien lepraticcourant = _contextEntity.PraticienSet.Find(leMainWindowVM.PraticienCourant.Id);
            ParametresPraticien lesparapraticiens = new ParametresPraticien(this._contextEntity, lepraticcourant);
            IHMbase lafenetreparapraticiens = new IHMbase(lesparapraticiens);
            lafenetreparapraticiens.titre.Text = lemanagerderesources.GetString("gestcomptpat");
            if (lafenetreparapraticiens.ShowDialog().Value)
                {

                Praticien lepraticcourant2 = lesparapraticiens.lepraticienVM.Praticiencourant;
                if (lepraticcourant2.Identifiant != null)
                    {
                    if (lepraticcourant2.Mdp == null) lepraticcourant2.Mdp = "";
                    var lespraticients = from h in _contextEntity.PraticienSet                                    
                                    where h.Identifiant.Equals(lesparapraticiens.lepraticienVM.Praticiencourant.Identifiant)                               
                                    select h;
                    // The identifier is matched exactly against stored practitioners. A match
                    // means an edit. Returning without `SaveChanges` leaves the dialog's edits
                    // unsaved by this method.
                    if (lespraticients.Count() > 0)
                        {
                        if (lepraticcourant2.Identifiant != "Superadministrator")
                            {
                            MessageBoxResult lavalidation = MessageBox.Show(lemanagerderesources.GetString("modificationuser"), lemanagerderesources.GetString("modifications"), MessageBoxButton.YesNo);
                            if (lavalidation == MessageBoxResult.No)
                                {
                                return;
                                }
                            }
                        else return;
                        }

                    else
                        {
                        _contextEntity.PraticienSet.Add(lepraticcourant2);
                        MessageBox.Show(lemanagerderesources.GetString("ajoutpraticien") + ": " + lepraticcourant2.Identifiant + System.Environment.NewLine + lemanagerderesources.GetString("etsauvmodif"));
                        }
                    
                    // Saves the edit or the new practitioner, then selects ribbon tab 0 and
                    // reloads the patient view.
                    _contextEntity.SaveChanges();
                    if (Varglobales.lerapport != null)
                        {
                        Varglobales.lerapport.lerapportVM.Adressedulogo = lesparapraticiens.lepraticienVM.Adressedulogo;
                        }
                    ribbon1.SelectedIndex = 0;
                    patientuc();
                   }

                else
                    System.Windows.MessageBox.Show(lemanagerderesources.GetString("identifoblig"));
                }
            }

        /// <summary>
        /// When checked, finds the exchange folder, creates it if needed, stores it in the settings
        /// and can export every patient. It then imports new patients from the folder's coupling
        /// ini file and exchange file. If no folder is found, the box is unchecked. Unchecking
        /// clears the stored folder. The settings are saved on every path.
        /// </summary>
        private void syncwinpodchck_Click(object sender, RoutedEventArgs e)
            
            {
            if (syncwinpodchck.IsChecked)
                {
                


                string adressexchange = Varglobales.QuelleAdressWinpod();
                // An empty address means the external software was not found.
                if (adressexchange != "")
                    {
                    MessageBox.Show(lemanagerderesources.GetString("winpodnonsync"));
                    if (!Directory.Exists(adressexchange))
                        {
                        Directory.CreateDirectory(adressexchange);
                        }
                    Properties.Settings.Default.AdresseExchangeWinpod = adressexchange;
                    Properties.Settings.Default.Save();

                    MessageBoxResult lavalidation= MessageBox.Show(lemanagerderesources.GetString("exporttoutpat"),"", MessageBoxButton.YesNo);
                    
                    if (lavalidation==MessageBoxResult.Yes)
                        {
                        // The wait cursor covers the export loop. Each patient is written with
                        // action "A" and false as the third argument.
                        Mouse.OverrideCursor = Cursors.Wait;
                        var lespatients = from h in _contextEntity.PatientSet
                                          select h;

                        foreach (PatientSet lepat2 in lespatients)
                            {
                            FichesPatientsWinpodEchangetxt(lepat2, "A", false);
                            }
                        Mouse.OverrideCursor = null;
                        }
                    

                    // The coupling ini file is read before the exchange file.
                    AjoutNouvPatientFromCouplageIni(adressexchange);
                    AjoutNouvPatientFromExchangeFile(adressexchange);
                    }
                else
                {
                MessageBox.Show(lemanagerderesources.GetString("logicielnontrouve"));
                syncwinpodchck.IsChecked = false;   
                }
            }
            else
                Properties.Settings.Default.AdresseExchangeWinpod = "";

            Properties.Settings.Default.Save();
            }

        /// <summary>
        /// Reads one patient from an XML file and adds it to the database. The whole body is
        /// wrapped in a catch-all, so any error, including the rethrown validation exception, ends
        /// the method with no message.
        /// </summary>
        public void AjoutNouvPatientFromembededXML(string lefichier)
            {
            try
                {
                if (File.Exists(lefichier))
                    {
                    // Fifteen slots indexed by the `WinpodExchangeStringType` values, in the
                    // layout that `PatientVersBDD` reads. Slots not filled below stay null.
                    string[] lespremierescaracteristiques = new string[15];//pour chacune option
                    StringBuilder stringBuild = new StringBuilder();

                        using (XmlReader reader = XmlReader.Create(lefichier))
                        {

                        // The action slot is always "A" for an import.
                        lespremierescaracteristiques[(int)WinpodExchangeStringType.ACTION] = ("A");

                        stringBuild = new StringBuilder();
                        // `ReadToFollowing` only moves forward, so the fields are found only in
                        // this order: nom, prenom, datenaissance, sexe, poids, taille, pointure,
                        // adresse, ville, codepostal, telfixe, telportable. If an element is
                        // missing, the reader ends at end of file and every later field stays "".
                        bool lefichierestcorrect = reader.ReadToFollowing("patient");
                        lefichierestcorrect = reader.ReadToFollowing("nom");
                        // After a failed `ReadToFollowing`, the node is no longer an element, so
                        // nothing is appended and the slot gets an empty string.
                        // `ReadElementContentAsString` reads the text and moves past the end tag.
                        if (reader.NodeType == XmlNodeType.Element)
                            stringBuild.Append(reader.ReadElementContentAsString());
                        lespremierescaracteristiques[(int)WinpodExchangeStringType.NOM] = (stringBuild.ToString());

                        stringBuild = new StringBuilder();
                        reader.ReadToFollowing("prenom");
                        if (reader.NodeType == XmlNodeType.Element)
                            stringBuild.Append(reader.ReadElementContentAsString());
                        lespremierescaracteristiques[(int)WinpodExchangeStringType.PRENOM] = (stringBuild.ToString());

                        stringBuild = new StringBuilder();
                        reader.ReadToFollowing("datenaissance");
                        if (reader.NodeType == XmlNodeType.Element)
                            stringBuild.Append(reader.ReadElementContentAsString());
                        lespremierescaracteristiques[(int)WinpodExchangeStringType.DATENAISSANCE] = (stringBuild.ToString());

                        stringBuild = new StringBuilder();
                        reader.ReadToFollowing("sexe");
                        if (reader.NodeType == XmlNodeType.Element)
                            stringBuild.Append(reader.ReadElementContentAsString());
                        lespremierescaracteristiques[(int)WinpodExchangeStringType.SEXE] = (stringBuild.ToString());

                        stringBuild = new StringBuilder();
                        reader.ReadToFollowing("poids");
                        if (reader.NodeType == XmlNodeType.Element)
                            stringBuild.Append(reader.ReadElementContentAsString());
                        lespremierescaracteristiques[(int)WinpodExchangeStringType.POIDS] = (stringBuild.ToString());

                        stringBuild = new StringBuilder();
                        reader.ReadToFollowing("taille");
                        if (reader.NodeType == XmlNodeType.Element)
                            stringBuild.Append(reader.ReadElementContentAsString());
                        lespremierescaracteristiques[(int)WinpodExchangeStringType.TAILLE] = (stringBuild.ToString());

                        stringBuild = new StringBuilder();
                        reader.ReadToFollowing("pointure");
                        if (reader.NodeType == XmlNodeType.Element)
                            stringBuild.Append(reader.ReadElementContentAsString());
                        lespremierescaracteristiques[(int)WinpodExchangeStringType.POINTURE] = (stringBuild.ToString());

                        stringBuild = new StringBuilder();
                        reader.ReadToFollowing("adresse");
                        if (reader.NodeType == XmlNodeType.Element)
                            stringBuild.Append(reader.ReadElementContentAsString());
                        lespremierescaracteristiques[(int)WinpodExchangeStringType.ADRESSE] = (stringBuild.ToString());

                        stringBuild = new StringBuilder();
                        reader.ReadToFollowing("ville");
                        if (reader.NodeType == XmlNodeType.Element)
                            stringBuild.Append(reader.ReadElementContentAsString());
                        lespremierescaracteristiques[(int)WinpodExchangeStringType.VILLE] = (stringBuild.ToString());

                        stringBuild = new StringBuilder();
                        reader.ReadToFollowing("codepostal");
                        if (reader.NodeType == XmlNodeType.Element)
                            stringBuild.Append(reader.ReadElementContentAsString());
                        lespremierescaracteristiques[(int)WinpodExchangeStringType.CODEPOSTAL] = (stringBuild.ToString());

                        stringBuild = new StringBuilder();
                        reader.ReadToFollowing("telfixe");
                        if (reader.NodeType == XmlNodeType.Element)
                            stringBuild.Append(reader.ReadElementContentAsString());
                        lespremierescaracteristiques[(int)WinpodExchangeStringType.FIXE] = (stringBuild.ToString());

                        stringBuild = new StringBuilder();
                        reader.ReadToFollowing("telportable");
                        if (reader.NodeType == XmlNodeType.Element)
                            stringBuild.Append(reader.ReadElementContentAsString());
                        lespremierescaracteristiques[(int)WinpodExchangeStringType.PORTABLE] = (stringBuild.ToString());


                        }

                    // Only the name is required. A file with an empty or missing "nom" adds
                    // nothing.
                    if (lespremierescaracteristiques[(int)WinpodExchangeStringType.NOM] != "")
                        {


                        // A negative result ends the method without saving.
                        if (PatientVersBDD(lespremierescaracteristiques, true) < 0) //on ajoute le patient si ok, du genre on ajoute pas s'il est deja la
                        return;

                            try
                            {
                            _contextEntity.SaveChanges();
                           

                            // The patient view is rebuilt after the save so the imported patient
                            // appears.
                            patientuc();
                            }
                            catch (DbEntityValidationException dbEx)
                            {
                                // Logs each entity and property that failed validation, then
                                // rethrows. The outer catch then ends the method silently.
                                foreach (var validationErrors in dbEx.EntityValidationErrors)
                                {
                                    Console.WriteLine("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                                validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                                    foreach (var validationError in validationErrors.ValidationErrors)
                                    {
                                        Console.WriteLine("- Property: \"{0}\", Error: \"{1}\"",
                                                            validationError.PropertyName, validationError.ErrorMessage);
                                    }
                                }
                                throw;
                            }

                        }
                    }
                }
            catch
                {

                }
            }

        #endregion



    }
}
