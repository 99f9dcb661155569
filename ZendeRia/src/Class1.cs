using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Windows;
using System.Threading;
using System.Text.RegularExpressions;
using Utility_Class;
using System.IO;



namespace ZendeRia
{
    /// <summary>
    /// Classe pour tous les registres de la semelle
    /// Pour stocker les registres de la semelle
    /// un par case du tableaux
    /// </summary>
    public class RegistreSemelle
    {
        //registres de la semelle
        private string[] _regsemelle;
        //coefficients des capteurs
        private double[][] _coeffcapteurs;
        //table de correspondance pour calculer la valeur du capteur a partir des décimale
        private Int16[][] _tablecorrespondance;
        //valeurs courantes des capteurs selon la calibration réalisé
        private double[] _valeurdescapteurs;
        private double[] _offsets;
        private string _idnumber;

        public string IDNumber
        {
            get { return _idnumber; }
            set { _idnumber = value; }
        }

        public string[] Regsemelle
        {
            get { return _regsemelle; }
            set { _regsemelle = value; }
        }

        public double[][] CoeffCapteurs
        {
            get { return _coeffcapteurs; }
            set { _coeffcapteurs = value; }
        }

        public Int16[][] TableCorrespondance
        {
            get { return _tablecorrespondance; }
            set { _tablecorrespondance = value; }
        }

        public double[] ValeurDesCapteurs
        {
            get { return _valeurdescapteurs; }
            set { _valeurdescapteurs = value; }
        }

        public double[] Offsets
        {
            get { return _offsets; }
            set { _offsets = value; }
        }

        /// <summary>
        /// Constructeur
        /// On dimensionne les tableaux pour stocker les registres
        /// </summary>
        public RegistreSemelle()
        {
            // The sizes are fixed: 12 sole registers, 9 sensors with coefficients, tables and
            // offsets, and 10 values. Code elsewhere indexes these arrays directly.
            _regsemelle = new string[12];
            _coeffcapteurs = new double[9][];
            _tablecorrespondance = new Int16[9][];
            _valeurdescapteurs = new double[10];
            _offsets = new double[9];
            _idnumber = "";
        }
    }

    /// <summary>
    /// Classe pour les registres de la conf du boitier qui envoie les États
    /// On metdansles registres de la semelle (ex : sept) envoyé 
    //// par le boitier en réponse à une commande va status
    /// </summary>
    public class RegistreWinshoe
    {
        //Classe pour stocker les registrs du boitier
        //registre du boitier
        private string[] _regboitier;
        private int _lenbtramerecu;
        //nom du port com relié au winshoe
        private string _nomDuPortCom;

        private int _niveauBatterie;

        private List<EnrMemWinshoe> _EnrMemoire;

        /// <summary>
        /// getter pour les registres du boitier qui stocke les etats qui sont en memoire
        /// </summary>
        public string[] Regboitier
        {
            get { return _regboitier; }
            set { _regboitier = value; }
        }

        public List<EnrMemWinshoe> EnrMemoire
        {
            get { return _EnrMemoire; }
            set { _EnrMemoire = value; }
        }

        /// <summary>
        /// Nombre de donnes que l'application reçoit du winshoe
        /// </summary>
        public int Lenbtramerecu
        {
            get { return _lenbtramerecu; }
            set { _lenbtramerecu = value; }
        }

        public string NomDuPortCom
        {
            get { return _nomDuPortCom; }
            set { _nomDuPortCom = value; }
        }

        public readonly int FREQACQUISITION = 100;

        public int NiveauBatterie
        {
            get { return _niveauBatterie; }
            set {
                _niveauBatterie = value;
                // The value is clamped after it is stored, so a reading outside the range leaves 0
                // or 100.
                if (value > 100)
                {
                    _niveauBatterie = 100;
                }

                if (value < 0)
                {
                    _niveauBatterie = 0;
                }
            }
        }

        public string Verrouillage
        {
            get { return _verrouillage; }
            set { _verrouillage = value; }
        }

        private string _verrouillage = "ok"; //variable de verrouillage du Winshoe défini dans le status I


        public RegistreWinshoe()
        {
            // Holds status registers 1 to 15, at indexes 0 to 14.
            _regboitier = new string[15];
            _EnrMemoire = new List<EnrMemWinshoe>();
            _lenbtramerecu = 0;
            _nomDuPortCom = "COM1";
            _niveauBatterie = 0;
        }
    }

    /// <summary>
    /// Classe pour stcker les enregitrements en memoire du winshoe
    /// </summary>

    public class EnrMemWinshoe
    {
        public string Nomdelenregistrement;
        public int Timecodedebut;
        public int Timecodefin;
        public int duree;

        public EnrMemWinshoe()
        {
            Nomdelenregistrement = "";
            Timecodedebut = 0;
            Timecodefin = 0;
            duree = 0;
        }
    }
    public class StringEventArgs
    {
        public StringEventArgs(string s)
        {
            Text = s;
        }
        public String Text { get; private set; }
    }
    public class Winshoe
    {
        public int nberreurrecup = 0;
        
        private int _numtrameencours; //numéro de la dernière tram binaire recue
        public int _nbtrame3daffich;

        public const int VALMAXBATT = 3130;
        public const int VALMINBATT = 2520;
        

        //thread pour l'affichage proviendant des capteurs
        private Thread _threadafftreel3D;

        private bool _attendreData;
        public byte indexdebvoie;

        //étape de lecture d'une trame ascii
        private int etape;

        //trame ascii en cours de réception
        private string latrame = "";

        //verrou partagé pour l'accès à listedatabyte entre les threads
        private readonly object verrouListeData = new object();
        #region Signaux


        /// <summary>
        /// Signal pour signifier à l'application principale qu'une nouvelle data est arrivée
        /// </summary>
        public event NouvDataEventHandler NouvDataEvent;
        public delegate void NouvDataEventHandler(object sender, StringEventArgs e);

        //Fin du telechargement depuis la memoire du Winss
        public event Telechargementfinihandler TelechargementFiniEvent;
        public delegate void Telechargementfinihandler(object sender, EventArgs e);

        //reponse renue !
        public event RepCommandeHandler RepCommandeEvent;
        public delegate void RepCommandeHandler(object sender, StringEventArgs e);
        #endregion
        public EventWaitHandle waitHandle = new AutoResetEvent(false);
        public EventWaitHandle waitHandleconnected = new AutoResetEvent(false);
        private EventWaitHandle Treel3DwaitHandle = new AutoResetEvent(false);

        // idenitifie le WInshoe pour les ordres de communication
        public byte WinshIdentifieOrdreCom;

        /// <summary>
        /// Derniere trame binaire complete reçue du winshoe
        /// </summary>
        public double[] DerniereTrameComplete
        {
            get { return _derniereTrameComplete; }
            set { _derniereTrameComplete = value; }
        }

        //index pour le debut des trames du Winshoe
        public int Debuttrameencours
        {
            get { return _debuttrameencours; }
            set { _debuttrameencours = value; }
        }

        public int Numtrameencours
        {
            get { return _numtrameencours; }
            set { _numtrameencours = value; }
        }
        public SerialPort serialPort1 = new SerialPort();

        // donne le coef du sys
        public double coefdusystunite = 1.0;


        public string ModeactuelFormatdata = "ascii";


        //liste pour stocker les datas brutes du boitier en ascii
        public List<string> listedatastring = new List<string>();

        //liste pour stocker les datas brutes déjà triée pour le buffer du port série actuel
        public List<string> listedatastringtraite = new List<string>();

        //liste brute contenant en binaire les data envoyées par le winshoe
        public List<Byte> listedatabyte = new List<Byte>();

        //donnees traitees
        public List<double[]> listedatabytetraite = new List<double[]>();

        /// <summary>
        /// Dernière trame binaire complete reçue
        /// </summary>
        private double[] _derniereTrameComplete = new double[11];

        public int Nbtrame3daffich
        {
            get { return _nbtrame3daffich; }
            set { _nbtrame3daffich = value; }
        }

        private int _debuttrameencours = 23; //index oû démarre la trame binaire courante

        //liste pour affichage du signal reçu des capteur, la moyenne de plusieurs trames est effectuée pour le treel
        private List<Array> listtramefitretreel3d = new List<Array>();

        //thread pour l'affichage proviendant des capteurs
        private Thread Threadafftreel3D
        {
            get { return _threadafftreel3D; }
            set { _threadafftreel3D = value; }
        }

        private bool _treel = true; //TRUE donne les bonnes coordonnees pour représentation 3d

        /// <summary>
        /// Permet de savoir si l'application est en attente de reception de data binaire brute.
        /// Si qui, à la récéption de data, une demande de traitement est relayé auprès du thread concerné
        /// </summary>
        public bool AttendreData
        {
            get { return _attendreData; }
            set
            {
                _attendreData = value;

                // Turning data waiting on restarts the display thread. A running thread is aborted
                // first so that two threads never average the same lists.
                if(true == value)
                {
                    if (Threadafftreel3D.IsAlive)
                    {
                        Threadafftreel3D.Abort();
                    }

                    Threadafftreel3D = new Thread(() => traitementbinaireTreel3D());
                    Threadafftreel3D.Start();

                }
                else
                {
                    // Releases the display thread from WaitOne so it can leave its loop.
                    this.Treel3DwaitHandle.Set(); //contourner le blocage du thread de traitement de 
                }
            }
        }


        public bool Treel
        {
            get { return _treel; }
            set { _treel = value; }
        }

        //objet contenant l'ensemble des registres correspondant au boitier
        public RegistreWinshoe leregistreWinshoe = new RegistreWinshoe();
        // objet des registres de la semelle
        public RegistreSemelle leregistreSemelle = new RegistreSemelle();

        //latéralité du winshoe relatif à ce winshoe
        public string lateralitecewinsh = "G";

        //selection du telechargement
        public int telechargnumselect = -1;
        public  List<List<System.Windows.Point>> leslimites = new List<List<System.Windows.Point>>();
      



        /// <summary>
        /// Constructeur
        /// </summary>
        public Winshoe(byte numwinshoe)
        {
            
            this.coefa1();  //init des coefficient des capteurs
            this.creertablecorrespondance(); //création de la table de correspondance numérique-=> décimal

            Threadafftreel3D = new Thread(() => traitementbinaireTreel3D()); //Instanciation pour le thread affichage treel 3D

            serialPort1.BaudRate = 115200;
            serialPort1.Handshake = Handshake.None;
            serialPort1.Parity = Parity.None;
            serialPort1.DataBits = 8;
            serialPort1.StopBits = StopBits.One;
            serialPort1.ReadTimeout = 2000;
            serialPort1.WriteTimeout = 2000;
            serialPort1.ReadBufferSize = 4096;
            serialPort1.WriteBufferSize = 2048;


            //évenement pour traiter lareception des data dans le buffer
            serialPort1.DataReceived += new SerialDataReceivedEventHandler(RecepSerport1);

            //On définit quel winshoe il est par rapport aux boutons radios
            this.WinshIdentifieOrdreCom = numwinshoe;

            //choix du port
            serialPort1.PortName = leregistreWinshoe.NomDuPortCom;

            //en fonction du winshoe, on connait sa latéralité 

            if (numwinshoe == 1)
            {
                lateralitecewinsh = "G";
                this.indexdebvoie = 0;
            }
            else
            {
                lateralitecewinsh =  "D";
                this.indexdebvoie = 9;
            }

        }  

        protected virtual void RaiseNouvDataEvent(string ArgumentDuEvent)
        {
            if (NouvDataEvent != null)

                NouvDataEvent(this, new StringEventArgs(ArgumentDuEvent));
        }

        protected virtual void RaiseTelechargFiniEvent()
        {
            if (TelechargementFiniEvent != null)

                TelechargementFiniEvent(this, new EventArgs());
        }

        protected virtual void RaiseReponseCommandeEvent(string ArgumentDuEvent)
        {
            if (RepCommandeEvent != null)
            {
                RepCommandeEvent(this, new StringEventArgs(ArgumentDuEvent));
            }
        }

        //mettre tous les coefficient a 1 en cas de besoin
        public void coefa1()
        {
            // All nine sensors share this one array instance. Writing into one of them changes
            // them all until the firmware coefficients replace it.
            double[] lescoefficients = new double[] { 0.0, 0.0, 0.0, 0.0, 1.0 };

            //on remplit l'ensemble des variables des coefficients.
            for (int cpt = 0; cpt < 9; cpt++)
            {
                leregistreSemelle.CoeffCapteurs[cpt] = lescoefficients;
            }
        }


        //création des tables de correspondance pour chaque capteur
        // pour connaitre la valeur du capteurs en fonction du nombre numérique envoyé
        // la relation étant ax^5 + bx^4 + cx^3 + dx^2 + ex
        // on calcul la table de correspondance dès le démarage puis pour l'obtention de la valeur ont se réfère à ce tableau
        // afin de gagner en charge de calcul
        public void creertablecorrespondance()
        {
            // The table must be rebuilt every time the coefficients change, because readings only
            // consult the table.
            for (int capt = 0; capt < 9; capt++)
            {
                // Valeur de distance correspondant au capteur où me nombre max numérique est 4096
                Int16[] latablecapteur = new Int16[4100];

                // Only indexes 0 to 4095 are filled. Indexes 4096 to 4099 stay 0.
                for (int cpt = 0; cpt < 4096; cpt++)
                {
                    //calcul à ajuster pour chaque capteur en fonction du polyonyme de calibration
                    latablecapteur[cpt] = (Int16)(leregistreSemelle.CoeffCapteurs[capt][0] * cpt * cpt * cpt * cpt * cpt + leregistreSemelle.CoeffCapteurs[capt][1] * cpt * cpt * cpt * cpt + leregistreSemelle.CoeffCapteurs[capt][2] * cpt * cpt * cpt + leregistreSemelle.CoeffCapteurs[capt][3] * cpt * cpt + leregistreSemelle.CoeffCapteurs[capt][4] * cpt);
                }
                leregistreSemelle.TableCorrespondance[capt] = latablecapteur;
            }
        }

        /// <summary>
        /// répartition du registre selon la commande adressée au winshoe
        /// </summary>
        /// <param name="lareponse"></param>
        private void traitercommande(string[] lareponse)
        {
            //test la validité de la commande
            if ((lareponse[1] != "!") && (lareponse[1] != "?") && (lareponse[1] != "#")  && (lareponse[1] != "connected"))
            {
                int luctaliste=0;
                switch (lareponse[0])
                {

                    case "status 1":
                        leregistreWinshoe.Regboitier[0] = lareponse[1];
                        break;
                    case "status 2":
                        leregistreWinshoe.Regboitier[1] = lareponse[1];
                        break;
                    case "status 3":
                        leregistreWinshoe.Regboitier[2] = lareponse[1];
                        break;
                    case "status 4":
                        leregistreWinshoe.Regboitier[3] = lareponse[1];
                        break;
                    case "status 5":
                        leregistreWinshoe.Regboitier[4] = lareponse[1];
                        break;
                    case "status 6":
                        leregistreWinshoe.Regboitier[5] = lareponse[1];
                        break;
                    case "status 7":
                        leregistreWinshoe.Regboitier[6] = lareponse[1];
                        break;
                    case "status 8":
                        leregistreWinshoe.Regboitier[7] = lareponse[1];
                        break;
                    case "status 9":
                        leregistreWinshoe.Regboitier[8] = lareponse[1];
                        break;
                    case "status 10":
                        leregistreWinshoe.Regboitier[9] = lareponse[1];
                        break;
                    case "status 11":
                        leregistreWinshoe.Regboitier[10] = lareponse[1];
                        break;
                    case "status 12":
                        leregistreWinshoe.Regboitier[11] = lareponse[1];
                        break;
                    case "status 13":
                        leregistreWinshoe.Regboitier[12] = lareponse[1];
                        // Register 13 holds the raw battery reading and is converted to a
                        // percentage right away.
                        if (Int32.TryParse(lareponse[1], out luctaliste))
                        {
                            this.calculniveaubatterie(luctaliste);
                        }
                        break;
                    case "status 14":
                        leregistreWinshoe.Regboitier[13] = lareponse[1];
                        break;
                    case "status 15":
                        leregistreWinshoe.Regboitier[14] = lareponse[1];
                        break;
                    case "statussole 1":
                        leregistreSemelle.Regsemelle[0] = lareponse[1];
                        // Registers 1 to 9 carry the polynomial coefficients of the nine sensors.
                        // recupcoefetcreetable rebuilds the tables after reading them.
                        leregistreSemelle.CoeffCapteurs[0] = GeneralMethods.hextodoubleV3(lareponse[1]);
                        break;
                    case "statussole 2":
                        leregistreSemelle.Regsemelle[1] = lareponse[1];
                        leregistreSemelle.CoeffCapteurs[1] = GeneralMethods.hextodoubleV3(lareponse[1]);
                        break;
                    case "statussole 3":
                        leregistreSemelle.Regsemelle[2] = lareponse[1];
                        leregistreSemelle.CoeffCapteurs[2] = GeneralMethods.hextodoubleV3(lareponse[1]);
                        break;
                    case "statussole 4":
                        leregistreSemelle.Regsemelle[3] = lareponse[1];
                        leregistreSemelle.CoeffCapteurs[3] = GeneralMethods.hextodoubleV3(lareponse[1]);
                        break;
                    case "statussole 5":
                        leregistreSemelle.Regsemelle[4] = lareponse[1];
                        leregistreSemelle.CoeffCapteurs[4] = GeneralMethods.hextodoubleV3(lareponse[1]);
                        break;
                    case "statussole 6":
                        leregistreSemelle.Regsemelle[5] = lareponse[1];
                        leregistreSemelle.CoeffCapteurs[5] = GeneralMethods.hextodoubleV3(lareponse[1]);
                        break;
                    case "statussole 7":
                        leregistreSemelle.Regsemelle[6] = lareponse[1];
                        leregistreSemelle.CoeffCapteurs[6] = GeneralMethods.hextodoubleV3(lareponse[1]);
                        break;
                    case "statussole 8":
                        leregistreSemelle.Regsemelle[7] = lareponse[1];
                        leregistreSemelle.CoeffCapteurs[7] = GeneralMethods.hextodoubleV3(lareponse[1]);
                        break;
                    case "statussole 9":
                        leregistreSemelle.Regsemelle[8] = lareponse[1];
                        leregistreSemelle.CoeffCapteurs[8] = GeneralMethods.hextodoubleV3(lareponse[1]);
                        break;
                    case "statussole 10":
                        leregistreSemelle.Regsemelle[9] = lareponse[1];
                        break;
                    case "statussole 11":
                        leregistreSemelle.Regsemelle[10] = lareponse[1];

                        if (Int32.TryParse(lareponse[1],out luctaliste))
                        {
                            // A value of 44 means right foot, and any other number means left. A
                            // non-numeric value gives "?".
                            if (luctaliste == 44)
                            {
                                lateralitecewinsh = "D";

                            }
                            else
                            {
                                lateralitecewinsh = "G";
                            }
                        }
                        else
                        {
                            lateralitecewinsh = "?";
                        }
                        

                        break;
                    case "sole":
                        leregistreSemelle.IDNumber = lareponse[1];
                        break;
                    case "list":
                        traiterlistmemoire(lareponse[1]);
                        break;

                    case "unlockprod":
                        leregistreWinshoe.Verrouillage = lareponse[1];
                        break;

                }

                // The handle is released before the event is raised, so a caller blocked in
                // questionauwinshoe continues even if an event handler is slow.
                waitHandle.Set();
                this.RaiseReponseCommandeEvent(lareponse[0]);

            }
            else
            {
                if(lareponse[1] == "connected")
                {
                    this.waitHandleconnected.Set();
                }

                if (lareponse[1] == "#")
                {
                    waitHandle.Set();
                }
            }
        }


        public bool recupcoefetcreetable()
        {
            bool lereturn = true;
            //efface tous les status semelle
            for (int cpt = 0; cpt < 9; cpt++)
            {
                leregistreSemelle.Regsemelle[cpt] = "";
            }

            // Each of the nine coefficient registers is requested with validation. A single
            // timeout makes the result false.
            for (int cpt = 1; cpt < 10; cpt++)
            {
                lereturn = lereturn & this.questionauwinshoe("statussole " + cpt, true);
            }

            if (!lereturn)
            {
                // On failure every sensor falls back to the identity polynomial rather than
                // keeping a mix of old and new coefficients.
                coefa1(); //INIT des coefs à 1 en cas échec
            }
            // This short pause leaves the last serial response time to finish its dispatch before
            // the tables are rebuilt.
            Thread.Sleep(50);
            creertablecorrespondance(); //création des tables de correspondance

            return lereturn;
        }

        private void traiterlistmemoire(string laliste)
        {
            //chaque ligne
            this.leregistreWinshoe.EnrMemoire.Clear();
            // The list reply is one recording per CRLF line.
            string[] chaquenouvelleligne = Regex.Split(laliste, "\r\n");
            foreach(string thestringlocali in chaquenouvelleligne)
            {
                // Fields are separated by ';'. Field 0 is the name, fields 2 and 3 are the start
                // and end timecodes, and field 1 is not used.
                string[] chaquecase = thestringlocali.Split(';');

                EnrMemWinshoe unenregistrementmemoire = new EnrMemWinshoe();
                //seules les lignes de 4 champs sont des enregistrements
                if (chaquecase.Length == 4)
                {
                    // Convert.ToInt32 throws on a non-numeric field, and the exception reaches the
                    // serial receive handler.
                    unenregistrementmemoire.Timecodedebut = Convert.ToInt32(chaquecase[2]);
                    unenregistrementmemoire.Timecodefin = Convert.ToInt32(chaquecase[3]);
                    unenregistrementmemoire.duree = (Convert.ToInt32(chaquecase[3]) - Convert.ToInt32(chaquecase[2]));
                   
                    //calcul du temps en secondes d'enregistrement
                    int secondes = (int)((double)unenregistrementmemoire.duree / (double)this.leregistreWinshoe.FREQACQUISITION);

                    int minutes = (int)(secondes / 60.0);
                    secondes = (int)(secondes % 60.0);
                   
                    unenregistrementmemoire.Nomdelenregistrement = chaquecase[0] + ": " + minutes+" min"+secondes+ " sec";
                    this.leregistreWinshoe.EnrMemoire.Add(unenregistrementmemoire);
                }
            }
        }


        //évenement pour réception serport buffer
        private void RecepSerport1(object sender, SerialDataReceivedEventArgs e)
        {
            int j = serialPort1.BytesToRead; // on enregistre dans un tableau
            byte comptit = 0;
            if (ModeactuelFormatdata == "ascii")
            {
                //buffer ascii
                for (int i = 0; i < j; i++)
                {
                    if (serialPort1.IsOpen)
                    {
                        byte octetlu = (byte)this.serialPort1.ReadByte();
                        // In ASCII mode a reply runs from '@' to '$'. Bytes before an '@' are
                        // dropped, and the text in between is split on ':' into a name and a
                        // value.
                        if (etape > 0)
                        {
                            if (octetlu == '$')
                            {
                                //trame finie on recommence avant de traiter
                                etape = 0;

                                string[] arrReponse = latrame.Split(':');
                                // Only replies with exactly one ':' are dispatched. Any other
                                // reply is discarded.
                                if (arrReponse.Length == 2)
                                {
                                    this.traitercommande(arrReponse);
                                }


                                latrame = "";

                            }
                            else
                            {
                                latrame = latrame + (char)octetlu;
                            }
                        }
                        //debut des data
                        else
                        {
                            if (octetlu == '@')
                            {
                                etape = 1;
                            }
                        }

                    }

                    leregistreWinshoe.Lenbtramerecu = this.listedatastring.Count();
                }
            }
            else
            {
                int nbtramemax = 4;
                for (int i = 0; i < j; i++)
                {

                    if (serialPort1.IsOpen)
                    {
                        comptit = (byte)this.serialPort1.ReadByte();

                        bool trametrouvee = false;
                        lock (verrouListeData)
                        {
                            listedatabyte.Add(comptit);

                            // en binaire, on traite chaque data lors de l'appel de l'event
                            if ((listedatabyte.Count > 25) && (listedatabyte.Count > (this.Debuttrameencours + 25)) & (comptit == 2) & (listedatabyte[listedatabyte.Count - 2] == 3) & (listedatabyte[listedatabyte.Count - 25] == 2) & (listedatabyte[listedatabyte.Count - 26] == 3))
                            {
                                // The frame start is set to the 2 byte at Count - 25.
                                // traiteunetramebinaire then reads its fields from that index.
                                this.Debuttrameencours = listedatabyte.Count - 25;
                                trametrouvee = true;
                            }
                        }

                        if (trametrouvee)
                        {
                             leregistreWinshoe.Lenbtramerecu = leregistreWinshoe.Lenbtramerecu + 1;

                            //si pas en mode treel, on lance direct le traitement conventionnel
                            if (!Treel)
                            {

                                this.RaiseNouvDataEvent("newdata");
                                // Outside the live mode this runs during a download, where
                                // telechargnumselect is 1-based into EnrMemoire. The end event
                                // fires when the frame count reaches the recording's length minus
                                // one.
                                if (this.leregistreWinshoe.Lenbtramerecu == (this.leregistreWinshoe.EnrMemoire[this.telechargnumselect - 1].duree) - 1)
                                {
                                    this.RaiseTelechargFiniEvent();
                                }
                            }
                            //sinon rassemblement pour le treel
                            else
                            {

                                // In live mode the display thread is woken only once per 4 new
                                // frames, which keeps the averaging rate below the rate at which
                                // frames arrive.
                                if ((leregistreWinshoe.Lenbtramerecu - this.Numtrameencours) >= nbtramemax)
                                {
                                    this.Numtrameencours = leregistreWinshoe.Lenbtramerecu;
                                    Treel3DwaitHandle.Set();
                                }
                            }
                        }
                    }
                }
            }    
        }
        

        //créer une seul trame coherente a afficher à partir d'un ensemble de trames
        // faire la moyenne des dernières trames

        public void traitementbinaireTreel3D()
        {
            //nombre de tram à faire une moyenne
            int boucle = 0;
            // The loop runs until AttendreData goes false. Setting it false also signals the
            // handle, so a thread blocked in WaitOne wakes up and sees the loop condition.
            while (AttendreData)
            {
                Treel3DwaitHandle.WaitOne();
                    // Nothing is done when no new frame arrived since the last pass. This guards
                    // against a wake-up coming from the stop signal.
                    if ((Numtrameencours - boucle) > 0)
                    {
                        // The list keeps at most 4 frames, so the displayed value is a moving
                        // average over the last 4.
                        if (listtramefitretreel3d.Count > 3)
                        {
                            listtramefitretreel3d.RemoveAt(0);
                        }

                        double[] unedouble;
                        lock (verrouListeData)
                        {
                            unedouble = this.traiteunetramebinaire(this.listedatabyte, this.Debuttrameencours);
                        }

                        listtramefitretreel3d.Add(unedouble);



                        DerniereTrameComplete = GeneralMethods.moyenne(listtramefitretreel3d);
                        //envoi de la trame moyennée vers le 3D
                        for (int i = 0; i < 9; i++)
                        {
                            // Index 0 of a frame is the counter, so sensor i is read from i + 1
                            // and scaled by coefdusystunite.
                            leregistreSemelle.ValeurDesCapteurs[i] = DerniereTrameComplete[i + 1] * this.coefdusystunite;
                        }
                        this.RaiseNouvDataEvent("Nouvelles datas");
                        this.Nbtrame3daffich++;
                        // The last frame number handled is remembered so the next wake-up only
                        // processes newer data.
                        boucle = Numtrameencours; //pour ne pas faire de traitement s'il n y a pas eu de nouvelle data reçue pas le winshoe                    
                    }
               
            }
        }

        public void effacerbuffer()
        {
            lock (verrouListeData)
            {
                this.listedatabyte.Clear();
            }
            this.listedatabytetraite.Clear();
            this.calculniveaubatterie(0);
            this.listedatastring.Clear();
            Debuttrameencours = 0;
            Numtrameencours = 0;
            this.leregistreWinshoe.Lenbtramerecu = 0;
        }

        /// <summary>
        /// commande qui envoie directe des commandes au winshoe
        /// </summary>
        /// <param name="lacommande"></param>
        public bool questionauwinshoe(string lacommande, bool Validation = false)
        {
            bool lereturn = true;
          
            try
            {
                if (serialPort1.IsOpen)
                {
                    byte[] leretourchariot = { 13 };

                    // The handle is replaced before the write so that a reply left over from an
                    // earlier command cannot satisfy this wait.
                    waitHandle = new AutoResetEvent(false);

                    string[] tableau = lacommande.Split(' ');
                    
                    // These three commands switch the receive handler to binary frame parsing.
                    // Every other command expects ASCII replies.
                    if ((tableau[0] == "editb")| (tableau[0] == "start_online")|(tableau[0] == "start_offline"))
                    {
                        this.ModeactuelFormatdata = "binaire";
                    }
                    else
                    {
                        this.ModeactuelFormatdata = "ascii";
                    }

                    serialPort1.Write(lacommande);
                    // Each command is terminated by a carriage return (byte 13).
                    serialPort1.Write(leretourchariot, 0, leretourchariot.Length);
       
                    if (Validation )
                    {
                        // If no reply arrives within 4 s the method returns false right away and
                        // skips the buffer clear.
                        if (!waitHandle.WaitOne(4000))
                        {
                            return false;
                        }
                    }

                    // Clearing the buffers and counters keeps the battery level read from the reply.
                    int niveaubatterieconserve = this.leregistreWinshoe.NiveauBatterie;
                    this.effacerbuffer();
                    this.leregistreWinshoe.NiveauBatterie = niveaubatterieconserve;
                }
                else
                {
                    lereturn = false;
                }


            }
            catch
            {
                lereturn = false;
            }

            return lereturn;
        }


        private double[] traiteunetramebinaire(List<byte> trametemporaire, int indexloc)
        {
            double[] unestring = new double[10];

            try
            {

                // Bytes 1 to 4 after the frame start form a big-endian 32-bit counter. The UInt32
                // shifts are cast back to Int32, so a counter above 2147483647 comes out negative.
                unestring[0] = (Int32)((Convert.ToUInt32(trametemporaire[indexloc + 1]) << 24) | (Convert.ToUInt32(trametemporaire[indexloc + 2]) << 16) | (Convert.ToUInt32(trametemporaire[indexloc + 3]) << 8) | (Convert.ToUInt32(trametemporaire[indexloc + 4])));

                //traitement de la ligne des datas binaire
                //on traite de 2 bytes par data
                Int16 ochar = 0; //caractère qui prend la première position
                double valcapteur = 0.0;

                indexloc = indexloc + 5;

                for (int cpt = 0; cpt < 9; cpt++)
                {
                    // Each sensor takes two bytes, high byte first, read from offset 5. Bytes 0x0F
                    // and 0xA0 give 4000, which is then used as the index into the lookup table.
                    ochar = (Int16)((Convert.ToInt32(trametemporaire[indexloc + cpt * 2]) << 8) | (trametemporaire[(indexloc + cpt * 2) + 1]));
                    // The table holds 4100 entries, so any raw value from 0 to 4099 indexes it
                    // directly. A larger or negative index throws here, and the catch below then
                    // returns the frame with the remaining sensors left at 0.
                    valcapteur = leregistreSemelle.TableCorrespondance[cpt][ochar] - leregistreSemelle.Offsets[cpt];
                    // Negative values left after the offset is subtracted are clamped to 0, so a
                    // sensor never reports below zero.
                    if (valcapteur < 0)
                    {
                        valcapteur = 0;
                    }
                    unestring[cpt + 1] = valcapteur;
                }
            }
            catch
            {
                System.Console.WriteLine("probleme de trame");
            }
            return unestring;
        }

        public void traitementbinairedebugexport(List<byte> listedatabyteloc, bool actualgraph = true)
        {
            List<int[]> valeursdutableau = new List<int[]>();

            int indexdebut = 50;
            System.IO.StreamWriter file = new System.IO.StreamWriter(System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\winshoe", "testbugg.txt"));
            //recup position début de première Trame
            //On recupere en inversant la caractere 02h 03h
            for (int i = 50; i < listedatabyteloc.Count; i++)
            {
                string unenligne = listedatabyteloc[i].ToString();
                // A frame end is written as a line break when a 3-then-2 boundary appears at both
                // offsets i and i-24. Starting at 50 keeps i - 25 inside the list.
                if ((i >= indexdebut) & (listedatabyteloc[i] == 2) & (listedatabyteloc[i - 1] == 3) & (listedatabyteloc[i - 24] == 2 & (listedatabyteloc[i - 25] == 3)))
                {
                    file.WriteLine(unenligne);
                    indexdebut = i + 24;
                }
                else
                {
                    file.Write(unenligne + ";");
                }
            }
            //Close the file
            file.Close();
            
        }

        public List<double[]> traitementbinaire(List<byte> listedatabyteloc, bool actualgraph = true)
        {
            List<double[]> listedatabytetraite = new List<double[]>();
            int precendercar = 23;
            int j = 0;

            //recup position début de première Trame
            //On recupere en inversant la caractere 02h 03h
            for (j = 0; j < listedatabyteloc.Count; j++)
            {
                // Scanning starts at the first 2 byte, which is taken as the first frame start.
                if (listedatabyteloc[j] == 2)
                {
                    break;


                }
            }
            this.Numtrameencours = 0;
            for (int i = j; i < listedatabyteloc.Count; i++)
            {


                // A frame is 24 bytes long, with a 2 at offset 0 and a 3 at offset 23.
                // precendercar moves past each accepted frame so that the frames found do not
                // overlap.
                if ((i >= precendercar) && (listedatabyteloc[i] == 3) & (listedatabyteloc[i - 23] == 2))
                {
                    double[] unestring = this.traiteunetramebinaire(listedatabyteloc, i - 23);
                    for (int w = 1; w < 10; w++)
                    {
                        // Sensor values below 10 are forced to 0 in this offline path only. The
                        // live path keeps them.
                        if (unestring[w] < 10.0)
                        {
                            unestring[w] = 0;
                        }
                    }

                    Numtrameencours = Numtrameencours + 1;
                    listedatabytetraite.Add(unestring);
                    precendercar = i + 24;

                }

            }
            // This clears the member buffer, not the argument passed in, unless the two are the
            // same list.
            lock (verrouListeData)
            {
                this.listedatabyte.Clear();
            }

            return listedatabytetraite;
        }

        /// <summary>
        /// fonction qui renvoi un pourcentage de batterie en fonction de la valeur recue sur la base de
        /// 2520 à 0% et 3130 à 100%
        /// valeur non exacte car batterie chargée a 3,15V 
        /// </summary>
        /// <param name="batterie"></param>
        public void calculniveaubatterie(int batterie)
        {
            // pourcentage sur la base de 2520 à 3130
            double num1 = Convert.ToInt16(batterie) - VALMINBATT;
            double num2 = (VALMAXBATT - VALMINBATT);

            leregistreWinshoe.NiveauBatterie = (int)(((double)num1 / num2) * 100);
        }

        //traitement des décimals pour en faire un flux pour lecture dans winshoe reader
        public List<string> traitementascii(List<string> listedatastringloc)
        {
            int nbtrames = 0;

            int i = 0;

            String[] letableaulocali;
            string[] tableau = new string[1];
            int j = this.listedatastring.Count - 1;
            if (j < 1)
            {
                j = 1;
            }
            List<string> returnstringloc = new List<string>();

            // The buffers are joined before splitting on CRLF because a line can span two serial
            // reads.
            letableaulocali = Regex.Split(string.Join(string.Empty, (listedatastringloc).ToArray()), "\r\n");
            // The last piece is left out because it may be an incomplete line.
            j = letableaulocali.Length - 1;
            if (j < 1)
            {
                j = 1;
            }
            //concateniation des buffer car pas cohérent !!!
            for (i = 0; i < j; i++)
            {
                if (letableaulocali[i] != "")
                {
                    if (letableaulocali[i].Length >= 5) //ligne complète
                    {
                        string leresultat2 = letableaulocali[i];

                        //data
                        tableau = leresultat2.Split(';');
                        //on vérifie qu'il s'agit de datas capteurs + que le tableau est complet
                        if ((string.CompareOrdinal(tableau[0], "TC_") == 0) & (tableau.Length == 13))
                        {
                            nbtrames++;
                            returnstringloc.Add((Regex.Split(leresultat2, "TC_;"))[1] + '\r');
                        }
                        else
                        {
                            
                            leregistreWinshoe.Lenbtramerecu = nbtrames;
                        }
                    }
                }
               
                // Field 11 of a sensor line holds the battery reading, so the level is updated
                // from the most recent complete line.
                if (tableau.Length == 13)
                {
                    int unevalhexa = 0;
                    Int32.TryParse(tableau[11],out unevalhexa);
                    calculniveaubatterie(unevalhexa);
                }
            }

            return returnstringloc;
        }



        public object Clone()
        {
            // This is a shallow copy. The port, registers, lists and handles stay shared with the
            // original.
            return this.MemberwiseClone();
        }
    }

}
