using System;
using System.Collections.Generic;
using System.Windows.Media;
using ChartVisifireUtility;
using Visifire.Charts;
using ZendeRia;

namespace Winshoes_wpf
{
    /// <summary>
    /// Etat partagé par tout le programme : les enregistrements, les vues communes, les constantes
    /// et quelques calculs. Les vues communes sont créées ici, à la première utilisation de la
    /// classe (sur le fil de l'interface, au démarrage de Splashscreen).
    /// </summary>
    public static class Varglobales
    {
        #region constantes
        public static readonly string versionsoft = "3.0.0";
        // version de base de données attendue par le logiciel (dernière étape de MigrationBdd)
        public static readonly double versionbddactuellesoft = 1.03;
        public static string CODEDISTRIBUTEUR = "035";
        // machine du serveur SQL ; UtilitairesBDD ajoute l'instance \sqlteltenix0
        public static string MachineServeurSql = Environment.MachineName;
        // fréquence d'acquisition des Winshoe (Hz)
        public static double freqacq = 100;
        // gf/cm² vers psi et vers Pa
        public const double COEFKGFPSI = 0.0142233;
        public const double COEFKGFPA = 98.0665;
        public const double EPAISSEURNORM = 0.07;
        public const double EPAISSEURGROSSE = 0.12;
        // largeur en pixels de la surface 2D d'un pied et des deux pieds
        public static int largeursimplepixel = 200;
        public static int largeurdoublepixel = 400;
        public static int longueurtraineebarycentre = 100;
        // nombre d'images maximum extraites pour le super ralenti
        public static int SuperralentiTailleTableFrame = 250;
        public static string fichierXMLliendataembeded = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Winshoe", "liendataembeded.xml");
        #endregion

        #region placements intégrés (format de FonctionsCommunes.creertramepara)
        public const string PlacementBase9capt2P =
            "mode;gf\r\n2P\r\nnbcol;nblignes\r\n40;50\r\nX capteur;Y capteur\r\n14;8\r\n" +
            "8;11\r\n14;17\r\n10;16\r\n6;19\r\n6;30\r\n12;31\r\n" +
            "8;43\r\n12;43\r\n27;8\r\n33;11\r\n27;17\r\n31;16\r\n" +
            "35;19\r\n35;30\r\n29;31\r\n33;43\r\n29;43\r\nadresse du fond:\r\n" +
            "pack://application:,,,/Images/2pieds2.png\r\nCommentaire:\r\nPlacement de base 9 capteurs\r\n1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,\r\n \r\n#\r\n";

        public const string PlacementIEE8capt =
            "mode;gf\r\n2P\r\nnbcol;nblignes\r\n40;50\r\nX capteur;Y capteur\r\n14;8\r\n" +
            "8;11\r\n14;17\r\n10;16\r\n6;19\r\n6;30\r\n12;31\r\n" +
            "8;43\r\n12;43\r\n27;8\r\n33;11\r\n27;17\r\n31;16\r\n" +
            "35;19\r\n35;30\r\n29;31\r\n33;43\r\n29;43\r\nadresse du fond:\r\n" +
            "pack://application:,,,/Images/2pieds2.png\r\nCommentaire:\r\nSemelle IEE 8 capteurs\r\n1,1,1,1,1,1,0,1,1,1,1,1,1,1,1,0,1,1,\r\n \r\n#\r\n";

        public const string PlacementPressionCutan =
            "mode;gf\r\n2P\r\nnbcol;nblignes\r\n40;50\r\nX capteur;Y capteur\r\n14;16\r\n" +
            "12;16\r\n10;16\r\n8;17\r\n6;19\r\n14;9\r\n10;43\r\n" +
            "12;40\r\n8;40\r\n27;16\r\n29;16\r\n31;16\r\n33;17\r\n" +
            "35;19\r\n27;9\r\n31;43\r\n29;40\r\n33;40\r\nadresse du fond:\r\n" +
            "pack://application:,,,/Images/2pieds2.png\r\nCommentaire:\r\nSemelle pression cutanee\r\n1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,\r\n \r\n#\r\n";
        #endregion

        #region état
        // [0] est l'enregistrement courant, les suivants ceux de la comparaison
        public static List<unenregistrement> leswinshoesparenregistrements = new List<unenregistrement>();
        // une couleur par capteur et par enregistrement, remplie au chargement de la fenêtre principale
        public static List<Color> listecouleur = new List<Color>();
        // enregistrement actif ; -1 quand tous les enregistrements sont affichés
        public static int numgraph3Dactif = 0;
        public static Color lacouleur = Color.FromArgb(60, 0, 153, 204);
        public static double[] epaisseurbarre = new double[18];
        public static string commandeactuelle = "";
        public static string parametre1 = "";
        public static string parametre2 = "";
        public static int tempsecoule = 0;
        public static double seuilmintraitement = 200;
        public static bool bary3Denable = true; // comme MainWindowViewModel.Bary3D
        public static bool cdepvisible = false;
        public static string dossierretourimages = "";
        public static double battpourcent = 0;
        public static string battpourcenttxt = "";
        public static List<ObjetAImprimer> Listeimagesaimprimer = new List<ObjetAImprimer>();
        public static SynchroDevice lesynchrdevice = new SynchroDevice(Properties.Settings.Default.numcomSynchrodev);
        #endregion

        #region vues communes
        public static Graphique2D legraph2D = new Graphique2D(Properties.Settings.Default.systemeunite);
        public static Affichgraphique laffichagegraphique = new Affichgraphique();
        public static analysecontrol Lanalysecontrol = new analysecontrol();
        public static Rapport lerapport = new Rapport(null, null, null, Properties.Settings.Default.systemeunite);
        public static mesurecontrol Lamesurecontrol = new mesurecontrol(null, null);
        public static comparecontrol lacomparecontrol;
        public static memoirewinsh lesmemoiredeswinsh;
        #endregion

        /// <summary>
        /// Vide les deux grilles du graphique 2D et remet un graphique neuf en première place.
        /// Avec toutazero, les barres 3D et les centres de pression de chaque enregistrement sont
        /// aussi remis à zéro.
        /// </summary>
        public static void effacergraph(bool toutazero = true)
        {
            legraph2D.grillegraph1.Children.Clear();
            legraph2D.grillegraph2.Children.Clear();
            legraph2D.grillegraph1.Children.Add(new ChartClassique(true, false));
            if (toutazero)
            {
                foreach (unenregistrement lenregistrement in leswinshoesparenregistrements)
                {
                    lenregistrement.legraph3D.cachertoutesbarres3D();
                    lenregistrement.legraph3D.cachercdp3D();
                }
            }
        }

        /// <summary>
        /// Centre de pression d'une semelle (numwinshoe 1 ou 2) à la trame numtrame, en cases de la
        /// grille : moyenne des positions des capteurs actifs pondérée par leur pression, pour les
        /// pressions au-dessus du seuil. Sans capteur au-dessus du seuil, X et Y valent NaN.
        /// </summary>
        public static DataPoint barycentrepression(unenregistrement lenregistrement, int numwinshoe, int numtrame, int seuil)
        {
            Winshoe lewinshoe = lenregistrement.LesWinshoes[numwinshoe - 1];
            parametrecapteur leplacement = lenregistrement.legraph3D.graphSurface.parametrecapteurloc;
            double sommepression = 0, sommex = 0, sommey = 0;
            if (numtrame >= 0 && numtrame < lewinshoe.listedatabytetraite.Count)
            {
                double[] latrame = lewinshoe.listedatabytetraite[numtrame];
                for (int i = 0; i < 9; i++)
                {
                    int indexcapt = i + lewinshoe.indexdebvoie;
                    double pression = latrame[i + 1];
                    if (leplacement.lescapteursactifs[indexcapt] && pression > seuil)
                    {
                        sommepression += pression;
                        sommex += pression * leplacement.positioncapt[indexcapt].X;
                        sommey += pression * leplacement.positioncapt[indexcapt].Y;
                    }
                }
            }
            if (sommepression > 0)
                return new DataPoint() { XValue = sommex / sommepression, YValue = sommey / sommepression };
            return new DataPoint() { XValue = double.NaN, YValue = double.NaN };
        }

        /// <summary>
        /// Centre de pression des deux pieds : moyenne des deux points pondérée par la pression de
        /// chaque pied. Un pied sans centre (NaN) ou sans pression ne compte pas ; sans aucun des
        /// deux, le point précédent est repris.
        /// </summary>
        public static DataPoint Bary2points(DataPoint pointA, double pressionA, DataPoint pointB, double pressionB, DataPoint pointprecedent)
        {
            double xa = Convert.ToDouble(pointA.XValue), xb = Convert.ToDouble(pointB.XValue);
            double poidsA = (double.IsNaN(xa) || !(pressionA > 0)) ? 0 : pressionA;
            double poidsB = (double.IsNaN(xb) || !(pressionB > 0)) ? 0 : pressionB;
            if (poidsA + poidsB == 0)
                return new DataPoint() { XValue = pointprecedent.XValue, YValue = pointprecedent.YValue };
            double x = 0, y = 0;
            if (poidsA > 0) { x += xa * poidsA; y += pointA.YValue * poidsA; }
            if (poidsB > 0) { x += xb * poidsB; y += pointB.YValue * poidsB; }
            return new DataPoint() { XValue = x / (poidsA + poidsB), YValue = y / (poidsA + poidsB) };
        }

        /// <summary>
        /// Ferme les flux des images à imprimer, pour que leurs fichiers puissent être effacés, puis
        /// vide la liste.
        /// </summary>
        public static void nettoyerListeimagesaimprimer()
        {
            foreach (ObjetAImprimer lobjet in Listeimagesaimprimer)
            {
                if (lobjet.Limagestream != null) lobjet.Limagestream.Close();
            }
            Listeimagesaimprimer.Clear();
        }

        /// <summary>
        /// Dossier d'échange du logiciel Winpod, trouvé comme le fait le navigateur de la base ;
        /// chaîne vide quand Winpod n'est pas installé.
        /// </summary>
        public static string QuelleAdressWinpod()
        {
            return BDD_winshoeV2.Encapsul.QuelleAdressWinpod();
        }
    }
}
