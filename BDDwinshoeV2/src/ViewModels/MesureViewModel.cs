/*
 * Browses a patient's exams, an exam's measurements and a measurement's data rows from the entity
 * context, keeping a current item at each level. Choosing an item cascades downward: setting
 * LePatientCourant reloads Examens, which picks the latest exam; that setter reads Mesures, which
 * picks the latest measurement; that setter reads Datas, which publishes the first data row
 * through NouvellesDonneesBddEvent. Patients and Examens are cached until cleared, while Mesures
 * and Datas re-query and reset their current item on every read.
 */
using System;
using System.Linq;
using ZalvaNex;
using System.ComponentModel;
using System.Windows.Media;
using System.Collections.ObjectModel;

namespace BDD_winshoeV2.ViewModels
{
    public class MesureViewModel : INotifyPropertyChanged
    {
        public WinshoedatabaseEntities1 lecontextEntity;

        ObservableCollection<PatientSet> _patients;
        ObservableCollection<ExamenSet> _examens;
        // Var couleurs boutons
        Brush _couleurfondbouton = Personnalisation.parametresactifs.CouleurFondBout;
        Brush _couleurfondboutonAttenue = Personnalisation.parametresactifs.CouleurFondBoutAttenue;



        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// Subscribers receive the first data row of the current measurement, or null when no
        /// measurement is selected.
        /// </summary>
        public delegate void NouvellesDonneesBddhandler(object sender, DatasetEventArgs e);

        public event NouvellesDonneesBddhandler NouvellesDonneesBddEvent;




        /// <summary>
        /// Var couleurfondbouton
        /// </summary>
        public Brush Couleurfondbouton
        {
            get { return _couleurfondbouton; }
            set { _couleurfondbouton = value; }
        }
        public Brush CouleurfondboutonAttenue
        {
            get { return _couleurfondboutonAttenue; }
            set { _couleurfondboutonAttenue = value; }
        }

        /// <summary>
        /// Var lePatientCourant
        /// </summary>
        private PatientSet _lepatientcourant = new PatientSet();
        /// <summary>
        /// Var examenCourant
        /// </summary>
        private ExamenSet _examenCourant = new ExamenSet();

        /// <summary>
        /// Var recherchePatient
        /// </summary>
        private string _recherchepatient = "";
        /// <summary>
        /// Var mesures
        /// </summary>
        private ObservableCollection<MesureSet> _mesures = new ObservableCollection<MesureSet>();
        /// <summary>
        /// Var Datas
        /// </summary>
        private ObservableCollection<DataSet> _datas = new ObservableCollection<DataSet>();

        /// <summary>
        /// Var videodansEnregistr
        /// </summary>
        private bool _videoDansEnregistr;
        /// <summary>
        /// Var MesureCourant
        /// </summary>
        private MesureSet _mesureCourant;
        /// <summary>
        /// Var SelectionpatientVisible
        /// </summary>
        bool _selectionpatientVisible;
        /// <summary>
        /// Var SupprimVisible
        /// </summary>
        bool _supprimVisible = true;



        /// <summary>
        /// Order matters: setting the patient first already selects that patient's latest exam, and
        /// assigning ExamenCourant afterwards replaces it with the exam passed in, reloading its
        /// measurements and data.
        /// </summary>
        public MesureViewModel(WinshoedatabaseEntities1 uncontextEntity, PatientSet unpatient, ExamenSet unexamen)
        {
            lecontextEntity = uncontextEntity;
            LePatientCourant = unpatient;
            ExamenCourant = unexamen;
        }


        public ObservableCollection<PatientSet> Patients
        {
            get
            {
                // The list is loaded once, sorted by Nom; assigning a collection through the
                // setter replaces the cache without querying.
                if (_patients == null)
                {
                    var destination = from h in lecontextEntity.PatientSet
                                      orderby h.Nom
                                      select h;

                    _patients = new ObservableCollection<PatientSet>();
                    foreach (PatientSet p in destination)
                    {
                        _patients.Add(p);
                    }
                    if (_patients.Count > 0)
                    {
                        // Only an empty selection is filled, so a patient passed to the
                        // constructor is kept; with no patients at all the selection is cleared.
                        if (LePatientCourant == null)
                        {
                            LePatientCourant = _patients[0];
                        }
                    }
                    else
                    {
                        LePatientCourant = null;
                    }
                }
                return _patients;
            }
            set
            {
                _patients = value;
                OnPropertyChanged("Patients");
            }
        }


        /// <summary>
        /// Propriété LePatientCourant
        /// </summary>
        public PatientSet LePatientCourant
        {
            get { return _lepatientcourant; }
            set
            {
                _lepatientcourant = value;
                // Valeur modifiée -> recalcul automatique du combo Examens
                _examens = null;
                var examen = Examens;
                OnPropertyChanged("Examens");
                OnPropertyChanged("LePatientCourant");
            }

        }

        /// <summary>
        /// Var writable Examens = Collection des examens du patient
        /// </summary>
        public ObservableCollection<ExamenSet> Examens
        {
            get
            {

                // With no current patient the collection stays null and ExamenCourant keeps its
                // previous value.
                if (_examens == null && _lepatientcourant != null)
                {
                    var destination = from o in lecontextEntity.ExamenSet
                                      where o.PatientSet.PatientId == _lepatientcourant.PatientId
                                      orderby o.Date
                                      select o;

                    _examens = new ObservableCollection<ExamenSet>();
                    foreach (ExamenSet o in destination)
                    {
                        _examens.Add(o);
                    }

                    // Exams are ordered by Date, so Last picks the most recent; an empty result
                    // clears ExamenCourant, which empties Mesures and Datas.
                    if (_examens.Count > 0) ExamenCourant = _examens.Last(); else ExamenCourant = null;

                }
                return _examens;
            }
            set { _examens = value; }
        }
        /// <summary>
        /// Var ExamenCourant
        /// </summary>
        public ExamenSet ExamenCourant
        {
            get { return _examenCourant; }
            set
            {
                _examenCourant = value;
                // Valeur modifiée -> recalcul automatique des Mesures
                var m = Mesures;
                OnPropertyChanged("ExamenCourant");
            }

        }
        /// <summary>
        /// Propriété RecherchePatient
        /// </summary>
        public string RecherchePatient
        {
            get { return _recherchepatient; }
            set
            {
                // Setting the same text again does nothing, so no search runs and no event fires.
                if (value != _recherchepatient)
                {
                    _recherchepatient = value;

                    // This is a case-insensitive substring match on Nom, and since Patients is
                    // sorted by Nom the first match is alphabetical: searching "ma" among Dumas
                    // and Martin picks Dumas. With no match the current patient is left unchanged.
                    var retour = Patients.Where(o => o.Nom.ToLower().Contains(_recherchepatient.ToLower()));
                    if (retour.Count() > 0)
                    {
                        var patientfinal = retour.First();
                        _lepatientcourant = patientfinal;
                        LePatientCourant = _lepatientcourant;
                    }

                    OnPropertyChanged("RecherchePatient");
                }



            }
        }
        /// <summary>
        /// Var Mesures = Collection des mesures de l'examen courant
        /// </summary>
        public ObservableCollection<MesureSet> Mesures
        {
            get
            {
                // Each read clears and refills the same collection instance, so bound lists get
                // Clear and Add notifications, and MesureCourant is reset to the latest
                // measurement on every read.
                _mesures.Clear();
                if (ExamenCourant != null)
                {

                    var destination = from o in lecontextEntity.MesureSet
                                      where o.ExamenSet.ExamenId == ExamenCourant.ExamenId
                                      orderby o.Heure
                                      select o;



                    foreach (var o in destination)
                    {
                        _mesures.Add(o);
                    }

                }

                // Measurements are ordered by Heure, so Last is the latest one; an empty list
                // clears MesureCourant.
                if (_mesures.Count > 0) MesureCourant = _mesures.Last(); else MesureCourant = null;

                return _mesures;
            }

        }


        /// <summary>
        /// Propriété MesureCourant
        /// </summary>
        public MesureSet MesureCourant
        {
            get { return _mesureCourant; }
            set
            {
                // The field is assigned before Datas is read because Datas uses MesureCourant to
                // pick its rows; the data event therefore fires before this property's own
                // PropertyChanged.
                _mesureCourant = value;

                // La liste des données des mesure change aussi
                var ledatas = Datas;


                // VideoDansEnregistr is reset to false first, so it ends true only when Video1 is
                // neither null nor empty and never carries over from a previous measurement.
                VideoDansEnregistr = false;
                if (_mesureCourant != null)
                    if (_mesureCourant.Video1 != null)
                        if (_mesureCourant.Video1 != "")
                        {
                            VideoDansEnregistr = true;
                        }


                OnPropertyChanged("MesureCourant");
            }

        }

        /// <summary>
        /// Var Datas
        /// </summary>
        public ObservableCollection<DataSet> Datas
        {
            get
            {
                // Like Mesures, each read re-queries, so event handlers run on every read, not
                // only when the measurement changes.
                _datas.Clear();
                if (MesureCourant != null)
                {

                    var destinationdata = from o in lecontextEntity.DataSet
                                          where o.MesureSet.MesureId == MesureCourant.MesureId
                                          select o;

                    foreach (var o in destinationdata)
                    {
                        _datas.Add(o);
                    }

                    // Envoi du signal de changement de jeux de données
                    if (_datas.Count > 0) RaiseNouvellesDonneesBddEvent(_datas[0]);

                }
                else
                {
                    // With no measurement the event carries null so listeners can clear their
                    // display; a selected measurement without data rows raises no event at all.
                    RaiseNouvellesDonneesBddEvent(null);
                }
                return _datas;
            }

        }

        public bool SelectionpatientVisible
        {
            get { return _selectionpatientVisible; }
            set
            {
                _selectionpatientVisible = value;
                OnPropertyChanged("SelectionpatientVisible");
            }

        }

        public bool SupprimVisible
        {
            get { return _supprimVisible; }
            set
            {
                _supprimVisible = value;
                OnPropertyChanged("SupprimVisible");
            }

        }

        public bool VideoDansEnregistr
        {
            get { return _videoDansEnregistr; }
            set
            {
                _videoDansEnregistr = value;
                OnPropertyChanged("VideoDansEnregistr");
            }

        }



        protected virtual void RaiseNouvellesDonneesBddEvent(DataSet ledatas)
        {
            // On passe notre nouveau dataset par l'evenement pour qu'il se mette a jour
            NouvellesDonneesBddhandler newdata = NouvellesDonneesBddEvent;
            // Copying the delegate to a local first means the null check and the call see the same
            // subscriber list even if a handler unsubscribes in between.
            if (newdata != null)
            {
                newdata(this, new DatasetEventArgs(ledatas));
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }



    }

    /// <summary>
    /// Carries one data row, or null, to NouvellesDonneesBddEvent handlers; the private setter
    /// fixes the value at construction.
    /// </summary>
    public class DatasetEventArgs
    {
        public DatasetEventArgs(DataSet d) { Ledataset = d; }

        public DataSet Ledataset { get; private set; } // readonly
    }
}
