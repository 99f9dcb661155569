/*
 * Lays out a report view as a vertical stack of printable photo blocks, each with an editable
 * comment, and keeps page breaks in that stack. On load, one block is built for each item of the
 * shared global print list, and filler blocks are slotted in at estimated page boundaries. Later,
 * whenever a comment or the general comment changes size, all fillers are removed and inserted
 * again using measured heights. Comment edits are written back to the global list by index, which
 * is held in each comment box's Tag. Clicking a block toggles it as the single selected block.
 */
namespace Winshoes_wpf
{
    /// <summary>
    /// Logique d'interaction pour Rapport.xaml
    /// </summary>
    public partial class Rapport : System.Windows.Controls.UserControl
    {
        public RapportViewModel lerapportVM;
        /// <summary>
        /// Block currently highlighted by a click; null when none is selected.
        /// </summary>
        public ImagesAImprimer imageaimprimselected = null;
        public Rapport(ZalvaNex.WinshoedatabaseEntities1 lecontexteentit, ZalvaNex.ExamenSet lexam, ZalvaNex.Praticien lepraticien, string sysunites)
        {
            InitializeComponent();
            // The view model receives the entity context, exam, practitioner and unit system, and
            // becomes the binding source for the XAML.
            lerapportVM = new RapportViewModel(lecontexteentit, lexam, lepraticien, sysunites);
            this.DataContext = lerapportVM;
        }

        private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Clearing first means a repeated Loaded event rebuilds the stack rather than
            // appending duplicate blocks.
            bilanaimprimer.Children.Clear();
            if (Varglobales.Listeimagesaimprimer.Count > 0)
            {
                // Layout runs in 1170-unit pages with a fixed 147-unit start offset; at load each
                // block is counted as 260 units, since none has been measured yet.
                double dhpage = 43 + 67 + 15 + 22;

                int numpage = 1;
                int i = 0;
                foreach (ObjetAImprimer loa in Varglobales.Listeimagesaimprimer)
                {

                    ImagesAImprimer limageaimprim = new ImagesAImprimer();
                    limageaimprim.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(limageaimprim_MouseLeftButtonDown);
                    limageaimprim.lillustration.Background = new System.Windows.Media.ImageBrush(loa.LaPhoto);
                    limageaimprim.lecommentaire.Text = loa.LeCommentaire;
                    if (loa.LeCommentaire != "") limageaimprim.lecommentaire.Visibility = System.Windows.Visibility.Visible;
                    limageaimprim.lecommentaire.SizeChanged += new System.Windows.SizeChangedEventHandler(lecommentaire_SizeChanged);
                    limageaimprim.lecommentaire.TextChanged += new System.Windows.Controls.TextChangedEventHandler(lecommentaire_TextChanged);
                    // The Tag holds the block's index in the global list, which
                    // lecommentaire_TextChanged uses to write edits back.
                    limageaimprim.lecommentaire.Tag = i;
                    i++;
                    // Example: after three blocks dhpage is 147 + 780 = 927; the fourth gives (927
                    // + 260) / 1170 - 1 > 0, so a 243-unit filler pads to 1170 and the block
                    // starts page 2.
                    if (((dhpage + 260) / 1170) - numpage > 0)
                    {
                        controlvide levide = new controlvide();
                        levide.grillevide.Height = 1170 - dhpage % 1170;
                        bilanaimprimer.Children.Add(levide);
                        dhpage += levide.grillevide.Height;
                        numpage++;
                    }
                    bilanaimprimer.Children.Add(limageaimprim);

                    dhpage += 260;
                }
            }
        }

        private void lecommentaire_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            int num = (int)((sender as System.Windows.Controls.TextBox).Tag);
            // The bounds check skips the write when the index lies past the end of the list.
            if (num < Varglobales.Listeimagesaimprimer.Count) { Varglobales.Listeimagesaimprimer[num].LeCommentaire = (sender as System.Windows.Controls.TextBox).Text; }
        }

        private void lecommentaire_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            // A taller or shorter comment changes the block height, so every break is recomputed.
            reactualiserpagination();
        }
        public void reactualiserpagination()
        {
            for (int i = bilanaimprimer.Children.Count - 1; i >= 0; i--)
            {
                if (bilanaimprimer.Children[i].GetType() == typeof(controlvide))
                {
                    bilanaimprimer.Children.RemoveAt(i);
                }
            }
            // Only photos are left: their comment Tags are renumbered after a removal.
            for (int i = 0; i < bilanaimprimer.Children.Count; i++)
            {
                ((ImagesAImprimer)bilanaimprimer.Children[i]).lecommentaire.Tag = i;
            }
            insererlefindepages();
        }

        private void insererlefindepages()
        {
            double dhpage = 43 + 67 + 15 + 22;

            int numpage = 1;
            for (int i = 0; i < bilanaimprimer.Children.Count; i++)
            {
                ImagesAImprimer loa = (ImagesAImprimer)bilanaimprimer.Children[i];

                // Unlike the load pass, this uses the rendered height, plus 10 units of spacing
                // when no break is needed.
                double incrementation = loa.ActualHeight;

                double fdp = ((dhpage + incrementation) / 1170) - numpage;

                // A break goes in only when this block would cross into the next page; for
                // example, dhpage 1000 and height 300 give 0.11, so a 170-unit filler is inserted.
                if (fdp > 0 && fdp < 1)
                {
                    controlvide levide = new controlvide();
                    levide.grillevide.Height = 1170 - dhpage % 1170;
                    // When dhpage is already a whole number of pages, the filler would be a full
                    // page, and the rest of the pass is abandoned.
                    if (levide.grillevide.Height == 1170) return;
                    // Inserting at i pushes the block to i + 1, so the next iteration measures it
                    // again at the top of the new page and adds its height there.
                    bilanaimprimer.Children.Insert(i, levide);
                    dhpage += levide.grillevide.Height;
                    numpage++;
                }
                else dhpage += incrementation + 10;
            }
        }

        private void limageaimprim_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ImagesAImprimer limagequiacliqué = sender as ImagesAImprimer;
            // Clicking a different block moves the highlight to it; clicking the selected block
            // clears the selection.
            if (limagequiacliqué != imageaimprimselected)
            {
                deselectalliumageaimprim();
                limagequiacliqué.leborder.BorderBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Green);
                limagequiacliqué.leborder.BorderThickness = new System.Windows.Thickness(3);
                imageaimprimselected = limagequiacliqué;
            }
            else deselectalliumageaimprim();
        }

        public void deselectalliumageaimprim()
        {
            // Resets every photo block to the gray one-unit border, skipping filler blocks.
            foreach (object objet in bilanaimprimer.Children)
            {
                if (objet.GetType() == typeof(ImagesAImprimer))
                {
                    ImagesAImprimer limagequiacliqué = objet as ImagesAImprimer;
                    limagequiacliqué.leborder.BorderBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Gray);
                    limagequiacliqué.leborder.BorderThickness = new System.Windows.Thickness(1);
                    imageaimprimselected = null;
                }
            }
        }

        private void commentrapportgeneral_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            // As with a comment box, any size change of this element clears and reinserts all
            // fillers.
            reactualiserpagination();
        }
    }
}
