/*
 * Builds the measurement user control on a MesureViewModel created from the given context, patient
 * and exam, and exposes its measurement list box through a public field. Selecting an exam node in
 * the tree makes that exam current and then takes the patient from the exam's PatientSet
 * navigation property. The delete handler asks for confirmation using localized strings. It then
 * deletes the current measurement's video file, removes the row from the view model's context and
 * saves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

using BDD_winshoeV2.ViewModels;
using Personnalisation;

using System.Data;
using System.Data.Entity;

using System.IO;


namespace BDD_winshoeV2
{
    /// <summary>
    /// Interaction logic for mesureuc.xaml
    /// </summary>
    public partial class MesureUC : UserControl
    {
        public BDD_winshoeV2.ViewModels.MesureViewModel lamesureVM;
        public ListBox lalistedesmesures;
        public MesureUC(ZalvaNex.WinshoedatabaseEntities1 uncontext,ZalvaNex.PatientSet unpatient, ZalvaNex.ExamenSet unexamen)
        {
            InitializeComponent();
            lamesureVM = new BDD_winshoeV2.ViewModels.MesureViewModel(uncontext,unpatient, unexamen);
            this.DataContext = lamesureVM;
            lalistedesmesures = this.listedemesures;
        }

        /// <summary>
        /// Supplies the localized message and title for the delete confirmation, read by the keys
        /// supprmesure and suppression.
        /// </summary>
        private System.Resources.ResourceManager lemanagerderesources =
           new System.Resources.ResourceManager(typeof(TranslationRes.SourceLangue));

        private void treeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            TreeView selectedItem = sender as TreeView;
            // Only an ExamenSet node changes the view model; selecting any other kind of item
            // leaves the current exam and patient as they were.
            if (selectedItem.SelectedItem is ZalvaNex.ExamenSet)
            {
                lamesureVM.ExamenCourant = (ZalvaNex.ExamenSet)selectedItem.SelectedItem ;
                lamesureVM.LePatientCourant =  lamesureVM.ExamenCourant.PatientSet;
            }
        }

        private void supprbut_Click(object sender, RoutedEventArgs e)
        {
            // With no current measurement the click does nothing, and no dialog is shown.
            if (lamesureVM.MesureCourant != null)
            {
                if (MessageBox.Show(lemanagerderesources.GetString("supprmesure"), lemanagerderesources.GetString("suppression"), MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
                {
                    var query = from o in lamesureVM.lecontextEntity.MesureSet where o.MesureId == lamesureVM.MesureCourant.MesureId select o;
                    if (query.Count() > 0)
                    {
                        foreach (ZalvaNex.MesureSet mesure in query)
                        {
                            try
                            {
                                // The video path is the Personal folder, then
                                // NomProduitDistributeur, then Videos, then the measurement's
                                // Video1 file name. Any exception from the deletion is swallowed,
                                // so the database row is removed even when the file can't be
                                // deleted.
                                File.Delete(
                                    Environment.GetFolderPath(Environment.SpecialFolder.Personal) +
                                    System.IO.Path.DirectorySeparatorChar +
                                    Personnalisation.parametresactifs.NomProduitDistributeur +
                                    System.IO.Path.DirectorySeparatorChar +
                                    "Videos" +
                                    System.IO.Path.DirectorySeparatorChar +
                                    mesure.Video1);
                            }
                            catch
                            {
                            }
                            lamesureVM.lecontextEntity.MesureSet.Remove(mesure);
                        }
                    }
                    // SaveChanges runs once after every matching row has been marked for removal,
                    // and it runs even when the query found none.
                    lamesureVM.lecontextEntity.SaveChanges();
                    var msuree = lamesureVM.Mesures;
                }
            }
        }

    }
}
