/*
 * Main window view model. It holds the current patient, exam and measurement, and turns each
 * selection into which ribbon tabs are enabled. It also keeps the button and option flags of the
 * ribbon and drives the video panel of the analysis view. Most setters raise PropertyChanged for
 * bindings, while others push values straight into shared objects reached through Varglobales,
 * such as the analysis control's time slider and the first recording's force surface and 3D graph.
 * The constructor copies option flags from Personnalisation.parametresactifs and user settings,
 * then creates the video wrapper last. When video is enabled and the slider range is short enough,
 * superralentioupas loads that range of frames as streams on a worker thread for slow-motion
 * playback.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using ZalvaNex;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows;
using System.Data.Entity;
using System.Drawing;
using AforgeVideoWrapper;
using System.IO;
using System.Resources;
using System.Threading;


namespace Winshoes_wpf
{
    public class MainWindowViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        #region properties
        /// <summary>
        /// Setting it stores the flag and copies it to the time slider of the analysis control; it
        /// raises no PropertyChanged, so bindings are not told of the change.
        /// </summary>
        public bool Superralenti
        {
            get { return _superralenti; }
            set 
            {               
                _superralenti = value;
                Varglobales.Lanalysecontrol.changetempslider2.superralentivideo = _superralenti;
            }
        }

        private WinshoedatabaseEntities1 _contextEntity;

        private VideoWrap _leWrapperVideo;
        /// <summary>
        /// Each wrapper assigned here gets the StopLectureEvent handler attached. SyncroTempsVideo,
        /// Videoenable and superralentioupas read LeWrapperVideo, so it must be non-null before
        /// they run; the constructor creates one for that reason.
        /// </summary>
        public VideoWrap LeWrapperVideo
        {
            get { return _leWrapperVideo; }
            set { _leWrapperVideo = value;
            LeWrapperVideo.StopLectureEvent += new VideoWrap.StopLectureEventHandler(LeWrapperVideo_StopLectureEvent);
            }
        }
        
        private Praticien _praticienCourant;

        public Praticien PraticienCourant
        {
            get { return _praticienCourant; }
            set
            {
                _praticienCourant = value;
                String id = _praticienCourant.Identifiant;
            }
        }

        public bool HighContrast
        {
            get { return false; }
            set { }
        }

        /// <summary>
        ///
        /// On prépare quelques éléments d'affichage en fonction du type de patient
        /// A savoir : le titre de l'onglet patient et le système d'unité (courant)
        /// </summary>

        public string Patienttitreonglet 
        {
            get 
            {
                // The title is looked up by the key held in the active customisation parameters,
                // so the resource manager resolves it for the current UI culture at each read.
                return lemanagerderesources.GetString(Personnalisation.parametresactifs.Patienttitre);
            }
            set
            {
                _patienttitreonglet = value;
            }
        }
        private string _patienttitreonglet;


        private string _systemedunite;
        public string SystemedUnite
        {
            get
            {
                return _systemedunite;
            }
            set 
            { 
                _systemedunite = value;
                // Unit names other than the three handled here leave Coefdusystemedunite at its
                // previous value, which is 0 when this first runs in the constructor. Metric keeps
                // a factor of 1, so values pass through unchanged. The coefficient is set before
                // the notification, so listeners see both the name and the factor updated.
                switch (_systemedunite)
                {
                    case "metrique":
                        Coefdusystemedunite = 1;
                        break;
                    case "imperial":
                        Coefdusystemedunite = Varglobales.COEFKGFPSI;
                        break;
                    case "metriquesi":
                        Coefdusystemedunite = Varglobales.COEFKGFPA;
                        break;
                }
                OnPropertyChanged("SystemedUnite");
            }
        }

        /// <summary>
        /// The initial empty PatientSet is assigned to the field, not through the setter, so the
        /// ribbon keeps its field defaults (only the patient tab enabled) until a patient is first
        /// assigned.
        /// </summary>
        private PatientSet _lepatientcourant = new PatientSet();

        public PatientSet LePatientCourant
        {
            get { return _lepatientcourant; }
            set
            {
                // Each deeper selection unlocks more tabs: a null patient leaves only the patient
                // tab, and a patient adds the exam tab. Setting the patient does not clear the
                // exam or measurement, so the tab state reflects whichever of the three setters
                // ran last.
                _lepatientcourant = value;
                //active ou pas les données du centre tab en fonction de la sélection du patient
                if (_lepatientcourant == null)
                {
                    Ribbontabenable(true, false, false, false, false, false);              
                }
                else
                {
                    Ribbontabenable(true, true, false, false, false, false);                  
                }
                OnPropertyChanged("LePatientCourant");
            }
        }

        private ExamenSet _lexamencourant = new ExamenSet();

        public ExamenSet Lexamencourant
        {
            get { return _lexamencourant; }
            set
            {
                // With an exam, the measurement and analysis tabs open as well; a null exam drops
                // back to the patient and exam tabs.
                _lexamencourant = value;
                //active ou pas les données du centre tab en fonction de la sélection de l'examen
                if (_lexamencourant == null)
                {
                    Ribbontabenable(true, true, false, false, false,false);                   
                }
                else
                {
                    Ribbontabenable(true, true, true, true, false,false);                                       
                }
                OnPropertyChanged("Lexamencourant");
            }
        }

        private MesureSet _lamesurecourant = new MesureSet();

        public MesureSet Lamesurecourant
        {
            get { return _lamesurecourant; }
            set 
            { 
                // With a measurement, all six tabs are enabled, including comparison and report; a
                // null measurement keeps the four tabs that an exam gives.
                _lamesurecourant = value;
                //active ou pas les données du centre tab en fonction de la sélection de la mesure
                if (_lamesurecourant == null)
                {
                    Ribbontabenable(true, true, true, true, false, false);
                }
                else
                {
                    Ribbontabenable(true, true, true, true, true, true);
                }
                OnPropertyChanged("Lamesurecourant");
            }
        }

        private object _elementducontentcontrol;

        /// <summary>
        /// Content shown in the main content area; the constructor sets it to the analysis control
        /// held in Varglobales.
        /// </summary>
        public object Elementducontentcontrol
        {
            get { return _elementducontentcontrol; }
            set 
            {
                _elementducontentcontrol = value;
                OnPropertyChanged("Elementducontentcontrol");
            }
        }

        private bool _doitvalider = false;
        /// <summary>
        ///Indique que toutes les pages doivent être valider avant de lancer un nouvel examen
        /// en l'occurence le premier onglet
        /// </summary>
        public bool Doitvalider
        {
            get { return _doitvalider; }
            set 
            { 
                _doitvalider = value;
                OnPropertyChanged("Doitvalider");
            }
        }

        private double _syncroTempsVideo = 0;
        /// <summary>
        /// Indique le point de départ de la vidéo
        /// </summary>
        public double SyncroTempsVideo
        {
            get { return _syncroTempsVideo; }
            set
            {
                // Assigning a start time immediately redraws the video frame on the analysis
                // slider from the wrapper's total frame count and frame rate, so LeWrapperVideo
                // must already exist.
                _syncroTempsVideo = value;
                Varglobales.Lanalysecontrol.lanalysecontrolVM.acutaliserCadreSliderVideo(LeWrapperVideo.nbimagestotaldevideo, LeWrapperVideo.freqdelavideo, SyncroTempsVideo);
            }
        }

        /// <summary>
        /// Text copies of the two frame counters, refreshed by their setters; as plain fields they
        /// raise no change notification of their own.
        /// </summary>
        public string Nbtrameencoursdowmstring = "";
        public string Nbtrameencoursdowmstring2 = "";
        private bool _editeurvisible = false;
        private double _nbtrameencoursdedown = 0;

        public bool Editeurvisible
        {
            get { return _editeurvisible; }
            set
            {
                _editeurvisible = value;
                OnPropertyChanged("Editeurvisible");
            }
        }
        public double Nbtrameencoursdedown
        {
            get { return _nbtrameencoursdedown; }
            set
            {
                _nbtrameencoursdedown = value;
                // The string is updated before the notification, so handlers that read
                // Nbtrameencoursdowmstring already see the new count.
                Nbtrameencoursdowmstring = _nbtrameencoursdedown.ToString();
                OnPropertyChanged("Nbtrameencoursdedown");
            }
        }
        private double _nbtrameencoursdedown2 = 0;
        private double _coefdusystemedunite;
        /// <summary>
        /// Conversion factor chosen by SystemedUnite and exposed to bindings through its own
        /// notification.
        /// </summary>
        public double Coefdusystemedunite
        {
            get { return _coefdusystemedunite; }
            set
            {
                _coefdusystemedunite = value;
                OnPropertyChanged("Coefdusystemedunite");
            }
        }
        public double Nbtrameencoursdedown2
        {
            get { return _nbtrameencoursdedown2; }
            set
            {
                _nbtrameencoursdedown2 = value;
                Nbtrameencoursdowmstring2 = _nbtrameencoursdedown2.ToString();
                OnPropertyChanged("Nbtrameencoursdedown2");
            }
        }
        /// <summary>
        /// Resource manager over the translation resources; Patienttitreonglet uses it to look up
        /// localized strings by key.
        /// </summary>
        public ResourceManager lemanagerderesources = new ResourceManager(typeof(TranslationRes.SourceLangue));
        #endregion

        /// <summary>
        /// Backing field of Superralenti; because it is public, writing it directly skips the copy
        /// to the time slider.
        /// </summary>
        public bool _superralenti = false;
        public bool Changementdansvisu = false;
        private List<Bitmap> _listeFramesVideo = new List<Bitmap>();

        /// <summary>
        /// Frame bitmaps kept as a list; the setters replace the whole list and raise no
        /// notification.
        /// </summary>
        public List<Bitmap> ListeFramesVideo
        {
            get { return _listeFramesVideo; }
            set { _listeFramesVideo = value; }
        }

        private List<Bitmap> _listeFramesVideoPNG = new List<Bitmap>();

        /// <summary>
        /// Bitmaps in this list are disposed by superralentioupas when slow motion is turned off.
        /// </summary>
        public List<Bitmap> ListeFramesVideoPNG
        {
            get { return _listeFramesVideoPNG; }
            set { _listeFramesVideoPNG = value; }
        }

        private List<MemoryStream> _listeFramesVideoStream = new List<MemoryStream>();

        /// <summary>
        /// Replaced by superralentioupas from its worker thread with the frames of the selected
        /// slider range, once loading ends.
        /// </summary>
        public List<MemoryStream> ListeFramesVideoStream
        {
            get { return _listeFramesVideoStream; }
            set { _listeFramesVideoStream = value; }
        }


        /// <summary>
        /// These field initializers read the active customisation brushes once, when the view model
        /// is created; a later replacement of those brushes in Personnalisation is not picked up
        /// here.
        /// </summary>
        private  System.Windows.Media.Brush _couleurfondbouton = Personnalisation.parametresactifs.CouleurFondBout;

        public System.Windows.Media.Brush Couleurfondbouton
        {
            get { return _couleurfondbouton; }
           set { _couleurfondbouton = value; }
        }
        private System.Windows.Media.Brush _couleurfondboutonattenue = Personnalisation.parametresactifs.CouleurFondBoutAttenue;

        public System.Windows.Media.Brush Couleurfondboutonattenue
        {
            get { return _couleurfondboutonattenue; }
            set {  _couleurfondboutonattenue = value; }
        }

        public double RapportIntervalelect25imgsec = 0.04;

        private double _vitesselecture = 100;

        public double Vitesselecture
        {
            get { return _vitesselecture; }
            set
            {
                // The cast truncates toward zero, so 87.9 gives the label "87". The label setter
                // raises its own notification before the one for Vitesselecture.
                _vitesselecture = value;
                Vitesselecturelbl = ((int)_vitesselecture).ToString();
                OnPropertyChanged("Vitesselecture");
            }
        }

        private string _vitesselecturelbl = "100";

        public string Vitesselecturelbl
        {
            get { return _vitesselecturelbl; }
            set
            {
                _vitesselecturelbl = value;
                OnPropertyChanged("Vitesselecturelbl");
            }
        }

        #region Variable de presentation : mode de fonctionnement
        private bool _videocontrol = false;
        /// <summary>
        /// Indique si on effectue un seul enregistrementVideo ou non
        /// </summary>

        public bool Videocontrol
        {
            get { return _videocontrol; }
            set
            {
                _videocontrol = value;
                OnPropertyChanged("Videocontrol");
            }
        }



        private Video _cadrevideo = new Video();

        /// <summary>
        /// Video frame control placed into the video area of the graph display whenever Videoenable
        /// is set to true.
        /// </summary>
        public Video Cadrevideo
        {
            get { return _cadrevideo; }
            set { _cadrevideo = value; }
        }

        #endregion

        #region Variable de présentation : menu

        /*****************************************
         * Une série de variable pour configurer le menu
         ***************************************/

        private bool _choixPatientOptionEnable = false;

        public bool ChoixPatientOptionEnable
        {
            get { return _choixPatientOptionEnable; }
            set 
            {
                _choixPatientOptionEnable = value;
                OnPropertyChanged("ChoixPatientOptionEnable");
            }
        }

        private bool _ComparaisonOptionEnable = false;

        public bool ComparaisonOptionEnable
        {
            get { return _ComparaisonOptionEnable; }
            set 
            {
                _ComparaisonOptionEnable = value;
                OnPropertyChanged("ComparaisonOptionEnable");
            }
        }

        private bool _RapportOptionEnable = false;

        public bool RapportOptionEnable
        {
            get { return _RapportOptionEnable; }
            set 
            {
                _RapportOptionEnable = value;
                OnPropertyChanged("RapportOptionEnable");
            }
        }

        private bool _BoutonAfficheVideoEnable = true;

        public bool BoutonAfficheVideoEnable
        {
            // The button is enabled only when the stored flag and VideoOptionEnable are both true;
            // with the option off, loading a video still leaves the button disabled.
            get { return _BoutonAfficheVideoEnable & VideoOptionEnable; }
            set 
            {
                _BoutonAfficheVideoEnable = value;
                OnPropertyChanged("BoutonAfficheVideoEnable");
            }
        }

        private bool _VideoOptionEnable = false;

        public bool VideoOptionEnable
        {
            get { return _VideoOptionEnable; }
            set 
            {
                _VideoOptionEnable = value;
                OnPropertyChanged("VideoOptionEnable");
            
            }
        }

        private bool _androidoptionEnable = false;

        /// <summary>
        /// Copied from the customisation parameters by the constructor.
        /// </summary>
        public bool AndroidoptionEnable
        {
            get { return _androidoptionEnable; }
            set 
            {
                _androidoptionEnable = value;
                OnPropertyChanged("AndroidoptionEnable");
            }
        }

        private bool _androidautotelechargment = false;

        /// <summary>
        /// Read from user settings by the constructor.
        /// </summary>
        public bool Androidautotelechargment
        {
            get { return _androidautotelechargment; }
            set 
            { 
                _androidautotelechargment = value;
                OnPropertyChanged("Androidautotelechargment");
            }
        }


        private bool _videochargee = false;

        /// <summary>
        /// The loaded state drives the display button through its setter, which raises the button's
        /// notification; Videochargee itself raises none.
        /// </summary>
        public bool Videochargee
        {
            get { return _videochargee; }
            set 
            {
                _videochargee = value;
                BoutonAfficheVideoEnable = _videochargee;                
            }
        }

        private bool _videoenable = false;

        public bool Videoenable
        {
            get { return _videoenable; }
            set 
            {
                // The previous value is kept so the show or hide animation runs only on a real
                // change; for example, setting true twice animates once.
                bool valeurprecedente = _videoenable;
                _videoenable = value;
                //mise de la variable en active ou inactive dans le contrôleur analyse et dans la view du slider
                Varglobales.Lanalysecontrol.lanalysecontrolVM.VideoCadreSliderVisible = _videoenable;
                // The analysis view model and the range slider are told before superralentioupas
                // runs, and that method reads Videoenable, which already returns the new value at
                // this point.
                Varglobales.Lanalysecontrol.changetempslider2.leRangeVM.videoenable = _videoenable;
                superralentioupas();
                if (_videoenable)
                {
                    //Mise à jour du cadre.
                    if (_videochargee)
                    {
                        // The slider frame is redrawn only when a video is loaded, because the
                        // redraw uses the wrapper's frame count and rate.
                        Varglobales.Lanalysecontrol.lanalysecontrolVM.acutaliserCadreSliderVideo(LeWrapperVideo.nbimagestotaldevideo, LeWrapperVideo.freqdelavideo, SyncroTempsVideo);
                    }
                    string dossiervideocourant = "";  
                    
                        // The frame control is put into the display each time video is enabled,
                        // even when video was already on.
                        Varglobales.laffichagegraphique.Videocontent.Content = Cadrevideo;
                        //On n'affiche le cadre que si il etait inactif
                        if (valeurprecedente == false)
                        {
                            Varglobales.laffichagegraphique.AnimerCadrevideo("afficher");
                        }
                        dossiervideocourant = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar + Personnalisation.parametresactifs.NomProduitDistributeur + Path.DirectorySeparatorChar + "videos";
                }
                else
                {
                    //On n'affiche le cadre que si il etait actif
                    if (valeurprecedente == true)
                    {
                        Varglobales.laffichagegraphique.AnimerCadrevideo("cacher");
                    }
                }
                
                OnPropertyChanged("Videoenable");
            }
        }

        /// <summary>
        /// Chooses between slow-motion loading of the selected range and normal playback;
        /// Videoenable's setter calls it on every assignment.
        /// </summary>
        public void superralentioupas()
        {

            // Slow motion needs the selected range to hold fewer frames than
            // Varglobales.SuperralentiTailleTableFrame; for example, limits of 2.0 s and 4.0 s at
            // 25 frames per second give 50 frames. The non-short-circuit & evaluates every
            // operand, so LeWrapperVideo and the first recording's slider limits must exist even
            // when video is off.
            if (((Varglobales.leswinshoesparenregistrements[0].Limitesslider[1]- Varglobales.leswinshoesparenregistrements[0].Limitesslider[0]) * LeWrapperVideo.freqdelavideo  < Varglobales.SuperralentiTailleTableFrame) & 
                LeWrapperVideo.freqdelavideo != 0 & Videocontrol & Videoenable)
            {
                
                // The wait cursor stays until the worker thread finishes and clears it through the
                // dispatcher.
                Mouse.OverrideCursor = Cursors.Wait;
                
                    //************************************on charge l'image *************
                    BitmapImage refbitmap = new BitmapImage();
                    refbitmap.BeginInit();
                    // Holding C, A and T together selects a different animated image for the
                    // slider cursor; otherwise the usual animated cursor is used.
                    if ((Keyboard.IsKeyDown(Key.C) && Keyboard.IsKeyDown(Key.A)) && Keyboard.IsKeyDown(Key.T))
                        refbitmap.UriSource = new Uri("pack://application:,,,/Images/gif-anime.gif");
                    else
                        refbitmap.UriSource = new Uri("pack://application:,,,/Images/curseur-anime.gif");
                    refbitmap.EndInit();
                    // The cursor image is built here on the UI thread and installed on the slider
                    // only after the frames are loaded.
                    System.Windows.Controls.Image refimage = new System.Windows.Controls.Image();
                    WpfAnimatedGif.ImageBehavior.SetAnimatedSource(refimage, refbitmap);
                    //********************************************************************
                    Superralenti = true;
                    //ON Met la vidéo en pause
                    if (LeWrapperVideo.readerglobal.IsOpen) LeWrapperVideo.pause();
                   // section thread section thread..........  
                    ListeFramesVideoStream.Clear();
                    // Path, offset and size are copied into locals before the thread starts, so
                    // the worker uses fixed values. The offset counts frames from the video start:
                    // a limit of 2.0 s, a sync of 0.5 s and 25 fps give (2.0 - 0.5) * 25 = 37.5,
                    // which truncates to 37. A range of 2.0 s to 4.0 s gives a size of 50.
                    string adressevid = LeWrapperVideo.AdresseDeLaVideoEnCours;
                    int loffset = (int)((Varglobales.leswinshoesparenregistrements[0].Limitesslider[0] - SyncroTempsVideo) * LeWrapperVideo.freqdelavideo);
                    int taille = (int)((Varglobales.leswinshoesparenregistrements[0].Limitesslider[1] - Varglobales.leswinshoesparenregistrements[0].Limitesslider[0]) * LeWrapperVideo.freqdelavideo);
                    // The worker loads the range as memory streams, then passes the cursor swap
                    // and the wait-cursor reset back through the dispatcher, because the slider's
                    // resources and the mouse cursor belong to the UI thread.
                    Thread thread = new Thread(delegate()
                    {
                        // chargement des stream dans un thread. puis lecture avec le range slider représentant
                        ListeFramesVideoStream = VideoWrap.FractionnerVideoStream(adressevid, loffset, taille, false);
                            // If the application is already gone, the cursor swap is skipped and
                            // the wait cursor is not cleared here.
                            if (Application.Current != null)
                                Application.Current.Dispatcher.BeginInvoke(new ThreadStart(() =>
                                {
                                    Varglobales.Lanalysecontrol.changetempslider2.Resources["curseurgenerique"] = refimage;
                                    Mouse.OverrideCursor = null;
                                }));

                    });
                    thread.Start();
                }
                else
                {
                    // Outside slow motion, the flag is cleared, the PNG bitmaps are disposed and
                    // the slider gets the static cursor image back; the stream list is left as it
                    // is.
                    Superralenti = false;
                    netoyermemoirelistbitmap(ListeFramesVideoPNG);
                    //********************************************************************
                    BitmapImage refbitmap = new BitmapImage(new Uri("pack://application:,,,/Images/curseur-01.png"));
                    System.Windows.Controls.Image refimage = new System.Windows.Controls.Image();
                    refimage.Source = refbitmap;
                    Varglobales.Lanalysecontrol.changetempslider2.Resources["curseurgenerique"] = refimage;
                }
            }

        /// <summary>
        /// Disposes each bitmap to release its native memory; a null list is ignored.
        /// </summary>
        private void netoyermemoirelistbitmap(List<System.Drawing.Bitmap> laliste)
        {
            if (laliste != null)
            {
                foreach (System.Drawing.Bitmap unebitmapasupprimer in laliste)
                {
                    unebitmapasupprimer.Dispose();
                }
            }
        }

        private bool _bary3D = true;
        /// <summary>
        /// Indique si on souhaite afficher le baryocentre 3D et les charbarres
        /// </summary>

        public bool Bary3D
        {
            get { return _bary3D; }
            set
            {
                // Only the first recording is affected: its force surface gets the flag, and its
                // 3D graph has both barycentre canvases shown or collapsed. Hiding also calls
                // cachercdp3D, which the show branch does not reverse here.
                _bary3D = value;
                Varglobales.leswinshoesparenregistrements[0].lasurfaceforce.SurfForceVM.Bary3Dvisible = _bary3D;
                if (!_bary3D)
                {
                    Varglobales.leswinshoesparenregistrements[0].legraph3D.cachercdp3D();
                    Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.Barycanvas.Visibility = System.Windows.Visibility.Collapsed;
                    Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.Barycanvas2.Visibility = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.Barycanvas.Visibility = System.Windows.Visibility.Visible;
                    Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.Barycanvas2.Visibility = System.Windows.Visibility.Visible;
                }
                 
                // The flag is mirrored into Varglobales.bary3Denable, so code outside this view
                // model reads the same choice.
                Varglobales.bary3Denable = _bary3D;//Variable globale, la doublon
                OnPropertyChanged("Bary3D");
            }
        }
        #endregion

        #region variable de gestion du ruban (activation des sous-chapitres)
        /// <summary>
        /// The tab defaults match a state with no patient, where only the patient tab is enabled.
        /// </summary>
        private bool _patienttabenable = true;

        public bool Patienttabenable
        {
            get { return _patienttabenable; }
            set 
            { 
                _patienttabenable = value;
                OnPropertyChanged("Patienttabenable");
            }
        }

        private bool _examentabenable = false;

        public bool Examentabenable
        {
            get { return _examentabenable; }
            set 
            {  
                _examentabenable = value;
                OnPropertyChanged("Examentabenable");
            }
        }

        private bool _mesuretabenable = false;

        public bool Mesuretabenable
        {
            get { return _mesuretabenable; }
            set 
            {  
                _mesuretabenable = value;
                OnPropertyChanged("Mesuretabenable");
            }
        }

        private bool _analysetabenable = false;

        public bool Analysetabenable
        {
            get { return _analysetabenable; }
            set 
            {  
                _analysetabenable = value;
                OnPropertyChanged("Analysetabenable");
            }
        }

        private bool _comparaisontabenable = false;

        public bool Comparaisontabenable
        {
            get { return _comparaisontabenable; }
            set 
            {  
                _comparaisontabenable = value;
                OnPropertyChanged("Comparaisontabenable");
            }
        }

        private bool _rapporttabenable = false;

        public bool Rapporttabenable
        {
            get { return _rapporttabenable; }
            set 
            {  
                _rapporttabenable = value;
                OnPropertyChanged("Rapporttabenable");
            }
        }

        /// <summary>
        /// The parameters map in order to the patient, exam, measurement, analysis, comparison and
        /// report tabs. Each setter raises its own notification, so every call fires six
        /// PropertyChanged events.
        /// </summary>
        public void Ribbontabenable(bool pat = true,bool exa = true, bool mes = true, bool ana = true, bool com = true, bool rap = true)
        {
            Patienttabenable = pat;
            Examentabenable = exa;
            Mesuretabenable = mes;
            Analysetabenable = ana;
            Comparaisontabenable = com;
            Rapporttabenable = rap;
        }

        private bool _assistantconnexiongroup = true;

        public bool Assistantconnexiongroup
        {
            get { return _assistantconnexiongroup; }
            set 
            {
                _assistantconnexiongroup = value; 
                OnPropertyChanged("Assistantconnexiongroup");
            }
        }

        //variable indiquant si l'on a procédé à la synchronisation pour activer l'enregistrement
        private bool _pretaenrwinshoe = false;

        /// <summary>
        /// Each readiness setter recomputes the record button, so pressure readiness and video
        /// readiness may arrive in either order.
        /// </summary>
        public bool Pretaenrwinshoe
        {
            get { return _pretaenrwinshoe; }
            set 
            {
                _pretaenrwinshoe = value;
                activeoupasboutenr();
            }
        }

        /// <summary>
        /// Quand on prévient qu'on a établi la liaison avec toutes les webcams, on passe...
        /// actualiser les besoins pour l'enregistrement
        /// </summary>
        public void WebcamPreviewMesure_ToutesWebcamReadyEvent(object sender, McVideoCapture.IntEventArgs e)
        {
            // When all webcams report ready, video is marked ready, which in turn re-evaluates the
            // record button.
            Pretaenrvideo = true;
        }

        /// <summary>
        /// Enables recording when pressure is synchronised and either the measure view shows no
        /// video, or it shows video and video is ready. VideoVisible is read from the measure
        /// control at call time, so its value at that moment decides the outcome.
        /// </summary>
        private void activeoupasboutenr()
        { 
            //on active le bouton enregistrer si on est en mode pression seul ou en mode pression + video et que les videos sont bien à prêtes à 
            //démarrer
            if (Pretaenrwinshoe && !Varglobales.Lamesurecontrol.lamesureVM.VideoVisible ||
               (Pretaenrwinshoe && Varglobales.Lamesurecontrol.lamesureVM.VideoVisible && Pretaenrvideo))
            {
                Debenregistrbut = true;
            }
            else
                Debenregistrbut = false;                
        }

        //variable indiquant si les conditions d'enregistrement de la video sont correctes
        private bool _pretaenrvideo = false;

        public bool Pretaenrvideo
        {
            get { return _pretaenrvideo; }
            set 
            { 
                _pretaenrvideo = value;
                activeoupasboutenr();
            }
        }

 //indique si la personne souhaite ou pas avoir la video
        private bool _enrVideo_Winshoe = false;

        /// <summary>
        /// Only swaps the icon path; the icon setter raises the notification, and this property
        /// raises none.
        /// </summary>
        public bool EnrVideo_Winshoe
        {
            get { return _enrVideo_Winshoe; }
            set 
            {
                _enrVideo_Winshoe = value;

                if (_enrVideo_Winshoe)
                    Iconevideo = "Images/videologo.png";
                else
                    Iconevideo = "Images/videologoDisable.png";
            }
        }

        private string _iconevideo = "Images/videologo.png";

        public string Iconevideo
        {
            get { return _iconevideo; }
            set 
            { 
                _iconevideo = value;
                OnPropertyChanged("Iconevideo");
            }
        }

        //gestion des boutons du module mesure

        private bool _debenregistrbut = false;

        /// <summary>
        /// Bound to the start-record button; in this class it is set only through
        /// activeoupasboutenr.
        /// </summary>
        public bool Debenregistrbut
        {
            get { return _debenregistrbut; }
            set 
            {
                    _debenregistrbut = value;
                    OnPropertyChanged("Debenregistrbut");
                 
            }
        }

        private bool _finenregistrbut = false;

        public bool Finenregistrbut
        {
            get { return _finenregistrbut; }
            set 
            { 
                _finenregistrbut = value;
                OnPropertyChanged("Finenregistrbut");
            }
        }

        private bool _offlinevisible = false;

        /// <summary>
        /// Copied from the customisation parameters by the constructor.
        /// </summary>
        public bool Offlinevisible
        {
            get { return _offlinevisible; }
            set 
            { 
                _offlinevisible = value;
                OnPropertyChanged("Offlinevisible");
            }
            
        }
      
        #endregion

        public IHMbase finenregistrement = null;

        #region run

        /// <summary>
        /// The video wrapper is created last, and none of the assignments before it touch
        /// LeWrapperVideo; any assignment of SyncroTempsVideo or Videoenable added here must come
        /// after that line. Elementducontentcontrol needs Varglobales.Lanalysecontrol to exist
        /// already.
        /// </summary>
        public MainWindowViewModel(WinshoedatabaseEntities1 lecontexteentity,Praticien lepatricien)
        {
            
            _contextEntity = lecontexteentity;
            //Les éléments de praticiens
            PraticienCourant = lepatricien;           
            
            //Récupération en base des informations de l'utilisateur et du praticien
            //On prépare quelques éléments d'affichage en fonction du type de patient
            //A savoir : le titre de l'onglet patient et le système d'unité (courant)
            SystemedUnite = Winshoes_wpf.Properties.Settings.Default.systemeunite;
            //Les éléments d'affichage
            Elementducontentcontrol = Varglobales.Lanalysecontrol;
            
            //Présentation du programme

            VideoOptionEnable = Personnalisation.parametresactifs.VideoOptionEnable;

            //Présentation du contrôle par Android ou pas
            AndroidoptionEnable = Personnalisation.parametresactifs.Androidsynchro;
            //Récupération de la valeur de la gestion autotéléchargement/choix
            Androidautotelechargment = Winshoes_wpf.Properties.Settings.Default.androidadb;

            //Présentation de l'onglet patient
            ChoixPatientOptionEnable = Personnalisation.parametresactifs.PatientntTabenable;
            ComparaisonOptionEnable = Personnalisation.parametresactifs.ComparaisonTabenable;
            RapportOptionEnable = Personnalisation.parametresactifs.RapportTabenable;

            Offlinevisible = Personnalisation.parametresactifs.Offlinevisible;

            //Instanciation du wrapper de video
            LeWrapperVideo = new VideoWrap();
        }
        #endregion


        void LeWrapperVideo_StopLectureEvent(object sender, IntEventArgs e)
        {
            // When playback stops, the middle thumb of the range slider becomes draggable again.
            Varglobales.Lanalysecontrol.changetempslider2.leRangeVM.MiddleSliderManipEnable = true;
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first means a handler removed on another thread between the
            // check and the call cannot lead to a call on null.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
