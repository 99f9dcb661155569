/*
 * Runs a measurement recording with one or two insole devices over serial ports, from start to
 * saved result. debacquionline unlocks, checks and configures the devices on a background thread,
 * then starts live acquisition and any video on the UI thread. StopGal_Click ends the recording,
 * fetches or stops the video, and asks whether to keep it. On confirmation it calls
 * traitementautomatique to decode and check the frames, then ajoutmesureBdd to save the measure
 * and its packed data rows. All device state is shared through
 * Varglobales.leswinshoesparenregistrements[0], whose LesWinshoes[0] and [1] are the two insoles.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Resources;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;


using System.Windows.Controls.Ribbon;
using System.Timers;
using ZalvaNex;
using BDD_winshoeV2;

using TranslationRes;
using GoproAssembly;
using Personnalisation;

namespace Winshoes_wpf
{
    /// <summary>
    /// Logique d'interaction pour MainWinshoe.xaml
    /// </summary>
    public partial class MainWinshoe : Window
    {

    /// <summary>
    /// Sends Varglobales.commandeactuelle to the second insole (index 1), followed by up to two
    /// space-separated parameters and a carriage return. For example, command "start_online" with
    /// parametre1 "5" and an empty parametre2 writes "start_online", " 5", then byte 13.
    /// </summary>
    private void Gobut2_Click(object sender, RoutedEventArgs e)
    {
            string refstatus = Varglobales.commandeactuelle;
            if (refstatus != "")
            {
                string commandetenv = refstatus;
                // Byte 13 is the carriage return that ends the command line on the serial link.
                byte[] tempbuf = new byte[] { (byte)13 };
                if (Varglobales.commandeactuelle != "")
                {
                    // Nothing is written when the port is closed; the user is told to open it
                    // instead.
                    if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.IsOpen)
                    {
                        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.Write(commandetenv);
                        // Each parameter is sent only when non-empty, so no trailing space is
                        // written for missing parameters.
                        if (Varglobales.parametre1 != "") Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.Write(" " + Varglobales.parametre1);
                        if (Varglobales.parametre2 != "") Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.Write(" " + Varglobales.parametre2);
                        // The data format expected from this insole is recorded before the
                        // terminating carriage return is written.
                        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].ModeactuelFormatdata = modetemp;
                        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.Write(tempbuf, 0, tempbuf.Length);
                        if ((commandetenv == "start_online")&(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].Treel))
                        {
                            Varglobales.Lanalysecontrol.changetempslider2.middleSlider.Value = 0;
                            Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].Treel = true;
                        }
                    }
                    else
                    {
                        MessageBox.Show(lemanagerderesources.GetString("ouvportcom"));
                    }
                }
                else
                {
                    MessageBox.Show(lemanagerderesources.GetString("choixcomm"));
                }
            }
    }

    /// <summary>
    /// Starts a live recording. When vierge is true, each device's memory is erased first. The
    /// UI-thread part disables the controls and runs stopautomatique. The device dialogue
    /// (questionauwinshoe calls) runs on a background thread. Results and the final start commands
    /// are posted back through the dispatcher. Failures at any step leave the recording unstarted
    /// and show a message or clear the status label.
    /// </summary>
    private void debacquionline(bool vierge = false)
    {
        //arrêt de l'enregistrement vidéo en cours :
            if (leMainWindowVM.EnrVideo_Winshoe)
            {
                // Only the webcam case (typevideo 2) has anything to stop; cases 0 and 1 do
                // nothing here. A webcam recording still running from before is closed so that a
                // new one can start.
                switch (Varglobales.Lamesurecontrol.lamesureVM.typevideo)
                {
                    case 0:

                        break;
                    case 1:
                        break;
                    case 2:
                        if (Varglobales.Lamesurecontrol.lamesureVM.WebcamPreviewMesure?.EnregistreurGal?.enregistrementvideoencours == true)
                        {
                            Varglobales.Lamesurecontrol.lamesureVM.WebcamPreviewMesure.EnregistrementGeneralStartStop("", true);
                        }
                        break;
                }
        }


        // Written inside the background thread and read there only; it ends true only when every
        // insole in use answered the connection check.
        bool testconnectsem = false;
        Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
        // Sends escape to both insoles and resets acquisition flags, so a previous acquisition is
        // stopped before the new one is set up.
        stopautomatique();

        // Two insoles are driven in modes "S" and "2P"; any other ModeActuelLoc uses only the
        // first insole.
        bool _2winshoes = (Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.ModeActuelLoc == "S") || (Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.ModeActuelLoc == "2P");
        // Both insoles are put in real-time mode and their buffers cleared, even when only one
        // will be used.
        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].Treel = true;
        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].Treel = true;
        StatusLabel1.Content = lemanagerderesources.GetString("initenreg");
        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].effacerbuffer();
        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].effacerbuffer();

        // The device questions block while waiting for replies, so they run off the UI thread.
        // Every UI change inside is posted through Application.Current.Dispatcher.
        Thread backgroundThread = new Thread(
        delegate ()
        {


            // The unlock command carries Varglobales.CODEDISTRIBUTEUR. The recording continues
            // only if the first insole answers and its register does not report Verrouillage
            // "lock".
            bool testenreg = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].questionauwinshoe("unlockprod "+Varglobales.CODEDISTRIBUTEUR, true);//débloquage




            if ((testenreg) && (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].leregistreWinshoe.Verrouillage != "lock"))
            {
                bool testenreg2 = false;
                // The second insole is unlocked only in two-insole mode; otherwise testenreg2
                // stays false and is not used by the single-insole branch below.
                if (_2winshoes) testenreg2 = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].questionauwinshoe("unlockprod "+Varglobales.CODEDISTRIBUTEUR, false);//débloquage 2

                // Single-insole mode needs only the first insole unlocked. Two-insole mode needs
                // both answers true and neither register reporting "lock". If neither holds, the
                // status label is just cleared.
                if (((!_2winshoes) & (testenreg) & (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].leregistreWinshoe.Verrouillage != "lock")) |
                    ((_2winshoes) & (testenreg) & (testenreg2) & (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].leregistreWinshoe.Verrouillage != "lock") & (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].leregistreWinshoe.Verrouillage != "lock")))
                {
                    // The 100 ms pause after "erase" gives the devices time before the next
                    // command is sent.
                    if (vierge)
                    {
                        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].questionauwinshoe("erase", false);//redemarer un enregistrement
                        if (_2winshoes) Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].questionauwinshoe("erase", false);//redemarer un enregistrement
                        Thread.Sleep(100);
                    }

                    // Connection check of the first insole. Its sole is identified and configured
                    // only when this succeeds.
                    testconnectsem = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].questionauwinshoe("statussole 11", true);

                    if (testconnectsem)
                    {
                        // Asking "sole" fills leregistreSemelle, whose IDNumber is then sent back
                        // in the "config 3" command. This order is required.
                        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].questionauwinshoe("sole", true);//identification semelle

                        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].questionauwinshoe("config 3 " + Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].leregistreSemelle.IDNumber, false);
                        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].questionauwinshoe("status 13", false);
                        if (_2winshoes)
                        {
                            Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].questionauwinshoe("sole", true);//identification semelle
                            Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].questionauwinshoe("config 3 " + Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].leregistreSemelle.IDNumber, false);
                            Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].questionauwinshoe("status 13", false);

                            // Channel numbering is shared across the two insoles: the one whose
                            // lateralitecewinsh is "G" starts at index 0, the other at 9. A single
                            // insole always starts at 0.
                            if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].lateralitecewinsh == "G")
                            {
                                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].indexdebvoie = 0;
                                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].indexdebvoie = 9;
                            }
                            else
                            {
                                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].indexdebvoie = 9;
                                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].indexdebvoie = 0;
                            }
                        }
                        else Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].indexdebvoie = 0;
                        if (_2winshoes)
                        {
                            // The second insole's connection check is combined into
                            // testconnectsem, so a failure on either one cancels the recording.
                            testconnectsem &= Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].questionauwinshoe("statussole 11", true);
                        }

                    }

                    // On a failed check the UI is told and the wait cursor cleared; no acquisition
                    // command has been sent.
                    if (!testconnectsem)
                    {
                        Application.Current.Dispatcher.BeginInvoke(new ThreadStart(() =>
                        {
                            MessageBox.Show(lemanagerderesources.GetString("sempasconnect"));
                            StatusLabel1.Content = lemanagerderesources.GetString("enrannul");
                            Mouse.OverrideCursor = null;

                        }));
                    }
                    else
                    {

                        // Coefficients are fetched on the background thread before the start
                        // commands, so the conversion tables exist when data begins to arrive.
                        recupcoefs(_2winshoes);

                        // From here on the code runs on the UI thread, including the
                        // "start_online" questions to the devices.
                        Application.Current.Dispatcher.BeginInvoke(new ThreadStart(() =>
                        {
                            AffichInfoCoteWinshoe();
                            paraaffichcotemesure(Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.ModeActuelLoc);
                            modetemp = "binaire";
                            Varglobales.commandeactuelle = "start_online";
                            // Once "start_online" is accepted, the current unit coefficient is
                            // handed to the insole and it is marked as waiting for data.
                            if ((Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].questionauwinshoe(Varglobales.commandeactuelle, false)))
                            {


                                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].coefdusystunite = leMainWindowVM.Coefdusystemedunite;

                                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].AttendreData = true;

                            }
                            else
                            {
                                MessageBox.Show(lemanagerderesources.GetString("verifrad1"));
                                leMainWindowVM.Assistantconnexiongroup = true;
                                Mouse.OverrideCursor = null;
                                return;
                            }
                            // The second insole is started only after the first. If it refuses,
                            // the first has already been started and flagged as waiting for data
                            // when the method returns.
                            if (_2winshoes)
                            {
                                if ((Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].questionauwinshoe(Varglobales.commandeactuelle, false)))
                                {

                                    Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].coefdusystunite = leMainWindowVM.Coefdusystemedunite;
                                    Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].AttendreData = true;
                                }
                                else
                                {
                                    MessageBox.Show(lemanagerderesources.GetString("verifrad2"));
                                    leMainWindowVM.Assistantconnexiongroup = true;
                                    Mouse.OverrideCursor = null;
                                    return;
                                }
                            }
                            // Resets the elapsed time, trigger frame list, start time and
                            // last-frame counter for the new recording.
                            Varglobales.tempsecoule = 0;
                            Varglobales.leswinshoesparenregistrements[0].triggernumtrame = new List<int>();
                            Varglobales.leswinshoesparenregistrements[0].Debenregistrement = DateTime.Now;
                            derntrameencours = 0;
                            // When a synchronisation device is active and its port open, the
                            // character "9" is written to it at the moment acquisition starts.
                            if (Varglobales.lesynchrdevice.Synchroactif)
                            {
                                if (Varglobales.lesynchrdevice.serialPort1.IsOpen) Varglobales.lesynchrdevice.serialPort1.Write("9");
                            }


                            StatusLabel1.Content = lemanagerderesources.GetString("debenreg");
                            // While recording, only the third ribbon tab stays enabled;
                            // stopautomatique re-enables all six.
                            leMainWindowVM.Ribbontabenable(false, false, true, false, false, false);
                            leMainWindowVM.Assistantconnexiongroup = false;

                            // Chrono runs for the length of the recording and is stopped in
                            // stopautomatique.
                            Chrono.Start();

                            leMainWindowVM.Finenregistrbut = true;

                            //démarrer l'enregistrement vidéo :
                            if (leMainWindowVM.EnrVideo_Winshoe)
                            {
                                // Video starts only after the insoles have been started. Case 1
                                // sends the record command to the networked camera. Case 2 starts
                                // the webcam recorder.
                                switch (Varglobales.Lamesurecontrol.lamesureVM.typevideo)
                                {
                                    case 0:

                                        break;
                                    case 1:

                                        GoproLink.commandepourgopro(GoproCommandList.GoprocommandToString(nomdecommande.ENREGISTRER));//enregistrer


                                        break;
                                    case 2:

                                        // The webcam start is delayed by the offsetwebcamms
                                        // setting, in milliseconds, applied on the UI thread.
                                        Thread.Sleep(Properties.Settings.Default.offsetwebcamms);

                                        if (Varglobales.Lamesurecontrol.lamesureVM.VideoVisible)
                                        {
                                            // The webcam writes to a fixed temporary file;
                                            // StopGal_Click stops it with the same path and later
                                            // moves it.
                                            string temppath = System.IO.Path.Combine(FonctionsCommunes.dossierVideotemp, "WinshoeVidtemp.avi");

                                            Varglobales.Lamesurecontrol.lamesureVM.WebcamPreviewMesure.EnregistrementGeneralStartStop(temppath, true);
                                            Varglobales.Lamesurecontrol.lamesureVM.WebcamPreviewMesure.EnregistreurGal.enregistrementvideoencours = true;

                                        }
                                        break;
                                }

                            }

                        }));
                    }

                }
                else Application.Current.Dispatcher.BeginInvoke(new ThreadStart(() =>
                {
                    StatusLabel1.Content = "";
                }));
            }
            else Application.Current.Dispatcher.BeginInvoke(new ThreadStart(() =>
            {
                StatusLabel1.Content = "";
            }));

        });
        // The method returns as soon as the thread starts; the rest of the setup completes
        // asynchronously.
        backgroundThread.Start();

        // The cursor is cleared right after the thread starts; the failure paths inside the
        // dispatcher callbacks clear it again.
        Mouse.OverrideCursor = null;
    }

    /// <summary>
    /// Calls recupcoefetcreetable on the first insole, and on the second only when _2winshoes is
    /// true.
    /// </summary>
    private void recupcoefs(bool _2winshoes)
    {
                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].recupcoefetcreetable();
                if (_2winshoes)
                {
                    Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].recupcoefetcreetable();
                }
    }

    /// <summary>
    /// Writes the escape byte (27) to the first insole to stop it, and leaves real-time mode
    /// whether or not the port was open.
    /// </summary>
    private void Stopbut_Click(object sender, RoutedEventArgs e)
    {
            byte[] tempbuf = new byte[] { 27 };
            if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.IsOpen)
            {
                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.Write(tempbuf, 0, tempbuf.Length);
            }
            else MessageBox.Show(lemanagerderesources.GetString("ouvrezcom"));

            Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].Treel = false;
    }

    /// <summary>
    /// Same as Stopbut_Click, for the second insole.
    /// </summary>
    private void Stopbut2_Click(object sender, RoutedEventArgs e)
    {
            byte[] tempbuf = new byte[] { 27 };
            if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.IsOpen)
            {
                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.Write(tempbuf, 0, tempbuf.Length);
            }
            else MessageBox.Show(lemanagerderesources.GetString("ouvrezcom"));

            Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].Treel = false;

    }

    /// <summary>
    /// Ends the recording. It stops or retrieves any video, stops the insoles, and shows the
    /// end-of-recording dialog. If the user confirms, the frames are processed and saved, and any
    /// video is moved next to the measure.
    /// </summary>
    private void StopGal_Click(object sender, RoutedEventArgs e)
    {
            progressanalyse.Visibility = Visibility.Hidden;

                //arreter l'enregistrement vidéo :
                System.Net.WebClient Goprowebclient = null;

                // Holds the temporary video path when a video was produced; an empty value means
                // no video is attached later.
                string lafenregconcerne = "";
                // Case 1 retrieves the networked camera's last file. Case 2 stops the webcam only
                // when its preview is visible. Case 2 does not check EnrVideo_Winshoe.
                switch (Varglobales.Lamesurecontrol.lamesureVM.typevideo)
                {
                    case 0:

                        break;
                    case 1:
                        // The camera was driven at the start only when Video was on.
                        if (!leMainWindowVM.EnrVideo_Winshoe) break;
                        //récupération vidéo :

                        GoproLink.commandepourgopro(GoproAssembly.GoproCommandList.GoprocommandToString(GoproAssembly.nomdecommande.ABON_MODE_VIDEO));//arret enregistement





                        // The newest recording is taken to be the last entry of the camera's file
                        // listing.
                        List<string> listevideoenreg = GoproLink.listeenregistrements(@"http://10.5.5.9:8080/DCIM/100GOPRO/");
                        string fichierdesiree = listevideoenreg[listevideoenreg.Count - 1];
                        //préparer le dossier temporaire


                        if (!Directory.Exists(FonctionsCommunes.dossierVideotemp))
                        {
                            Directory.CreateDirectory(FonctionsCommunes.dossierVideotemp);
                        }
                        lafenregconcerne = System.IO.Path.Combine(FonctionsCommunes.dossierVideotemp, @"WinshoeVidtemp.mp4");
                        // The download runs asynchronously. Its completion handler re-enables the
                        // dialog's OK button, which is disabled below while Goprowebclient is not
                        // null.
                        Goprowebclient = GoproLink.telecharg1fichier("http://10.5.5.9:8080/DCIM/100GOPRO/" + fichierdesiree, lafenregconcerne);
                        Goprowebclient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(Goprowebclient_DownloadFileCompleted);
                        Goprowebclient.DownloadProgressChanged += new System.Net.DownloadProgressChangedEventHandler(Goprowebclient_DownloadProgressChanged);


                        // The progress bar starts at 1 and is then driven by
                        // Goprowebclient_DownloadProgressChanged.
                        analysegrid.Visibility = Visibility.Visible;
                        progressanalyse.Visibility = Visibility.Visible;
                        progressanalyse2.Visibility = Visibility.Hidden;
                        progressanalyse.Value = 1;

                        break;
                    case 2:
                        if (Varglobales.Lamesurecontrol.lamesureVM.VideoVisible)
                        {
                            lafenregconcerne = System.IO.Path.Combine(FonctionsCommunes.dossierVideotemp, "WinshoeVidtemp.avi");
                            Varglobales.Lamesurecontrol.lamesureVM.WebcamPreviewMesure.EnregistrementGeneralStartStop(lafenregconcerne, false);
                        }
                        break;
                }

            // The insoles are stopped after the video so that the video covers the whole
            // acquisition.
            stopautomatique();


            // The dialog shows the date, operator and current patient, and collects a comment that
            // is saved with the measure.
            finenregitr_commentaire finenreg = new finenregitr_commentaire();
            finenreg.dateheuremesurelbl.Content = DateTime.Now.ToString();
            finenreg.nommanipulateurlbl.Content = leMainWindowVM.PraticienCourant.Identifiant;
            finenreg.Nompatient.Content = leMainWindowVM.LePatientCourant.Nom;
            finenreg.Prenompatient.Content = leMainWindowVM.LePatientCourant.Prenom;
            leMainWindowVM.finenregistrement = new IHMbase(finenreg);
            leMainWindowVM.finenregistrement.titre.Text = lemanagerderesources.GetString("voulsauv");
            // While the camera file is downloading, the user cannot confirm the save.
            if (Goprowebclient != null) leMainWindowVM.finenregistrement.Butokenable = false;
            if (leMainWindowVM.finenregistrement.ShowDialog().Value)
            {
                // Existing graphs and graph data are cleared before the new frames are processed.
                Varglobales.effacergraph(false);
                Varglobales.leswinshoesparenregistrements[0].effacerdatagraph();
                gestiontraitement();
                // A false result covers both lost frames the user declined to recover and the
                // recovery path. In either case nothing is saved here.
                bool traitementok = traitementautomatique();
                if (traitementok)
                {
                    bool saveok = false;

                    // Returns false if no exam is selected or if saving the data rows throws.
                    saveok = ajoutmesureBdd(finenreg.commentrichtxt.Text);


                    //TRAITER LA VIDEO
                    if ((lafenregconcerne != "") && (saveok))
                    {
                        // Video names are the measure id plus "_0" and a digit plus the original
                        // extension. The loop tries "_00" up to "_09" under the product's Videos
                        // folder in the user's documents, and stops at the first free name. For
                        // measure 42 with "_00" taken, the result is "42_01.mp4".
                        string nvnomfich = leMainWindowVM.Lamesurecourant.MesureId + "_00" + Path.GetExtension(lafenregconcerne);
                        string nvnomficheltw = lafenregconcerne + "tp";
                        for (int numtente = 0; numtente < 10; numtente++)
                        {
                            nvnomfich = leMainWindowVM.Lamesurecourant.MesureId + "_0" + numtente.ToString() + Path.GetExtension(lafenregconcerne);
                            nvnomficheltw = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar
                            + Personnalisation.parametresactifs.NomProduitDistributeur + Path.DirectorySeparatorChar
                            + "Videos" + Path.DirectorySeparatorChar
                            + nvnomfich;
                            if (!File.Exists(nvnomficheltw)) break;
                        }

                        // The temporary file is moved only if it exists and the target name is
                        // free. The measure then records the file name and a Synchrovideo of "0",
                        // and the change is saved.
                        if ((File.Exists(lafenregconcerne)) && (!File.Exists(nvnomficheltw)))
                        {
                            //déplacer la vidéo temporaire vers le dossier des vidéos
                            File.Move(lafenregconcerne, nvnomficheltw);

                            //ajouter la vidéo dans l'enregistrement
                            leMainWindowVM.Lamesurecourant.Video1 = nvnomfich;
                            leMainWindowVM.Lamesurecourant.Synchrovideo = "0";
                            _contextEntity.SaveChanges();
                        }

                        // adresseVideo1 receives the chosen name even when the move above did not
                        // happen.
                        Varglobales.leswinshoesparenregistrements[0].adresseVideo1 = nvnomfich;

                    }
                    //fin TRAITER LA VIDEO

                    if (saveok)
                    {
                        StatusLabel1.Content = lemanagerderesources.GetString("enrtermsavbdd");



                    }
                    else
                    {//sauvergarde dans un fichier csv
                        // When the database save fails, the user may export the recording through
                        // exporterdata instead.
                        StatusLabel1.Content = lemanagerderesources.GetString("enrtermsavbddpb");
                        MessageBoxResult leresult = MessageBox.Show(lemanagerderesources.GetString("enrtermsavbddpbcsv"), lemanagerderesources.GetString("enregistrement"),
                            MessageBoxButton.YesNo, MessageBoxImage.Question);
                        if (leresult == MessageBoxResult.Yes) Varglobales.leswinshoesparenregistrements[0].exporterdata();
                    }
                }
            }
            else
            {

                // On cancel nothing is processed or saved, and an ongoing camera download is
                // cancelled.
                StatusLabel1.Content = lemanagerderesources.GetString("enrtermpassav");
                //élément supplémentaire en cas d'annulation de l'enregistrement : la video :

                if (Goprowebclient != null)
                {
                    Goprowebclient.CancelAsync();
                }
            }
            // Whatever the outcome, the finish button is hidden and the window is marked ready for
            // a new recording.
            leMainWindowVM.Finenregistrbut = false;
            leMainWindowVM.Pretaenrwinshoe = true;

    }

    /// <summary>
    /// Download progress is posted through the dispatcher so that the progress bar is changed on
    /// the UI thread.
    /// </summary>
    private void Goprowebclient_DownloadProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
    {
        Application.Current.Dispatcher.BeginInvoke(new ThreadStart(() =>
        {
            progressanalyse.Value = Convert.ToDouble(e.ProgressPercentage);
        }));
    }

    /// <summary>
    /// WebClient raises this event on normal completion and also after CancelAsync. In both cases
    /// the progress grid is hidden and the dialog's OK button enabled again.
    /// </summary>
    private void Goprowebclient_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
    {
        MessageBox.Show("telechargement termine");
        Application.Current.Dispatcher.BeginInvoke(new ThreadStart(() =>
        {
            analysegrid.Visibility = Visibility.Hidden;
            leMainWindowVM.finenregistrement.Butokenable = true;
        }));
    }
    /// <summary>
    /// Saves the current recording as a MesureSet linked to the current exam, with one DataSet row
    /// per insole. It returns true only when the exam exists and both saves succeed. On success,
    /// the new measure becomes the current one in both view models.
    /// </summary>
    private bool ajoutmesureBdd(string lecommentaire = "")
    {
        bool retour = false;
        //ajout des données dans les tables: mesure et winshoedata


        ////****ENREGISTREMENT DANS LA BDD

        MesureSet laNvelleMeasure = new MesureSet();

        // Without a current exam nothing is written and the user is asked to create one.
        if (lexamenuc.lexamucVM.LexamenCourant != null)
        {

            // The exam is looked up in this context by id so that the new measure links to an
            // entity tracked by _contextEntity.
            laNvelleMeasure.ExamenSet = _contextEntity.ExamenSet.Find(lexamenuc.lexamucVM.LexamenCourant.ExamenId);
            // Type is "2" only in "2P" mode; every other mode, including "S", is stored as "1".
            if (Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.ModeActuelLoc == "2P")
            {
                laNvelleMeasure.Type = "2";
            }
            else
            {
                laNvelleMeasure.Type = "1";
            }
            laNvelleMeasure.Heure = DateTime.Now;
            laNvelleMeasure.Commentaire = lecommentaire;
            // Cadremax and Duree both hold the first insole's processed frame count divided by
            // Varglobales.freqacq. For example, 500 frames with freqacq 100 give "5".
            laNvelleMeasure.Cadremax = ((double)Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite.Count / Varglobales.freqacq).ToString();
            laNvelleMeasure.Duree = ((double)Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite.Count / Varglobales.freqacq).ToString();
            // The sensor layout, background image path and comment are packed into one string by
            // creertramepara, using " " as separator.
            laNvelleMeasure.PlaceCapteurs = FonctionsCommunes.creertramepara(Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.ModeActuelLoc,
                        Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.nbcase,
                        Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.positioncapt,
                        Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.AdrFond2Pieds.LocalPath,
                        lecommentaire,
                        Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.lescapteursactifs, " ");
            // Trigger frame numbers collected during the recording are packed into one string.
            laNvelleMeasure.Triggers = FonctionsCommunes.creertrametrigger(Varglobales.leswinshoesparenregistrements[0].triggernumtrame);
            laNvelleMeasure.Fondadresse = Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.AdrFond2Pieds.LocalPath;
            laNvelleMeasure.Cadremin = "0";
            // The measure is saved on its own first, without a try, so that it exists before the
            // data rows refer to it.
            _contextEntity.MesureSet.Add(laNvelleMeasure);
            _contextEntity.SaveChanges();
            Varglobales.Lamesurecontrol.lamesureVM.Mesures.Add(laNvelleMeasure);

            // Numwinshoe is 2 when the first insole's lateralitecewinsh is "D", and 1 otherwise.
            DataSet datd1 = new DataSet();
            if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].lateralitecewinsh == "D") datd1.Numwinshoe = 2;
            else datd1.Numwinshoe = 1;


            // The first insole's processed frames are packed by SerializeDatas with coefficient 1,
            // so the values are truncated to whole numbers.
            datd1.Acquisition = SerializeDatas(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite, 1);
            Varglobales.Lamesurecontrol.lamesureVM.Datas.Add(datd1);

            datd1.MesureSet = laNvelleMeasure;

            _contextEntity.DataSet.Add(datd1);
            // A second data row is added only in "2P" mode; in "S" mode only the first insole's
            // data is stored.
            if (Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.ModeActuelLoc == "2P")
            {
                DataSet datd2 = new DataSet();
                datd2.Acquisition = SerializeDatas(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].listedatabytetraite, 1);
                datd2.MesureSet = laNvelleMeasure;
                // If the second insole is "G", it takes number 1 and the first is forced to 2;
                // otherwise the second takes 2 and the first keeps its number.
                if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].lateralitecewinsh == "G")
                {
                    datd2.Numwinshoe = 1;
                    datd1.Numwinshoe = 2;
                }
                else datd2.Numwinshoe = 2;
                Varglobales.Lamesurecontrol.lamesureVM.Datas.Add(datd2);
                _contextEntity.DataSet.Add(datd2);
            }
            // A failure while saving the data rows makes the method report failure.
            try
            {
                _contextEntity.SaveChanges();
            }
            catch
            {
                return false;
            }

            // The current measure is replaced only after the data rows are saved.
            Varglobales.Lamesurecontrol.lamesureVM.MesureCourant = laNvelleMeasure;
            leMainWindowVM.Lamesurecourant = laNvelleMeasure;

            retour = true;
        }
        else
        {
            // The status is not changed here; StopGal_Click reports the failed save and offers a
            // CSV export.
            MessageBox.Show(lemanagerderesources.GetString("ilfautcreeexam"));
            retour = false;
        }
        return retour;
    }

    /// <summary>
    /// Packs frames into bytes. Each frame becomes byte 2, then for each value after index 0 (the
    /// frame number, which is skipped) two bytes, then byte 3. Each value is divided by
    /// coefcorunite and truncated to int, and only its low 16 bits are kept, high byte first. For
    /// example, frame [7, 1000, 5] with coefficient 1 gives 2, 3, 232, 0, 5, 3.
    /// </summary>
    private byte[] SerializeDatas(List<double[]> LesDatasaSerializer, double coefcorunite)
    {
        List<byte> restxtabyte = new List<byte>();
        int ltrucbyte = 0;
        foreach (double[] Dat in LesDatasaSerializer)
        {
            // Byte 2 opens each frame and byte 3 closes it, so the reader can split frames.
            restxtabyte.Add((byte)2);
            // Index 0 holds the frame number and is not written.
            for (int cvm2 = 1; cvm2 < Dat.Count(); cvm2++)
            {

                ltrucbyte = (int)(Dat[cvm2] / coefcorunite);
                // High byte first: 1000 is 0x03E8, giving 3 then 232.
                restxtabyte.Add((byte)(ltrucbyte >> 8));
                restxtabyte.Add((byte)(ltrucbyte & 255));
            }
            restxtabyte.Add((byte)3);
        }

        return restxtabyte.ToArray();
    }

    /// <summary>
    /// Stops acquisition on both insoles and restores the controls. It is called before a recording
    /// starts and when one ends.
    /// </summary>
    private void stopautomatique()
    {
        try
        {
                // The escape byte (27) is written to each insole whose port is open. The insole is
                // then marked as no longer waiting for data.
                byte[] tempbuf = new byte[] { 27 };
                if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.IsOpen)
                {
                    Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.Write(tempbuf, 0, tempbuf.Length);
                }
                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].AttendreData = false;

                if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.IsOpen)
                {
                    Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.Write(tempbuf, 0, tempbuf.Length);
                }
                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].AttendreData = false;

            // The chrono stops, all six ribbon tabs are re-enabled, and the connection group is
            // shown again.
            Chrono.Stop();
            leMainWindowVM.Ribbontabenable(true, true, true, true, true, true);
            leMainWindowVM.Assistantconnexiongroup = true;
            // The 100 ms pause runs on the calling thread, which is the UI thread in both callers.
            Thread.Sleep(100);
        }
        catch
        {

        }
    }

    /// <summary>
    /// Decodes the raw frames of both insoles and checks that the first insole's frame numbers have
    /// no gaps. It returns true only when the check passes and synchroniserpost has run. If frames
    /// are missing, the user may instead trigger recovery from the device memory. That path returns
    /// false, so the caller saves nothing.
    /// </summary>
    public bool traitementautomatique()
    {
        bool traitementok = false;
        Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
        var lesWinshoes = Varglobales.leswinshoesparenregistrements[0].LesWinshoes;

        // With no raw frames from either insole, nothing is processed and false is returned.
        if ((lesWinshoes[0].listedatabyte.Count > 0) || (lesWinshoes[1].listedatabyte.Count > 0))
        {
            //traitement des trames reçues du premier winshoe
            if (string.CompareOrdinal("ascii", lesWinshoes[0].ModeactuelFormatdata) == 0)
                lesWinshoes[0].listedatastringtraite.AddRange(lesWinshoes[0].traitementascii(lesWinshoes[0].listedatastring));
            else
                lesWinshoes[0].listedatabytetraite.AddRange(lesWinshoes[0].traitementbinaire(lesWinshoes[0].listedatabyte, true));
            // The progress bar marks the stages: 25 after the first insole, 50 after the second,
            // 75 after synchronisation.
            progressanalyse.Value = 25;

            //traitement des trames reçues du second winshoe
            if (string.CompareOrdinal("ascii", lesWinshoes[1].ModeactuelFormatdata) == 0)
                lesWinshoes[1].listedatastringtraite.AddRange(lesWinshoes[1].traitementascii(lesWinshoes[1].listedatastring));
            else
                lesWinshoes[1].listedatabytetraite.AddRange(lesWinshoes[1].traitementbinaire(lesWinshoes[1].listedatabyte, true));
            progressanalyse.Value = 50;

            //contrôle de la continuité des numéros de trame
            List<double[]> lestrames = lesWinshoes[0].listedatabytetraite;
            // Frames are numbered consecutively, so a gap-free recording has last minus first plus
            // one equal to the frame count. With frames 100 to 199 there are 100 frames and 199 -
            // 100 + 1 = 100. An empty list here is treated as lost data, because only one of the
            // two insoles needs data to get past the check above.
            double ecarttrames = lestrames.Count > 0 ? lestrames[lestrames.Count - 1][0] - lestrames[0][0] : 0;
            if (ecarttrames + 1 != lestrames.Count)
            {
                MessageBoxResult reponse = MessageBox.Show(lemanagerderesources.GetString("donneeesperdues1"), lemanagerderesources.GetString("donneeesperdues"),
                    MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                // Answering No abandons processing; answering Yes starts recovery of the recording
                // stored in the insole.
                if (reponse == MessageBoxResult.No)
                {
                    Mouse.OverrideCursor = null;
                    return false;
                }

                //récupération de l'enregistrement depuis la mémoire du winshoe
                lesWinshoes[0].effacerbuffer();
                // Leaving real-time mode before "list" and "editb 1" makes the replies go to the
                // stored-recording path rather than the live one.
                lesWinshoes[0].Treel = false;
                lesWinshoes[0].questionauwinshoe("list", true);
                // "list" fills EnrMemoire. When it holds at least one recording, recording 1 is
                // selected and requested with "editb 1". If it is empty, the user is told there is
                // nothing in memory.
                if (lesWinshoes[0].leregistreWinshoe.EnrMemoire.Count >= 1)
                {
                    lesWinshoes[0].telechargnumselect = 1;
                    lesWinshoes[0].questionauwinshoe("editb 1", false);
                    // The second insole's selection is reset to 0; in "2P" mode it is then set to
                    // 1 only if that insole also has a stored recording.
                    lesWinshoes[1].telechargnumselect = 0;
                    if (Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.ModeActuelLoc == "2P")
                    {
                        lesWinshoes[1].Treel = false;
                        lesWinshoes[1].questionauwinshoe("list", true);
                        if (lesWinshoes[1].leregistreWinshoe.EnrMemoire.Count >= 1)
                        {
                            lesWinshoes[1].telechargnumselect = 1;
                            lesWinshoes[1].questionauwinshoe("editb 1", false);
                        }
                        else MessageBox.Show(lemanagerderesources.GetString("pasdenremem"));
                    }
                    // gestiontelecharg takes over the download, and the finish button stays
                    // visible meanwhile. traitementok stays false on this path.
                    leMainWindowVM.Finenregistrbut = true;
                    gestiontelecharg();
                }
                else MessageBox.Show(lemanagerderesources.GetString("pasdenremem"));
            }
            else
            {
                // When there are no gaps, the two insoles' data are synchronised and the analysis
                // grid is hidden.
                Varglobales.leswinshoesparenregistrements[0].synchroniserpost();
                progressanalyse.Value = 75;
                traitementok = true;
                analysegrid.Visibility = Visibility.Hidden;
            }
        }

        // The wait cursor is cleared on every exit except the early return above, which clears it
        // itself.
        Mouse.OverrideCursor = null;
        return traitementok;
    }
    }
}
