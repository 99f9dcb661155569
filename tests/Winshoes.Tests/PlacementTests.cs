/*
 * Tests the sensor-placement text frames that FonctionsCommunes reads and writes. Decouper splits
 * a frame into lines the way the application does, and liretramepara fills a parametrecapteur from
 * those lines. The first test reads the three built-in placements from Varglobales and checks grid
 * size, active sensors and left–right symmetry. The second writes a frame with creertramepara and
 * reads it back, so both methods must keep the same line layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Winshoes_wpf;
using Xunit;

namespace Winshoes.Tests
{
    public class PlacementTests
    {
        public PlacementTests()
        {
            // Les fonds par défaut sont des adresses pack:// : le schéma s'enregistre ici, comme dans l'application.
            Assert.Equal("pack", System.IO.Packaging.PackUriHelper.UriSchemePack);
        }

        static string[] Decouper(string letexte)
        {
            // Comme splashconnect et MainWindow.2 : toutes fins de ligne, lignes vides retirées.
            return letexte.Split(new[] { "\n", "\r\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);
        }

        [WindowsFact("FonctionsCommunes lit parametresactifs, qui tient des pinceaux WPF (PresentationCore), absents de Mono")]
        public void LiretrameparaLitLesPlacementsIntegres()
        {
            var attendus = new Dictionary<string, int>
            {
                { Varglobales.PlacementBase9capt2P, 18 },
                { Varglobales.PlacementIEE8capt, 16 },
                { Varglobales.PlacementPressionCutan, 18 }
            };
            foreach (KeyValuePair<string, int> leplacement in attendus)
            {
                parametrecapteur para = FonctionsCommunes.liretramepara(new parametrecapteur(), Decouper(leplacement.Key));

                Assert.Equal("2P", para.mode);
                // The grid is 40 by 50 cells for both feet. A left sensor's X lies in 1..20 and
                // its mirror is at 41 − X, so X = 1 pairs with 40.
                Assert.Equal(new Point(40, 50), para.nbcase);
                Assert.Equal(18, para.lescapteursactifs.Count);
                Assert.Equal(leplacement.Value, para.lescapteursactifs.Count(c => c));
                Assert.Equal("pack://application:,,,/Images/2pieds2.png", para.AdrFond2Pieds.AbsoluteUri);
                for (int i = 0; i < 9; i++)
                {
                    // pied droit symétrique du pied gauche dans la grille des deux pieds
                    Assert.Equal(41 - para.positioncapt[i].X, para.positioncapt[i + 9].X);
                    Assert.Equal(para.positioncapt[i].Y, para.positioncapt[i + 9].Y);
                    Assert.InRange(para.positioncapt[i].X, 1, 20);
                    Assert.InRange(para.positioncapt[i].Y, 1, 50);
                }
            }
        }

        [WindowsFact("FonctionsCommunes lit parametresactifs, qui tient des pinceaux WPF (PresentationCore), absents de Mono")]
        public void CreertrameparaEstReluParLiretramepara()
        {
            var positions = new Point[18];
            // Every position is distinct, from (2,1) to (19,52), so a shifted index between
            // writing and reading would fail the comparison.
            for (int i = 0; i < 18; i++) positions[i] = new Point(i + 2, 3 * i + 1);
            // Every fourth sensor is inactive, at indices 0, 4, 8, 12 and 16.
            var actifs = Enumerable.Range(0, 18).Select(i => i % 4 != 0).ToList();

            // The two-line remark checks that a line break in free text does not disturb the
            // fields read back. The triggers "05;12" come back at index 28 of the split lines and
            // parse to 5 and 12.
            string trame = FonctionsCommunes.creertramepara("G", new Point(20, 50), positions, "C:\\fonds\\pied.png", "essai\r\nsur deux lignes", actifs, "05;12");
            parametrecapteur relu = FonctionsCommunes.liretramepara(new parametrecapteur(), Decouper(trame));

            Assert.Equal("G", relu.mode);
            Assert.Equal(new Point(20, 50), relu.nbcase);
            Assert.Equal(positions, relu.positioncapt);
            Assert.Equal(actifs, relu.lescapteursactifs);
            Assert.Equal(new List<int> { 5, 12 }, FonctionsCommunes.String2trigger(Decouper(trame)[28]));
        }
    }
}
