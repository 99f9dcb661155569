/*
 * Holds the application's per-code customisation. A static integer code is set from a string by
 * appliquercodesecu, and it selects what the static properties return: tab flags, brushes, image
 * paths, display strings and an update address. Nearly every getter runs a switch on that code at
 * each read, stores the chosen value in a static field and returns it, so a value given to a
 * setter usually lasts only until the next read reassigns it. Until appliquercodesecu parses a
 * number, or after a parse fails, the code is 0 and every switch takes its default branch.
 * QuelDistri stands apart: it maps the integer passed to it, not the stored code.
 */
using System;
using System.Windows.Media;

namespace Personnalisation
{
    /// <summary>
    /// All members are static, so one code and one set of fields serve the whole process. Any
    /// window or report that reads these properties sees the values for the code most recently
    /// applied, with no per-instance copy.
    /// </summary>
    public static class parametresactifs
    {

        /// <summary>
        /// listes des codes
        /// 
        /// 35 teltenix
        /// 40jalvozo
        /// 41torravio
        /// 45 selnezo
        /// 46 Solrotro
        /// 55 Eltalor
        /// 58 lorvofen
        /// 65 pridevik
        /// 70 zenlerio
        /// 74 renvora
        /// 82 torravex
        /// 
        /// </summary>
        //code par défaut
        static int codesecurite = 0;

        /// <summary>
        /// gestion de l'appliaction du code de sécurité
        /// cette methode sera utilisée au chargement de l'application
        /// </summary>
        /// <param name="code"></param>
        public static void appliquercodesecu(string code)
        {
            //gestion du code securité
            if (Int32.TryParse(code, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out codesecurite))
            {
                // TryParse writes straight into codesecurite through its out argument, and on
                // failure it stores 0. For example, "abc" or "82.0" resets the code to 0, and
                // every getter then falls to default. NumberStyles.Integer accepts surrounding
                // white space and a leading sign, so " 82 " selects 82. The invariant culture
                // keeps the result independent of the machine's regional settings. This switch
                // runs only after a successful parse.
                switch (codesecurite)
                {
                    //teltenix Wi
                    case (35):
                        // Every branch, default included, sets EmbededMode to false, so after a
                        // successful parse the flag is false whatever the code. A true stored
                        // earlier through the setter is cleared here, while a failed parse leaves
                        // it as it was.
                        EmbededMode = false;
                        break;
                    //Torravex  
                    case (82):
                        EmbededMode = false;
                        break;
                    default:
                        EmbededMode = false;
                        break;
                }
            }
        }

        //renvoi le nom du distri en fonction du code de sécurité
        //utilisé pour le raisonnement d'achiffage des codes sécurité
        public static string QuelDistri(int codetest)
        {
            // Any code without a case below returns this placeholder. Examples are 0, 45 and 46,
            // even though 45 and 46 appear in the summary list above.
            string Distri = "--";
            // Ten codes have a case: 35, 40, 41, 55, 58, 65, 70, 73, 74 and 82. The switch reads
            // only the argument, never codesecurite, so a caller can label any code without
            // applying it. The result for the active code is QuelDistri(codesecurite) only if the
            // caller passes that value.
            switch (codetest)
            {
                //teltenix Wi
                case (35):
                    Distri = "Teltenix"; 
                    break;
                case (40):
                    Distri = "Jalvozo";
                    break;
                case (41):
                    Distri = "Torravio";
                    break;
                case (55):
                    Distri = "Eltalor";
                    break;
                case (58):
                    Distri = "LORVOFEN";
                    break;
                case (65):
                    Distri = "Pridevik";
                    break;
                case (70):
                    Distri = "Zenlerio";
                    break;
                case (73):
                    Distri = "Norvatec";
                    break;
                case (74):
                    Distri = "Renvora";
                    break;
                //Torravex  
                case (82):
                    Distri = "Torravex";
                    break;
                default:
                    break;
            }

            // The string is chosen purely from the switch above; nothing is cached between calls.
            return Distri;
        }

        #region parametre de porsonnalisation accessibles dans toute l'apllication
        /// <summary>
        /// EmbededMode is the one property whose getter returns its field unchanged. Its value
        /// therefore comes only from the setter or from appliquercodesecu, which always sets it to
        /// false after a successful parse.
        /// </summary>
        static bool _embededMode = false;
        public static bool EmbededMode
        {
            get { return _embededMode; }
            set { _embededMode = value; }
        }

        static bool _offlinevisible = false;
        public static bool Offlinevisible
        {
            get { return _offlinevisible=false ; }
            set { _offlinevisible = value; }
        }

        /// <summary>
        /// The initial true is overwritten at the first read by the getter's switch, so it matters
        /// only to code that reads the field directly inside this class.
        /// </summary>
        static bool _patientntTabenable = true;
        public static bool PatientntTabenable
        {
            get
            {
                // Every branch, including cases 35 and 82 and default, yields true. Reading the
                // property therefore returns true for any code and resets the field, even if the
                // setter stored false just before.
                switch (codesecurite)
                {
                    //teltenix Wi
                    case (35):
                        _patientntTabenable = true;
                        break;
                    //Torravex  
                    case (82):
                        _patientntTabenable = true;
                        break;
                    default:
                        _patientntTabenable = true;
                        break;
                }
                return _patientntTabenable;
            }
            set { _patientntTabenable = value; }
        }

        static bool _comparaisonTabenable = true;
        public static bool ComparaisonTabenable
        {
            get
            {
                // Cases 35, 82, 73, 74 and default all assign true. The result is true for every
                // code, including 0, and a false from the setter is replaced at the next read.
                switch (codesecurite)
                {
                    //teltenix Wi
                    case (35):
                        _comparaisonTabenable = true;
                        break;
                    //Torravex  
                    case (82):
                        _comparaisonTabenable = true;
                        break;
                    //Norvatec  
                    case (73):
                        _comparaisonTabenable = true;
                        break;
                    //Renvora  
                    case (74):
                        _comparaisonTabenable = true;
                        break;
                    default:
                        _comparaisonTabenable = true;
                        break;
                }
                return _comparaisonTabenable;
            }
            set { _comparaisonTabenable = value; }
        }


        static bool _rapportTabenable = true;
        public static bool RapportTabenable
        {
            get
            {
                // As with the comparison tab, cases 35, 82, 73, 74 and default all yield true. The
                // per-code cases change nothing today, but they mark where a code could be given a
                // different value.
                switch (codesecurite)
                {
                    //teltenix Wi
                    case (35):
                        _rapportTabenable = true;
                        break;
                    //Torravex  
                    case (82):
                        _rapportTabenable = true;
                        break;
                    //Norvatec  
                    case (73):
                        _rapportTabenable = true;
                        break;
                    //Renvora  
                    case (74):
                        _rapportTabenable = true;
                        break;
                     default:
                        _rapportTabenable = true;
                        break;
                }
                return _rapportTabenable;
            }
            set { _rapportTabenable = value; }
        }

        /// <summary>
        /// The empty initial value is never returned by the getter, because every branch of its
        /// switch assigns a non-empty string before returning.
        /// </summary>
        static string _mdpbdddistri ="";
        public static string Mdpbdddistri
        {
            get
            {
                // Codes 82, 65 and 70 each select their own string. Code 35 and every other code,
                // including 0 after a failed parse, share the default string.
                switch (codesecurite)
                {
                    //teltenix Wi
                    case (35):
                        _mdpbdddistri = "<DB_PASSWORD_DEFAULT>";
                        break;
                    //Torravex  
                    case (82):
                        _mdpbdddistri = "<DB_PASSWORD_82>";
                        break;
                    //Sidass
                    case (65):
                        _mdpbdddistri = "<DB_PASSWORD_65>";
                        break;
                    //Zenlerio
                    case (70):
                        _mdpbdddistri = "<DB_PASSWORD_70>";
                        break;
                    default:
                        _mdpbdddistri = "<DB_PASSWORD_DEFAULT>";
                        break;
                }
                return _mdpbdddistri;
            }
            set { _mdpbdddistri = value; }
        }

        static string _nomUtilbdddistri = "";
        public static string NomUtilbdddistri
        {
            get
            {
                // Codes 82, 65 and 70 each return their own string. Code 35 and every unlisted
                // code, 0 included, return "sa".
                switch (codesecurite)
                {
                    //Torravex  
                    case (82):
                        _nomUtilbdddistri = "Torravex";
                        break;
                    //Pridevik
                    case (65):
                        _nomUtilbdddistri = "Pridevik";
                        break;
                    //Zenlerio
                    case (70):
                        _nomUtilbdddistri = "Zenlerio";
                        break;
                    //teltenix Wi
                    case (35):
                        _nomUtilbdddistri = "sa";
                        break;
                    default:
                        _nomUtilbdddistri = "sa";
                        break;
                }
                return _nomUtilbdddistri;
            }
            set { _nomUtilbdddistri = value; }
        }

        static bool _videoOptionEnable = true;
        public static bool VideoOptionEnable
        {
            get
            {
                // Only codes 35, 40 and 65 yield true. Every other code, including 0 and listed
                // codes without a case such as 41 or 58, yields false through default. So before
                // appliquercodesecu succeeds, the option reads as disabled.
                switch (codesecurite)
                {
                    //teltenix Wi
                    case (35):
                        _videoOptionEnable = true;
                        break;
                    //Jalvozo  
                    case (40):
                        _videoOptionEnable = true;
                        break;
                    //Torravex  
                    case (82):
                        _videoOptionEnable = false;
                        break;
                    //norvatec  
                    case (73):
                        _videoOptionEnable = false;
                        break;
                    //renvora  
                    case (74):
                        _videoOptionEnable = false;
                        break;
                    //Pridevik
                    case (65):
                        _videoOptionEnable = true;
                        break;
                    default:
                        //non visible sur EXE distri version
                        _videoOptionEnable = false;
                        break;
                }
                return _videoOptionEnable;
            }
            set { _videoOptionEnable = value; }
        }

        static bool _videoPressureExportEnable = false;
        public static bool VideoPressureExportEnable
        {
            get
            {
                // Only code 35 yields true. Codes 82, 73, 74 and every other code yield false, so
                // the default code 0 also disables this export.
                switch (codesecurite)
                {
                    //teltenix Wi
                    case (35):
                        _videoPressureExportEnable = true;
                        break;
                    //Torravex  ************
                    case (82):
                        _videoPressureExportEnable = false;
                        break;
                    //norvatec  
                    case (73):
                        _videoPressureExportEnable = false;
                        break;
                    //renvora  
                    case (74):
                        _videoPressureExportEnable = false;
                        break;
                    default:
                        //non visible sur EXE distri version
                        _videoPressureExportEnable = false;
                        break;
                }
                return _videoPressureExportEnable;
            }
            set { _videoPressureExportEnable = value; }
        }

        static bool _androidsynchro = true;
        public static bool Androidsynchro
        {
            get
            {
                // All branches yield true, so the property reads true for any code, and a false
                // from the setter is replaced at the next read.
                switch (codesecurite)
                {
                    //teltenix Wi
                    case (35):
                        _androidsynchro = true;
                        break;
                    //Torravex  
                    case (82):
                        _androidsynchro = true;
                        break;
                    //norvatec  
                    case (73):
                        _androidsynchro = true;
                        break;
                    //renvora  
                    case (74):
                        _androidsynchro = true;
                        break;
                    default:
                        _androidsynchro = true;
                        break;
                }
                return _androidsynchro;
            }
            set { _androidsynchro = value; }
        }

        static bool _lateraliteTabEnable = true;
        public static bool LateraliteTabEnable
        {
            get
            {
                // Code 73 is the only case returning false. Every other code, including 0, returns
                // true.
                switch (codesecurite)
                {
                    //teltenix Wi
                    case (35):
                        _lateraliteTabEnable = true;
                        break;
                    //Torravex  
                    case (82):
                        _lateraliteTabEnable = true;
                        break;
                    //norvatec  
                    case (73):
                        _lateraliteTabEnable = false;
                        break;
                    //renvora  
                    case (74):
                        _lateraliteTabEnable = true;
                        break;
                    default:
                        _lateraliteTabEnable = true;
                        break;
                }
                return _lateraliteTabEnable;
            }
            set { _lateraliteTabEnable  = value; }
        }

        static bool _placementTabEnable = true;
        public static bool PlacementTabEnable
        {
            get
            {
                // This matches the laterality tab: only code 73 yields false, and every other code
                // yields true.
                switch (codesecurite)
                {
                    //teltenix Wi
                    case (35):
                        _placementTabEnable = true;
                        break;
                    //Torravex  
                    case (82):
                        _placementTabEnable = true;
                        break;
                    //norvatec  
                    case (73):
                        _placementTabEnable = false;
                        break;
                     //renvora  
                    case (74):
                        _placementTabEnable = true;
                        break;
                    default:
                        _placementTabEnable = true;
                        break;
                }
                return _placementTabEnable;
            }
            set { _placementTabEnable = value; }
        }

        /*//gestion des tabs supplémentaires///*/
        public enum titrepatient
        {
            /// <summary>
            /// The getter below returns the member name through ToString, so callers receive the
            /// lowercase strings "patient" or "client". No branch selects "sujet"; that value can
            /// reach a caller only through the setter, and only until the next read.
            /// </summary>
            patient,
            client,
            sujet
        }

        /// <summary>
        /// The initializer calls ToString on the enum member, giving "patient". This matches what
        /// the getter returns under the default code 0.
        /// </summary>
        static string _patienttitre=titrepatient.patient.ToString();
        public static string Patienttitre{
            get {
                // Only code 73 yields "client". Codes 35 and 82 and every other code yield
                // "patient".
                switch (codesecurite)
                {
                    //teltenix Wi
                    case (35):
                        _patienttitre = titrepatient.patient.ToString();  
                        break;
                    //Torravex  
                    case (82):
                        _patienttitre = titrepatient.patient.ToString();  
                        break;
                    //norvatec  
                    case (73):
                        _patienttitre = titrepatient.client.ToString();                       
                        break;
                    default:
                        _patienttitre = titrepatient.patient.ToString();                      
                        break;
                }
                return _patienttitre;
            }
            set { _patienttitre = value; }

        }

        /*//personnalisation application///*/
        static Brush _couleurFondBout = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF658156"));
        /// <summary>
        /// Each read builds a new SolidColorBrush from an #AARRGGBB string, so two reads return
        /// different instances even when the colour is the same. Code that needs to compare results
        /// should compare their Color, not the brushes. ConvertFromString returns object, hence the
        /// cast to Color before the brush is made.
        /// </summary>
        public static Brush CouleurFondBout
        {
            get
            {
                // Codes 40, 58, 65, 70 and 82 each have a distinct colour. Codes 35 and 73 repeat
                // the default value, so removing those two cases would not change what they
                // return.
                switch (codesecurite)
                {
                    //teltenix Wi
                    case (35):
                        _couleurFondBout = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF658156"));
                        break;
                    //Jalvozo  
                    case (40):
                        _couleurFondBout = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF009fe3"));
                        break;
                    //LORVOFEN  
                    case (58):
                        _couleurFondBout = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF008EC2"));
                        break;
                    //Pridevik
                    case (65):
                        _couleurFondBout = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF007dcc"));
                        break;
                    //Zenlerio
                    case (70):
                        _couleurFondBout = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF24408e"));
                        break;
                    //Torravex  
                    case (82):
                        _couleurFondBout = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF009CDE"));
                        break;
                    //Norvatec  
                    case (73):
                        _couleurFondBout = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF658156"));
                        break;
                    default:
                        _couleurFondBout = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF658156"));
                        break;
                }
                return _couleurFondBout;
            }
            set { _couleurFondBout = value; }
        }

        static Brush _couleurtextBout = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF000000"));
        public static Brush CouleurtextBout
        {
            get
            {
                // Only code 70 has its own branch. Every other code, including 0, takes the
                // default colour.
                switch (codesecurite)
                {
                    //Zenlerio
                    case (70):
                        _couleurFondBout = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFFFF"));
                        break;
                    default:
                        _couleurFondBout = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF000000"));
                        break;
                }
                return _couleurFondBout;
            }
            set { _couleurFondBout = value; }
        }

        /// <summary>
        /// ColorConverter also accepts known colour names, so "white" and "black" here parse to the
        /// corresponding predefined colours.
        /// </summary>
        static Brush _couleurTextSplash = new SolidColorBrush((Color)ColorConverter.ConvertFromString("white"));
        public static Brush CouleurTextSplash
        {
            get
            {
                // Only code 65 yields black. Codes 35, 70, 82 and 73 and every unlisted code yield
                // white, the same as default.
                switch (codesecurite)
                {
                    //teltenix Wi
                    case (35):
                        _couleurTextSplash = new SolidColorBrush((Color)ColorConverter.ConvertFromString("white"));
                        break;
                    //Pridevik
                    case (65):
                        _couleurTextSplash = new SolidColorBrush((Color)ColorConverter.ConvertFromString("black"));
                        break;
                    //Zenlerio
                    case (70):
                        _couleurTextSplash = new SolidColorBrush((Color)ColorConverter.ConvertFromString("white"));
                        break;
                    //Torravex  
                    case (82):
                        _couleurTextSplash = new SolidColorBrush((Color)ColorConverter.ConvertFromString("white"));
                        break;
                    //norvatec  
                    case (73):
                        _couleurTextSplash = new SolidColorBrush((Color)ColorConverter.ConvertFromString("white"));
                        break;
                    default:
                        _couleurTextSplash = new SolidColorBrush((Color)ColorConverter.ConvertFromString("white"));
                        break;
                }
                return _couleurTextSplash;
            }
            set { _couleurTextSplash = value; }
        }

        static Brush _couleurFondSplash = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF333333"));
        public static Brush CouleurFondSplash
        {
            get
            {
                // Codes 58, 65 and 70 have distinct colours. Codes 35, 82 and 73 repeat the
                // default value, and a new brush is built on every read.
                switch (codesecurite)
                {
                    //teltenix Wi
                    case (35):
                        _couleurFondSplash = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF333333"));
                        break;
                    //LORVOFEN  
                    case (58):
                        _couleurFondSplash = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF343433"));
                        break;
                    //Pridevik
                    case (65):
                        _couleurFondSplash = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFF0EFEF"));
                        break;
                    //Zenlerio
                    case (70):
                        _couleurFondSplash = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFb8b8b8"));
                        break;
                    //Torravex  
                    case (82):
                        _couleurFondSplash = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF333333"));
                        break;
                    //norvatec  
                    case (73):
                        _couleurFondSplash = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF333333"));
                        break;
                    default:
                        _couleurFondSplash = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF333333"));
                        break;
                }
                return _couleurFondSplash;
            }
            set { _couleurFondSplash = value; }
        }

        static Brush _couleurFondBoutAttenue = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF658156"));
        public static Brush CouleurFondBoutAttenue
        {
            get
            {
                // Code 82's value has alpha byte 80 hex, which is 128 of 255, so that brush is
                // about half transparent. The other branches use FF, fully opaque. Codes 35 and 73
                // repeat the default.
                switch (codesecurite)
                {
                    //teltenix Wi
                    case (35):
                        _couleurFondBoutAttenue = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF658156"));
                        break;
                    //Pridevik
                    case (65):
                       _couleurFondBoutAttenue = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF005d99"));
                        break;
                    //Zenlerio
                    case (70):
                        _couleurFondBoutAttenue = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF7B95DD"));
                        break;
                    //Torravex  
                    case (82):
                        _couleurFondBoutAttenue = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#80009CDE"));
                        break;
                    //norvatec  
                    case (73):
                        _couleurFondBoutAttenue = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF658156"));
                        break;
                    default:
                        _couleurFondBoutAttenue = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF658156"));
                        break;
                }
                return _couleurFondBoutAttenue;
            }
            set { _couleurFondBoutAttenue = value; }
        }

        /// <summary>
        /// These are relative paths, unlike ImageRapportLogo, so they are resolved by whatever
        /// consumes the string rather than as pack URIs.
        /// </summary>
        static String _imageFondSplashBoitier = "Images/splash_fond4.png";
        public static string ImageFondSplashBoitier
        {
            get
            {
                // Codes 41 and 55, which QuelDistri names, have no case here and get the default
                // file. Code 70 differs from the others by using a "-f-print" file name rather
                // than the "splash_fond4_" prefix.
                switch (codesecurite)
                {
                    //teltenix Wi
                    case (35):
                        _imageFondSplashBoitier = "Images/splash_fond4.png";
                        break;
                    //Jalvozo  
                    case (40):
                        _imageFondSplashBoitier = "Images/splash_fond4_jalvozo.png";
                        break;
                    //LORVOFEN  
                    case (58):
                        _imageFondSplashBoitier = "Images/splash_fond4_lorvofen.png";
                        break;
                    //Pridevik
                    case (65):
                        _imageFondSplashBoitier = "Images/splash_fond4_pridevik.png";
                        break;
                    //Zenlerio
                    case (70):
                        _imageFondSplashBoitier = "Images/splash_fond-f-print.png";
                        break;
                    //norvatec  
                    case (73):
                        _imageFondSplashBoitier = "Images/splash_fond4.png";
                        break;
                    //Renvora  
                    case (74):
                        _imageFondSplashBoitier = "Images/splash_fond4_renvora.png";
                        break;
                    //Torravex  
                    case (82):
                        _imageFondSplashBoitier = "Images/splash_fond4_torravex.png";
                        break;
                    default:
                        _imageFondSplashBoitier = "Images/splash_fond4.png";
                        break;
                }
                return _imageFondSplashBoitier;
            }
            set { _imageFondSplashBoitier = value; }
        }


        static String _adresseImageCE = "Images/CElogo_01.png";
        public static string AdresseImageCE
        {
            get
            {
                // Only code 65 selects the alternative file. Every other code, including 0, gets
                // the default, and each read reassigns the field.
                switch (codesecurite)
                {
                    //Pridevik
                    case (65): _adresseImageCE="Images/CElogo_01_b.png"; //noir
                        break;
                    default: _adresseImageCE = "Images/CElogo_01.png"; //blanc
                        break;
                }
                return _adresseImageCE;
            }
            set { _adresseImageCE = value; }
        }

        static String _imageFondSplashLogo = "Images/logosplash-02.png";
        public static string ImageFondSplashLogo
        {
            get
            {
                // This uses the same set of codes as ImageFondSplashBoitier: 40, 58, 65, 70, 74
                // and 82 have their own logo file. Codes 35 and 73 and every other code get the
                // default file.
                switch (codesecurite)
                {
                    //teltenix Wi
                    case (35):
                        _imageFondSplashLogo = "Images/logosplash-02.png";
                        break;
                    //Jalvozo  
                    case (40):
                        _imageFondSplashLogo = "Images/logosplash-02_jalvozo.png";
                        break;
                    //LORVOFEN  
                    case (58):
                        _imageFondSplashLogo = "Images/logosplash-02_lorvofen.png";
                        break;
                    //Pridevik
                    case (65):
                        _imageFondSplashLogo = "Images/logosplash-02_pridevik.png";
                        break;
                    //Zenlerio
                    case (70):
                        _imageFondSplashLogo = "Images/logosplash-02-f-print.png";
                        break;
                    //norvatec  
                    case (73):
                        _imageFondSplashLogo = "Images/logosplash-02.png";
                        break;
                    //Renvora  
                    case (74):
                        _imageFondSplashLogo = "Images/logosplash-02_renvora.png";
                        break;
                    //Torravex  
                    case (82):
                        _imageFondSplashLogo = "Images/logosplash-02_torravex.png";
                        break;
                    default:
                        _imageFondSplashLogo = "Images/logosplash-02.png";
                        break;
                }
                return _imageFondSplashLogo;
            }
            set { _imageFondSplashLogo = value; }
        }

        static String _imageRapportLogo = "pack://application:,,,/Images/logodurapport.png";
        public static string ImageRapportLogo
        {
            get
            {
                // Unlike the splash paths, these are absolute pack URIs to resources built into
                // the application. They can be used to construct a Uri directly without depending
                // on the current directory. Codes 35 and 73 and default share the same file.
                switch (codesecurite)
                {
                    //teltenix Wi
                    case (35):
                        _imageRapportLogo = "pack://application:,,,/Images/logodurapport.png";
                        break;
                    //Jalvozo  
                    case (40):
                        _imageRapportLogo = "pack://application:,,,/Images/logodurapport_jalvozo.png";
                        break;
                    //LORVOFEN  
                    case (58):
                        _imageRapportLogo = "pack://application:,,,/Images/logodurapport_lorvofen.png";
                        break;
                    //Pridevik
                    case (65):
                        _imageRapportLogo = "pack://application:,,,/Images/logodurapport_pridevik.png";
                        break;
                    //Zenlerio
                    case (70):
                        _imageRapportLogo = "pack://application:,,,/Images/logodurapport-f-print.png";
                        break;
                    //norvatec  
                    case (73):
                        _imageRapportLogo = "pack://application:,,,/Images/logodurapport.png";
                        break;
                    //Renvora  
                    case (74):
                        _imageRapportLogo = "pack://application:,,,/Images/logodurapport_renvora.png";
                        break;
                    //Torravex  
                    case (82):
                        _imageRapportLogo = "pack://application:,,,/Images/logodurapport_torravex.png";
                        break;
                    default:
                        _imageRapportLogo = "pack://application:,,,/Images/logodurapport.png";
                        break;
                }
                return _imageRapportLogo;
            }
            set { _imageRapportLogo = value; }
        }

        /// <summary>
        /// The same text is repeated in case 35 and in default, so all three places must be changed
        /// together to keep the output consistent.
        /// </summary>
        static String _adressePostaleDistri = "Teltenix France SAS     « Les Espaces Exemple » 1 avenue Exemple - Bât 1 00 000 VILLE - FRANCE Tél. : +33 0 00 000 000   info@distri-a.example   www.distri-a.example";
        public static string AdressePostaleDistri
        {
            get
            {
                // Code 65's text contains Environment.NewLine, so it spans two lines wherever it
                // is displayed. Code 73 returns a single space rather than an empty string, so
                // checks for empty text will not treat it as blank. Unlisted codes such as 41 or
                // 55 get the same text as 35.
                switch (codesecurite)
                {
                    //teltenix Wi
                    case (35):
                        _adressePostaleDistri = "Teltenix France SAS     « Les Espaces Exemple » 1 avenue Exemple - Bât 1 00 000 VILLE - FRANCE Tél. : +33 0 00 000 000   info@distri-a.example   www.distri-a.example";
                        break;
                    //Jalvozo  
                    case (40):
                        _adressePostaleDistri = "JALVOZO Orthopädie          computeroptimiert - Beispielstr. 1 – 00000 Beispielstadt                            Tel.: +49 (0)000.000 00–0  info@distri-b.example       www.distri-b.example";
                        break;
                    //LORVOFEN  
                    case (58):
                        _adressePostaleDistri = "LORVOFEN Products Nederland - Voorbeeldstraat 1 -0000 AA Voorbeeld - Nederland - Tel 000 00 000 00 – info@distri-c.example- www.distri-c.example ";
                        break;
                    //Pridevik
                    case (65):
                        _adressePostaleDistri = "PRIDEVIK SAS – ZA Exemple - 1 Rue Exemple - BP 000 - 00000 VILLE CEDEX France " + Environment.NewLine +
                                                "Tél : +33 0 00 00 00 00 support @distri-d.example ";
                        break;
                    //Zenlerio
                    case (70):
                        _adressePostaleDistri = "ZENLERIO - Ejemplo, S.L. - C/ Ejemplo, 1 – 00000 Ciudad - Spain                  Tel. +34 000 000 000 - info@distri-e.example - www.distri-e.example ";
                        break;
                    //norvatec  
                    case (73):
                        _adressePostaleDistri = " ";
                        break;
                    //Renvora  
                    case (74):
                        _adressePostaleDistri = "Cyvilio International, Example House, Example Industrial Estate, Example Road, Exampletown AB1 2CD.  UNITED KINGDOM. +44 (0) 000 000 0000 www.distri-f.example";
                        break;
                    //Torravex  
                    case (82):
                        _adressePostaleDistri = "Torravex Podologie    Avenue Exemple - ZA Exemple 00000 VILLE FRANCE   informatique@distri-g.example  www.distri-g.example";
                        break;
                    default:
                        _adressePostaleDistri = "Teltenix France SAS     « Les Espaces Exemple » 1 avenue Exemple - Bât 1 00 000 VILLE - FRANCE Tél. : +33 0 00 000 000   info@distri-a.example   www.distri-a.example";
                        break;
                }
                return _adressePostaleDistri;
            }
            set { _adressePostaleDistri = value; }
        }


        static String _nomProduitDistributeur = "W-inshoe";
        public static string NomProduitDistributeur
        {
            get
            {
                // Code 73 has no case here, so it gets the default product name through default.
                // Codes 41 and 55 also fall to default.
                switch (codesecurite)
                {
                    //teltenix Wi
                    case (35):
                        _nomProduitDistributeur = "W-inshoe";
                        break;
                    //Jalvozo  
                    case (40):
                        _nomProduitDistributeur = "ORTHOControl";
                        break;
                    //LORVOFEN  
                    case (58):
                        _nomProduitDistributeur = "I-PRESSURE";
                        break;
                    //Pridevik
                    case (65):
                        _nomProduitDistributeur = "INTELISOLE-MP";
                        break;
                    //Zenlerio
                    case (70):
                        _nomProduitDistributeur = "F-PRINT";
                        break;
                    //Renvora  
                    case (74):
                        _nomProduitDistributeur = "ELFTMAN-MATRIX";
                        break;
                    //Torravex  
                    case (82):
                        _nomProduitDistributeur = "Emotion";
                        break;
                    default:
                        _nomProduitDistributeur = "W-inshoe";
                        break;
                }
                return _nomProduitDistributeur;
            }
            set { _nomProduitDistributeur = value; }
        }

        
        /// <summary>
        /// The getter's default branch returns this same string, so the initial value and any
        /// unlisted code give identical results.
        /// </summary>
        static String _nomSoftDistributeur = "W-inshoe Software";
        public static string NomSoftDistributeur
        {
            get
            {
                // Code 82's string begins with a non-ASCII Greek letter, so the source file must
                // keep an encoding that preserves it for the text to appear as written. Code 73
                // again has no case and falls to default.
                switch (codesecurite)
                {
                    //teltenix Wi
                    case (35):
                        _nomSoftDistributeur = "W-inshoe Software";
                        break;
                    //Jalvozo  
                    case (40):
                        _nomSoftDistributeur = "ORTHOControl Software";
                        break;
                    //LORVOFEN  
                    case (58):
                        _nomSoftDistributeur = "I-PRESSURE Software";
                        break;
                    //Pridevik
                    case (65):
                        _nomSoftDistributeur = "INTELISOLE-MP Software";
                        break;
                    //Zenlerio
                    case (70):
                        _nomSoftDistributeur = "F-PRINT Software";
                        break;
                      //Renvora  
                    case (74):
                        _nomSoftDistributeur = "ELFTMAN MATRIX SOFTWARE";
                        break;
                    //Torravex  
                    case (82):
                        _nomSoftDistributeur = "Σmotion Software";
                        break;
                    default:
                        _nomSoftDistributeur = "W-inshoe Software";
                        break;
                }
                return _nomSoftDistributeur;
            }
            set { _nomSoftDistributeur = value; }
        }

        //adressInfo des differnet distri pour le screen Info
        static String _adressInfoAutoUpdate = "http://updates.example/Mc/Winshoe/autoupdate/winshoe_AutoUpdate_fr.xml";
        /// <summary>
        /// Most branches assign a fixed address. Code 35 picks between two by UI language, and code
        /// 40 assigns nothing, as explained at its case.
        /// </summary>
        public static string AdressInfoAutoUpdate
        {
            get
            {
                switch (codesecurite)
                {
                     //teltenix Wi
                    case (35):
                        // The test compares the current culture's two-letter language code,
                        // lowercased, with that of fr-FR, which is "fr". So any French culture,
                        // such as fr-CA or fr-BE, picks the _fr file, and every other language,
                        // en-US for example, picks the _eng file. The choice is re-evaluated at
                        // every read, following CurrentCulture.
                        if (System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName.ToLower() == System.Globalization.CultureInfo.GetCultureInfo("fr-FR").TwoLetterISOLanguageName.ToLower())
                            _adressInfoAutoUpdate = "http://updates.example/Mc/Winshoe/autoupdate/winshoe_AutoUpdate_fr.xml";
                        else
                            _adressInfoAutoUpdate = "http://updates.example/Mc/Winshoe/autoupdate/winshoe_AutoUpdate_eng.xml";
                        break;
                    //Eltalor
                    case (55):
                       _adressInfoAutoUpdate = "http://updates.example/Mol500/Winshoe/autoupdate/Eltalor_Winshoe_AutoUpdate_eng.xml";
                        break;
                    //LORVOFEN 
                    case (58):
                        _adressInfoAutoUpdate = "http://updates.example/Pl210/Winshoe/autoupdate/I-PRESSURE_AutoUpdate_eng.xml";
                        break;
                    //Pridevik
                    case (65):
                        _adressInfoAutoUpdate = "http://updates.example/Si400/intelisoleMP/autoupdate/intelisoleMP_AutoUpdate_fr.xml";
                        break;
                    //Zenlerio
                    case (70):
                        _adressInfoAutoUpdate = "http://updates.example/Na200/F-print/autoupdate/F-print_AutoUpdate_eng.xml";
                        break;
                    //Renvora  
                    case (74):
                        _adressInfoAutoUpdate = "http://updates.example/Al044/ElftmanMatrix/autoupdate/elftmanmatrix_AutoUpdate_eng.xml";
                        break;
                    //Torravex  
                    case (82):
                        _adressInfoAutoUpdate = "http://updates.example/Ca911/Emotion/autoupdate/emotion_AutoUpdate_fr.xml";
                        break;
                    // This case assigns nothing, so the getter returns whatever the field already
                    // holds. That is the initial address if nothing has run before, or else the
                    // last value stored by the setter or by an earlier read made under a different
                    // code.
                    case (40):
                        //cosinon/OrthoControl/
                        break;
                    default:
                        // non visible sur EXE distri version
                        _adressInfoAutoUpdate = "http://updates.example/Mc/Winshoe/autoupdate/winshoe_AutoUpdate_fr.xml";
                        break;
                }
                return _adressInfoAutoUpdate;
            }
            set { _adressInfoAutoUpdate = value; }
        }

        static Boolean _lesAnimations2D = false;
        public static Boolean LesAnimations2D
        {
            get
            {
                // Both branches assign false, so the property reads false for every code, and a
                // true from the setter lasts only until the next read.
                switch (codesecurite)
                {
                    //teltenix Wi
                    case (35):
                        _lesAnimations2D = false; // pour l'instant pas d'animations2D disponibles
                        break;
                    default:
                        //pas d'animations2D sur les boitiers Distri
                        _lesAnimations2D = false;
                        break;
                }
                return _lesAnimations2D;
            }
            // The setter writes the field, but the getter's switch overwrites it before returning,
            // so callers always observe false.
            set { _lesAnimations2D = value; }
        }



        #endregion

    }
}
