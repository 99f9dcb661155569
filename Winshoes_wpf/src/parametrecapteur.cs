using System;
using System.Collections.Generic;
using System.Windows;

namespace Winshoes_wpf
{
    /// <summary>
    /// Placement des capteurs : taille de la grille, positions des 18 capteurs (9 par semelle, en
    /// cases numérotées à partir de 1), images de fond, capteurs actifs et valeurs courantes.
    /// </summary>
    public class parametrecapteur
    {
        /// <summary>
        /// Grille de référence d'un pied : 20 colonnes sur 50 lignes ; le mode "2P" double les colonnes.
        /// </summary>
        public static Point NBCASEREF = new Point(20, 50);

        //nombre de colonnes et de lignes de la grille
        public Point nbcase = new Point(NBCASEREF.X * 2, NBCASEREF.Y);

        // "G", "D", "S" ou "2P"
        public string mode = "2P";

        public Point[] positioncapt = new Point[18];

        public List<bool> lescapteursactifs = new List<bool>();

        // 0 à 17 : capteurs, 18 et 19 : pression totale de chaque pied
        public double[] valeurcapt = new double[20];

        public Uri AdrFond2Pieds = new Uri("pack://application:,,,/Images/2pieds2.png");
        public Uri AdrFondGauche = new Uri("pack://application:,,,/Images/1piedG2.png");
        public Uri AdrFondDroit = new Uri("pack://application:,,,/Images/1piedD2.png");

        public bool paravalide = false;

        /// <summary>
        /// Maximum de l'échelle 3D, celui des réglages.
        /// </summary>
        public double Valmaxechelle3D
        {
            get { return Properties.Settings.Default.valmaxechelle; }
        }

        public parametrecapteur()
        {
            // placement de base : 9 capteurs par pied, pied gauche puis pied droit
            Point[] positionsbase = { new Point(14, 8), new Point(8, 11), new Point(14, 17), new Point(10, 16), new Point(6, 19),
                                      new Point(6, 30), new Point(12, 31), new Point(8, 43), new Point(12, 43) };
            for (int i = 0; i < 9; i++)
            {
                positioncapt[i] = positionsbase[i];
                positioncapt[i + 9] = new Point(nbcase.X + 1 - positionsbase[i].X, positionsbase[i].Y);
            }
            for (int i = 0; i < 18; i++)
            {
                lescapteursactifs.Add(true);
            }
        }

        /// <summary>
        /// Copie complète : la copie ne partage ni tableau ni liste avec l'original.
        /// </summary>
        public parametrecapteur Clone()
        {
            parametrecapteur lacopie = (parametrecapteur)this.MemberwiseClone();
            lacopie.positioncapt = (Point[])positioncapt.Clone();
            lacopie.valeurcapt = (double[])valeurcapt.Clone();
            lacopie.lescapteursactifs = new List<bool>(lescapteursactifs);
            return lacopie;
        }
    }
}
