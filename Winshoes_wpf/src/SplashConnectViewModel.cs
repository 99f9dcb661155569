/*
 * Backs the connection assistant. It holds a Surface2D placement surface, two change flags, the
 * video source choice and the GoPro and webcam objects. Typevideo is the only stored video choice.
 * Three boolean properties derive from it for the video tab's check boxes, and each Typevideo
 * change raises notifications for all four so every box redraws. Checking the webcam box also
 * starts the webcams through initwebcam.
 */
using System.ComponentModel;

namespace Winshoes_wpf
{
    //le ViewModel de l'assistant de connexion
    public class SplashConnectViewModel : INotifyPropertyChanged
    {
        private Surface2D _surface2dSplashConn;

        private bool _modifdumodele = false;

        private bool _changenbwinsh = false;

        // 0 : pas de vidéo, 1 : GoPro en wifi, 2 : webcams
        private int _typevideo = Properties.Settings.Default.videoInType;

        private McVideoCapture.WebcamGal _imagewebcam;

        private gopro_setup _setupgoprocontrol;

        public SplashConnectViewModel(parametrecapteur lesparacapt, string modeactuel)
        {
            // la surface de placement travaille sur une copie du placement
            Surface2dSplashConn = new Surface2D(lesparacapt);
            Surface2dSplashConn.ModeActuelLoc = modeactuel;
            // The GoPro setup object is created on every construction, whatever the video type;
            // webcams are started only when their box is checked.
            setupgoprocontrol = new gopro_setup();
        }

        public Surface2D Surface2dSplashConn
        {
            get { return _surface2dSplashConn; }
            set
            {
                _surface2dSplashConn = value;
                OnPropertyChanged("Surface2dSplashConn");
            }
        }

        public bool Modifdumodele
        {
            get { return _modifdumodele; }
            set
            {
                _modifdumodele = value;
                OnPropertyChanged("Modifdumodele");
            }
        }

        public bool Changenbwinsh
        {
            get { return _changenbwinsh; }
            set
            {
                _changenbwinsh = value;
                OnPropertyChanged("Changenbwinsh");
            }
        }

        public int Typevideo
        {
            get { return _typevideo; }
            set
            {
                _typevideo = value;
                OnPropertyChanged("Typevideo");
                // The derived properties have no backing field and refresh only when named here,
                // so a new one must be added to this list.
                OnPropertyChanged("Typevideogopro");
                OnPropertyChanged("Typevideowebcam");
                OnPropertyChanged("Typevideoaucune");
            }
        }

        // les cases de l'onglet vidéo : cocher une case choisit son type de vidéo
        public bool Typevideogopro
        {
            get { return Typevideo == 1; }
            // Setting false is ignored, so unchecking a box changes nothing. Only checking another
            // box does: with Typevideo at 1, checking webcams sets 2, Typevideogopro then reads
            // false, and its notification unchecks it.
            set { if (value) Typevideo = 1; }
        }

        public bool Typevideowebcam
        {
            get { return Typevideo == 2; }
            // The type is set before the webcams start, and the webcams are restarted every time
            // true is assigned, even if the type was already 2.
            set { if (value) { Typevideo = 2; initwebcam(); } }
        }

        public bool Typevideoaucune
        {
            get { return Typevideo == 0; }
            set { if (value) Typevideo = 0; }
        }

        public McVideoCapture.WebcamGal Imagewebcam
        {
            get { return _imagewebcam; }
            set
            {
                _imagewebcam = value;
                OnPropertyChanged("Imagewebcam");
            }
        }

        public gopro_setup setupgoprocontrol
        {
            get { return _setupgoprocontrol; }
            set
            {
                _setupgoprocontrol = value;
                OnPropertyChanged("setupgoprocontrol");
            }
        }

        /// <summary>
        /// Lance les webcams choisies dans les réglages ; celles déjà lancées sont d'abord arrêtées.
        /// </summary>
        public void initwebcam()
        {
            // The running instance is stopped before it is replaced, so two instances never run at
            // once.
            if (Imagewebcam != null) Imagewebcam.arretwebcams();
            // The webcam settings are read again on each call, so a settings change takes effect
            // the next time the webcam box is checked.
            Imagewebcam = new McVideoCapture.WebcamGal(1, 0, Properties.Settings.Default.recmode, Properties.Settings.Default.coefencodffmpeg, 0, Properties.Settings.Default.webcammasqueactivation, Properties.Settings.Default.numwebcamchoix0, Properties.Settings.Default.numwebcamchoix1, Properties.Settings.Default.numproprietewebcam0, Properties.Settings.Default.numproprietewebcam1);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Same delegate copy as in the other view models, for the same reason.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
