/*
 * Backs the exam screen for one patient. Correspondent names, pathology names and the patient's
 * exams by date are each loaded lazily, once, from the entity context. Selecting an exam copies
 * its correspondent and pathology into bound properties and maps the patient's laterality. It also
 * finds the exam's latest measure, rebuilds the three-entry report list and raises
 * NouvExamBddEvent with the exam and that measure. Choosing a report index raises
 * NouvOuvRapportEvent when the entry's part after '#' has a .zip extension. The patient should be
 * set before Examens is first read.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using ZalvaNex;
using TranslationRes;
using Personnalisation;
using System.Data.Entity.Core.Objects;
using System.IO;

namespace BDD_winshoeV2
{
    public class ExamenucViewModel : System.ComponentModel.INotifyPropertyChanged
    {

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        public delegate void NouvExamenBddhandler(object sender, ExamensetEventArgs e);
        public delegate void NouvOuvertRapporthandler(object sender, OuvertureRapportEventArgs e);
        public event NouvExamenBddhandler NouvExamBddEvent;
        public event NouvOuvertRapporthandler NouvOuvRapportEvent;

        public WinshoedatabaseEntities1 lecontextEntity;
        private System.Windows.Media.Brush _couleurfondbouton = parametresactifs.CouleurFondBout;
        private System.Windows.Media.Brush _couleurfondboutonAttenue = parametresactifs.CouleurFondBoutAttenue;
        private string _systemeunite;
        private string _nomducorrespondant = "";
        private ObservableCollection<string> _lescorrespondants;
        private string _lapathologiecourante = "";
        /// <summary>
        /// The LexamenCourant setter maps the patient's Lateralisation "1" to 1, "2" to 2 and
        /// anything else to 0.
        /// </summary>
        private int _lateraliteDuPatient = 1;
        private ObservableCollection<string> _lespathologies;
        /// <summary>
        /// Starts as a new PatientSet rather than null, so the null checks in Examens and
        /// LexamenCourant pass before any patient is assigned.
        /// </summary>
        private PatientSet _lepatientcourant = new PatientSet();
        private ObservableCollection<string> _lesrapports;
        private ObservableCollection<ExamenSet> _examens;
        private MesureSet _dernmesure;
        private ExamenSet _lexamenCourant;
        /// <summary>
        /// -1 means no report is selected.
        /// </summary>
        private int _indexdurapportCourant = -1;
        private bool _modifiable;
        private bool _inversemodifiable = true;

        public ExamenucViewModel(WinshoedatabaseEntities1 uncontextEntity, string unitelongueur)
        {
            lecontextEntity = uncontextEntity;
            SystemeUnite = unitelongueur;
        }

        public System.Windows.Media.Brush Couleurfondbouton
        {
            get { return _couleurfondbouton; }
            set
            {
                _couleurfondbouton = value;
            }
        }
        public System.Windows.Media.Brush CouleurfondboutonAttenue
        {
            get { return _couleurfondboutonAttenue; }
            set
            {
                _couleurfondboutonAttenue = value;
            }
        }
        public string SystemeUnite
        {
            get { return _systemeunite; }
            set
            {
                _systemeunite = value;
                OnPropertyChanged("SystemeUnite");
            }
        }
        public string NomDuCorrespondant
        {
            get { return (_nomducorrespondant); }
            set
            {
                _nomducorrespondant = value;

                OnPropertyChanged("NomDuCorrespondant");
            }
        }
        public ObservableCollection<string> Lescorrespondants
        {
            get
            {


                // Loaded once; while the context is null this returns null. Only the Nom of each
                // correspondent is kept, ordered alphabetically.
                if ((_lescorrespondants == null) && (lecontextEntity != null))
                {
                    _lescorrespondants = new ObservableCollection<string>();
                    var lecorresp = from c in lecontextEntity.CorrespondantsSet
                                    orderby c.Nom
                                    select c;
                    foreach (ZalvaNex.Correspondants unc in lecorresp)
                    {
                        _lescorrespondants.Add(unc.Nom);
                    }

                }

                return _lescorrespondants;

            }
            set
            {
                _lescorrespondants = value;
                OnPropertyChanged("Lescorrespondants");

            }


        }// fin celle des correspondants
        public string Lapathologiecourante
        {
            get
            {
                return (_lapathologiecourante);
            }
            set
            {
                _lapathologiecourante = value;
                OnPropertyChanged("Lapathologiecourante");
            }

        }// fin de Lapathologiecourante
        public int LateraliteDuPatient
        {
            get { return (_lateraliteDuPatient); }
            set
            {
                _lateraliteDuPatient = value;
                // Also stores the value on the patient as text, so 2 becomes Lateralisation "2".
                if (LePatientCourant != null)
                {
                    LePatientCourant.Lateralisation = _lateraliteDuPatient.ToString();
                }
                OnPropertyChanged("LateraliteDuPatient");
            }
        }// fin de la latéralité du patient

        public ObservableCollection<string> LesPathologies
        {
            get
            {
                if ((_lespathologies == null) && (lecontextEntity != null))
                {
                    var pathos = from p in lecontextEntity.PathologiesSet
                                 orderby p.Nompathologie
                                 select p;
                    _lespathologies = new ObservableCollection<string>();


                    foreach (var p in pathos)
                    {
                        _lespathologies.Add(p.Nompathologie);
                    }


                }
                return _lespathologies;
            }
            set
            {
                _lespathologies = value;
                OnPropertyChanged("LesPathologies");

            }


        }// fin de la liste des pathologies

        public PatientSet LePatientCourant
        {
            get
            {

                return (_lepatientcourant); ;
            }
            set
            {
                // Setting a new patient does not clear _examens, so Examens keeps returning the
                // previous patient's exams until Examens is set to null.
                _lepatientcourant = value;
                OnPropertyChanged("LePatientCourant");

            }


        }
        public ObservableCollection<string> LesRapports
        {
            get { return _lesrapports; }
            set
            {
                _lesrapports = value;
                OnPropertyChanged("LesRapports");
            }
        } // fin de la liste des rapports

        public ObservableCollection<ExamenSet> Examens
        {
            get
            {
                // Exams are ordered by ascending Date, so Last() below picks the most recent one
                // when nothing is selected yet.
                if ((_examens == null) && (_lepatientcourant != null) && (lecontextEntity != null))
                {
                    var leslesexaminations = from e in lecontextEntity.ExamenSet
                                             where e.PatientSet.PatientId == _lepatientcourant.PatientId
                                             orderby e.Date
                                             select e;
                    _examens = new ObservableCollection<ExamenSet>();
                    foreach (var e in leslesexaminations)
                    {
                        _examens.Add(e);

                    }// fin du foreach

                    if (_examens.Count > 0)
                    {

                        // An exam already selected is kept, even if it does not belong to the
                        // freshly loaded list.
                        if (LexamenCourant == null)
                        {
                            LexamenCourant = _examens.Last();
                        }

                    }
                    else
                    {
                        LexamenCourant = null;

                    }
                }
                return _examens;
            }
            // Raises no change notification; assigning null only forces a reload on the next read.
            set
            {
                this._examens = value;
            }


        }// fin de Lesexaminations

        public MesureSet Dernmesure
        {
            get { return _dernmesure; }
            set
            {
                _dernmesure = value;

            }
        }


        public ExamenSet LexamenCourant
        {
            get { return _lexamenCourant; }

            set
            {
                _lexamenCourant = value;
                if (_lexamenCourant != null)
                {
                    string letitre;
                    letitre = _lexamenCourant.Titre;
                    NomDuCorrespondant = _lexamenCourant.Correspondant;
                    Lapathologiecourante = _lexamenCourant.Pathologie;
                    // The Lateralisation test uses the stored patient, and LateraliteDuPatient
                    // writes its result back to that patient, so "1" or "2" stays the same while
                    // any other code becomes "0".
                    if (_lepatientcourant != null)
                    {
                        if (_lepatientcourant.Lateralisation == "1") { LateraliteDuPatient = 1; }
                        else
                            if (_lepatientcourant.Lateralisation == "2") { LateraliteDuPatient = 2; }
                            else
                                LateraliteDuPatient = 0;
                    }

                    // Measures are ordered by Heure, so the last element copied into the
                    // collection is the latest measure of the exam.
                    var lesmesures = from m in lecontextEntity.MesureSet
                                     where m.ExamenSet.ExamenId == _lexamenCourant.ExamenId
                                     orderby m.Heure
                                     select m;

                    ObservableCollection<MesureSet> lesmessetdelexamencourant = new ObservableCollection<MesureSet>();
                    // Count() runs its own query before the foreach enumerates the same query
                    // again.
                    if (lesmesures.Count() > 0)
                    {
                        foreach (MesureSet me in lesmesures)
                        {
                            lesmessetdelexamencourant.Add(me);

                        }// fin du foreach
                        Dernmesure = lesmessetdelexamencourant.Last();
                    }
                    else
                    {
                        Dernmesure = null;
                    }
                    // Runs only for a non-null exam, so clearing the selection leaves LesRapports
                    // holding the previous exam's entries.
                    rapportlistreactualise();
                }
                else
                {
                    Dernmesure = null;


                }

                // Raised even when the exam is null, with Dernmesure then also null.
                RaiseNouvexamBddEvent(value, Dernmesure);
                OnPropertyChanged("LexamenCourant");
            }


        }// fin de l'examen courant

        /// <summary>
        /// Always builds exactly three entries, in order Rapport1 to Rapport3, and any of them may
        /// be null. It reads _lexamenCourant directly, so it must be called only when an exam is
        /// selected.
        /// </summary>
        public void rapportlistreactualise()
        {
            ObservableCollection<string> lesrapportsTemp = new ObservableCollection<string>();
            lesrapportsTemp.Add(_lexamenCourant.Rapport1);
            lesrapportsTemp.Add(_lexamenCourant.Rapport2);
            lesrapportsTemp.Add(_lexamenCourant.Rapport3);


            LesRapports = lesrapportsTemp;

        }// fin de la création de la liste qui reprend les 3 chemins des fichiers rapports qui sont stockés dans l'enregistrement examen en cours

     

        public int IndexdurapportCourant
        {
            get { return _indexdurapportCourant; }
            set
            {
                // An index equal to or above the list size is dropped and leaves the previous
                // index in place. A negative index is stored but opens nothing. No change
                // notification is raised.
                if (LesRapports != null && value< LesRapports.Count) 
                {
                    _indexdurapportCourant = value;
                    if (_indexdurapportCourant >= 0)
                    {
                        string lecheminfichier = LesRapports[_indexdurapportCourant];
                        // A null entry becomes an empty string that splits into one part, so
                        // nothing opens. For "label#x.zip" the split gives two parts, the second
                        // is "x.zip" and the event fires. The extension test is case-sensitive, so
                        // "x.ZIP" does not fire it.
                        string[] lecheminFichierSplitCle = (lecheminfichier ?? string.Empty).Split('#');
                        if (lecheminFichierSplitCle.Count() > 1)
                        {
                            string leadresse = lecheminFichierSplitCle[1];
                            if (Path.GetExtension(leadresse) == ".zip")
                            {
                                RaiseOuvertueRapportEvent(leadresse);

                            }
                            
                        }
                       

                    }
                }

            }
        }// fin de pour le rapport courant 


        public bool InverseModifiable
        {
            get
            {

                return _inversemodifiable;

            }
            set
            {
                _inversemodifiable = value;

                OnPropertyChanged("InverseModifiable");

            }
        }
        public bool Modifiable
        {
            get
            {

                return _modifiable;

            }
            set
            {
                _modifiable = value;
                // Keeps InverseModifiable as the negation of Modifiable for bindings that need the
                // opposite flag.
                InverseModifiable = !value;
                OnPropertyChanged("Modifiable");

            }
        }


        protected virtual void RaiseNouvexamBddEvent(ExamenSet lexam, MesureSet lames)
        {
            NouvExamenBddhandler handler = NouvExamBddEvent;
            handler?.Invoke(this, new ExamensetEventArgs (lexam, lames));
        }

        protected virtual void RaiseOuvertueRapportEvent(string adressefichier)
        {
            NouvOuvertRapporthandler handler = NouvOuvRapportEvent;
            handler?.Invoke(this, new OuvertureRapportEventArgs(adressefichier));
        }
        protected virtual void OnPropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;

            handler?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }



    }


    /// <summary>
    /// Carries the selected exam and its latest measure; either may be null.
    /// </summary>
    public class ExamensetEventArgs
    {
        public ExamensetEventArgs(ExamenSet exa, MesureSet mes)
        {
            Lexamenset = exa;
            Lamesureset = mes;

        }
        public ExamenSet Lexamenset
        {
            get;
            private set;
        }
        public MesureSet Lamesureset
        {
            get;
            private set;
        }
    }
    /// <summary>
    /// Adresse holds the text found after the first '#' of a report entry.
    /// </summary>
    public class OuvertureRapportEventArgs
    {
        public OuvertureRapportEventArgs(string adr)
        {
            Adresse = adr;

        }
        public string Adresse
        {
            get;
            private set;
        }
    }

}
