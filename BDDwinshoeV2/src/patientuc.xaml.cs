/*
 * Builds the patient record user control around a PatientficheViewModel that uses the caller's
 * entity context, sharing mode and length unit. The constructor sets the view model as DataContext
 * and then assigns the context, the practitioner and the current patient, in that order. The
 * search button copies the search box text into RecherchePatient. Changing a list selection
 * scrolls the chosen item into view.
 */
using System.Windows;
using System.Windows.Controls;

using ZalvaNex;
using System.Data.Entity;


using TranslationRes;

using BDD_winshoeV2.ViewModels;

namespace BDD_winshoeV2
{
    /// <summary>
    /// Interaction logic for patientuc.xaml
    /// </summary>
    public partial class PatientUC : UserControl
    {
        public PatientficheViewModel lepatientucVM;

        public PatientUC( Praticien lepraticien, PatientSet lepatient, WinshoedatabaseEntities1 lecontexteentity, bool partagepatientmode, string unitelongueur)
        {
            InitializeComponent();

            //Permet d'initialiser la méthode permettant d'accéder aux ressources en changeant dynamiquement de langue
            var forceload =new TranslationRes.forcetoloadclass();
           
            
            lepatientucVM = new PatientficheViewModel(lecontexteentity, partagepatientmode, unitelongueur);
            this.DataContext = lepatientucVM;
            lepatientucVM.lecontextEntity = lecontexteentity;
            lepatientucVM.Praticiencourant = lepraticien;
            lepatientucVM.LePatientCourant = lepatient;
        }
        public void focusanom()
        {
            Nomtextbox.Focus();
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The search text reaches the view model only when the button is clicked, not while
            // the user types.
            lepatientucVM.RecherchePatient = recherchtextbx.Text;
        }

        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListBox theListBox = e.OriginalSource as ListBox;
            theListBox.ScrollIntoView(theListBox.SelectedItem);
        }
    }
}
