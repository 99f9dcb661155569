using System;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ZendeRia;

namespace Winshoes_wpf
{
    /// <summary>
    /// Détection automatique du placement : pour chaque zone du placement de base, l'utilisateur
    /// appuie sur la zone marquée de la semelle 1 ; le capteur qui réagit le plus (parmi ceux pas
    /// encore placés) prend la position de la zone. Le dernier capteur prend la dernière zone. Le
    /// placement rendu est symétrique : capteurs 9 à 17 en miroir des capteurs 0 à 8.
    /// </summary>
    public partial class Position_automatique : Window
    {
        public Point[] positioncapteurstemp = new Point[18];

        private ResourceManager lemanagerderesources = new ResourceManager(typeof(TranslationRes.SourceLangue));
        // zones du pied gauche (placement de base), sur la grille d'un pied
        private readonly parametrecapteur leplacementdebase = new parametrecapteur();
        private readonly bool[] capteurplace = new bool[9];
        private int numzone = 0;
        private bool deverrouille = false;
        private string laconsigne;

        public Position_automatique()
        {
            InitializeComponent();
            ImageBrush imgBrush = new ImageBrush();
            imgBrush.ImageSource = new BitmapImage(leplacementdebase.AdrFondGauche);
            imgBrush.Stretch = Stretch.Fill;
            piedgrid.Background = imgBrush;
            laconsigne = consignetxt.Text;
            afficherzone();
        }

        private void afficherzone()
        {
            double wcase = piedgrid.Width / parametrecapteur.NBCASEREF.X;
            double hcase = piedgrid.Height / parametrecapteur.NBCASEREF.Y;
            // cases numérotées à partir de 1, marqueur au centre de la case
            Canvas.SetLeft(zonemarqueur, leplacementdebase.positioncapt[numzone].X * wcase - wcase / 2 - zonemarqueur.Width / 2);
            Canvas.SetTop(zonemarqueur, leplacementdebase.positioncapt[numzone].Y * hcase - hcase / 2 - zonemarqueur.Height / 2);
            numzonetxt.Text = "Zone " + (numzone + 1) + " / 9";
        }

        private void mesurer_but_Click(object sender, RoutedEventArgs e)
        {
            Winshoe lewinshoe = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0];
            if (!deverrouille)
                deverrouille = lewinshoe.questionauwinshoe("unlockprod " + Varglobales.CODEDISTRIBUTEUR, true) & (lewinshoe.leregistreWinshoe.Verrouillage != "lock");
            if (!deverrouille)
            {
                consignetxt.Text = lemanagerderesources.GetString("semnonconn");
                return;
            }

            // 200 ms de mesure, comme pour l'étalonnage
            lewinshoe.questionauwinshoe("start_online", false);
            System.Threading.Thread.Sleep(200);
            lewinshoe.serialPort1.Write(new byte[] { 27 }, 0, 1);
            double[] sommecapteurs = new double[9];
            foreach (double[] trame in lewinshoe.traitementbinaire(lewinshoe.listedatabyte, false))
            {
                for (int i = 0; i < 9; i++) sommecapteurs[i] += trame[i + 1];
            }

            int lecapteur = -1;
            for (int i = 0; i < 9; i++)
            {
                if (!capteurplace[i] && sommecapteurs[i] > 0 && (lecapteur < 0 || sommecapteurs[i] > sommecapteurs[lecapteur]))
                    lecapteur = i;
            }
            if (lecapteur < 0)
            {
                consignetxt.Text = "Aucun capteur n'a réagi : appuyer sur la zone marquée pendant la mesure.";
                return;
            }
            placercapteur(lecapteur);
            if (numzone == 8) placercapteur(Array.IndexOf(capteurplace, false));
            if (numzone == 9)
            {
                DialogResult = true;
                return;
            }
            consignetxt.Text = laconsigne;
            afficherzone();
        }

        private void placercapteur(int lecapteur)
        {
            capteurplace[lecapteur] = true;
            positioncapteurstemp[lecapteur] = leplacementdebase.positioncapt[numzone];
            // symétrique sur la grille des deux pieds, comme à la validation du mode "S"
            positioncapteurstemp[lecapteur + 9] = new Point(2 * parametrecapteur.NBCASEREF.X - leplacementdebase.positioncapt[numzone].X + 1, leplacementdebase.positioncapt[numzone].Y);
            numzone++;
        }
    }
}
