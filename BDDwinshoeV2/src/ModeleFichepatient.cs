/*
 * Backs a patient record screen. It loads patients from the entity context, sorted by name: every
 * patient in shared mode, otherwise only those whose CreateurId matches the current practitioner.
 * It also tracks the selected patient. Selecting a patient maps its Sexe code to a list index,
 * then raises NouvPatientBddEvent and a property change. A non-empty search string selects the
 * first patient whose name starts with it. Modifiable drives InverseModifiable and
 * ModifiableEssentiel.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Resources;
using ZalvaNex;
using TranslationRes;
using Personnalisation;

namespace BDD_winshoeV2
{
    public class PatientficheViewModel : System.ComponentModel.INotifyPropertyChanged
    {

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public WinshoedatabaseEntities1 lecontextEntity;
        public ResourceManager lemanagerderesources = new ResourceManager(typeof(TranslationRes.SourceLangue));
        /// <summary>
        /// Chooses whether Patients lists every patient or only those created by Praticiencourant;
        /// it is read only when the list is first loaded.
        /// </summary>
        private bool partagepatient;
        /// <summary>
        /// Both brushes are taken from parametresactifs when the object is built, and their setters
        /// raise no change notification, so bound views do not see later assignments.
        /// </summary>
        private System.Windows.Media.Brush _couleurfondbouton = parametresactifs.CouleurFondBout;
        private System.Windows.Media.Brush _couleurfondboutonAttenue = parametresactifs.CouleurFondBoutAttenue;

        private string _patienttitre;
        private Praticien _praticiencourant;
        private string _recherchepatient = "";
        private string _systemeunite;

        private PatientSet _lepatientcourant;
        private ObservableCollection<PatientSet> _patients;

        private bool _inversemodifiable = true;
        private bool _modifiable;
        private bool _modifiableEssentiel;

        /// <summary>
        /// Starts at 1, which IndexDuSexe maps to Sexe "2".
        /// </summary>
        private int _indexdusexe = 1;


        public event NouvPatientBddhandler NouvPatientBddEvent;
        public delegate void NouvPatientBddhandler(object sender, PatientsetEventArgs e);

        public PatientficheViewModel(WinshoedatabaseEntities1 uncontext, bool partagepatientmode, string sysunit)
        {

            lecontextEntity = uncontext;
            partagepatient = partagepatientmode;
            SystemeUnite = sysunit;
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

        public string Patienttitre
        {
            get
            {
                // The getter ignores _patienttitre and returns the resource string whose key is
                // parametresactifs.Patienttitre, so a value set here is never shown.
                return lemanagerderesources.GetString(parametresactifs.Patienttitre);
            }
            set
            {
                _patienttitre = value;

            }
        }
        public Praticien Praticiencourant
        {
            get
            {
                return (_praticiencourant);

            }
            set
            {
                _praticiencourant = value;
                OnPropertyChanged("Praticiencourant");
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

        public PatientSet LePatientCourant
        {

            get
            {

                return (_lepatientcourant);
            }
            set
            {
                _lepatientcourant = value;
                // Sexe "1" gives index 0 and any other value, null included, gives 1. The
                // IndexDuSexe setter writes the code back, so a patient with Sexe null or "3" is
                // rewritten to "2" as soon as it is selected.
                if (_lepatientcourant != null)
                {
                    if (LePatientCourant.Sexe == "1") { IndexDuSexe = 0; }
                    else { IndexDuSexe = 1; }
                }// fin de if patient courrant est nul
                // Raised on every assignment, including null, so listeners must handle a missing
                // patient.
                RaiseNouvPatientBddEvent(_lepatientcourant);
                OnPropertyChanged("LePatientCourant");
            }

        }
        public ObservableCollection<PatientSet> Patients
        {
            get
            {


                // Loads only once. Assigning null to Patients makes the next read query the
                // context again.
                if (_patients == null)
                {
                    _patients = new ObservableCollection<PatientSet>();
                    if (partagepatient == true)
                    {
                        var lesdonnees = from u in lecontextEntity.PatientSet
                                         orderby u.Nom
                                         select u;

                        foreach (PatientSet g in lesdonnees)
                        {

                            _patients.Add(g);

                        } // fin du forech
                    } // le mode est partage: tout le monde a accès à tout

                    else
                    {

                        // In non-shared mode Praticiencourant must be set before the first read,
                        // because its Id is used in the filter.
                        var lesdonnees = from u in lecontextEntity.PatientSet
                                         where u.CreateurId == Praticiencourant.Id
                                         orderby u.Nom
                                         select u;


                        foreach (PatientSet g in lesdonnees)
                        {

                            _patients.Add(g);

                        } // fin du foreach

                    } // fin du si on est pas en patient partagé

                    // A patient already selected is kept; otherwise the first by name is chosen.
                    // An empty list sets the selection to null, which still raises
                    // NouvPatientBddEvent.
                    if (_patients.Count > 0)
                    {
                        if (LePatientCourant == null) { LePatientCourant = _patients[0]; }
                        
                    }
                    else
                    {
                        LePatientCourant = null;

                    }
                } // fin du _patients==null

                return _patients;

            }
            set
            {
                _patients = value;
                OnPropertyChanged("Patients");

            }


        }// fin gère les patients
        public string RecherchePatient
        {
            get { return _recherchepatient; }
            set
            {
                // Null or empty input is ignored, so clearing the search keeps the previous text
                // and selection.
                if ((value != null) & (value != ""))
                {
                    _recherchepatient = value;
                    // Reading Patients here may trigger the initial load. The match ignores case:
                    // "du" selects "Dupont". When nothing matches, the text is stored but the
                    // selection stays.
                    var unefiltre = from g in this.Patients
                                    where g.Nom.ToLower().StartsWith(_recherchepatient.ToLower()) == true
                                    select g;

                    if (unefiltre.Count() > 0)
                    {
                        PatientSet p = unefiltre.First();
                        LePatientCourant = p;
                    }

                    OnPropertyChanged("RecherchePatient");
                }
            }
        }    // fin de Rechercher un patient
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
                InverseModifiable = !value;
                // Turning editing off also turns ModifiableEssentiel off; turning it on leaves
                // ModifiableEssentiel unchanged.
                if (_modifiable == false) { ModifiableEssentiel = false; }
                OnPropertyChanged("Modifiable");

            }
        }

        public int IndexDuSexe
        {
            get { return _indexdusexe; }
            set
            {
                _indexdusexe = value;
                // Writes straight into the selected patient, so LePatientCourant must be non-null
                // whenever this is set. Index 0 stores "1" and any other index stores "2".
                if (_indexdusexe == 0) { LePatientCourant.Sexe = "1"; }
                else { LePatientCourant.Sexe = "2"; }

                OnPropertyChanged("IndexDuSexe");
            }

        } // fin de get et set du sexe
        public bool ModifiableEssentiel
        {
            get
            {

                return _modifiableEssentiel;

            }
            set
            {
                _modifiableEssentiel = value;
                OnPropertyChanged("ModifiableEssentiel");

            }
        }



        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is read into a local once, so a listener removed between the check and
            // the call does not leave a null delegate to invoke.
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;

            handler?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        protected virtual void RaiseNouvPatientBddEvent(PatientSet lepatient)
        {
            NouvPatientBddhandler handler = NouvPatientBddEvent;
            handler?.Invoke(this, new PatientsetEventArgs(lepatient));
        }
    }

    /// <summary>
    /// Carries the newly selected patient to NouvPatientBddEvent listeners; the patient may be
    /// null.
    /// </summary>
    public class PatientsetEventArgs
    {
        public PatientsetEventArgs(PatientSet d)
        {
            Lepatientset = d;

        }
        public PatientSet Lepatientset
        {
            get;
            private set;
        }
    }




}
