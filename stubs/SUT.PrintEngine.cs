// Stand-in de SUT.PrintEngine (aperçu avant impression) : découpe le visuel en pages de la mise en page du rapport
// (827 × 1170, proportions A4), chacune mise à l'échelle de la page de l'imprimante, les montre dans une fenêtre
// d'aperçu (DocumentViewer) d'où on les imprime.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;

namespace SUT.PrintEngine.Utils
{
    public static class PrintControlFactory
    {
        public static PrintControl Create(Size visualSize, Visual visual)
        {
            return new PrintControl(visualSize, visual);
        }
    }

    public class PrintControl
    {
        // hauteur d'une page du rapport, où Rapport place ses sauts de page
        private const double hauteurpage = 1170;
        private readonly Size taille;
        private readonly Visual visuel;

        public PrintControl(Size visualSize, Visual visual)
        {
            taille = visualSize;
            visuel = visual;
        }

        public void ShowPrintPreview()
        {
            // taille de la page de l'imprimante par défaut (Letter s'il n'y en a pas)
            PrintDialog dialogue = new PrintDialog();
            Size lapage = new Size(dialogue.PrintableAreaWidth, dialogue.PrintableAreaHeight);
            FixedDocument ledocument = new FixedDocument();
            ledocument.DocumentPaginator.PageSize = lapage;
            int nbpages = Math.Max(1, (int)Math.Ceiling(taille.Height / hauteurpage));
            for (int i = 0; i < nbpages; i++)
            {
                // la page i montre la bande [i × 1170, (i + 1) × 1170] du visuel, à l'échelle de la page
                VisualBrush labande = new VisualBrush(visuel);
                labande.ViewboxUnits = BrushMappingMode.Absolute;
                labande.Viewbox = new Rect(0, i * hauteurpage, taille.Width, hauteurpage);
                labande.Stretch = Stretch.Uniform;
                labande.AlignmentY = AlignmentY.Top;
                Rectangle lerectangle = new Rectangle();
                lerectangle.Width = lapage.Width;
                lerectangle.Height = lapage.Height;
                lerectangle.Fill = labande;
                FixedPage lafixedpage = new FixedPage();
                lafixedpage.Width = lapage.Width;
                lafixedpage.Height = lapage.Height;
                lafixedpage.Children.Add(lerectangle);
                PageContent lecontenu = new PageContent();
                lecontenu.Child = lafixedpage;
                ledocument.Pages.Add(lecontenu);
            }
            DocumentViewer lapercu = new DocumentViewer();
            lapercu.Document = ledocument;
            Window lafenetre = new Window();
            lafenetre.Content = lapercu;
            lafenetre.ShowDialog();
        }
    }
}
