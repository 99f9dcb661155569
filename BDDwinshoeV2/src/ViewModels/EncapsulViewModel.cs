/*
 * Holds the state shared by a screen for one practitioner: the entity context given at
 * construction, the current practitioner, patient and exam, a WinPod address string and a
 * validation flag. Every setter except PraticienCourant's stores the value and then raises
 * PropertyChanged with the property's name, so bound views refresh. The patient and exam start as
 * new empty objects rather than null, so bindings can read them before any is chosen.
 */
using ZalvaNex;
using System.ComponentModel;

namespace BDD_winshoeV2.ViewModels
{
    public class EncapsulViewModel : INotifyPropertyChanged
    {
        WinshoedatabaseEntities1  _contextEntity;
        private Praticien _praticienCourant;


        public event PropertyChangedEventHandler PropertyChanged;



        /// <summary>
        /// Propriété AddresseWinpod
        /// </summary>
        string _addresswinpod = "";
        public string AddresseWinpod
        {
            get { return _addresswinpod; }
            set { 
                _addresswinpod = value;

                OnPropertyChanged("AddresseWinpod");
            }
        }
        /// <summary>
        /// Var lePatientCourant
        /// </summary>
        private PatientSet _lepatientcourant = new PatientSet();
        private ExamenSet _lexamencourant = new ExamenSet();
        private bool _doitvalider;



        /// <summary>
        /// Setting PraticienCourant here raises no event, and no listener could be attached yet
        /// anyway.
        /// </summary>
        public EncapsulViewModel(WinshoedatabaseEntities1 lecontexteentity, Praticien lepatricien)
        {
            _contextEntity = lecontexteentity;
            PraticienCourant = lepatricien;
        }

        /// <summary>
        /// Propriété PraticienCourant
        /// </summary>
        public Praticien PraticienCourant
        {
            get { return _praticienCourant; }
            set
            {
                // There is no OnPropertyChanged call here, so views bound to PraticienCourant do
                // not see later changes.
                _praticienCourant = value;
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
                OnPropertyChanged("LePatientCourant");
            }

        }

        /// <summary>
        /// Propriétét Lexamencourant
        /// </summary>
        public ExamenSet Lexamencourant
        {
            get { return _lexamencourant; }
            set
            {
                _lexamencourant = value;
                OnPropertyChanged("Lexamencourant");
            }

        }

        /// <summary>
        /// Propriété Doitvalider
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



        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The null check skips raising when nothing is subscribed, since invoking a null event
            // would throw a NullReferenceException.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
