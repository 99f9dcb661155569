using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml;
using Ionic.Zip;
using Visifire.Charts;
using ZalvaNex;
using ZendeRia;

namespace Winshoes_wpf
{
    /// <summary>
    /// Un enregistrement : les deux semelles et leurs trames, sa vue 3D, sa surface de force, les
    /// séries 2D par capteur, la fenêtre de temps, les triggers et la vidéo, avec les imports et
    /// exports. Les trames sont dans LesWinshoes[k].listedatabytetraite : [0] numéro de trame,
    /// [1..9] les 9 capteurs ; le capteur i de la semelle k est le capteur i + indexdebvoie du placement.
    /// </summary>
    public class unenregistrement
    {
        private System.Resources.ResourceManager lemanagerderesources = new System.Resources.ResourceManager(typeof(TranslationRes.SourceLangue));

        public List<Winshoe> LesWinshoes;
        public Graphique3D legraph3D;
        public SurfaceForce lasurfaceforce;
        public parametrecapteur paracapteursCetEnregistrement;

        // [0] début et [1] fin de la fenêtre (s), [2] durée totale (s)
        public double[] Limitesslider = new double[3];
        public int numtrameactuelle = 0;
        // 1 : barres 3D, 2 : surface de force
        public int VisuType;
        public string Unitedecetenregistrement;
        // capteurs choisis pour les courbes 2D
        public bool[] Capteurs3DversGraph2D = new bool[18];
        // une série (temps en s, valeur) par capteur ; 9 seulement pour un enregistrement à une semelle
        public List<DataPointCollection> listededonnes = new List<DataPointCollection>();
        public string nomfichierorigine = "";
        public string commentaire = "";
        public List<int> triggernumtrame = new List<int>();
        public string adresseVideo1 = "";
        public DateTime Debenregistrement;

        // dernier centre de pression de chaque pied (en cases), point de départ du trait suivant de la traînée
        private Point[] dernierscdp = { new Point(double.NaN, double.NaN), new Point(double.NaN, double.NaN) };

        public unenregistrement(int index)
        {
            LesWinshoes = new List<Winshoe> { new Winshoe(1), new Winshoe(2) };
            paracapteursCetEnregistrement = new parametrecapteur();
            legraph3D = new Graphique3D(index, paracapteursCetEnregistrement);
            // la surface de force partage le placement de la vue 3D, pour suivre les placements chargés
            lasurfaceforce = new SurfaceForce(index, legraph3D.graphSurface.parametrecapteurloc);
            for (int i = 0; i < 18; i++)
            {
                listededonnes.Add(new DataPointCollection());
            }
            VisuType = Properties.Settings.Default.visutype;
            Unitedecetenregistrement = Properties.Settings.Default.systemeunite;
            foreach (Winshoe lewinshoe in LesWinshoes) lewinshoe.NouvDataEvent += semelle_NouvDataEvent;
        }

        #region affichage

        // en direct, le thread du pilote vient de mettre la trame moyennée dans ValeurDesCapteurs :
        // les barres 3D, que montre toujours l'onglet mesure, sont animées sur le thread de
        // l'interface, à l'échelle 3D
        private void semelle_NouvDataEvent(object sender, StringEventArgs e)
        {
            if (e.Text != "Nouvelles datas") return;
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                GestionAnimationCapteur(LesWinshoes, 1, paracapteursCetEnregistrement.Valmaxechelle3D)));
        }

        /// <summary>
        /// Copie la trame numtrame de chaque semelle dans ValeurDesCapteurs et dans valeurcapt[0..17]
        /// (0 pour un capteur inactif ou une trame absente), et la pression totale de chaque pied dans
        /// valeurcapt[18] et [19]. Avec afficher, redessine selon VisuType.
        /// </summary>
        public void calculcapteursactuels(int numtrame, bool afficher)
        {
            parametrecapteur leplacement = legraph3D.graphSurface.parametrecapteurloc;
            // l'assistant de connexion et l'import du smartphone remplacent le placement de la vue 3D
            lasurfaceforce.parametrecapteurloc = leplacement;
            for (int k = 0; k < LesWinshoes.Count; k++)
            {
                Winshoe lewinshoe = LesWinshoes[k];
                bool trameexiste = numtrame >= 0 && numtrame < lewinshoe.listedatabytetraite.Count;
                double total = 0;
                for (int i = 0; i < 9; i++)
                {
                    int indexcapt = i + lewinshoe.indexdebvoie;
                    double valeur = 0;
                    if (trameexiste && leplacement.lescapteursactifs[indexcapt]) valeur = lewinshoe.listedatabytetraite[numtrame][i + 1];
                    lewinshoe.leregistreSemelle.ValeurDesCapteurs[i] = valeur;
                    leplacement.valeurcapt[indexcapt] = valeur;
                    total += valeur;
                }
                leplacement.valeurcapt[18 + k] = total;
            }
            if (afficher)
            {
                if (VisuType == 1) legraph3D.actualisertoutesbarres();
                else lasurfaceforce.interpolerAfficher(semellesaffichees(LesWinshoes), -1, true, 0);
            }
        }

        /// <summary>
        /// Affiche les ValeurDesCapteurs des semelles ws : en barres 3D (visuType 1), mises à
        /// l'échelle de valmax vers Valmaxechelle3D, sinon sur la surface de force avec valmax pour
        /// maximum.
        /// </summary>
        public void GestionAnimationCapteur(List<Winshoe> ws, int visuType, double valmax)
        {
            parametrecapteur leplacement = legraph3D.graphSurface.parametrecapteurloc;
            lasurfaceforce.parametrecapteurloc = leplacement;
            ws = semellesaffichees(ws);
            foreach (Winshoe lewinshoe in ws)
            {
                for (int i = 0; i < 9; i++)
                {
                    int indexcapt = i + lewinshoe.indexdebvoie;
                    if (!leplacement.lescapteursactifs[indexcapt]) lewinshoe.leregistreSemelle.ValeurDesCapteurs[i] = 0;
                    leplacement.valeurcapt[indexcapt] = 0;
                    if (valmax > 0)
                        leplacement.valeurcapt[indexcapt] = lewinshoe.leregistreSemelle.ValeurDesCapteurs[i] / valmax * paracapteursCetEnregistrement.Valmaxechelle3D;
                }
            }
            if (visuType == 1) legraph3D.actualisertoutesbarres();
            else lasurfaceforce.interpolerAfficher(ws, valmax, true, 0);
        }

        // en mode un pied, seule la première semelle est affichée
        private List<Winshoe> semellesaffichees(List<Winshoe> ws)
        {
            if (legraph3D.graphSurface.ModeActuelLoc != "2P" && ws.Count > 1) return ws.GetRange(0, 1);
            return ws;
        }

        /// <summary>
        /// Place le centre de pression du pied numwinsh (1 ou 2), en cases, après calculcapteursactuels :
        /// la barre 3D du centre de pression, haute de la pression moyenne du pied, et, si
        /// Varglobales.cdepvisible, un trait de traînée depuis le point précédent dans la surface 2D
        /// et dans la surface de force. Un point NaN (pied levé) couche la barre et coupe la traînée.
        /// </summary>
        public void actualisercentrepression(Point p, int numwinsh)
        {
            Surface2D lasurface = legraph3D.graphSurface;
            parametrecapteur leplacement = lasurface.parametrecapteurloc;
            bool valide = !double.IsNaN(p.X) && !double.IsNaN(p.Y);

            double hauteur = 0;
            if (valide && leplacement.Valmaxechelle3D != 0) hauteur = leplacement.valeurcapt[17 + numwinsh] / 9d / leplacement.Valmaxechelle3D;
            // même repère que Graphique3D.actualiserunebarre
            double decalagex = lasurface.ModeActuelLoc == "2P" ? -1d : -0.5d;
            legraph3D.Bary3DMAJ(numwinsh, hauteur, decalagex, valide ? p : new Point(10, 10),
                2d / (2 * parametrecapteur.NBCASEREF.X), 2d / leplacement.nbcase.Y);

            Point depart = dernierscdp[numwinsh - 1];
            bool tracer = Varglobales.cdepvisible && valide && !double.IsNaN(depart.X);
            int numligne;
            if (numwinsh == 1) numligne = legraph3D.numtraineeactuelle1++;
            else numligne = legraph3D.numtraineeactuelle2++;

            // surface 2D : cases comme dans Surface2D.repositionnercapt
            double largeurcase = lasurface.bordergeneral.Width / leplacement.nbcase.X;
            double hauteurcase = (lasurface.gridgeneralgraph2D.ActualHeight == 0 ? 500 : lasurface.gridgeneralgraph2D.ActualHeight) / leplacement.nbcase.Y;
            double decalagecases = ((lasurface.ModeActuelLoc == "G" | lasurface.ModeActuelLoc == "D") & numwinsh == 1) ? 10 : 0;
            tracertrainee(numwinsh == 1 ? lasurface.Barycanvas : lasurface.Barycanvas2, numligne, depart, p, tracer,
                largeurcase, hauteurcase, decalagecases * largeurcase, 0);

            // surface de force : image centrée de 40 (ou 20) cases sur 50
            double largeurimage = lasurfaceforce.imgoptimise.ActualWidth, hauteurimage = lasurfaceforce.imgoptimise.ActualHeight;
            double nbcolonnes = lasurface.ModeActuelLoc == "2P" ? 40 : 20;
            tracertrainee(numwinsh == 1 ? lasurfaceforce.Barycanvas : lasurfaceforce.Barycanvas2, numligne, depart, p,
                tracer, largeurimage / nbcolonnes, hauteurimage / 50d,
                (lasurfaceforce.ActualWidth - largeurimage) / 2, (lasurfaceforce.ActualHeight - hauteurimage) / 2);

            dernierscdp[numwinsh - 1] = p;
        }

        // réutilise en anneau les traits créés d'avance dans le canvas ; un trait non tracé est mis à épaisseur 0
        private void tracertrainee(Canvas lecanvas, int numligne, Point depart, Point arrivee, bool tracer,
                                   double largeurcase, double hauteurcase, double decalagex, double decalagey)
        {
            if (lecanvas.Children.Count == 0) return;
            System.Windows.Shapes.Line laligne = (System.Windows.Shapes.Line)lecanvas.Children[numligne % lecanvas.Children.Count];
            if (tracer)
            {
                laligne.X1 = decalagex + depart.X * largeurcase - largeurcase / 2;
                laligne.Y1 = decalagey + depart.Y * hauteurcase - hauteurcase / 2;
                laligne.X2 = decalagex + arrivee.X * largeurcase - largeurcase / 2;
                laligne.Y2 = decalagey + arrivee.Y * hauteurcase - hauteurcase / 2;
                laligne.StrokeThickness = 2;
            }
            else laligne.StrokeThickness = 0;
        }

        /// <summary>
        /// Met comme maximum de la surface de force la plus grande valeur d'un capteur actif dans la
        /// fenêtre [Limitesslider[0], Limitesslider[1]] ; une fenêtre sans pression ne change rien.
        /// </summary>
        public void ValMaxEnregistrementSelect()
        {
            parametrecapteur leplacement = legraph3D.graphSurface.parametrecapteurloc;
            int debut = Math.Max(0, (int)(Limitesslider[0] * Varglobales.freqacq));
            int fin = (int)(Limitesslider[1] * Varglobales.freqacq);
            double lemax = 0;
            foreach (Winshoe lewinshoe in LesWinshoes)
            {
                for (int n = debut; n < Math.Min(fin, lewinshoe.listedatabytetraite.Count); n++)
                {
                    for (int i = 0; i < 9; i++)
                    {
                        if (leplacement.lescapteursactifs[i + lewinshoe.indexdebvoie] && lewinshoe.listedatabytetraite[n][i + 1] > lemax)
                            lemax = lewinshoe.listedatabytetraite[n][i + 1];
                    }
                }
            }
            if (lemax > 0) lasurfaceforce.SurfForceVM.ValmaxDeLenregistrement = lemax;
        }

        /// <summary>
        /// Vide les séries 2D, sans les remplacer : les graphiques qui les affichent restent liés.
        /// </summary>
        public void effacerdatagraph()
        {
            foreach (DataPointCollection laserie in listededonnes)
            {
                laserie.Clear();
            }
        }

        /// <summary>
        /// Après une acquisition sans perte de trames, cale les deux semelles sur le même numéro de
        /// trame de départ (celle qui a commencé plus tôt perd ses premières trames) puis les coupe
        /// à la même longueur. Rien n'est fait si une semelle n'a pas de trame.
        /// </summary>
        public void synchroniserpost()
        {
            List<double[]> trames1 = LesWinshoes[0].listedatabytetraite;
            List<double[]> trames2 = LesWinshoes[1].listedatabytetraite;
            if (trames1.Count == 0 || trames2.Count == 0) return;
            double debutcommun = Math.Max(trames1[0][0], trames2[0][0]);
            trames1.RemoveRange(0, Math.Min(trames1.Count, (int)(debutcommun - trames1[0][0])));
            trames2.RemoveRange(0, Math.Min(trames2.Count, (int)(debutcommun - trames2[0][0])));
            int nbtrames = Math.Min(trames1.Count, trames2.Count);
            trames1.RemoveRange(nbtrames, trames1.Count - nbtrames);
            trames2.RemoveRange(nbtrames, trames2.Count - nbtrames);
        }

        #endregion

        #region imports

        /// <summary>
        /// Charge une mesure de la base : les DataSet (trames de MainWinshoe.SerializeDatas, 9 voies
        /// par semelle, Numwinshoe 1 gauche et 2 droite ; ou un seul DataSet de 18 voies sans
        /// Numwinshoe écrit par BDDwinshoeV2), multipliés par coefunite, le placement, les triggers,
        /// le commentaire, la durée et les séries 2D. Rend false si la mesure ne se lit pas.
        /// </summary>
        public bool importdataBDD(WinshoedatabaseEntities1 ctx, MesureSet m, double coefunite)
        {
            if (m == null) return false;
            try
            {
                List<ZalvaNex.DataSet> lesdatas = m.DataSet.ToList();
                if (lesdatas.Count == 0 && ctx != null && m.MesureId > 0)
                    lesdatas = ctx.DataSet.Where(d => d.MesureSet.MesureId == m.MesureId).ToList();
                lesdatas = lesdatas.Where(d => d.Acquisition != null).OrderBy(d => d.DataId).ToList();

                viderdonnees();
                bool[] semelleremplie = new bool[2];
                foreach (ZalvaNex.DataSet ledataset in lesdatas)
                {
                    int nbcanaux = ledataset.Numwinshoe.HasValue ? 9 : 18;
                    int k = 0;
                    if (nbcanaux == 9)
                    {
                        if (lesdatas.Count > 1 && ledataset.Numwinshoe == 2) k = 1;
                        if (semelleremplie[k]) k = 1 - k;
                        if (lesdatas.Count == 1) LesWinshoes[0].lateralitecewinsh = ledataset.Numwinshoe == 2 ? "D" : "G";
                    }
                    foreach (Int16[] latrame in liretramesBdd(ledataset.Acquisition, nbcanaux))
                    {
                        for (int s = 0; s < nbcanaux / 9; s++)
                        {
                            double[] laligne = new double[10];
                            laligne[0] = LesWinshoes[k + s].listedatabytetraite.Count;
                            for (int i = 0; i < 9; i++)
                            {
                                laligne[i + 1] = latrame[9 * s + i] * coefunite;
                            }
                            LesWinshoes[k + s].listedatabytetraite.Add(laligne);
                        }
                    }
                    semelleremplie[k] = true;
                    if (nbcanaux == 18) semelleremplie[1] = true;
                }

                if (!string.IsNullOrEmpty(m.PlaceCapteurs))
                    chargerplacement(m.PlaceCapteurs.Split(new[] { "\n", "\r\n", "\r" }, StringSplitOptions.RemoveEmptyEntries), "");
                triggernumtrame = FonctionsCommunes.String2trigger(m.Triggers);
                commentaire = m.Commentaire ?? "";
                finaliserimport();
                return true;
            }
            catch
            {
                return false;
            }
        }

        // trames 2, valeurs 16 bits poids fort d'abord, 3 ; lues par le décodeur de BDDwinshoeV2
        private static List<Int16[]> liretramesBdd(byte[] lacquisition, int nbcanaux)
        {
            List<Int16[]> lestrames = new List<Int16[]>();
            int longueur = 2 * nbcanaux + 1;
            int prochain = longueur;
            for (int n = Array.IndexOf(lacquisition, (byte)2); n >= 0 && n < lacquisition.Length; n++)
            {
                if (n >= prochain && lacquisition[n] == 3 && lacquisition[n - longueur] == 2)
                {
                    lestrames.Add(BDD_winshoeV2.Encapsul.traiteunetramebinaireBdd(lacquisition, n - longueur, nbcanaux));
                    prochain = n + longueur + 1;
                }
            }
            return lestrames;
        }

        /// <summary>
        /// Ouvre un enregistrement .csv (exporterdata) ou .zip (exporterdataZipmode) : placement,
        /// unité, commentaire, triggers et trames. editeur affiche le détail d'une erreur.
        /// </summary>
        public bool importdata(bool editeur)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.DefaultExt = ".csv";
            dlg.InitialDirectory = FonctionsCommunes.dossierDatas;
            dlg.Filter = "Winshoe (.csv),(.zip)|*.csv;*.zip";
            if (dlg.ShowDialog() != true) return false;

            bool retour = false;
            try
            {
                List<string> leslignes = new List<string>();
                string imagezip = "";
                if (Path.GetExtension(dlg.FileName).ToLower() == ".zip")
                {
                    using (ZipFile zip = ZipFile.Read(dlg.FileName))
                    {
                        foreach (ZipEntry e in zip)
                        {
                            string nom = Path.GetFileName(e.FileName);
                            if (Path.GetExtension(nom).ToLower() == ".csv")
                            {
                                using (StreamReader lecteur = new StreamReader(e.OpenReader()))
                                {
                                    string laligne;
                                    while ((laligne = lecteur.ReadLine()) != null) leslignes.Add(laligne);
                                }
                            }
                            else if (nom != "")
                            {
                                // l'image du fond va dans les placements, comme avec FonctionsCommunes.chargermodele
                                imagezip = Path.Combine(FonctionsCommunes.dossierPlacements, nom);
                                if (!File.Exists(imagezip))
                                {
                                    Directory.CreateDirectory(FonctionsCommunes.dossierPlacements);
                                    using (FileStream lefichier = File.Create(imagezip)) e.Extract(lefichier);
                                }
                            }
                        }
                    }
                }
                else leslignes.AddRange(File.ReadAllLines(dlg.FileName));

                retour = lirecsv(leslignes, imagezip);
                if (retour) nomfichierorigine = Path.GetFileNameWithoutExtension(dlg.FileName);
            }
            catch (Exception ex)
            {
                retour = false;
                if (editeur) MessageBox.Show(ex.Message);
            }
            if (!retour) MessageBox.Show(lemanagerderesources.GetString("probcharg"));
            return retour;
        }

        // le placement de FonctionsCommunes.creertramepara jusqu'à "#", puis une ligne par trame :
        // les 10 valeurs de la semelle 1 (numéro de trame et 9 capteurs), puis celles de la semelle 2
        private bool lirecsv(List<string> leslignes, string imagezip)
        {
            int fin = leslignes.IndexOf("#");
            if (fin < 0) return false;
            string[] leplacement = leslignes.Take(fin + 1).Where(l => l != "").ToArray();

            viderdonnees();
            string[] lentete = leplacement[0].Split(';');
            Unitedecetenregistrement = (lentete.Length > 1 && lentete[1] == "gf") ? "metrique" : "imperial";
            commentaire = leplacement.Length > 26 ? leplacement[26].Trim() : "";
            if (leplacement.Length > 29 && leplacement[28].Trim() != "") triggernumtrame = FonctionsCommunes.String2trigger(leplacement[28]);
            chargerplacement(leplacement, imagezip);
            string lemode = legraph3D.graphSurface.ModeActuelLoc;
            if (lemode == "G" || lemode == "D") LesWinshoes[0].lateralitecewinsh = lemode;

            for (int n = fin + 1; n < leslignes.Count; n++)
            {
                string[] champs = leslignes[n].Split(';');
                for (int s = 0; s < 2; s++)
                {
                    if (champs.Length < 10 * s + 10 || champs[10 * s].Trim() == "") continue;
                    double[] latrame = new double[10];
                    for (int i = 0; i < 10; i++)
                    {
                        latrame[i] = lirenombre(champs[10 * s + i]);
                    }
                    LesWinshoes[s].listedatabytetraite.Add(latrame);
                }
            }
            finaliserimport();
            return LesWinshoes[0].listedatabytetraite.Count > 0;
        }

        /// <summary>
        /// Importe un enregistrement du smartphone (dossier Android, choisi dans memoireSmartphone).
        /// Aucun écrivain de ce fichier n'est dans le code ; le format lu est le plus simple qui va
        /// avec l'appelant, qui impose lui-même le placement et le mode "2P" :
        ///   &lt;enregistrement&gt;
        ///     &lt;commentaire&gt;texte&lt;/commentaire&gt;
        ///     &lt;trame&gt;g1;...;g9;d1;...;d9&lt;/trame&gt;   (une par échantillon à freqacq, en gf/cm²)
        ///   &lt;/enregistrement&gt;
        /// Les valeurs sont converties dans l'unité de l'enregistrement.
        /// </summary>
        public bool importdataxml(string fichier)
        {
            try
            {
                XmlDocument ledocument = new XmlDocument();
                ledocument.Load(fichier);
                viderdonnees();
                XmlNode lecommentaire = ledocument.SelectSingleNode("//commentaire");
                commentaire = lecommentaire != null ? lecommentaire.InnerText : "";
                double coefunite = 1;
                if (Unitedecetenregistrement == "imperial") coefunite = Varglobales.COEFKGFPSI;
                if (Unitedecetenregistrement == "metriquesi") coefunite = Varglobales.COEFKGFPA;

                foreach (XmlNode latrame in ledocument.SelectNodes("//trame"))
                {
                    string[] champs = latrame.InnerText.Split(';');
                    for (int s = 0; s < 2 && champs.Length >= 9 * s + 9; s++)
                    {
                        double[] laligne = new double[10];
                        laligne[0] = LesWinshoes[s].listedatabytetraite.Count;
                        for (int i = 0; i < 9; i++)
                        {
                            laligne[i + 1] = lirenombre(champs[9 * s + i]) * coefunite;
                        }
                        LesWinshoes[s].listedatabytetraite.Add(laligne);
                    }
                }
                finaliserimport();
                return LesWinshoes[0].listedatabytetraite.Count > 0;
            }
            catch
            {
                return false;
            }
        }

        private void viderdonnees()
        {
            foreach (Winshoe lewinshoe in LesWinshoes)
            {
                lewinshoe.listedatabytetraite.Clear();
                lewinshoe.leslimites.Clear();
            }
            LesWinshoes[0].lateralitecewinsh = "G"; LesWinshoes[0].indexdebvoie = 0;
            LesWinshoes[1].lateralitecewinsh = "D"; LesWinshoes[1].indexdebvoie = 9;
            triggernumtrame = new List<int>();
        }

        // placement lu par FonctionsCommunes.liretramepara dans la surface de la vue 3D
        private void chargerplacement(string[] leplacement, string fichierimage)
        {
            Surface2D lasurface = legraph3D.graphSurface;
            FonctionsCommunes.liretramepara(lasurface.parametrecapteurloc, leplacement, fichierimage);
            lasurface.ModeActuelLoc = lasurface.parametrecapteurloc.mode;
            lasurface.repositionnercapt();
        }

        // durée, fenêtre entière et séries 2D, une fois les trames chargées (ou décodées par la console)
        public void finaliserimport()
        {
            int nbtrames = Math.Max(LesWinshoes[0].listedatabytetraite.Count, LesWinshoes[1].listedatabytetraite.Count);
            Limitesslider[2] = (double)nbtrames / Varglobales.freqacq;
            Limitesslider[0] = 0;
            Limitesslider[1] = Limitesslider[2];
            numtrameactuelle = 0;

            int nbvoies = LesWinshoes[1].listedatabytetraite.Count > 0 ? 18 : 9;
            List<DataPointCollection> lesseries = new List<DataPointCollection>();
            for (int i = 0; i < nbvoies; i++)
            {
                lesseries.Add(new DataPointCollection());
            }
            foreach (Winshoe lewinshoe in LesWinshoes)
            {
                for (int n = 0; n < lewinshoe.listedatabytetraite.Count; n++)
                {
                    for (int i = 0; i < 9 && i + lewinshoe.indexdebvoie < nbvoies; i++)
                    {
                        lesseries[i + lewinshoe.indexdebvoie].Add(new DataPoint()
                        {
                            XValue = (double)n / Varglobales.freqacq,
                            YValue = lewinshoe.listedatabytetraite[n][i + 1]
                        });
                    }
                }
            }
            listededonnes = lesseries;
        }

        private static double lirenombre(string letexte)
        {
            return double.Parse(letexte.Trim().Replace(',', '.'), CultureInfo.InvariantCulture);
        }

        #endregion

        #region exports

        /// <summary>
        /// Exporte l'enregistrement en .csv (placement puis trames, relu par importdata).
        /// </summary>
        public void exporterdata()
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.DefaultExt = ".csv";
            dlg.InitialDirectory = FonctionsCommunes.dossierDatas;
            dlg.Filter = "Winshoe (.csv)|*.csv";
            if (dlg.ShowDialog() != true) return;
            Mouse.OverrideCursor = Cursors.Wait;
            Uri lefond = fonddumode();
            ecrirecsv(dlg.FileName, lefond.IsFile ? lefond.LocalPath : lefond.AbsoluteUri);
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Exporte en .zip le .csv de l'enregistrement et l'image du fond quand c'est un fichier ;
        /// le fond est alors noté "zip", comme pour les placements en zip, et
        /// FonctionsCommunes.chargermodele comme importdata reprennent l'image de l'archive.
        /// </summary>
        public void exporterdataZipmode()
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.DefaultExt = ".zip";
            dlg.InitialDirectory = FonctionsCommunes.dossierDatas;
            dlg.Filter = "Winshoe (.zip)|*.zip";
            if (dlg.ShowDialog() != true) return;
            Mouse.OverrideCursor = Cursors.Wait;

            Uri lefond = fonddumode();
            bool imagedanszip = lefond.IsFile && File.Exists(lefond.LocalPath);
            string fichiercsv = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(dlg.FileName) + ".csv");
            ecrirecsv(fichiercsv, imagedanszip ? "zip" : lefond.AbsoluteUri);
            using (ZipFile zip = new ZipFile())
            {
                zip.AddFile(fichiercsv, "");
                if (imagedanszip) zip.AddFile(lefond.LocalPath, "");
                zip.Save(dlg.FileName);
            }
            File.Delete(fichiercsv);
            Mouse.OverrideCursor = null;
        }

        private Uri fonddumode()
        {
            parametrecapteur leplacement = legraph3D.graphSurface.parametrecapteurloc;
            switch (legraph3D.graphSurface.ModeActuelLoc)
            {
                case "D": return leplacement.AdrFondDroit;
                case "G":
                case "S": return leplacement.AdrFondGauche;
                default: return leplacement.AdrFond2Pieds;
            }
        }

        // une ligne par trame : semelle 1 puis, en "2P", semelle 2 ; champs vides pour une semelle plus courte
        private void ecrirecsv(string fichier, string adressefond)
        {
            Surface2D lasurface = legraph3D.graphSurface;
            parametrecapteur leplacement = lasurface.parametrecapteurloc;
            int nbsemelles = lasurface.ModeActuelLoc == "2P" ? 2 : 1;
            int nbtrames = LesWinshoes.Take(nbsemelles).Max(w => w.listedatabytetraite.Count);
            using (StreamWriter lefichier = new StreamWriter(fichier))
            {
                lefichier.Write(FonctionsCommunes.creertramepara(lasurface.ModeActuelLoc, leplacement.nbcase, leplacement.positioncapt,
                    adressefond, commentaire ?? "", leplacement.lescapteursactifs, FonctionsCommunes.creertrametrigger(triggernumtrame)));
                for (int n = 0; n < nbtrames; n++)
                {
                    StringBuilder laligne = new StringBuilder();
                    for (int s = 0; s < nbsemelles; s++)
                    {
                        if (s > 0) laligne.Append(';');
                        List<double[]> lestrames = LesWinshoes[s].listedatabytetraite;
                        if (n < lestrames.Count) laligne.Append(string.Join(";", lestrames[n].Take(10)));
                        else laligne.Append(new string(';', 9));
                    }
                    lefichier.WriteLine(laligne.ToString());
                }
            }
        }

        #endregion
    }
}
