/*
 * Handles reports, video and smartphone data for the main window, which all share the global state
 * in Varglobales and leMainWindowVM. Recording slot 0 is the one most of this code reads and
 * writes. A report is a zip archive holding numbered PNG images and one comment file: saving
 * writes it from the print list, and opening extracts it into an "Actif" folder and rebuilds that
 * list. A chosen video is copied into the Videos folder under the measure id and opened through
 * VideoWrap. Each decoded frame is shown and moves the analysis slider, shifted by the time offset
 * that synchronisation_Click computes. The visualisation type is saved in settings and switches
 * the 3D content.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Threading;
using BDD_winshoeV2;
using System.Windows.Controls;
using ZalvaNex;
using Microsoft.Win32;
//code video
using AforgeVideoWrapper;
using System.Linq;
using System.IO;
using System.Resources;
using McVideoCapture;
using Xceed.Wpf.AvalonDock;
using TranslationRes;
using ChartVisifireUtility;
using Ionic.Zip;
using System.Xaml;
using Personnalisation;














namespace Winshoes_wpf
{
    /// <summary>
    /// Logique d'interaction pour MainWindow.xaml
    /// </summary>
    public partial class MainWinshoe : Window
    {

        
        
        /// <summary>
        /// Rebuilds the print list from a report archive. The folder is emptied, the archive is
        /// extracted, then the .cmt file is read and then the PNGs. The .cmt text is the general
        /// comment, a '\x02', then each image comment ending in '#'. For example "G\x02a#b#" gives
        /// general comment "G", "a" for 0.png and "b" for 1.png.
        /// </summary>
        private void lexamucVM_NouvOuvRapportEvent(object sender, OuvertureRapportEventArgs e)
        {
            string adressezip = e.Adresse;
            string dossierzip = System.IO.Path.GetDirectoryName(adressezip);
            // The "Actif" folder sits beside the archive and its files are replaced each time a
            // report is opened.
            string dossierdecompress = dossierzip + Path.DirectorySeparatorChar + "Actif";
            string[] FilesDelete;
            if (!Directory.Exists(dossierdecompress))
            {
                Directory.CreateDirectory(dossierdecompress);
            }

            // The print list is cleared and a new Rapport is built before loading, so images from
            // the previously opened report never mix with this one.
            Varglobales.nettoyerListeimagesaimprimer();
            Varglobales.lerapport = new Rapport(_contextEntity, leMainWindowVM.Lexamencourant, leMainWindowVM.PraticienCourant, Properties.Settings.Default.systemeunite);


            //on efface les fichires éventuellement crées par le prog
            string dosrapport = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)
                + Path.DirectorySeparatorChar + Personnalisation.parametresactifs.NomProduitDistributeur + Path.DirectorySeparatorChar + "Rapport";
            // Only files at the top level are listed and deleted; subfolders of Actif are left in
            // place.
            FilesDelete = Directory.GetFiles(dossierdecompress, "*.*", SearchOption.TopDirectoryOnly);
            //si le dossier n'existe pas
            if (!Directory.Exists(dosrapport))
            {
                Directory.CreateDirectory(dosrapport);
            }
            //supprimer les fihcier du dossier
            foreach (String file in FilesDelete)
            {
                File.Delete(file);
            }

            // If the archive does not exist, nothing is extracted and Actif stays empty, so both
            // loops below add nothing.
            if (File.Exists(adressezip))
            {
                using (ZipFile zip2 = ZipFile.Read(adressezip))
                {
                    // The trailing separator makes the prefix test below reject a sibling folder:
                    // without it, "...\Actif2\x.png" would still start with "...\Actif".
                    string dossierbase = Path.GetFullPath(dossierdecompress);
                    if (!dossierbase.EndsWith(Path.DirectorySeparatorChar.ToString()))
                        dossierbase += Path.DirectorySeparatorChar;
                    foreach (ZipEntry entree in zip2)
                    {
                        // An entry whose name resolves outside Actif, such as "..\x.png", fails
                        // this test and is not extracted; the comparison ignores case.
                        string destination = Path.GetFullPath(Path.Combine(dossierbase, entree.FileName));
                        if (destination.StartsWith(dossierbase, StringComparison.OrdinalIgnoreCase))
                            entree.Extract(dossierdecompress, ExtractExistingFileAction.OverwriteSilently);
                    }
                }
            }

            string[] fichiersdezip = Directory.GetFiles(dossierdecompress);
            string[] decoup = null;
            //chargement des commentaires (doit toujours être fait avant le chargement des images)
            foreach (string file in fichiersdezip)
            {
                // GetFiles already returns full paths, and Path.Combine returns its second
                // argument when that argument is rooted, so cheminfile equals file.
                string cheminfile = Path.Combine(dossierdecompress, file);
                if (Path.GetExtension(file).ToLower() == ".cmt")
                {
                    
                   // The whole comment file is read as one string. If several .cmt files exist,
                   // the last one read sets the comments.
                   StreamReader sr = new StreamReader(cheminfile);
                   
                    string tout=sr.ReadToEnd() ;
                    string[] split = tout.Split(new Char[] { '\x02' });
                    // Without a '\x02' the split has one part, so the general comment is left
                    // unchanged and decoup stays null, which gives every image an empty comment.
                    if (split.Count() > 1)
                    {
                        Varglobales.lerapport.lerapportVM.Commentgeneral = split[0];
                        decoup = split[1].Split(new Char[] { '#' });
                    }
                    sr.Dispose();
                    
                }
            }

            //chargement des images
            foreach (string file in fichiersdezip)
            {
                string cheminfile = Path.Combine(dossierdecompress, file);
                if (Path.GetExtension(file).ToLower() == ".png")
                {
                    string nomdufichier = System.IO.Path.GetFileNameWithoutExtension(file);
                    // Each PNG name must be a whole number that fits an Int16, as in "0.png" or
                    // "1.png", or Convert throws. That number, not the order GetFiles returns,
                    // chooses the comment in decoup.
                    Int16 numero = Convert.ToInt16(nomdufichier);
                    // The stream is not closed here; it is handed to ObjetAImprimer together with
                    // the decoded image.
                    Stream imageStreamSource = new FileStream(cheminfile, FileMode.Open, FileAccess.Read, FileShare.Read);
                    PngBitmapDecoder decoder = new PngBitmapDecoder(imageStreamSource, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
                    // Only the first frame of the PNG is used, and a clone of it is stored.
                    BitmapSource myBitmapSource = decoder.Frames[0].Clone();

                  
                    // The writer ends every comment with '#', so three images give "a#b#c#", which
                    // splits into four parts and leaves an empty last part. The test "Count >
                    // numero" keeps decoup[numero] within range, and a missing decoup gives an
                    // empty comment.
                    if (decoup != null && decoup.Count() > numero) //si il y a la même quantité de commentaires et de graphs on les ajoute sinon on ajoute des commentaires vides
                        Varglobales.Listeimagesaimprimer.Add(new ObjetAImprimer(myBitmapSource,  decoup[numero],imageStreamSource));
                    else
                        Varglobales.Listeimagesaimprimer.Add(new ObjetAImprimer(myBitmapSource, "", imageStreamSource));

                   
                }
            }
        }

     
        

        /// <summary>
        /// Saves the current print list as a new report archive for the current exam, in the format
        /// that lexamucVM_NouvOuvRapportEvent reads back. The exam holds at most three reports, in
        /// Rapport1 to Rapport3, each stored as "label#archive path", where the label is the text
        /// typed into the dialog.
        /// </summary>
        private void ajoutrapexam_Click(object sender, RoutedEventArgs e)
        {
            int i = 0;
            string folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)
                + Path.DirectorySeparatorChar + Personnalisation.parametresactifs.NomProduitDistributeur + Path.DirectorySeparatorChar + "Rapport";
            //recuperer le niveau zoom et le commentaire
            InputBox zoneaffcomment = new InputBox();
            // The InputBox is shown inside IHMbase; its text box supplies the label saved with the
            // archive path.
            IHMbase ihmbase = new IHMbase(zoneaffcomment);
            ihmbase.titre.Text = lemanagerderesources.GetString("titrerapport");
            ihmbase.Width = 500;
            ihmbase.Height = 250;

            


            //affichage du messagebox pour entrer le commentaire associé ou pas
            if (ihmbase.ShowDialog() == true)
            {
               

                // The first empty slot picks the number at the end of the file name. With all
                // three slots filled, a message is shown and nothing is written.
                string indexcomment="1";
                if (leMainWindowVM.Lexamencourant.Rapport1 == null)
                    indexcomment = "1";
                else
                    if (leMainWindowVM.Lexamencourant.Rapport2 == null)
                        indexcomment = "2";
                    else
                        if (leMainWindowVM.Lexamencourant.Rapport3 == null)
                            indexcomment = "3";
                        else
                        {
                            MessageBox.Show("vous ne pouvez plus ajouter de rapport à cet examen");
                            return;
                        }
                //si le dossier n'existe pas
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                // The name is built from patient name, first name, exam date, exam id and slot, for
                // example "Doe_John_3_Mar_2015_12_2.zip", so two exams on the same date keep
                // their own reports.
                string fichierexportfinal = folder + Path.DirectorySeparatorChar + leMainWindowVM.LePatientCourant.Nom + "_" + leMainWindowVM.LePatientCourant.Prenom
                + "_" + leMainWindowVM.Lexamencourant.Date.ToString("d_MMM_yyyy") + "_" + leMainWindowVM.Lexamencourant.ExamenId + "_" + indexcomment+".zip";
               
                
                //on prend le commentaire spontané
               string commentaire= Varglobales.lerapport.lerapportVM.Commentgeneral+"\x02";

               
                // The comment file is written to the report folder, added to the archive, then
                // deleted once the archive is saved.
                string cheminfinalcomment = folder + Path.DirectorySeparatorChar + "comment.cmt";
                using (ZipFile finalzip = new ZipFile())
                {
                    // enregistrer les images sous format windows *.png
                    string adresseenregistrementphoto = "";
                    // Images are written as 0.png, 1.png and so on in list order, which matches
                    // the index the reader uses for decoup. Each comment gets a '#' appended, so
                    // comments "a" and "b" with general comment "G" give "G\x02a#b#".
                    foreach (ObjetAImprimer objpourzip in Varglobales.Listeimagesaimprimer)
                    {
                        PngBitmapEncoder encoder = new PngBitmapEncoder();
                        encoder.Frames.Add(BitmapFrame.Create(objpourzip.LaPhoto));
                        commentaire = commentaire + objpourzip.LeCommentaire + "#";
                        //nommer le fichier zippé
                        adresseenregistrementphoto = folder + Path.DirectorySeparatorChar + i.ToString() + ".png";
                           
                           
                            using (Stream stream = System.IO.File.Create(adresseenregistrementphoto))
                            {
                                encoder.Save(stream);
                            }

                       

                        i++;


                        //ajout des images
                        finalzip.AddFile(adresseenregistrementphoto, "");
                      

                        //enregistrement fichier temporaire
                        
                        finalzip.Save(fichierexportfinal);
                        if (File.Exists(adresseenregistrementphoto))
                            File.Delete(adresseenregistrementphoto);


                    }

                    StreamWriter tw = new StreamWriter(cheminfinalcomment);
                    tw.Write(commentaire);
                    tw.Close();
                    // The comment file is added last and the archive is saved again before the
                    // temporary .cmt is deleted.
                    finalzip.AddFile(cheminfinalcomment, "");
                   

                    //enregistrement fichier temporaire
                    finalzip.Save(fichierexportfinal);
                    
                    if (File.Exists(cheminfinalcomment))
                        File.Delete(cheminfinalcomment);
                }

                

               

                // The slots are checked in the same order as above, so the path goes into the slot
                // whose number ends the file name.
                if (leMainWindowVM.Lexamencourant.Rapport1 == null)
                    leMainWindowVM.Lexamencourant.Rapport1 = zoneaffcomment.boitetext.Text + "#" + fichierexportfinal;
                else
                    if (leMainWindowVM.Lexamencourant.Rapport2 == null)
                        leMainWindowVM.Lexamencourant.Rapport2 = zoneaffcomment.boitetext.Text + "#" + fichierexportfinal;
                    else
                        if (leMainWindowVM.Lexamencourant.Rapport3 == null)
                            leMainWindowVM.Lexamencourant.Rapport3 = zoneaffcomment.boitetext.Text + "#" + fichierexportfinal;

                

                // If validation fails, each error is written to the console and the exception is
                // thrown again. The archive has already been written to disk by then.
                try
                {
                    _contextEntity.SaveChanges();
                }
                catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
                {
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

      

        


        
      
        

        
        

        /// <summary>
        /// Saves pending changes, then copies files from the phone on a separate thread. A negative
        /// count means the phone files could not be reached; otherwise it is the number of files
        /// copied.
        /// </summary>
        private void telechandroid_Click(object sender, RoutedEventArgs e)
        {
            sauvegarderchangements();
            Mouse.OverrideCursor = Cursors.Wait;
            new Thread(() =>
            {
               int nbfichierstelech= memoireSmartphone.telechargerdutel();
               // The message box is shown through the window Dispatcher so it runs on the UI
               // thread, not on the download thread.
               this.Dispatcher.BeginInvoke(new ThreadStart(() =>
               {
                   if (nbfichierstelech <0)
                       MessageBox.Show("Accès impossible aux fichiers du téléphone");
                   else
                      MessageBox.Show("fin, nombre de fichiers copiés: " + nbfichierstelech.ToString());
               }));
                      

            }).Start();
            Mouse.OverrideCursor = null;
        }
		
		

      
        
       

        
        

        private void Lewatcher_Changed(object sender, FileSystemEventArgs e)
        {
           

        }

        /// <summary>
        /// Opens the smartphone data dialog with default sensor parameters. These come from the
        /// last model in settings, or from the base 2P placement when that model is not in "2P"
        /// mode. After an accepted dialog and a successful import into slot 0, sensors are
        /// repositioned and the 2P parameters are saved for next time. A failed import clears the
        /// graphs and replaces slot 0 with an empty recording. Cancelling hides the analysis grid.
        /// </summary>
        private void traitementandroid_Click(object sender, RoutedEventArgs e)
        {
            memoireSmartphone w = new memoireSmartphone(leMainWindowVM.Editeurvisible);
            parametrecapteur paradefaut = new parametrecapteur();
            // The stored model is split on any line ending and empty lines are dropped before the
            // parameters are parsed.
            paradefaut=FonctionsCommunes.liretramepara(paradefaut,Properties.Settings.Default.modeledernier.Split(new[] { "\n", "\r\n", "\r" }, StringSplitOptions.RemoveEmptyEntries),"");
            if (paradefaut.mode != "2P")
            {
                paradefaut = FonctionsCommunes.liretramepara(paradefaut, Varglobales.PlacementBase9capt2P.Split(new[] { "\n", "\r\n", "\r" }, StringSplitOptions.RemoveEmptyEntries),"");
            }
            w.remplirinfoparametre(paradefaut);


            if (w.ShowDialog() == true)
            {
                
                if (Varglobales.leswinshoesparenregistrements[0].importdataxml(w.adressefichierselect))
                {
                    Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc=w.paracaptactuel;
                    Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.repositionnercapt(true,false);
                    Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.ModeActuelLoc = "2P";
                   // The saved frame always uses mode "2P", so the next time the dialog opens the
                   // fallback below the mode test is not used.
                   Properties.Settings.Default.modeledernier=FonctionsCommunes.creertramepara("2P", w.paracaptactuel.nbcase, w.paracaptactuel.positioncapt, w.paracaptactuel.AdrFond2Pieds.AbsoluteUri, " ", w.paracaptactuel.lescapteursactifs," ");
                   Properties.Settings.Default.Save(); 
                    
                    
                    Varglobales.leswinshoesparenregistrements[0].legraph3D.cachertoutesbarres3D(false);
                    Varglobales.leswinshoesparenregistrements[0].legraph3D.cachercdp3D();
                    Changerlavisu(Varglobales.leswinshoesparenregistrements[0].VisuType);


                    // The status text is built as "Name Firstname . date   // information:
                    // comment".
                    Varglobales.leswinshoesparenregistrements[0].nomfichierorigine = string.Format("{0} {1} . {2}   // " + lemanagerderesources.GetString("informations") + ": {3}",
                             leMainWindowVM.LePatientCourant.Nom, leMainWindowVM.LePatientCourant.Prenom, leMainWindowVM.Lexamencourant.Date.ToString("d"),
                              Varglobales.leswinshoesparenregistrements[0].commentaire);

                    StatusLabel1.Content = Varglobales.leswinshoesparenregistrements[0].nomfichierorigine;
                        
                        



                    reactualisationenfants(false);
                    effacerfondsliderappui();
                    Varglobales.legraph2D.MoyMaxparcaptfunc(Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif],0,false);
                }
                else
                {

                    Varglobales.legraph2D.parametrernbgraphbinaire(10, false);
                    Varglobales.effacergraph(false);
                    effacerfondsliderappui();

                    // A new empty recording replaces slot 0 so nothing from the failed import
                    // stays displayed.
                    Varglobales.leswinshoesparenregistrements[0] = new unenregistrement(0);
                    reactualisationenfants(false);

                }
            }
            else analysegrid.Visibility = Visibility.Hidden;
         }


        /// <summary>
        /// Space adds a trigger only while the first device of slot 0 waits for data. The trigger
        /// is the frame number reached so far: elapsed seconds times freqacq, truncated. For
        /// example, 2.5 s at 100 Hz gives frame 250.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].AttendreData)
            {
                
            if (e.Key == Key.Space)
            {
                Varglobales.leswinshoesparenregistrements[0].triggernumtrame.Add((int)((DateTime.Now - Varglobales.leswinshoesparenregistrements[0].Debenregistrement).TotalMilliseconds / 1000d * Varglobales.freqacq));
            }
        }
        }


       


        
       

        
        
     

        #region elementvideo

        /// <summary>
        /// Copies the chosen video into the Videos folder as
        /// "&lt;MesureId&gt;_01&lt;extension&gt;", so measure 42 with clip.mp4 gives "42_01.mp4".
        /// The copy is then opened. If that file already exists, a message is shown and nothing
        /// changes. The recording stores the full path, while the measure stores only the file
        /// name.
        /// </summary>
        private void ouvrvideo_Click(object sender, RoutedEventArgs e)
        {
            MainWindowViewModel vm = this.DataContext as MainWindowViewModel;
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

            dlg.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)
                + Path.DirectorySeparatorChar + Personnalisation.parametresactifs.NomProduitDistributeur + Path.DirectorySeparatorChar + "videos";
            dlg.DefaultExt = "*.*"; // Default file extension
            dlg.Filter = "All video|*.AVI;*.MP4|MP4 file (.MP4)|*.MP4|AVI file (.AVI)|*.AVI|All files|*.*";


            // Show open file dialog box
            Nullable<bool> result = dlg.ShowDialog();
            if (result == true)
            {

                string nomdufichier = leMainWindowVM.Lamesurecourant.MesureId.ToString() + "_01" + Path.GetExtension(dlg.FileName);
                string adressevideotot = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)
                + Path.DirectorySeparatorChar + Personnalisation.parametresactifs.NomProduitDistributeur + Path.DirectorySeparatorChar + "Videos" + Path.DirectorySeparatorChar + nomdufichier;

                if (!File.Exists(adressevideotot))
                {
                    // File.Copy does not create folders, so the Videos folder must already exist.
                    File.Copy(dlg.FileName, adressevideotot);
                }
                else
                {
                    MessageBox.Show(adressevideotot + " already exist!");
                    return;
                }

                Varglobales.leswinshoesparenregistrements[0].adresseVideo1 = adressevideotot;
                leMainWindowVM.Lamesurecourant.Video1 = nomdufichier;

                OuvrirVideo(adressevideotot);

            }
        }


        

        /// <summary>
        /// Returns true when the file exists and was opened. The current wrapper is paused and its
        /// reader closed, then a new VideoWrap is created and given the frame rate, the frame count
        /// and the frame handler, and frame 0 is shown. For a null or missing path, an empty
        /// wrapper and an empty video frame are set and the three video flags are cleared.
        /// </summary>
        private bool OuvrirVideo(string lefichier)
        {
            bool videocharge = false;
            if (lefichier != null)
            {
                if (File.Exists(lefichier))
                {
                    leMainWindowVM.LeWrapperVideo.pause();

                    //on libere les reader precedents
                    if (leMainWindowVM.LeWrapperVideo.readerglobal != null)
                        leMainWindowVM.LeWrapperVideo.readerglobal.Close();
                    if (leMainWindowVM.LeWrapperVideo.readerglobal != null)
                        leMainWindowVM.LeWrapperVideo.readerglobal.Dispose();
                    leMainWindowVM.LeWrapperVideo = new VideoWrap();

                    leMainWindowVM.LeWrapperVideo.freqdelavideo = leMainWindowVM.LeWrapperVideo.FreqVideo(lefichier);
                    // The time between frames is the inverse of the frame rate: 25 frames per
                    // second gives 0.04 s.
                    leMainWindowVM.LeWrapperVideo.tempsentre2imagesvideo = (double)1 / (double)leMainWindowVM.LeWrapperVideo.freqdelavideo;

                    leMainWindowVM.LeWrapperVideo.nbimagestotaldevideo = leMainWindowVM.LeWrapperVideo.NbFrameVideo(lefichier);
                    leMainWindowVM.LeWrapperVideo.ouvrirvideo(lefichier);

                    // The handler is attached only to the new wrapper, which replaced the previous
                    // one above.
                    leMainWindowVM.LeWrapperVideo.NouvImageEvent += new AforgeVideoWrapper.VideoWrap.NouvImageEventHandler(LeWrapperVideo_NouvImageEvent);

                    
                    if (!leMainWindowVM.Videochargee) leMainWindowVM.Videochargee = true;
                    if (!leMainWindowVM.Videoenable) leMainWindowVM.Videoenable = true;
                    if (!leMainWindowVM.Videocontrol) leMainWindowVM.Videocontrol = true;

                    // Going to frame 0 shows the first image as soon as the video opens.
                    leMainWindowVM.LeWrapperVideo.AtteindreFrame(0,true);

                    videocharge = true;

                    



                }
            }
            if (!videocharge)
            {
                leMainWindowVM.LeWrapperVideo = new VideoWrap();

                leMainWindowVM.Videochargee = false;
                leMainWindowVM.Videoenable = false;
                leMainWindowVM.Videocontrol = false;
                leMainWindowVM.Cadrevideo = new Winshoes_wpf.Video();
            }

            return videocharge;
        }

       

        /// <summary>
        /// Shows each decoded frame and converts its number to recording time: frame number times
        /// frame interval plus SyncroTempsVideo. Frame 100 at 25 frames per second with an offset
        /// of 1.2 s gives 5.2 s. Playback stops once that time comes within five frames of the
        /// slider end: with an end of 10 s, it stops above 9.8 s.
        /// </summary>
        private void LeWrapperVideo_NouvImageEvent(object sender, AforgeVideoWrapper.NewImageEventArgs VideoEventArg)
        {
            AfficherUneImagePNGDeLaVideo(VideoEventArg.Limage);

            int numimag=VideoEventArg.numimage;
            double tempsRV = (double)numimag * leMainWindowVM.LeWrapperVideo.tempsentre2imagesvideo + leMainWindowVM.SyncroTempsVideo;
            //pour eviter la colle sur la fin de la video (mieux vaut la stopper un peu plus tot plutot que de tourner a l'infini)

            double butfinvideo = Varglobales.leswinshoesparenregistrements[0].Limitesslider[1];

            if (tempsRV + 5 * leMainWindowVM.LeWrapperVideo.tempsentre2imagesvideo > butfinvideo)
            {
                leMainWindowVM.LeWrapperVideo.stop();

            }
            if (leMainWindowVM.LeWrapperVideo.Lectureencours)
            {
                //je ne change pas pour que ce soit moins lourd a calculer
                this.Dispatcher.BeginInvoke(new ThreadStart(() =>
                {
                    // The slider is set through the Dispatcher because this event can arrive off
                    // the UI thread. Frame number divided by the frame rate equals the frame time
                    // computed above.
                    Varglobales.Lanalysecontrol.changetempslider2.middleSlider.Value = (double)VideoEventArg.numimage / (double)leMainWindowVM.LeWrapperVideo.freqdelavideo + leMainWindowVM.SyncroTempsVideo;
                }));
            }
        }    

        void AfficherUneImagePNGDeLaVideo(System.Drawing.Bitmap lebitmap)
        {
            // The copy is taken before the event returns.
            System.Drawing.Bitmap copie = (System.Drawing.Bitmap)lebitmap.Clone();
            Application.Current.Dispatcher.BeginInvoke(new ThreadStart(() =>
            {

                // The bitmap is cloned because the decoder may reuse the frame after the event
                // returns. The clone is made before the event returns and assigned on the UI thread.
                leMainWindowVM.Cadrevideo.leVideoVM.Lebitmap=copie;
            }));
            return;
        }


        #endregion

        #region typevisu
       
        /// <summary>
        /// Setting the type saves it to settings and applies it at once. Value 1 is the 3D bars and
        /// 2 is the force surface.
        /// </summary>
        int TypeDeVisualisation
        {
            get { return _typeDeVisualisation; }
            set {
                _typeDeVisualisation = value;
                Properties.Settings.Default.visutype = _typeDeVisualisation;
                Properties.Settings.Default.Save();
                Changerlavisu(_typeDeVisualisation);
                
            }
        }

        void Changerlavisu(int typevisu)
        {
            Varglobales.leswinshoesparenregistrements[0].VisuType = typevisu;//visu 3D
            // While tab 2 is selected, only VisuType is stored; the content is swapped and sensors
            // recomputed once another tab is active and this runs again.
            if (ribbon1.SelectedIndex != 2) //2 correspond à l'analyse
            {
                switch (typevisu)
                {
                    case 1: Varglobales.laffichagegraphique.Graph3Dcontent.Content = Varglobales.leswinshoesparenregistrements[0].legraph3D; break;
                    case 2: Varglobales.laffichagegraphique.Graph3Dcontent.Content = Varglobales.leswinshoesparenregistrements[0].lasurfaceforce; break;
                }
                // Any type other than 1 or 2 keeps the current content, but sensor values for the
                // current frame are still recomputed.
                Varglobales.leswinshoesparenregistrements[0].calculcapteursactuels(Varglobales.leswinshoesparenregistrements[0].numtrameactuelle,true);
            }
        }
       

        


        private void visu3Dbut_Click(object sender, RoutedEventArgs e)
        {
            TypeDeVisualisation = 1;//visu 3D
        }
        #endregion


        

       

        private void visupressbut_Click(object sender, RoutedEventArgs e)
        {
            TypeDeVisualisation = 2;//visuforce 3D
        }

        /// <summary>
        /// The offset is slider time minus current video time, rounded to three decimals. With the
        /// slider at 4.0 s and video frame 50 at 25 frames per second, the offset is 2.0 s. The
        /// offset is stored as text in the measure.
        /// </summary>
        private void synchronisation_Click(object sender, RoutedEventArgs e)
        {

            leMainWindowVM.SyncroTempsVideo = Math.Round(Varglobales.Lanalysecontrol.changetempslider2.middleSlider.Value - (double)leMainWindowVM.LeWrapperVideo.numimageencours / leMainWindowVM.LeWrapperVideo.freqdelavideo, 3);
            leMainWindowVM.Lamesurecourant.Synchrovideo = leMainWindowVM.SyncroTempsVideo.ToString();
            leMainWindowVM.Changementdansvisu = true;
            leMainWindowVM.Videocontrol = true;
            leMainWindowVM.superralentioupas();

           
        }

        #region Videoenreg
        /// <summary>
        /// Toggles video recording. Only for video type 2 does turning it on build a webcam preview
        /// from settings and subscribe to its ready event. Turning it off stops the webcams and
        /// drops the preview.
        /// </summary>
        private void Video_Click(object sender, RoutedEventArgs e)
        {


            if (!leMainWindowVM.EnrVideo_Winshoe)
            {
                 
                leMainWindowVM.EnrVideo_Winshoe = true;
                if (Varglobales.Lamesurecontrol.lamesureVM.typevideo == 2)
                {
                    leMainWindowVM.Pretaenrvideo = true;
                   Varglobales.Lamesurecontrol.lamesureVM.WebcamPreviewMesure = new McVideoCapture.WebcamGal(1, 0,Properties.Settings.Default.recmode,Properties.Settings.Default.coefencodffmpeg,0, Properties.Settings.Default.webcammasqueactivation, Properties.Settings.Default.numwebcamchoix0, Properties.Settings.Default.numwebcamchoix1, Properties.Settings.Default.numproprietewebcam0, Properties.Settings.Default.numproprietewebcam1);
                   Varglobales.Lamesurecontrol.lamesureVM.WebcamPreviewMesure.ToutesWebcamReadyEvent += new McVideoCapture.WebcamGal.ToutesWebcamReadyEventHandler(leMainWindowVM.WebcamPreviewMesure_ToutesWebcamReadyEvent);

                    Varglobales.Lamesurecontrol.lamesureVM.VideoVisible =true;
                 }

            }
            else
            {
                leMainWindowVM.EnrVideo_Winshoe = false;
                if (Varglobales.Lamesurecontrol.lamesureVM.typevideo == 2)
                {
                    Varglobales.Lamesurecontrol.lamesureVM.VideoVisible = false;
                    if (Varglobales.Lamesurecontrol.lamesureVM.WebcamPreviewMesure != null)
                        Varglobales.Lamesurecontrol.lamesureVM.WebcamPreviewMesure.arretwebcams();
                    Varglobales.Lamesurecontrol.lamesureVM.WebcamPreviewMesure = null;
                }
            }
        }




        #endregion videoenreg

        /// <summary>
        /// Steps back one acquisition frame (0.01 s at 100 Hz), only while the result stays above
        /// zero. Unless Superralenti is set, the video follows: the frame is (time − offset) ×
        /// frame rate, truncated, so 5.2 s with a 1.2 s offset at 25 frames per second gives frame
        /// 100.
        /// </summary>
        private void imageprecbut_Click(object sender, RoutedEventArgs e)
        {
            double fl = Varglobales.Lanalysecontrol.changetempslider2.middleSlider.Value - 1 / (double)(Varglobales.freqacq);
            if (fl > 0)
            {               
                Varglobales.Lanalysecontrol.changetempslider2.middleSlider.Value = fl;
                if (!leMainWindowVM.Superralenti)leMainWindowVM.LeWrapperVideo.AtteindreFrame((int)((fl - leMainWindowVM.SyncroTempsVideo) * leMainWindowVM.LeWrapperVideo.freqdelavideo), true);
            }
        }

        /// <summary>
        /// Steps forward one acquisition frame, only while the result stays below the slider
        /// maximum; the video frame is computed as in imageprecbut_Click.
        /// </summary>
        private void imagesuivbut_Click(object sender, RoutedEventArgs e)
        {
            double fl = Varglobales.Lanalysecontrol.changetempslider2.middleSlider.Value + 1 / (double)(Varglobales.freqacq);
            if (fl < Varglobales.Lanalysecontrol.changetempslider2.middleSlider.Maximum)
            {
                Varglobales.Lanalysecontrol.changetempslider2.middleSlider.Value = fl;
                if (!leMainWindowVM.Superralenti)leMainWindowVM.LeWrapperVideo.AtteindreFrame((int)((fl - leMainWindowVM.SyncroTempsVideo) * leMainWindowVM.LeWrapperVideo.freqdelavideo), true);
            }
        }

        private void vitesselecture_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
        }



        #region video bouton graph2d




        /// <summary>
        /// Runs only when the first device of slot 0 has processed data. It sets the time-curve and
        /// maximum-pressure modes before drawing the automatic 2D graph.
        /// </summary>
        private void maxpression_Click(object sender, RoutedEventArgs e)
        {
           
            if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite.Count != 0)
            {
                Varglobales.legraph2D.modemanipulation = Modegraph.Modemanipulation.COURBETEMPS;
                Varglobales.legraph2D.modeanalyse = Modegraph.Modeanalyse.MAXPRESSIONCAPT;
                graph2Dautomatique(Personnalisation.parametresactifs.LesAnimations2D);

               

            }

        }

        

        #endregion
	}
}
