/*
 * Builds the exam user control around an ExamenucViewModel that shares the caller's entity context
 * and length unit, and lets the user clear one of the current exam's three report slots. The
 * constructor sets the view model as DataContext before assigning the current patient and exam.
 * The delete handler edits the exam through the same context, saves, and then asks the view model
 * to refresh its report list.
 */
using System;
using System.Linq;

using System.Windows;
using System.Windows.Controls;

using System.Data.Entity;

using Microsoft.Win32;

using BDD_winshoeV2.ViewModels;

namespace BDD_winshoeV2
{
    /// <summary>
    /// Interaction logic for examenuc.xaml
    /// </summary>
    public partial class ExamenUC : UserControl
    {
        public ExamenucViewModel lexamucVM;
        private ZalvaNex.WinshoedatabaseEntities1  _uncontexte;
        public ExamenUC(ZalvaNex.PatientSet unpatient, ZalvaNex.ExamenSet unexamen, ZalvaNex.WinshoedatabaseEntities1 uncontext,string unitelongueur)
        {
            InitializeComponent();
            lexamucVM = new ExamenucViewModel(uncontext,unitelongueur);
            this.DataContext = lexamucVM;
            _uncontexte =uncontext;
            lexamucVM.LePatientCourant = unpatient;
            lexamucVM.LexamenCourant = unexamen;
        }
        public void Focusapointure()
        {
            pointuretxtbx.Focus();
        }
        private void supprbut_Click(object sender, RoutedEventArgs e)
        {
            var query = from o in _uncontexte.ExamenSet where o.ExamenId == lexamucVM.LexamenCourant.ExamenId select o;
            if ( query.Count() > 0)
            {
                foreach (ZalvaNex.ExamenSet examen in query )
                {
                    // IndexdurapportCourant picks the slot to clear: 0 clears Rapport1, 1 clears
                    // Rapport2 and 2 clears Rapport3. Any other index changes nothing, but
                    // SaveChanges and the list refresh still run.
                    switch (lexamucVM.IndexdurapportCourant)
                    {
                        case 0:
                            examen.Rapport1 = null;
                            break;
                        case 1:
                            examen.Rapport2 = null;
                            break;
                        case 2:
                            examen.Rapport3 = null;
                            break;
                    }
                }
                _uncontexte.SaveChanges();
                lexamucVM.rapportlistreactualise();
            }
        }
    }
}
