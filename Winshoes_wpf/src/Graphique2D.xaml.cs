/*
 * Builds the 2D Visifire charts for the nine-sensor Winshoe recordings held in
 * Varglobales.leswinshoesparenregistrements, and pushes matching values back into each recording's
 * 3D view. The charts go into two grid cells: grillegraph1 is the top row and grillegraph2 the
 * bottom row. parametrernbgraphbinaire sets how much height each row gets. The methods ending in
 * "tous" compare every recording from index 1 onward, while the others draw one recording. Each
 * drawing method sets modemanipulation and modeanalyse on the shared Varglobales.legraph2D
 * instance, then clears and refills the grids. Per-sensor figures come from tempsactivcapteur,
 * moyenndatacapteur and maxdatacapteur, which read rows of listedatabytetraite (columns 1 to 9
 * hold the sensors) over a window given in seconds and multiplied by Varglobales.freqacq.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using ZendeRia;
using System.Resources;
using Utility_Class;
using Visifire.Charts;
using System.Printing;
using ChartVisifireUtility;
using TranslationRes;
using Winshoes_wpf.Properties;
using Personnalisation;
using System.Windows.Media.Media3D;

namespace Winshoes_wpf
{
    /// <summary>
    /// Graphique2D.xaml 
    /// </summary>
    public partial class Graphique2D : UserControl
    {
        /// <summary>
        /// Backing field for Unitedeforce. It holds a resource key, not display text. Methods pass
        /// it to GetString to title force axes, and compare it with "forcepsi" to decide whether
        /// bar values keep their fractional part.
        /// </summary>
        private string _unitedeforce;

        public string Unitedeforce
        {
            get { return _unitedeforce; }
            set { _unitedeforce = value; }
        }

        /// <summary>
        /// Backing field for Unitepourgraph, the abbreviated unit. It is inserted as literal text,
        /// without a resource lookup, into impulse axis titles. For example, a unit "X" gives a
        /// title ending in "(X.s)".
        /// </summary>
        private string _unitepourgraph;

        public string Unitepourgraph
        {
            get { return _unitepourgraph; }
            set { _unitepourgraph = value; }
        }

        /// <summary>
        /// The chart kind last drawn. Drawing methods write it on Varglobales.legraph2D rather than
        /// on this, so these values describe this control only when it is that shared instance.
        /// </summary>
        public Modegraph.Modemanipulation modemanipulation = Modegraph.Modemanipulation.COURBETEMPS;
        /// <summary>
        /// The analysis last drawn, set together with modemanipulation by every drawing method on
        /// the shared instance.
        /// </summary>
        public Modegraph.Modeanalyse modeanalyse = Modegraph.Modeanalyse.TEMPSACTIVATION;
        /// <summary>
        /// Every title, legend and label below is looked up here by key. ResourceManager.GetString
        /// returns null for an unknown key, which leaves that title empty.
        /// </summary>
        public System.Resources.ResourceManager lemanagerderesources = new System.Resources.ResourceManager(typeof(TranslationRes.SourceLangue));


        /// <summary>
        /// The unit strings are derived from the unit-system name before the first chart is built,
        /// because its Y title uses Unitedeforce as a resource key. InitializeComponent must run
        /// first so that grillegraph1 exists to receive the chart.
        /// </summary>
        public Graphique2D(string quelsystunite)
        {
            InitializeComponent();
            Unitedeforce = FonctionsCommunes.unitefonctionsystunite(quelsystunite);
            Unitepourgraph = FonctionsCommunes.unitefonctionsystuniteabrege(quelsystunite);
            Chart lechart = new ChartClassique(true, false);
            lechart.Titles[0].Text = lemanagerderesources.GetString("moycaptpied");
            lechart.AxesY[0].Title = lemanagerderesources.GetString(Unitedeforce);
            lechart.AxesX[0].Title = lemanagerderesources.GetString("tempss");
            grillegraph1.Children.Add(lechart);
        }
        /// <summary>
        /// Counts the samples in which one sensor of one Winshoe is above seuil, inside the window
        /// [decalagetempsbas, decalagetempshaut) given in seconds from sample 0. numwinshoe and
        /// lecapteur are 1-based. The result is a sample count, not seconds, so callers divide it
        /// by freqacq. A sensor flagged inactive gives 0 without scanning. For example, at freqacq
        /// 100 a window of 0.5 to 1.5 s scans samples 50 to 149, and 30 samples above the threshold
        /// return 30.
        /// </summary>
        private int tempsactivcapteur(unenregistrement cetenregistrement, int numwinshoe, int lecapteur, double seuil, double decalagetempsbas, double decalagetempshaut)
        {
            int combientpsactiv = 0;
            int indexwinshoe = numwinshoe - 1;
            int indexcapt = lecapteur - 1;

            // The activity flag is found by the zero-based sensor index plus the Winshoe's
            // indexdebvoie channel offset. For example, sensor 3 on a Winshoe with offset 9 reads
            // flag 11.
            if (cetenregistrement.legraph3D.graphSurface.parametrecapteurloc.lescapteursactifs[
                indexcapt + cetenregistrement.LesWinshoes[indexwinshoe].indexdebvoie])
            {
                // Both bounds are truncated to sample indexes, and the end index is excluded.
                // Nothing checks them against the data length, so the caller must keep the window
                // inside the recorded samples.
                for (int i = (int)(decalagetempsbas * Varglobales.freqacq);
                    i < (int)(decalagetempshaut * Varglobales.freqacq);
                    i++)
                {
                    // lecapteur is used as the column index without subtracting 1, because column
                    // 0 of a row is not one of the nine sensors. The comparison is strict, so a
                    // value equal to seuil does not count.
                    if (cetenregistrement.LesWinshoes[indexwinshoe].listedatabytetraite[i][lecapteur]
                                > seuil)
                    {
                        combientpsactiv += 1;
                    }
                }
            }
            return combientpsactiv;
        }
        /// <summary>
        /// Draws per-sensor impulse bars, meaning mean force times active time, for every recording
        /// from index 1. One Winshoe of each recording goes to the top chart and one to the bottom
        /// chart. The method also rescales those impulses into each recording's 3D bars. The
        /// offsets bound only the active-time count. The mean comes from moyenndatacapteur, which
        /// uses the analysis slider window.
        /// </summary>
        public void impulsetous(double decalagetempsbas, double decalagetempshaut, bool animation = false)
        {
            // The mode is set before the grids are cleared, so any code reading the mode while
            // redrawing already sees BARGRAPH/IMPULSE.
            Varglobales.legraph2D.modemanipulation = Modegraph.Modemanipulation.BARGRAPH;
            Varglobales.legraph2D.modeanalyse = Modegraph.Modeanalyse.IMPULSE;

            Varglobales.legraph2D.grillegraph1.Children.Clear();

            //eliminer les 'top' qui se font sur les bord du pied en lisant dans les listedata des winshoes du Gauche
            Chart lechart = new ChartClassique(true, false);
            lechart.AnimationEnabled = animation;
            var l = lechart.Legends[0];
            l.DockInsidePlotArea = false;
            lechart.Titles[0].Text = lemanagerderesources.GetString("impulsecaptgauche");
            // The Y title combines the localized word with the raw unit abbreviation and ".s",
            // because impulse is force multiplied by seconds.
            lechart.AxesY[0].Title = lemanagerderesources.GetString("impulsetp") + " (" + Unitepourgraph + ".s)"; ; lechart.AxesX[0].Title = lemanagerderesources.GetString("numcapt");
            // grillegraph2 is emptied here, before either chart is filled. If no series reaches
            // lechart2, the bottom row stays blank.
            Varglobales.legraph2D.grillegraph2.Children.Clear();
            Varglobales.legraph2D.modemanipulation = Modegraph.Modemanipulation.BARGRAPH;
            Varglobales.legraph2D.modeanalyse = Modegraph.Modeanalyse.IMPULSE;

            Chart lechart2 = new ChartClassique(true, false);
            lechart2.AnimationEnabled = animation;
            var l2 = lechart2.Legends[0];
            l2.DockInsidePlotArea = false;
            lechart2.Titles[0].Text = lemanagerderesources.GetString("impulsecaptdroit");
            lechart2.AxesY[0].Title = lemanagerderesources.GetString("impulsetp") + " (" + Unitepourgraph + ".s)";
            lechart2.AxesX[0].Title = lemanagerderesources.GetString("numcapt");

            #region Gauche

            // The loop starts at 1, so entry 0 of the list never appears in these comparison
            // charts.
            for (int k = 1; k < Varglobales.leswinshoesparenregistrements.Count(); k++)
            {
                unenregistrement monenregistrement = Varglobales.leswinshoesparenregistrements[k];
                DataPointCollection maxCollection = new DataPointCollection();
                List<Byte> ttttt = new List<Byte>();
                double combientpsactiv = 0;
                double lamoy = 0;
                for (int i = 1; i < 10; i++)
                {
                    // Impulse = mean × active seconds, truncated toward zero. For example, a mean
                    // of 50 with 80 active samples at 100 Hz gives 0.8 s, and 50 × 0.8 = 40. The
                    // threshold argument 100 passed to moyenndatacapteur plays no part in its
                    // mean.
                    lamoy = moyenndatacapteur(monenregistrement.LesWinshoes[0], i, 100);
                    combientpsactiv = tempsactivcapteur(monenregistrement, 1, i, Varglobales.seuilmintraitement
                        , decalagetempsbas, decalagetempshaut)
                        / Varglobales.freqacq; //conversion en secondes
                    // X is the sensor number 1 to 9. The Name "1" to "9" lets the shared click and
                    // hover handlers on the main window tell which sensor was picked.
                    DataPoint ledp = new DataPoint()
                        {
                            XValue = (double)i,
                            YValue = (Int32)(lamoy * combientpsactiv)
                        };
                    ledp.Name = i.ToString();
                    ledp.MouseLeftButtonUp += new MouseButtonEventHandler(MainWinshoe.main.dataPoint_MouseLeftButtonUp);
                    ledp.MouseEnter += new EventHandler<MouseEventArgs>(MainWinshoe.main.ledatapoint_MouseEnter);
                    ledp.MouseLeave += new EventHandler<MouseEventArgs>(MainWinshoe.main.ledatapoint_MouseLeave);
                    maxCollection.Add(ledp);
                }
                //Detection des force max
                Int32 lemax = 0;
                // The largest impulse among the nine bars becomes the scale reference. Because
                // lemax starts at 0, all-zero or negative bars leave it at 0.
                for (int i = 0; i < 9; i++)
                {
                    if (maxCollection[i].YValue > lemax) lemax = (Int32)maxCollection[i].YValue;
                }
                for (int i = 0; i < 9; i++)
                {
                    Double force = 0;
                    // Each bar is scaled so the tallest one maps to Valmaxechelle3D. For example,
                    // bars with a maximum of 400, a bar of 100 and a scale of 1000 give 250. When
                    // lemax is 0, every sensor gets 0, which avoids dividing by zero.
                    if (lemax != 0)
                    {
                        force = (maxCollection[i].YValue / lemax)
                            * monenregistrement.paracapteursCetEnregistrement.Valmaxechelle3D;
                    }
                    // The scaled value is stored in the 3D surface's channel array at indexdebvoie
                    // + i. This is what the 3D bars draw after actualisertoutesbarres.
                    monenregistrement.legraph3D.graphSurface.parametrecapteurloc.valeurcapt[
                        i + monenregistrement.LesWinshoes[0].indexdebvoie] = (Int32)force;
                }
                SerieClassiqueBar maxSeries = new SerieClassiqueBar(maxCollection);
                maxSeries.RenderAs = RenderAs.StackedColumn;
                // Colours come from listecouleur by recording index k, so the same recording keeps
                // the same colour in both charts.
                maxSeries.Color = new SolidColorBrush(Varglobales.listecouleur[k]);
                maxSeries.Name = lemanagerderesources.GetString("mesure") + " :" + monenregistrement.legraph3D.Tag.ToString();
                // A first Winshoe flagged "G" goes to the top chart. Any other laterality puts it
                // in the bottom chart, ahead of the second-Winshoe series added below.
                if (Varglobales.leswinshoesparenregistrements[k].LesWinshoes[0].lateralitecewinsh == "G")
                {
                    lechart.Series.Add(maxSeries);
                }
                else
                {
                    lechart2.Series.Add(maxSeries);
                }
            }
            Varglobales.legraph2D.grillegraph1.Children.Add(lechart);

            #endregion
            #region Droit
            // Second pass over the same recordings, this time for the second Winshoe. Only
            // recordings whose 3D surface is in "2P" mode have one to plot.
            for (int k = 1; k < Varglobales.leswinshoesparenregistrements.Count(); k++)
            {
                unenregistrement monenregistrement = Varglobales.leswinshoesparenregistrements[k];
                DataPointCollection maxCollection = new DataPointCollection();
                double combientpsactiv = 0;
                double lamoy = 0;
                List<Byte> ttttt2 = new List<Byte>();
                if (monenregistrement.legraph3D.graphSurface.ModeActuelLoc == "2P")
                {
                    for (int i = 1; i < 10; i++)
                    {
                        lamoy = moyenndatacapteur(monenregistrement.LesWinshoes[1], i, 100);
                        combientpsactiv = tempsactivcapteur(monenregistrement, 2, i, Varglobales.seuilmintraitement
                            , decalagetempsbas, decalagetempshaut)
                            / Varglobales.freqacq; //conversion en secondes
                        DataPoint ledp2 = new DataPoint()
                        {
                            XValue = i,
                            YValue = (Int32)(lamoy * combientpsactiv)
                        };
                        // Names 10 to 18 mark second-Winshoe sensors for the click handlers, while
                        // X stays 1 to 9 so both feet share the same axis positions.
                        ledp2.Name = (i + 9).ToString();
                        ledp2.MouseLeftButtonUp += new MouseButtonEventHandler(MainWinshoe.main.dataPoint_MouseLeftButtonUp);
                        ledp2.MouseEnter += new EventHandler<MouseEventArgs>(MainWinshoe.main.ledatapoint_MouseEnter);
                        ledp2.MouseLeave += new EventHandler<MouseEventArgs>(MainWinshoe.main.ledatapoint_MouseLeave);
                        maxCollection.Add(ledp2);
                    }
                    //Detection des force max
                    Int32 lemax = 0;
                    for (int i = 0; i < 9; i++)
                    {
                        if (maxCollection[i].YValue > lemax) lemax = (Int32)maxCollection[i].YValue;
                    }
                    for (int i = 0; i < 9; i++)
                    {
                        Double force = 0;
                        if (lemax != 0)
                        {
                            force = (maxCollection[i].YValue / lemax) *
                              monenregistrement.paracapteursCetEnregistrement.Valmaxechelle3D;
                        }
                        monenregistrement.legraph3D.graphSurface.parametrecapteurloc.valeurcapt[
                            i + monenregistrement.LesWinshoes[1].indexdebvoie] = (Int32)force;
                    }

                    #region Menu
                    #endregion

                    SerieClassiqueBar maxSeries = new SerieClassiqueBar(maxCollection);
                    maxSeries.RenderAs = RenderAs.StackedColumn;
                    maxSeries.Color = new SolidColorBrush(Varglobales.listecouleur[k]);
                    maxSeries.Name = lemanagerderesources.GetString("mesure") + " :" + monenregistrement.legraph3D.Tag.ToString();
                    lechart2.Series.Add(maxSeries);
                }
            }
            // The bottom chart is attached only when it holds a series. The row layout is not
            // changed here, so callers handle row sizes.
            if (lechart2.Series.Count > 0)
            {
                lechart2.AnimationEnabled = animation;
                Varglobales.legraph2D.grillegraph2.Children.Add(lechart2);
            }
            #endregion

            // A single brush built from the application's impulse image is shared by the info
            // panels of every recording below.
            Uri leuri = new Uri("pack://application:,,,/Images/impulse-03.png");
            ImageBrush brush = new ImageBrush();
            brush.ImageSource = new BitmapImage(leuri);
            brush.Stretch = Stretch.Fill;

            // Puts every compared recording's 3D view into bar mode. The view is switched away
            // from the live display (bar3Dactive false, centre-of-pressure and gradient hidden),
            // then actualisertoutesbarres(2) redraws from the valeurcapt values written above.
            for (int k = 1; k < Varglobales.leswinshoesparenregistrements.Count(); k++)
            {
                unenregistrement monenregistrement = Varglobales.leswinshoesparenregistrements[k];
                monenregistrement.legraph3D.bar3Dactive = false;
                monenregistrement.legraph3D.cachercdp3D();
                monenregistrement.legraph3D.degradevisible(false);
                monenregistrement.legraph3D.actualisertoutesbarres(2);
                monenregistrement.legraph3D.infocalc3Daffich.Background = brush;
                monenregistrement.legraph3D.suitsouris.Background = brush;

            }

        }
        /// <summary>
        /// Draws per-sensor activation time in seconds for every recording from index 1. Top chart:
        /// first Winshoes flagged "G". Bottom chart: second Winshoes of "2P" recordings and first
        /// Winshoes flagged "D". tempspressioncomp builds each series and writes the 3D channel
        /// values.
        /// </summary>
        public void tempspressiontous(double decalagetempsbas, double decalagetempshaut, bool animation = false)
        {
            Varglobales.legraph2D.modemanipulation = Modegraph.Modemanipulation.BARGRAPH;
            Varglobales.legraph2D.modeanalyse = Modegraph.Modeanalyse.TEMPSACTIVATION;
            Varglobales.legraph2D.grillegraph1.Children.Clear();

            //eliminer les 'top' qui se font sur les bord du pied en lisant dans les listedata des winshoes du Gauche
            Chart lechart = new ChartClassique(true, false);
            lechart.AnimationEnabled = animation;
            var l = lechart.Legends[0];
            l.DockInsidePlotArea = false;
            lechart.Titles[0].Text = lemanagerderesources.GetString("tempsactivgauche");
            lechart.AxesY[0].Title = lemanagerderesources.GetString("tempss");
            lechart.AxesX[0].Title = lemanagerderesources.GetString("numcapt");
            // Only recordings whose first Winshoe is flagged "G" reach the top chart. A
            // single-foot "D" recording is handled in the bottom loop.
            for (int k = 1; k < Varglobales.leswinshoesparenregistrements.Count(); k++)
            {
                if (Varglobales.leswinshoesparenregistrements[k].LesWinshoes[0].lateralitecewinsh == "G")
                {
                    // tempspressioncomp also resets the layout to code 10 on every call. For that
                    // reason the final layout is chosen only after both loops.
                    DataSeries maxSeries = Varglobales.legraph2D.tempspressioncomp(Varglobales.leswinshoesparenregistrements[k], 1, decalagetempsbas, decalagetempshaut);
                    lechart.Series.Add(maxSeries);
                }
            }
            lechart.AnimationEnabled = animation;
            Varglobales.legraph2D.grillegraph1.Children.Add(lechart);
            Chart lechart2 = new ChartClassique(true, false);
            var l2 = lechart2.Legends[0];
            l2.DockInsidePlotArea = false;
            lechart2.Titles[0].Text = lemanagerderesources.GetString("tempsactivdroit");
            lechart2.AxesY[0].Title = lemanagerderesources.GetString("tempss");
            lechart2.AxesX[0].Title = lemanagerderesources.GetString("numcapt");
            for (int k = 1; k < Varglobales.leswinshoesparenregistrements.Count(); k++)
            {
                // A "2P" recording contributes its second Winshoe. Otherwise the first Winshoe is
                // used, but only when it is flagged "D".
                if (Varglobales.leswinshoesparenregistrements[k].legraph3D.graphSurface.ModeActuelLoc == "2P")
                {
                    DataSeries maxSeries = Varglobales.legraph2D.tempspressioncomp(Varglobales.leswinshoesparenregistrements[k], 2, decalagetempsbas, decalagetempshaut);
                    lechart2.Series.Add(maxSeries);
                }
                else
                {
                    if (Varglobales.leswinshoesparenregistrements[k].LesWinshoes[0].lateralitecewinsh == "D")
                    {
                        DataSeries maxSeries = Varglobales.legraph2D.tempspressioncomp(Varglobales.leswinshoesparenregistrements[k], 1, decalagetempsbas, decalagetempshaut);
                        lechart2.Series.Add(maxSeries);
                    }
                }
            }
            // The bottom grid is cleared only now, after the series are built. The layout becomes
            // 11 (both rows) when the bottom chart has data, or 10 (top row only) when it does
            // not.
            Varglobales.legraph2D.grillegraph2.Children.Clear();
            if (lechart2.Series.Count > 0)
            {
                lechart2.AnimationEnabled = animation;
                Varglobales.legraph2D.grillegraph2.Children.Add(lechart2);
                Varglobales.legraph2D.parametrernbgraphbinaire(11);
            }
            else Varglobales.legraph2D.parametrernbgraphbinaire(10);

            Uri leuri = new Uri("pack://application:,,,/Images/-RT-03.png");
            ImageBrush brush = new ImageBrush();
            brush.ImageSource = new BitmapImage(leuri);
            brush.Stretch = Stretch.Fill;
            // Same 3D switch as in impulsetous, but actualisertoutesbarres(1) is used here, the
            // mode also passed by tempspression.
            for (int k = 1; k < Varglobales.leswinshoesparenregistrements.Count(); k++)
            {
                Varglobales.leswinshoesparenregistrements[k].legraph3D.bar3Dactive = false;
                Varglobales.leswinshoesparenregistrements[k].legraph3D.cachercdp3D();
                Varglobales.leswinshoesparenregistrements[k].legraph3D.degradevisible(false);
                Varglobales.leswinshoesparenregistrements[k].legraph3D.actualisertoutesbarres(1);
                Varglobales.leswinshoesparenregistrements[k].legraph3D.infocalc3Daffich.Background = brush;
                Varglobales.leswinshoesparenregistrements[k].legraph3D.suitsouris.Background = brush;
            }
        }
        /// <summary>
        /// Draws force over time for each channel selected in Capteurs3DversGraph2D of the active
        /// recording, then returns its 3D view to the live display. When numgraph3Dactif is
        /// negative, grillegraph1 is left empty after the clear and nothing else changes.
        /// </summary>
        public void afficherlespressions(bool effacergraphique = true)
        {
            parametrernbgraphbinaire(10);
            // effacergraph leaves a blank chart in grillegraph1; it is cleared after it so the
            // curve chart is the only child, at index 0.
            if (effacergraphique) Varglobales.effacergraph(false);
            Varglobales.legraph2D.grillegraph1.Children.Clear();
            Varglobales.legraph2D.modemanipulation = Modegraph.Modemanipulation.COURBETEMPS;
            Varglobales.legraph2D.modeanalyse = Modegraph.Modeanalyse.PRESSIONCAPT;
            String capteur = "";
            if (Varglobales.numgraph3Dactif >= 0)
            {
                Chart lechart = new ChartClassique(true, true);
                lechart.AnimationEnabled = false;
                lechart.Titles[0].Text = lemanagerderesources.GetString("forcechaquecapteur");
                lechart.AxesY[0].Title = lemanagerderesources.GetString(Unitedeforce);
                lechart.AxesX[0].Title = lemanagerderesources.GetString("tempss");
                // Channels 0 to 8 belong to the "g" group and 9 to 17 to the "d" group. The label
                // numbers restart at 1 in each group. For example, channel 12 is labelled "d-4".
                for (int i = 0; i < 18; i++)
                {
                    if (Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].Capteurs3DversGraph2D[i])
                    {
                        if (i < 9)
                        {
                            capteur = Personnalisation.parametresactifs.NomProduitDistributeur + " " + lemanagerderesources.GetString("g") + "-" + Convert.ToString(i + 1);
                        }
                        else capteur = Personnalisation.parametresactifs.NomProduitDistributeur + " " + lemanagerderesources.GetString("d") + "-" + Convert.ToString(i - 8);

                        // A selected channel is drawn only if listededonnes has an entry for it,
                        // so a recording with fewer data series than the 18 flags skips the rest.
                        if (i < Varglobales.leswinshoesparenregistrements[
                            Varglobales.numgraph3Dactif].listededonnes.Count())
                        {
                            SerieclassiqueLine CapteurSeries = new SerieclassiqueLine(
                                Varglobales.leswinshoesparenregistrements[
                                Varglobales.numgraph3Dactif].listededonnes[i], true);
                            // The colour is taken by channel index, so a channel keeps its colour
                            // whichever others are selected. Name holds the channel index as text.
                            CapteurSeries.Color = new SolidColorBrush(Varglobales.listecouleur[i]);
                            CapteurSeries.LegendText = capteur;
                            CapteurSeries.ShowInLegend = true;
                            CapteurSeries.Name = i.ToString();
                            CapteurSeries.Tag = 0;
                            CapteurSeries.ToolTipText = "#YValue";
                            lechart.Series.Add(CapteurSeries);
                        }
                    }
                }
                // The X axis is clipped to the recording's slider limits: [0] is the start and [1]
                // is the end, both in seconds.
                lechart.AxesX[0].AxisMaximum = Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].Limitesslider[1];
                lechart.AxesX[0].AxisMinimum = Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].Limitesslider[0];
                Varglobales.legraph2D.grillegraph1.Children.Add(lechart);
                Varglobales.legraph2D.parametrernbgraphbinaire(10);
                // The current frame is recomputed and the bars and gradient are reactivated so the
                // 3D view shows live values again. The background image set by the bar analyses is
                // removed.
                Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].calculcapteursactuels(
                    Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].numtrameactuelle, true);
                Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].legraph3D.degradevisible(true);
                Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].legraph3D.bar3Dactive = true;
                Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].legraph3D.infocalc3Daffich.Background = null;
            }
        }

        /// <summary>
        /// Plots, for every recording from index 1, the mean of the nine sensors of each Winshoe
        /// over time, smoothed. The plotted window runs from Limitesslider[0] + decalagetempsbas to
        /// Limitesslider[0] + decalagetempshaut. Left-flagged Winshoes go to the top chart and the
        /// others to the bottom chart. With defaults of 0 the window is empty.
        /// </summary>
        public void moyennepressionparpiedtous(double decalagetempsbas = 0, double decalagetempshaut = 0, bool animation = true)
        {
            Chart lechartgauche = new ChartClassique(true, false);
            lechartgauche.Titles[0].Text = lemanagerderesources.GetString("moycaptdupied") + " " + lemanagerderesources.GetString("gauche");
            lechartgauche.AxesY[0].Title = lemanagerderesources.GetString(Unitedeforce);
            lechartgauche.AxesX[0].Title = lemanagerderesources.GetString("tempss");
            lechartgauche.AnimationEnabled = animation;

            Chart lechartdroit = new ChartClassique(true, false);
            lechartdroit.Titles[0].Text = lemanagerderesources.GetString("moycaptdupied") + " " + lemanagerderesources.GetString("droit");
            lechartdroit.AxesY[0].Title = lemanagerderesources.GetString(Unitedeforce);
            lechartdroit.AxesX[0].Title = lemanagerderesources.GetString("tempss");
            lechartdroit.AnimationEnabled = animation;

            // With an empty list, nothing is drawn and the grids keep their current charts.
            if (Varglobales.leswinshoesparenregistrements.Count > 0)
            {
                for (int k = 1; k < Varglobales.leswinshoesparenregistrements.Count; k++)
                {
                    unenregistrement monenregistrement = Varglobales.leswinshoesparenregistrements[k];

                    DataPointCollection laCollection = new DataPointCollection();
                    DataPointCollection laCollection2 = new DataPointCollection();
                    List<Double> valeursmoy = new List<double>();
                    List<Double> valeursmoy2 = new List<double>();
                    // Both bounds are measured from the slider start. For example, a start of 2 s
                    // with offsets 0.5 and 3 gives 2.5 to 5 s, which is samples 250 to 499 at 100
                    // Hz.
                    Double bornegauche = monenregistrement.Limitesslider[0] + decalagetempsbas;
                    Double bornedroite = monenregistrement.Limitesslider[0] + decalagetempshaut;

                    //left
                    //Doit faire attention à l'unité courbe unitaire ou courbe forces
                    for (int n = (int)(bornegauche * Varglobales.freqacq); n < (int)(bornedroite * Varglobales.freqacq); n++)
                    {
                        // Each row is copied from index 1 to skip the non-sensor column 0. The
                        // nine sensors are then averaged. Rows must hold at least ten values.
                        Double[] leinter = monenregistrement.LesWinshoes[0].listedatabytetraite[n];
                        Double[] listepression = new double[9];
                        Array.Copy(leinter, 1, listepression, 0, 9);

                        Double laval = listepression.moyenne();
                        laCollection.Add(new DataPoint
                        {
                            XValue = (double)laCollection.Count / Varglobales.freqacq,
                            YValue = laval
                        });
                        valeursmoy.Add(laval);

                    }

                    // A recording with no second-Winshoe data leaves valeursmoy2 empty, so its
                    // smoothed array and collection stay empty.
                    if (monenregistrement.LesWinshoes[1].listedatabytetraite.Count > 0)
                    {
                        for (int n = (int)(bornegauche * Varglobales.freqacq); n < (int)(bornedroite * Varglobales.freqacq); n++)
                        {
                            Double[] leinter = monenregistrement.LesWinshoes[1].listedatabytetraite[n];
                            Double[] listepression = new double[9];
                            Array.Copy(leinter, 1, listepression, 0, 9);
                            double laval = listepression.moyenne();
                            laCollection2.Add(new DataPoint
                            {
                                XValue = (double)laCollection2.Count / Varglobales.freqacq,
                                YValue = laval
                            });
                            valeursmoy2.Add(laval);

                        }
                    }

                    DataPointCollection laCollectionmob = new DataPointCollection();
                    DataPointCollection laCollectionmob2 = new DataPointCollection();
                    // Only the smoothed output of moymob2pass(10) is plotted. Its X values are
                    // again index divided by freqacq, counted from the window start.
                    Array listempress1 = valeursmoy.ToArray().moymob2pass(10);
                    Array listempress2 = valeursmoy2.ToArray().moymob2pass(10);
                    for (int j = 0; j < listempress1.Length; j++)
                    {
                        DataPoint lepoint = new DataPoint
                        {
                            XValue = (float)j / Varglobales.freqacq,
                            YValue = (double)listempress1.GetValue(j)
                        };
                        laCollectionmob.Add(lepoint);
                    }
                    for (int j = 0; j < listempress2.Length; j++)
                    {
                        laCollectionmob2.Add(new DataPoint
                        {
                            XValue = (float)j / Varglobales.freqacq,
                            YValue = (double)listempress2.GetValue(j)
                        });

                    }
                    SerieclassiqueLine pressionSeries = new SerieclassiqueLine(laCollectionmob, true);
                    // A "2P" recording yields two series (one per Winshoe). Any other mode yields
                    // only the first.
                    Int32 compte = 2;
                    if (Varglobales.leswinshoesparenregistrements[k].legraph3D.graphSurface.ModeActuelLoc != "2P") compte = 1;
                    for (int i = 0; i < compte; i++)
                    {
                        #region menu
                        if (i == 0) pressionSeries = new SerieclassiqueLine(laCollectionmob, true);
                        else pressionSeries = new SerieclassiqueLine(laCollectionmob2, true);
                        pressionSeries.RenderAs = RenderAs.Spline;
                        pressionSeries.LineThickness = 2;
                        pressionSeries.MarkerEnabled = false;
                        // The legend name is the 3D view's Tag followed by ")".
                        pressionSeries.Name = monenregistrement.legraph3D.Tag.ToString() + ")";
                        pressionSeries.ShowInLegend = true;
                        if (monenregistrement.LesWinshoes[i].lateralitecewinsh == "G")
                        {
                            // Colour is chosen by the 3D view's index. If that lookup throws, the
                            // series falls back to plain blue on the left-flagged side and red on
                            // the other.
                            try
                            {
                                pressionSeries.Color = new SolidColorBrush(Varglobales.listecouleur[monenregistrement.legraph3D.IndexDuGraph3D]);
                            }
                            catch (Exception)
                            {
                                pressionSeries.Color = new SolidColorBrush(Colors.Blue);
                            }
                            lechartgauche.Series.Add(pressionSeries);
                        }
                        else
                        {
                            try
                            {
                                pressionSeries.Color = new SolidColorBrush(Varglobales.listecouleur[monenregistrement.legraph3D.IndexDuGraph3D]); ;
                            }
                            catch (Exception)
                            {
                                pressionSeries.Color = new SolidColorBrush(Colors.Red);
                            }
                            lechartdroit.Series.Add(pressionSeries);
                        }
                        #endregion
                    }
                    // A chart holding exactly one series gets an extra hidden series with one
                    // point at (0, 0) and no legend entry. The check runs after each recording, so
                    // a lone series is always given this companion.
                    if (lechartgauche.Series.Count == 1)
                    {
                        DataSeries dataserieVide = new DataSeries();
                        dataserieVide.ShowInLegend = false;
                        DataPoint ledatapointvide = new DataPoint() { XValue = 0, YValue = 0 };
                        dataserieVide.DataPoints.Add(ledatapointvide);
                        lechartgauche.Series.Add(dataserieVide);
                    }
                    if (lechartdroit.Series.Count == 1)
                    {
                        DataSeries dataserieVide = new DataSeries();
                        dataserieVide.ShowInLegend = false;
                        DataPoint ledatapointvide = new DataPoint() { XValue = 0, YValue = 0 };
                        dataserieVide.DataPoints.Add(ledatapointvide);
                        lechartdroit.Series.Add(dataserieVide);
                    }
                    // Each recording's 3D view returns to the live display for its current frame,
                    // and the info panel backgrounds are removed.
                    monenregistrement.legraph3D.bar3Dactive = true;
                    monenregistrement.calculcapteursactuels(monenregistrement.numtrameactuelle, true); //Mise à jour pour que les pieds
                    monenregistrement.legraph3D.infocalc3Daffich.Background = null;
                    monenregistrement.legraph3D.suitsouris.Background = null;
                }

                // The grids are cleared and refilled only after all series are built, so a partly
                // built chart is never shown.
                Varglobales.legraph2D.grillegraph1.Children.Clear();
                Varglobales.legraph2D.grillegraph2.Children.Clear();
                Varglobales.legraph2D.modemanipulation = Modegraph.Modemanipulation.COURBETEMPS;
                Varglobales.legraph2D.modeanalyse = Modegraph.Modeanalyse.MOYPRESSIONPIED;
                Varglobales.legraph2D.grillegraph1.Children.Add(lechartgauche);
                Varglobales.legraph2D.grillegraph2.Children.Add(lechartdroit);
            }
        }

        /// <summary>
        /// Chooses the row layout from the modes of recordings 1 onward. If a "G" and a "D"
        /// recording are both present, or any recording is "2P", both rows are shown. Otherwise
        /// only "G" shows the top row and only "D" shows the bottom row. With no matching mode, the
        /// layout is left unchanged.
        /// </summary>
        public void gerernbgraph2D()
        {
            bool[] levisuel = { false, false, false };

            if (Varglobales.leswinshoesparenregistrements.Count > 0)
            {
                for (int i = 1; i < Varglobales.leswinshoesparenregistrements.Count; i++)
                {
                    switch (Varglobales.leswinshoesparenregistrements[i].legraph3D.graphSurface.ModeActuelLoc)
                    {
                        case ("2P"):
                            levisuel[2] = true;
                            break;
                        case ("D"):
                            levisuel[1] = true;
                            break;
                        case ("G"):
                            levisuel[0] = true;
                            break;
                    }
                }
                // In C#, & binds tighter than |, so this reads as (G and D) or 2P. For example,
                // one "G" recording plus one "D" recording gives code 11.
                if ((levisuel[0] & levisuel[1] | levisuel[2]) == true)
                    parametrernbgraphbinaire(11);
                else
                    if (levisuel[0] == true)
                        parametrernbgraphbinaire(10);
                    else if (levisuel[1] == true) parametrernbgraphbinaire(1);
            }
        }

        /// <summary>
        /// Builds one activation-time bar series (in seconds) for Winshoe numwinshoe of a recording
        /// over the given window. It also writes each time into the 3D channel array as a fraction
        /// of the whole recording length. The returned series has no colour and is not yet attached
        /// to a chart. Calling it resets the row layout to code 10.
        /// </summary>
        public DataSeries tempspressioncomp(unenregistrement cetenregistrement
            , int numwinshoe, double decalagetempsbas, double decalagetempshaut)
        {
            #region BargraphComplexe
            Varglobales.legraph2D.parametrernbgraphbinaire(10);
            DataPointCollection maxCollection = new DataPointCollection();
            for (int i = 1; i < 10; i++)
            {
                int combientpsactiv = tempsactivcapteur(cetenregistrement, numwinshoe, i, Varglobales.seuilmintraitement, decalagetempsbas, decalagetempshaut);
                DataPoint ledp = new DataPoint()
                {
                    XValue = i,
                    YValue = combientpsactiv / Varglobales.freqacq
                };
                if (numwinshoe == 1) ledp.Name = i.ToString();
                else ledp.Name = (i + 9).ToString();
                ledp.MouseLeftButtonUp += new MouseButtonEventHandler(MainWinshoe.main.dataPoint_MouseLeftButtonUp);
                ledp.MouseEnter += new EventHandler<MouseEventArgs>(MainWinshoe.main.ledatapoint_MouseEnter);
                ledp.MouseLeave += new EventHandler<MouseEventArgs>(MainWinshoe.main.ledatapoint_MouseLeave);
                // Tag carries the 3D view's Tag as a 16-bit integer. Convert.ToInt16 throws if
                // that Tag is not numeric.
                ledp.Tag = Convert.ToInt16(cetenregistrement.legraph3D.Tag);
                maxCollection.Add(ledp);
                // The 3D value is the active time divided by the total recorded duration,
                // multiplied by Valmaxechelle3D. For example, 0.5 s active out of 200 samples at
                // 100 Hz (2 s) gives 0.25 × Valmaxechelle3D.
                cetenregistrement.legraph3D.graphSurface.parametrecapteurloc.valeurcapt[(i - 1) +
                    cetenregistrement.LesWinshoes[numwinshoe - 1].indexdebvoie] =
                    (Int32)((maxCollection[i - 1].YValue / ((double)cetenregistrement.LesWinshoes[numwinshoe - 1].listedatabytetraite.Count / Varglobales.freqacq))
                    * cetenregistrement.paracapteursCetEnregistrement.Valmaxechelle3D);

            }
            SerieClassiqueBar maxSeries = new SerieClassiqueBar(maxCollection);
            maxSeries.RenderAs = RenderAs.StackedColumn;
            maxSeries.Name = lemanagerderesources.GetString("mesure") + " :" + cetenregistrement.legraph3D.Tag.ToString();
            return maxSeries;
            #endregion
        }
        /// <summary>
        /// Links the animatable dependency property to the layout. Each new value, including every
        /// animation frame, becomes the star height of row 1 of grillegraphGal. This requires that
        /// the grid already has two rows.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == AnimatableGridHeightProperty)
                grillegraphGal.RowDefinitions[1].Height =
                    new GridLength((double)e.NewValue, GridUnitType.Star);

        }

        /// <summary>
        /// Registered with UserControl as owner and a default of 0.0. It exists only so that
        /// BeginAnimation has a double to drive the height of row 1 through OnPropertyChanged.
        /// </summary>
        public static readonly DependencyProperty AnimatableGridHeightProperty =
        DependencyProperty.Register("AnimatableGridHeight", typeof(double), typeof(UserControl), new PropertyMetadata(0.0d));

        /// <summary>
        /// Sets the two row heights of grillegraphGal from a code that reads as two binary digits
        /// (top, bottom). 11 gives both rows equal star height. 10 gives the top row all the space
        /// and the bottom row 0. 1 gives the bottom row all the space. Any other value does
        /// nothing. Without animation the row definitions are replaced. With animation the current
        /// rows are kept and AnimatableGridHeight is animated instead.
        /// </summary>
        public void parametrernbgraphbinaire(int nbgraph, bool animation = false)
        {
            RowDefinition row1 = new RowDefinition();
            RowDefinition row2 = new RowDefinition();

            switch (nbgraph)
            {
                case 11:
                    if (animation == false)
                    {
                        row1.Height = new GridLength(1, GridUnitType.Star);
                        row2.Height = new GridLength(1, GridUnitType.Star);
                        grillegraphGal.RowDefinitions.Clear();
                        grillegraphGal.RowDefinitions.Add(row1);
                        grillegraphGal.RowDefinitions.Add(row2);
                    }
                    else
                    {
                        // The animated 11 case runs only when exactly two rows exist and row 1 is
                        // collapsed to 0. Row 1 then grows from 0.5* to 1* over one second,
                        // slowing toward the end.
                        if (grillegraphGal.RowDefinitions.Count == 2)
                        {
                            if (grillegraphGal.RowDefinitions[1].Height.Value == 0 & animation == true)
                            {
                                DoubleAnimation doubleAnimation = new DoubleAnimation();
                                doubleAnimation.From = 0.5;
                                doubleAnimation.To = 1;
                                doubleAnimation.Duration = new Duration(new TimeSpan(0, 0, 0, 1, 0));
                                doubleAnimation.DecelerationRatio = 1;
                                this.BeginAnimation(AnimatableGridHeightProperty, doubleAnimation);
                            }
                        }
                    }
                    break;
                case 10:
                    // These fresh rows are used only in the non-animated branch.
                    row1.Height = new GridLength(1, GridUnitType.Star);
                    row2.Height = new GridLength(0, GridUnitType.Star);

                    if (animation == false)
                    {
                        grillegraphGal.RowDefinitions.Clear();
                        grillegraphGal.RowDefinitions.Add(row1);
                        grillegraphGal.RowDefinitions.Add(row2);
                    }
                    else
                    {
                        DoubleAnimation doubleAnimation = new DoubleAnimation();
                        // The animated 10 case starts only when row 1 is exactly 1*. It shrinks
                        // row 1 from 1* to 0* over one second, speeding up, and clears
                        // grillegraph2 when it completes. RowDefinitions[1] must exist, or the
                        // index throws.
                        if (grillegraphGal.RowDefinitions[1].Height.Value == 1 & animation == true)
                        {
                            doubleAnimation = new DoubleAnimation();
                            doubleAnimation.From = 1;
                            doubleAnimation.To = 0;
                            doubleAnimation.Duration = new Duration(new TimeSpan(0, 0, 0, 1, 0));
                            doubleAnimation.AccelerationRatio = 1;
                            // Completion clears the bottom chart, so it is dropped only after its
                            // row has fully collapsed.
                            doubleAnimation.Completed += new EventHandler(dblAnimation_Completed);
                            this.BeginAnimation(AnimatableGridHeightProperty, doubleAnimation);
                        }
                    }
                    break;
                case 1:
                    row1.Height = new GridLength(0, GridUnitType.Star);
                    row2.Height = new GridLength(1, GridUnitType.Star);
                    if (animation == false)
                    {
                        grillegraphGal.RowDefinitions.Clear();
                        grillegraphGal.RowDefinitions.Add(row1);
                        grillegraphGal.RowDefinitions.Add(row2);
                    }
                    else
                    {
                        // The animated 1 case starts only when row 0 is at 1*. It runs the same
                        // one-second 1-to-0 animation of AnimatableGridHeight as code 10, also
                        // clearing grillegraph2 at the end.
                        if (grillegraphGal.RowDefinitions[0].Height.Value == 1 & animation == true)
                        {
                            DoubleAnimation doubleAnimation = new DoubleAnimation();
                            doubleAnimation.From = 1;
                            doubleAnimation.To = 0;
                            doubleAnimation.Duration = new Duration(new TimeSpan(0, 0, 0, 1, 0));
                            doubleAnimation.AccelerationRatio = 1;
                            doubleAnimation.Completed += new EventHandler(dblAnimation_Completed);
                            this.BeginAnimation(AnimatableGridHeightProperty, doubleAnimation);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Runs when a collapsing animation ends and empties the bottom grid cell.
        /// </summary>
        void dblAnimation_Completed(object sender, EventArgs e)
        {
            grillegraph2.Children.Clear();
        }

        /// <summary>
        /// Draws the per-sensor mean force of every recording from index 1 as bars. The means come
        /// from moyenndatacapteur over the analysis slider window. The raw means are written into
        /// the 3D channel array, and every 3D view is switched to bar mode 0. The top chart
        /// receives first Winshoes flagged "G". The bottom chart receives other first Winshoes and
        /// the second Winshoes of "2P" recordings.
        /// </summary>
        public void moyenneparcaptfunctous(bool animation = true)
        {
            Varglobales.legraph2D.modemanipulation = Modegraph.Modemanipulation.BARGRAPH;
            Varglobales.legraph2D.modeanalyse = Modegraph.Modeanalyse.MOYPRESSCAPT;
            Varglobales.legraph2D.grillegraph1.Children.Clear();
            Chart lechart = new ChartClassique(true, false);
            lechart.AnimationEnabled = animation;
            var l = lechart.Legends[0];
            l.DockInsidePlotArea = false;
            lechart.AnimationEnabled = animation;
            lechart.Titles[0].Text = lemanagerderesources.GetString("moyparcapt") + " " + lemanagerderesources.GetString("piedgauche");
            lechart.AxesY[0].Title = lemanagerderesources.GetString(Unitedeforce);
            lechart.AxesX[0].Title = lemanagerderesources.GetString("numcapt");
            Varglobales.legraph2D.grillegraph2.Children.Clear();

            Chart lechart2 = new ChartClassique(true, false);
            lechart2.AnimationEnabled = animation;
            var l2 = lechart2.Legends[0];
            l2.DockInsidePlotArea = false;
            lechart2.Titles[0].Text = lemanagerderesources.GetString("moyparcapt") + " " + lemanagerderesources.GetString("pieddroit");
            lechart2.AxesY[0].Title = lemanagerderesources.GetString(Unitedeforce);
            lechart2.AxesX[0].Title = lemanagerderesources.GetString("numcapt");
            for (int k = 1; k < Varglobales.leswinshoesparenregistrements.Count; k++)
            {
                #region Gauche
                unenregistrement monenregistrement = Varglobales.leswinshoesparenregistrements[k];
                DataPointCollection laCollection = new DataPointCollection();
                List<Double> maxcapteurs = new List<double>();
                for (int i = 1; i < 10; i++)
                {
                    // moyenndatacapteur ignores its threshold argument. The mean covers every
                    // sample in the analysis slider window.
                    double lemoyen = Varglobales.legraph2D.moyenndatacapteur(monenregistrement.LesWinshoes[0], i, 0);
                    maxcapteurs.Add(lemoyen);

                    DataPoint dp = new DataPoint()
                    {
                        XValue = i,
                        YValue = (Int32)lemoyen
                    };
                    // For the "forcepsi" unit the unrounded mean is kept. For other units it is
                    // truncated to an integer.
                    if (Unitedeforce == "forcepsi") dp = new DataPoint()
                        {
                            XValue = i,
                            YValue = lemoyen
                        };
                    dp.Name = i.ToString();
                    dp.Tag = Convert.ToInt16(monenregistrement.legraph3D.Tag);
                    dp.MouseLeftButtonUp += new MouseButtonEventHandler(MainWinshoe.main.dataPoint_MouseLeftButtonUp);
                    dp.MouseEnter += new EventHandler<MouseEventArgs>(MainWinshoe.main.ledatapoint_MouseEnter);
                    dp.MouseLeave += new EventHandler<MouseEventArgs>(MainWinshoe.main.ledatapoint_MouseLeave);
                    laCollection.Add(dp);
                }
                // Unlike the impulse views, these channel values are not rescaled to
                // Valmaxechelle3D. Each gets the mean truncated to an integer.
                for (int i = 0; i < 9; i++)
                {
                    monenregistrement.legraph3D.graphSurface.parametrecapteurloc.valeurcapt[
                        i + monenregistrement.LesWinshoes[0].indexdebvoie] = (Int32)maxcapteurs[i];
                }
                #endregion
                #region Droit
                SerieClassiqueBar lapression = new SerieClassiqueBar(laCollection);
                lapression.RenderAs = RenderAs.StackedColumn;
                lapression.Name = lemanagerderesources.GetString("mesure") + " :" + monenregistrement.legraph3D.Tag.ToString();


                // Placement follows the first Winshoe's laterality, as in impulsetous.
                if (Varglobales.leswinshoesparenregistrements[k].LesWinshoes[0].lateralitecewinsh == "G")
                {
                    lechart.Series.Add(lapression);
                }
                else
                {
                    lechart2.Series.Add(lapression);
                }
            }
            Varglobales.legraph2D.grillegraph1.Children.Add(lechart);
            #endregion

            Uri leuri = new Uri("pack://application:,,,/Images/pression-capteur-03.png");
            ImageBrush brush = new ImageBrush();
            brush.ImageSource = new BitmapImage(leuri);
            brush.Stretch = Stretch.Fill;

            for (int k = 1; k < Varglobales.leswinshoesparenregistrements.Count; k++)
            {
                unenregistrement monenregistrement = Varglobales.leswinshoesparenregistrements[k];

                DataPointCollection laCollection2 = new DataPointCollection();

                // The second Winshoe is used only for "2P" recordings. Its point names run from 10
                // to 18.
                if (monenregistrement.legraph3D.graphSurface.ModeActuelLoc == "2P")
                {
                    List<Double> maxcapteurs = new List<double>();
                    for (int i = 1; i < 10; i++)
                    {
                        double lemoyen = Varglobales.legraph2D.moyenndatacapteur(monenregistrement.LesWinshoes[1], i, 0);
                        maxcapteurs.Add(lemoyen);

                        DataPoint dp = new DataPoint()
                        {
                            XValue = i,
                            YValue = (Int32)lemoyen
                        };
                        if (Unitedeforce == "forcepsi") dp = new DataPoint()
                            {
                                XValue = i,
                                YValue = lemoyen
                            };
                        dp.Name = (i + 9).ToString();
                        dp.Tag = Convert.ToInt16(monenregistrement.legraph3D.Tag);
                        dp.MouseLeftButtonUp += new MouseButtonEventHandler(MainWinshoe.main.dataPoint_MouseLeftButtonUp);
                        dp.MouseEnter += new EventHandler<MouseEventArgs>(MainWinshoe.main.ledatapoint_MouseEnter);
                        dp.MouseLeave += new EventHandler<MouseEventArgs>(MainWinshoe.main.ledatapoint_MouseLeave);
                        laCollection2.Add(dp);
                    }
                    for (int i = 0; i < 9; i++)
                    {
                        monenregistrement.legraph3D.graphSurface.parametrecapteurloc.valeurcapt[
                           i + monenregistrement.LesWinshoes[1].indexdebvoie] = (Int32)maxcapteurs[i];
                    }
                }
                // Every recording in the loop gets its 3D view switched to bars with the gradient
                // shown, whether or not it had a second Winshoe.
                monenregistrement.legraph3D.cachercdp3D();
                monenregistrement.legraph3D.degradevisible(true);
                monenregistrement.legraph3D.bar3Dactive = false;
                monenregistrement.legraph3D.actualisertoutesbarres(0);

                Varglobales.leswinshoesparenregistrements[k].legraph3D.infocalc3Daffich.Background = brush;
                Varglobales.leswinshoesparenregistrements[k].legraph3D.suitsouris.Background = brush;

                if (monenregistrement.legraph3D.graphSurface.ModeActuelLoc == "2P")
                {
                    #region menu
                    SerieClassiqueBar lapression2b = new SerieClassiqueBar(laCollection2);
                    lapression2b.RenderAs = RenderAs.StackedColumn;
                    lapression2b.Name = lemanagerderesources.GetString("mesure") + " :" + monenregistrement.legraph3D.Tag.ToString();
                    lechart2.Series.Add(lapression2b);
                    #endregion
                }
            }
            // The bottom chart is attached only when it has a series, but grillegraph2 was already
            // cleared above.
            if (lechart2.Series.Count > 0)
            {
                lechart2.AnimationEnabled = animation;
                Varglobales.legraph2D.grillegraph2.Children.Add(lechart2);
            }
        }


        /// <summary>
        /// Shows per-sensor mean force (moyoumax 0) or maximum force (moyoumax 1) of one recording
        /// over the analysis slider window, with one bar series per Winshoe. Any other moyoumax
        /// value gives zeros and no chart title. The raw values are stored in each Winshoe's
        /// leregistreSemelle. The largest one drives GestionAnimationCapteur.
        /// </summary>
        public void MoyMaxparcaptfunc(unenregistrement cetenregistrement, Int32 moyoumax = 0, bool animation = true)
        {
            DataPointCollection gaucheCollection = new DataPointCollection();
            // force starts at -1 and is raised to the largest sensor value on either Winshoe, so
            // all-zero data ends at 0.
            double force = -1;
            List<double> maxcapteursgauche = new List<double>();

            for (int i = 1; i < 10; i++)
            {
                double lemoyen = 0;
                // A sensor flagged inactive keeps 0 without reading its data.
                if (cetenregistrement.legraph3D.graphSurface.parametrecapteurloc.lescapteursactifs[
                    i - 1 + cetenregistrement.LesWinshoes[0].indexdebvoie])
                {
                    if (moyoumax == 0) lemoyen =
                        Varglobales.legraph2D.moyenndatacapteur(cetenregistrement.LesWinshoes[0], i, 0);
                    if (moyoumax == 1) lemoyen = Varglobales.legraph2D.maxdatacapteur(cetenregistrement.LesWinshoes[0], i, 0);
                }

                maxcapteursgauche.Add(lemoyen);

                DataPoint dp = new DataPoint()
                {
                    XValue = i,
                    YValue = (Int32)lemoyen
                };
                if (Unitedeforce == "forcepsi") dp = new DataPoint()
                    {
                        XValue = i,
                        YValue = lemoyen
                    };
                dp.Name = i.ToString();
                dp.MouseLeftButtonUp += new MouseButtonEventHandler(MainWinshoe.main.dataPoint_MouseLeftButtonUp);
                dp.MouseEnter += new EventHandler<MouseEventArgs>(MainWinshoe.main.ledatapoint_MouseEnter);
                dp.MouseLeave += new EventHandler<MouseEventArgs>(MainWinshoe.main.ledatapoint_MouseLeave);
                gaucheCollection.Add(dp);
            }
            // ValeurDesCapteurs receives the unscaled values. Index i here matches sensor i + 1
            // above.
            for (int i = 0; i < 9; i++)
            {
                cetenregistrement.LesWinshoes[0].leregistreSemelle.ValeurDesCapteurs[i] = maxcapteursgauche[i];
                if (maxcapteursgauche[i] > force) force = maxcapteursgauche[i];
            }
            DataPointCollection droitCollection = new DataPointCollection();
            if (cetenregistrement.legraph3D.graphSurface.ModeActuelLoc == "2P")
            {
                List<double> maxcapteursdroit = new List<double>();
                for (int i = 1; i < 10; i++)
                {
                    double lemoyen = 0;
                    if (cetenregistrement.legraph3D.graphSurface.parametrecapteurloc.lescapteursactifs[
                        i - 1 + cetenregistrement.LesWinshoes[1].indexdebvoie])
                    {
                        if (moyoumax == 0) lemoyen =
                            Varglobales.legraph2D.moyenndatacapteur(cetenregistrement.LesWinshoes[1], i, 0);
                        if (moyoumax == 1) lemoyen = Varglobales.legraph2D.maxdatacapteur(cetenregistrement.LesWinshoes[1], i, 0);
                    }
                    maxcapteursdroit.Add(lemoyen);
                    DataPoint dp = new DataPoint()
                    {
                        XValue = i,
                        YValue = (Int32)lemoyen
                    };
                    dp.Name = (i + 9).ToString();
                    dp.MouseLeftButtonUp += new MouseButtonEventHandler(MainWinshoe.main.dataPoint_MouseLeftButtonUp);
                    dp.MouseEnter += new EventHandler<MouseEventArgs>(MainWinshoe.main.ledatapoint_MouseEnter);
                    dp.MouseLeave += new EventHandler<MouseEventArgs>(MainWinshoe.main.ledatapoint_MouseLeave);

                    droitCollection.Add(dp);
                }
                for (int i = 0; i < 9; i++)
                {
                    cetenregistrement.LesWinshoes[1].leregistreSemelle.ValeurDesCapteurs[i] = maxcapteursdroit[i];
                    if (maxcapteursdroit[i] > force) force = maxcapteursdroit[i];
                }
            }
            // The 3D view leaves live mode (centre of pressure hidden, bars inactive, barycentre
            // hidden) before GestionAnimationCapteur redraws it from the stored values.
            cetenregistrement.legraph3D.cachercdp3D();
            cetenregistrement.legraph3D.degradevisible(true);
            cetenregistrement.legraph3D.bar3Dactive = false;
            cetenregistrement.lasurfaceforce.SurfForceVM.Bary3Dvisible = false;

            // new List<Winshoe>(...) copies only the list. The Winshoe objects, including the
            // ValeurDesCapteurs just written, are the same instances.
            cetenregistrement.GestionAnimationCapteur(new List<Winshoe>(cetenregistrement.LesWinshoes), cetenregistrement.VisuType
                , force);

            Varglobales.legraph2D.grillegraph1.Children.Clear();
            Varglobales.legraph2D.modemanipulation = Modegraph.Modemanipulation.BARGRAPH;
            // The analysis mode records which of the two statistics is shown.
            Varglobales.legraph2D.modeanalyse = (moyoumax == 1) ? Modegraph.Modeanalyse.MAXPRESSIONCAPT : Modegraph.Modeanalyse.MOYPRESSCAPT;
            Chart lechart = new ChartClassique(true, false);
            lechart.AnimationEnabled = animation;
            if (moyoumax == 0) lechart.Titles[0].Text = lemanagerderesources.GetString("moyparcapt");
            if (moyoumax == 1) lechart.Titles[0].Text = lemanagerderesources.GetString("maxparcapt");
            lechart.AxesY[0].Title = lemanagerderesources.GetString(Unitedeforce);
            lechart.AxesX[0].Title = lemanagerderesources.GetString("numcapt");
            SerieClassiqueBar lapression = new SerieClassiqueBar(gaucheCollection);
            lapression.MarkerEnabled = false;
            // Series colour follows laterality: blue when flagged "G", red otherwise. Alpha 200 is
            // used for the first Winshoe and 150 for the second, so overlapping bars stay
            // distinguishable.
            if (cetenregistrement.LesWinshoes[0].lateralitecewinsh == "G")
            {
                lapression.Name = lemanagerderesources.GetString("piedgauche");
                lapression.Color = new SolidColorBrush(Color.FromArgb(200, 0, 0, 255));
            }
            else
            {
                lapression.Name = lemanagerderesources.GetString("pieddroit");
                lapression.Color = new SolidColorBrush(Color.FromArgb(200, 255, 0, 0));
            }

            lechart.Series.Add(lapression);
            if (cetenregistrement.legraph3D.graphSurface.ModeActuelLoc == "2P")
            {
                lapression = new SerieClassiqueBar(droitCollection);
                if (cetenregistrement.LesWinshoes[1].lateralitecewinsh == "G")
                {
                    lapression.Name = lemanagerderesources.GetString("piedgauche");
                    lapression.Color = new SolidColorBrush(Color.FromArgb(150, 0, 0, 255));
                }
                else
                {
                    lapression.Name = lemanagerderesources.GetString("pieddroit");
                    lapression.Color = new SolidColorBrush(Color.FromArgb(150, 255, 0, 0));
                }
                lechart.Series.Add(lapression);
            }
            Varglobales.legraph2D.grillegraph1.Children.Add(lechart);
        }
        /// <summary>
        /// Plots the smoothed mean of the nine sensors over the whole recording for both Winshoes
        /// of one recording in a single chart, then clips the view to the slider limits. Nothing
        /// happens when the global list is empty.
        /// </summary>
        public void moyennepressionparpied(unenregistrement cetenregistrement, bool animation = true)
        {
            if (Varglobales.leswinshoesparenregistrements.Count > 0)
            {
                Chart lechart = new ChartClassique(true, true);
                lechart.Titles[0].Text = lemanagerderesources.GetString("moycaptpied");
                lechart.AxesY[0].Title = lemanagerderesources.GetString(Unitedeforce);
                lechart.AxesX[0].Title = lemanagerderesources.GetString("tempss");
                lechart.AnimationEnabled = animation;

                DataPointCollection laCollection = new DataPointCollection();
                DataPointCollection laCollection2 = new DataPointCollection();
                List<Double> valeursmoy = new List<double>();
                List<Double> valeursmoy2 = new List<double>();

                //Doit faire attention à l'unité courbe unitaire ou courbe forces
                foreach (Double[] leinter in cetenregistrement.LesWinshoes[0].listedatabytetraite)
                {
                    Double[] listepression = new double[9];
                    Array.Copy(leinter, 1, listepression, 0, 9);

                    Double laval = listepression.moyenne();
                    laCollection.Add(new DataPoint
                    {
                        XValue = (double)laCollection.Count / Varglobales.freqacq,
                        YValue = laval
                    });
                    valeursmoy.Add(laval);

                }

                // The second Winshoe is iterated unconditionally. If it has no rows, its series
                // ends up empty but is still added.
                foreach (Array leinter in cetenregistrement.LesWinshoes[1].listedatabytetraite)
                {
                    Double[] listepression = new double[9];
                    Array.Copy(leinter, 1, listepression, 0, 9);
                    double laval = listepression.moyenne();
                    laCollection2.Add(new DataPoint
                    {
                        XValue = (double)laCollection2.Count / Varglobales.freqacq,
                        YValue = laval
                    });
                    valeursmoy2.Add(laval);

                }

                DataPointCollection laCollectionmob = new DataPointCollection();
                DataPointCollection laCollectionmob2 = new DataPointCollection();
                Array listempress1 = valeursmoy.ToArray().moymob2pass(10);
                Array listempress2 = valeursmoy2.ToArray().moymob2pass(10);
                for (int j = 0; j < listempress1.Length; j++)
                {
                    DataPoint lepoint = new DataPoint
                    {
                        XValue = (float)j / Varglobales.freqacq,
                        YValue = (double)listempress1.GetValue(j)
                    };
                    laCollectionmob.Add(lepoint);
                }
                for (int j = 0; j < listempress2.Length; j++)
                {
                    laCollectionmob2.Add(new DataPoint
                    {
                        XValue = (float)j / Varglobales.freqacq,
                        YValue = (double)listempress2.GetValue(j)
                    });

                }
                SerieclassiqueLine pressionSeries = new SerieclassiqueLine(laCollectionmob, true);
                // Both Winshoes are always charted. Name and colour follow each one's laterality:
                // blue for "G", red otherwise.
                for (int i = 0; i < 2; i++)
                {
                    if (i == 0) pressionSeries = new SerieclassiqueLine(laCollectionmob, true);
                    else pressionSeries = new SerieclassiqueLine(laCollectionmob2, true);
                    if (cetenregistrement.LesWinshoes[i].lateralitecewinsh == "G")
                    {
                        pressionSeries.Name = lemanagerderesources.GetString("piedgauche");
                        pressionSeries.Color = new SolidColorBrush(Colors.Blue);
                    }
                    else
                    {
                        pressionSeries.Name = lemanagerderesources.GetString("pieddroit");
                        pressionSeries.Color = new SolidColorBrush(Colors.Red);
                    }
                    pressionSeries.RenderAs = RenderAs.Spline;
                    pressionSeries.LineThickness = 2;
                    pressionSeries.ToolTipText = "#YValue";
                    lechart.Series.Add(pressionSeries);
                }
                // Only the top row is shown. The chart is added after grillegraph1 is cleared.
                Varglobales.legraph2D.parametrernbgraphbinaire(10);
                Varglobales.legraph2D.grillegraph1.Children.Clear();
                Varglobales.legraph2D.modemanipulation = Modegraph.Modemanipulation.COURBETEMPS;
                Varglobales.legraph2D.modeanalyse = Modegraph.Modeanalyse.MOYPRESSIONPIED;
                Varglobales.legraph2D.grillegraph1.Children.Add(lechart);

                lechart.AxesX[0].AxisMaximum = cetenregistrement.Limitesslider[1];
                lechart.AxesX[0].AxisMinimum = cetenregistrement.Limitesslider[0];

                
            }
        }
        /// <summary>
        /// Shows per-sensor activation time in seconds of one recording over its full slider
        /// window, with both Winshoes in one chart. The times are then scaled against the largest
        /// time on either foot and sent to the 3D view of the recording at numgraph3Dactif. They
        /// are drawn as bars (VisuType 1) or through interpolerAfficher for other visual types.
        /// </summary>
        public void tempspression(unenregistrement cetenregistrement, bool animation = true)
        {
            Varglobales.legraph2D.parametrernbgraphbinaire(10);
            #region gauche
            DataPointCollection maxgauche = new DataPointCollection();
            for (int i = 1; i < 10; i++)
            {
                // The window is the recording's own slider range, [0] to [1] in seconds, passed as
                // absolute times to tempsactivcapteur.
                int combientpsactiv = tempsactivcapteur(cetenregistrement, 1, i, Varglobales.seuilmintraitement, cetenregistrement.Limitesslider[0], cetenregistrement.Limitesslider[1]);
                DataPoint ledp = new DataPoint()
                {
                    XValue = i,
                    YValue = combientpsactiv / Varglobales.freqacq
                };
                ledp.Name = i.ToString();
                ledp.MouseLeftButtonUp += new MouseButtonEventHandler(MainWinshoe.main.dataPoint_MouseLeftButtonUp);
                ledp.MouseEnter += new EventHandler<MouseEventArgs>(MainWinshoe.main.ledatapoint_MouseEnter);
                ledp.MouseLeave += new EventHandler<MouseEventArgs>(MainWinshoe.main.ledatapoint_MouseLeave);
                ledp.Tag = Convert.ToInt16(cetenregistrement.legraph3D.Tag);
                maxgauche.Add(ledp);
            }
            // cemax ends as the longest activation time across both Winshoes, so both feet share
            // one 3D scale.
            Double cemax = 0F;
            for (int i = 0; i < 9; i++)
            {
                if (maxgauche[i].YValue > cemax) cemax = maxgauche[i].YValue;
            }
            #endregion
            #region droit
            DataPointCollection maxdroit = new DataPointCollection();
            if (cetenregistrement.legraph3D.graphSurface.ModeActuelLoc == "2P")
            {
                for (int i = 1; i < 10; i++)
                {
                    int combientpsactiv = tempsactivcapteur(cetenregistrement, 2, i, Varglobales.seuilmintraitement, cetenregistrement.Limitesslider[0], cetenregistrement.Limitesslider[1]);
                    DataPoint ledp = new DataPoint()
                    {
                        XValue = i,
                        YValue = combientpsactiv / Varglobales.freqacq
                    };
                    ledp.Name = (i + 9).ToString();
                    ledp.MouseLeftButtonUp += new MouseButtonEventHandler(MainWinshoe.main.dataPoint_MouseLeftButtonUp);
                    ledp.MouseEnter += new EventHandler<MouseEventArgs>(MainWinshoe.main.ledatapoint_MouseEnter);
                    ledp.MouseLeave += new EventHandler<MouseEventArgs>(MainWinshoe.main.ledatapoint_MouseLeave);
                    ledp.Tag = Convert.ToInt16(cetenregistrement.legraph3D.Tag);
                    maxdroit.Add(ledp);

                }
                for (int i = 0; i < 9; i++)
                {
                    if (maxdroit[i].YValue > cemax) cemax = maxdroit[i].YValue;
                }
            }
            #endregion
            Varglobales.legraph2D.grillegraph1.Children.Clear();
            Varglobales.legraph2D.modemanipulation = Modegraph.Modemanipulation.BARGRAPH;
            Varglobales.legraph2D.modeanalyse = Modegraph.Modeanalyse.TEMPSACTIVATION;
            Chart lechart = new ChartClassique(true, false);
            lechart.Titles[0].Text = lemanagerderesources.GetString("duractivcapteurs");
            lechart.AxesY[0].Title = lemanagerderesources.GetString("tempss");
            lechart.AxesX[0].Title = lemanagerderesources.GetString("numcapt");
            // The series flagged "G" is added before the other one, whichever Winshoe it comes
            // from.
            SerieClassiqueBar lapressionGauche = new SerieClassiqueBar(maxgauche);
            if (cetenregistrement.LesWinshoes[0].lateralitecewinsh == "G")
            {
                lapressionGauche.Name = lemanagerderesources.GetString("piedgauche");
                lapressionGauche.Color = new SolidColorBrush(Color.FromArgb(200, 0, 0, 255));
            }
            else
            {
                lapressionGauche.Name = lemanagerderesources.GetString("pieddroit");
                lapressionGauche.Color = new SolidColorBrush(Color.FromArgb(200, 255, 0, 0));
            }
            if (cetenregistrement.legraph3D.graphSurface.ModeActuelLoc == "2P")
            {
                SerieClassiqueBar lapressionDroit = new SerieClassiqueBar(maxdroit);
                if (cetenregistrement.LesWinshoes[1].lateralitecewinsh == "G")
                {
                    lapressionDroit.Name = lemanagerderesources.GetString("piedgauche");
                    lapressionDroit.Color = new SolidColorBrush(Color.FromArgb(200, 0, 0, 255));
                    lechart.Series.Add(lapressionDroit);
                    lechart.Series.Add(lapressionGauche);
                }
                else
                {
                    lapressionDroit.Name = lemanagerderesources.GetString("pieddroit");
                    lapressionDroit.Color = new SolidColorBrush(Color.FromArgb(200, 255, 0, 0));
                    lechart.Series.Add(lapressionGauche);
                    lechart.Series.Add(lapressionDroit);
                }
            }
            else lechart.Series.Add(lapressionGauche);
            lechart.AnimationEnabled = animation;
            Varglobales.legraph2D.grillegraph1.Children.Add(lechart);

            //Maintenant 2D envoyé en 3D
            List<Winshoe> Winsh1 = new List<Winshoe>();
            // Values go to the recording at numgraph3Dactif, while the active flags and
            // Valmaxechelle3D are read from cetenregistrement. An inactive sensor gets 0 in both
            // the channel array and ValeurDesCapteurs.
            for (int i = 0; i < 9; i++)
            {
                if (cetenregistrement.legraph3D.graphSurface.parametrecapteurloc.lescapteursactifs[i + Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].LesWinshoes[0].indexdebvoie])
                {
                    Double forLoc = 0;
                    if (cemax != 0)
                    {
                        // For example, 0.6 s against a cemax of 1.2 s with a scale of 1000 gives
                        // 500. A cemax of 0 leaves every value at 0.
                        forLoc = (maxgauche[i].YValue / cemax) *
                            cetenregistrement.paracapteursCetEnregistrement.Valmaxechelle3D;
                    }
                    Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].legraph3D.graphSurface.parametrecapteurloc.valeurcapt[
                        i + Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].LesWinshoes[0].indexdebvoie] = (Int32)forLoc;
                    // ValeurDesCapteurs keeps the unscaled seconds. Only valeurcapt is scaled.
                    Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].LesWinshoes[0].leregistreSemelle.ValeurDesCapteurs[i] = maxgauche[i].YValue;
                }
                else
                {
                    Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].legraph3D.graphSurface.parametrecapteurloc.valeurcapt[
                        i + Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].LesWinshoes[0].indexdebvoie] = 0;
                    Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].LesWinshoes[0].leregistreSemelle.ValeurDesCapteurs[i] = 0;
                }
            }
            Winsh1.Add(Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].LesWinshoes[0]);
            if (cetenregistrement.legraph3D.graphSurface.ModeActuelLoc == "2P")
            {
                for (int i = 0; i < 9; i++)
                {
                    if (cetenregistrement.legraph3D.graphSurface.parametrecapteurloc.lescapteursactifs[i + Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].LesWinshoes[1].indexdebvoie])
                    {
                        Double forLoc = 0;
                        if (cemax != 0)
                        {
                            forLoc = (maxdroit[i].YValue / cemax) *
                            cetenregistrement.paracapteursCetEnregistrement.Valmaxechelle3D;
                        }
                        Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].legraph3D.graphSurface.parametrecapteurloc.valeurcapt[
                            i + Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].LesWinshoes[1].indexdebvoie] = (Int32)forLoc;
                        Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].LesWinshoes[1].leregistreSemelle.ValeurDesCapteurs[i] = maxdroit[i].YValue;

                    }
                    else
                    {
                        Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].legraph3D.graphSurface.parametrecapteurloc.valeurcapt[
                            i + Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].LesWinshoes[1].indexdebvoie] = 0;
                        Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].LesWinshoes[1].leregistreSemelle.ValeurDesCapteurs[i] = 0;

                    }
                }
                Winsh1.Add(Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].LesWinshoes[1]);
            }
            // VisuType 1 redraws the 3D bars in mode 1. Any other visual type sends the Winshoes
            // gathered in Winsh1 to interpolerAfficher with cemax as the reference.
            if (Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].VisuType == 1)
            {
                Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].legraph3D.bar3Dactive = false;
                Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].legraph3D.cachercdp3D();
                Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].legraph3D.degradevisible(false);
                Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].legraph3D.actualisertoutesbarres(1);
            }
            else
            {
                Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].lasurfaceforce.interpolerAfficher(Winsh1, cemax, true, 1);
            }
        }

        /// <summary>
        /// Returns the largest value of sensor column lecapteur over the analysis slider window
        /// (changetempslider2), converted to samples. The seuil argument is not read. Because max
        /// starts at 0, negative samples are never returned. A window that starts before 0 or ends
        /// past the data count gives 0.
        /// </summary>
        public Double maxdatacapteur(Winshoe cewinshoe, int lecapteur, Double seuil)
        {
            // Slider values are in seconds. Multiplying by freqacq and truncating gives sample
            // indexes, for example 1.25 s at 100 Hz gives 125.
            int a = (int)(Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Value * Varglobales.freqacq);
            int b = (int)(Varglobales.Lanalysecontrol.changetempslider2.UpperSlider.Value * Varglobales.freqacq);
            Double max = 0;
            // The window [a, b) is used only if it starts at or after sample 0 and b does not
            // pass the data count. Otherwise nothing is scanned.
            if (a >= 0 & b <= cewinshoe.listedatabytetraite.Count)
            {
                for (int k = a; k < b; k++)
                {
                    if (cewinshoe.listedatabytetraite[k][lecapteur] > max)
                        max = cewinshoe.listedatabytetraite[k][lecapteur];
                }
            }
            return max;
        }
        /// <summary>
        /// Mean of one sensor column over the window of the analysis time slider
        /// (changetempslider2), not over any argument's window. It returns 0 when the window starts
        /// before 0 or runs past the data count.
        /// </summary>
        public Double moyenndatacapteur(Winshoe cewinshoe, int lecapteur, Double seuil)
        {
            double som = 0;
            double moyen = 0;
            int a = (int)(Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Value * Varglobales.freqacq);
            int b = (int)(Varglobales.Lanalysecontrol.changetempslider2.UpperSlider.Value * Varglobales.freqacq);
            if (a >= 0 & b <= cewinshoe.listedatabytetraite.Count)
            {
                for (int k = a; k < b; k++)
                {
                    som += cewinshoe.listedatabytetraite[k][lecapteur];
                }
                // The divisor is computed from the raw slider values, not from b - a. For example,
                // sliders at 0.505 and 1.0 s at 100 Hz scan 50 samples (50 to 99) but divide by
                // 49.5. Equal slider values give 0/0, which is NaN in double arithmetic.
                moyen = som / ((Varglobales.Lanalysecontrol.changetempslider2.UpperSlider.Value * Varglobales.freqacq) - (Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Value * Varglobales.freqacq));
            }
            return moyen;

        }

        /// <summary>
        /// Per-sensor impulse (mean force × active seconds) for one recording, with both Winshoes
        /// in one chart. The impulses are then scaled against the largest one and written into the
        /// recording's 3D channels and leregistreSemelle. As in impulsetous, the mean uses the
        /// analysis slider window, while the active time uses the recording's slider limits.
        /// </summary>
        public void impulse(unenregistrement cetenregistrement, bool animation = true)
        {
            #region gauche
            DataPointCollection maxgauche = new DataPointCollection();
            // All 3D bars are hidden before the new values are computed.
            cetenregistrement.legraph3D.cachertoutesbarres3D(false);
            List<byte> liste1 = new List<byte>();

            double tempsinter = 0;
            double moyenparcapt = 0;

            for (int i = 1; i < 10; i++)
            {
                moyenparcapt = moyenndatacapteur(cetenregistrement.LesWinshoes[0], i, 100);
                // tempsactivcapteur returns 0 for an inactive sensor, so such a sensor's impulse
                // is 0 whatever its mean.
                tempsinter = tempsactivcapteur(cetenregistrement, 1, i, Varglobales.seuilmintraitement, cetenregistrement.Limitesslider[0], cetenregistrement.Limitesslider[1]) / Varglobales.freqacq;
                DataPoint ledp = new DataPoint()
                {
                    XValue = i,
                    YValue = (Int32)(moyenparcapt * tempsinter)
                };
                ledp.Name = i.ToString();
                ledp.MouseLeftButtonUp += new MouseButtonEventHandler(MainWinshoe.main.dataPoint_MouseLeftButtonUp);
                ledp.MouseEnter += new EventHandler<MouseEventArgs>(MainWinshoe.main.ledatapoint_MouseEnter);
                ledp.MouseLeave += new EventHandler<MouseEventArgs>(MainWinshoe.main.ledatapoint_MouseLeave);
                maxgauche.Add(ledp);
            }
            // maxCapteur is an integer maximum shared by both Winshoes. It starts at 0, so
            // negative impulses never become the reference.
            Int32 maxCapteur = 0;
            for (int i = 0; i < 9; i++)
            {
                if (maxgauche[i].YValue > maxCapteur) maxCapteur = (Int32)maxgauche[i].YValue;
            }
            #endregion
            #region droit
            DataPointCollection maxdroit = new DataPointCollection();
            if (cetenregistrement.legraph3D.graphSurface.ModeActuelLoc == "2P")
            {
                for (int i = 1; i < 10; i++)
                {
                    moyenparcapt = moyenndatacapteur(cetenregistrement.LesWinshoes[1], i, 100);
                    tempsinter = tempsactivcapteur(cetenregistrement, 2, i, Varglobales.seuilmintraitement, cetenregistrement.Limitesslider[0], cetenregistrement.Limitesslider[1]) / Varglobales.freqacq;
                    DataPoint ledp = new DataPoint()
                    {
                        XValue = i,
                        YValue = (Int32)(moyenparcapt * tempsinter)
                    };
                    ledp.Name = (i + 9).ToString();
                    ledp.MouseLeftButtonUp += new MouseButtonEventHandler(MainWinshoe.main.dataPoint_MouseLeftButtonUp);
                    ledp.MouseEnter += new EventHandler<MouseEventArgs>(MainWinshoe.main.ledatapoint_MouseEnter);
                    ledp.MouseLeave += new EventHandler<MouseEventArgs>(MainWinshoe.main.ledatapoint_MouseLeave);
                    maxdroit.Add(ledp);
                }
                for (int i = 0; i < 9; i++)
                {
                    if (maxdroit[i].YValue > maxCapteur) maxCapteur = (Int32)maxdroit[i].YValue;
                }
            }
            #endregion
            Varglobales.legraph2D.grillegraph1.Children.Clear();
            Varglobales.legraph2D.modemanipulation = Modegraph.Modemanipulation.BARGRAPH;
            Varglobales.legraph2D.modeanalyse = Modegraph.Modeanalyse.IMPULSE;
            Chart lechart = new ChartClassique(true, false);
            lechart.AnimationEnabled = animation;
            lechart.Titles[0].Text = lemanagerderesources.GetString("impulsechaquecapt");
            lechart.AxesY[0].Title = lemanagerderesources.GetString("impulsetp") + " (" + Unitepourgraph + ".s)";
            lechart.AxesX[0].Title = lemanagerderesources.GetString("numcapt");
            SerieClassiqueBar lapressionGauche = new SerieClassiqueBar(maxgauche);
            if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].lateralitecewinsh == "G")
            {
                lapressionGauche.Name = lemanagerderesources.GetString("piedgauche");
                lapressionGauche.Color = new SolidColorBrush(Color.FromArgb(200, 0, 0, 255));
            }
            else
            {
                lapressionGauche.Name = lemanagerderesources.GetString("pieddroit");
                lapressionGauche.Color = new SolidColorBrush(Color.FromArgb(200, 255, 0, 0));
            }
            lechart.Series.Add(lapressionGauche);
            if (cetenregistrement.legraph3D.graphSurface.ModeActuelLoc == "2P")
            {
                SerieClassiqueBar lapressionDroit = new SerieClassiqueBar(maxdroit);
                if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].lateralitecewinsh == "G")
                {
                    lapressionDroit.Name = lemanagerderesources.GetString("piedgauche");
                    lapressionDroit.Color = new SolidColorBrush(Color.FromArgb(150, 0, 0, 255));
                }
                else
                {
                    lapressionDroit.Name = lemanagerderesources.GetString("pieddroit");
                    lapressionDroit.Color = new SolidColorBrush(Color.FromArgb(150, 255, 0, 0));
                }
                lechart.Series.Add(lapressionDroit);
            }
            Varglobales.legraph2D.grillegraph1.Children.Add(lechart);

            //Maintenant 2D envoyé en 3D
            List<Winshoe> Winsh1 = new List<Winshoe>();
            // Scaling example: an impulse of 120 against a maximum of 480 with a scale of 1000
            // gives 250. ValeurDesCapteurs keeps the unscaled impulse.
            for (int i = 0; i < 9; i++)
            {
                Double forLoc = 0;
                if (maxCapteur != 0)
                {
                    forLoc = (maxgauche[i].YValue / maxCapteur) *
                        cetenregistrement.paracapteursCetEnregistrement.Valmaxechelle3D;
                }
                cetenregistrement.legraph3D.graphSurface.parametrecapteurloc.valeurcapt[
                    i + cetenregistrement.LesWinshoes[0].indexdebvoie] = (Int32)forLoc;
                cetenregistrement.LesWinshoes[0].leregistreSemelle.ValeurDesCapteurs[i] = maxgauche[i].YValue;
            }
            Winsh1.Add(cetenregistrement.LesWinshoes[0]);
            if (cetenregistrement.legraph3D.graphSurface.ModeActuelLoc == "2P")
            {
                for (int i = 0; i < 9; i++)
                {
                    Double forLoc = 0;
                    if (maxCapteur != 0)
                    {
                        forLoc = (maxdroit[i].YValue / maxCapteur) * cetenregistrement.paracapteursCetEnregistrement.Valmaxechelle3D;
                    }
                    cetenregistrement.legraph3D.graphSurface.parametrecapteurloc.valeurcapt[
                        i + cetenregistrement.LesWinshoes[1].indexdebvoie] = (Int32)forLoc;
                    cetenregistrement.LesWinshoes[1].leregistreSemelle.ValeurDesCapteurs[i] = maxdroit[i].YValue;

                }
                Winsh1.Add(cetenregistrement.LesWinshoes[1]);
            }
            // The visual type is read from the recording at numgraph3Dactif, but the 3D update is
            // applied to cetenregistrement. Mode 2 matches impulsetous.
            if (Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].VisuType == 1)
            {
                cetenregistrement.legraph3D.bar3Dactive = false;
                cetenregistrement.legraph3D.cachercdp3D();
                cetenregistrement.legraph3D.degradevisible(false);
                cetenregistrement.legraph3D.actualisertoutesbarres(2);
            }
            else
            {
                cetenregistrement.lasurfaceforce.interpolerAfficher(Winsh1, maxCapteur, true, 2);
            }
        }
        /// <summary>
        /// Draws the combined centre-of-pressure path of both Winshoes over [tempsdebut, tempsfin)
        /// seconds on the chart already in grillegraph1. A hidden bubble marker at the path start
        /// may be added for later tracking. If either Winshoe has no data, the per-foot paths of
        /// cdpXYaffiche are drawn instead.
        /// </summary>
        public void barypapillon(unenregistrement cetenregistrement, double tempsdebut, double tempsfin
            , bool effacergraphique = true, bool creerboulesuiveuse = true)
        {
            Varglobales.legraph2D.modemanipulation = Modegraph.Modemanipulation.COURBE2D;
            DataPointCollection SerieADataRange = new DataPointCollection();
            DataPointCollection SerieBDataRange = new DataPointCollection();
            DataPointCollection SerieBaryDataRange = new DataPointCollection();
            if (cetenregistrement.LesWinshoes[0].listedatabytetraite.Count > 0 &
                cetenregistrement.LesWinshoes[1].listedatabytetraite.Count > 0)
            {
                List<Double> pression1 = new List<Double>();
                List<Double> pression2 = new List<Double>();
                for (int i = (int)(tempsdebut * Varglobales.freqacq); i < (int)(tempsfin * Varglobales.freqacq); i++)
                {
                    // The frame is recomputed before each barycentre and before valeurcapt[18] and
                    // [19] are read, so all three describe sample i. The false argument is the
                    // same one the other batch loops pass.
                    cetenregistrement.calculcapteursactuels(i, false);
                    DataPoint ledatapointA = Varglobales.barycentrepression(cetenregistrement, 1, i, Properties.Settings.Default.seuil);

                    SerieADataRange.Add(
                        new DataPoint()
                        {
                            XValue = ledatapointA.XValue,
                            YValue = cetenregistrement.legraph3D.graphSurface.parametrecapteurloc.nbcase.Y - ledatapointA.YValue
                        });

                    pression1.Add(cetenregistrement.legraph3D.graphSurface.parametrecapteurloc.valeurcapt[18]);

                    DataPoint ledatapointB = Varglobales.barycentrepression(cetenregistrement, 2, i, Properties.Settings.Default.seuil);
                    SerieBDataRange.Add(
                        new DataPoint()
                        {
                            XValue = ledatapointB.XValue,
                            YValue = cetenregistrement.legraph3D.graphSurface.parametrecapteurloc.nbcase.Y - ledatapointB.YValue
                        });
                    pression2.Add(cetenregistrement.legraph3D.graphSurface.parametrecapteurloc.valeurcapt[19]);
                }
                // Both lists grow by one point per sample, so the counts match and each combined
                // point pairs the same sample from both feet.
                if (SerieADataRange.Count == SerieBDataRange.Count)
                {
                    for (int i = 0; i < SerieADataRange.Count; i++)
                    {
                        DataPoint leDp;
                        // Each combined point is computed with the previous combined point as an
                        // extra input.
                        if (SerieBaryDataRange.Count > 0)
                        {
                            leDp = Varglobales.Bary2points((DataPoint)SerieADataRange[i], pression1[i],
                                (DataPoint)SerieBDataRange[i],
                                pression2[i], (DataPoint)SerieBaryDataRange.ElementAt(SerieBaryDataRange.Count - 1));
                        }
                        else
                        {
                            // The first combined point, which has no predecessor, is seeded with
                            // the fixed point (20, 25).
                            DataPoint fin = new DataPoint();
                            fin.XValue = 20;
                            fin.YValue = 25;
                            leDp = Varglobales.Bary2points((DataPoint)SerieADataRange[i], pression1[i],
                                (DataPoint)SerieBDataRange[i],
                                pression2[i], fin);
                        }
                        SerieBaryDataRange.Add(leDp);
                    }

                }
                if (effacergraphique) Varglobales.effacergraph(false);
                // This requires a chart at grillegraph1.Children[0]. When effacergraphique is
                // false, that chart must already be there, as in barypapillontous.
                Chart lechart = (Chart)Varglobales.legraph2D.grillegraph1.Children[0];
                lechart.IndicatorEnabled = false;
                lechart.Titles[0].Text = lemanagerderesources.GetString("positionbarytotal");
                //XValue = Medial, YValue = antero
                lechart.AxesX[0].AxisMinimum = 0;
                lechart.AxesX[0].AxisMaximum = 40;
                lechart.AxesX[0].Title = lemanagerderesources.GetString("xunit");
                lechart.AxesY[0].AxisMinimum = 0;
                lechart.AxesY[0].AxisMaximum = 50;
                lechart.AxesY[0].Title = lemanagerderesources.GetString("yunit");
                lechart.AxesX[0].ValueFormatString = "#0";


                SerieclassiqueLine bary2DSeries = new SerieclassiqueLine(SerieBaryDataRange, true);
                bary2DSeries.Tag = cetenregistrement.legraph3D.Tag;
                // The colour is picked by how many series the chart already holds, so each
                // recording added to a shared chart takes the next colour.
                bary2DSeries.Color = new SolidColorBrush(Varglobales.listecouleur.ElementAt(lechart.Series.Count));
                bary2DSeries.Name = cetenregistrement.legraph3D.Tag.ToString() + ")";
                // A recording whose 3D Tag is "0" is drawn without a legend entry.
                if (cetenregistrement.legraph3D.Tag.ToString() != "0")
                    bary2DSeries.ShowInLegend = true;
                else bary2DSeries.ShowInLegend = false;
                // With & binding tighter than |, the marker is created when creerboulesuiveuse is
                // set and either effacergraphique is true or the list holds fewer than 4 entries.
                if (creerboulesuiveuse
                    & (!effacergraphique & (Varglobales.leswinshoesparenregistrements.Count < 4) | effacergraphique))
                {

                    DataSeries markerSeries = new DataSeries();
                    markerSeries.RenderAs = RenderAs.Bubble;
                    markerSeries.Color = bary2DSeries.Color;
                    // The marker starts, hidden, at the first path point, with X truncated to a
                    // 16-bit integer. The window must contain at least one sample, or
                    // DataPoints[0] throws.
                    DataPoint markerDp = new DataPoint()
                    {
                        XValue = Convert.ToInt16(((DataSeries)bary2DSeries).DataPoints[0].XValue),
                        YValue = ((DataSeries)bary2DSeries).DataPoints[0].YValue
                    };
                    markerSeries.DataPoints.Add(markerDp);
                    markerSeries.MarkerBorderThickness = new System.Windows.Thickness(1);
                    markerSeries.MarkerBorderColor = new SolidColorBrush(Colors.Black);
                    markerSeries.MarkerEnabled = true;
                    markerSeries.MarkerSize = 15;
                    markerSeries.MarkerType = MarkerTypes.Circle;
                    markerSeries.MarkerColor = bary2DSeries.Color;
                    markerSeries.Name = "marqueur";
                    markerSeries.ShowInLegend = false;
                    markerSeries.Tag = cetenregistrement.legraph3D.Tag;
                    markerSeries.Visibility = System.Windows.Visibility.Hidden;
                    lechart.Series.Add(markerSeries);
                }
                else Varglobales.legraph2D.modemanipulation = Modegraph.Modemanipulation.NULL;
                lechart.AnimationEnabled = false;
                lechart.Series.Add(bary2DSeries);
                // A lone series gets a hidden companion with one point at (0, 0), as in
                // moyennepressionparpiedtous.
                if (lechart.Series.Count == 1)
                {
                    DataSeries dataserieVide = new DataSeries();
                    dataserieVide.ShowInLegend = false;
                    dataserieVide.DataPoints.Add(new DataPoint() { XValue = 0, YValue = 0 });
                    lechart.Series.Add(dataserieVide);
                }

            }
            else cdpXYaffiche(cetenregistrement, tempsdebut, tempsfin, effacergraphique);
        }

        #region experimental
        /// <summary>
        /// Plots, for entry 0 of the global list, the front-to-back barycentre position of each
        /// Winshoe against time. A trend line marks each foot's mean sensor position. The flipped Y
        /// values are also returned as two double arrays, first Winshoe then second. Both arrays
        /// are sized on the first Winshoe's sample count.
        /// </summary>
        public List<Array> Yft(bool animation = true)
        {
            Varglobales.legraph2D.modemanipulation = Modegraph.Modemanipulation.COURBETEMPS;
            Varglobales.legraph2D.modeanalyse = Modegraph.Modeanalyse.CDPYFT;

            List<Array> revenu = new List<Array>();
            Varglobales.legraph2D.parametrernbgraphbinaire(10);
            DataPointCollection SerieADataRange = new DataPointCollection();
            DataPointCollection SerieBDataRange = new DataPointCollection();
            Array x1 = Array.CreateInstance(typeof(double), Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite.Count);
            Array x2 = Array.CreateInstance(typeof(double), Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite.Count);
            for (int i = 0; i < Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite.Count; i++)
            {
                if (i < Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite.Count)
                {
                    Varglobales.leswinshoesparenregistrements[0].calculcapteursactuels(i, false);

                    DataPoint ledatapointA = Varglobales.barycentrepression(Varglobales.leswinshoesparenregistrements[0], 1, i, Properties.Settings.Default.seuil);

                    SerieADataRange.Add(
                        new DataPoint()
                        {
                            XValue = (double)i / Varglobales.freqacq,
                            YValue = Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.nbcase.Y - ledatapointA.YValue
                        });
                    x1.SetValue((double)(Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.nbcase.Y - ledatapointA.YValue), i);
                }


                // The second Winshoe contributes only for indexes it actually has. Past its end,
                // the second array keeps its default 0 values.
                if (i < Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].listedatabytetraite.Count)
                {
                    Varglobales.leswinshoesparenregistrements[0].calculcapteursactuels(i, false);

                    DataPoint ledatapointB = Varglobales.barycentrepression(Varglobales.leswinshoesparenregistrements[0], 2, i, Properties.Settings.Default.seuil);

                    SerieBDataRange.Add(
                        new DataPoint()
                        {
                            XValue = (double)i / Varglobales.freqacq,
                            YValue = Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.nbcase.Y - ledatapointB.YValue
                        });
                    x2.SetValue((double)(Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.nbcase.Y - ledatapointB.YValue), i);
                }
            }

            // effacergraph leaves a chart at Children[0], which is reused here instead of creating
            // a new one.
            Varglobales.effacergraph(false);
            Chart lechart = (Chart)Varglobales.legraph2D.grillegraph1.Children[0];
            lechart.Titles[0].Text = lemanagerderesources.GetString("depanteropostbary");
            lechart.AxesY[0].Title = lemanagerderesources.GetString("anteropostunit");
            lechart.AxesY[0].AxisMaximum = 50;
            lechart.AxesY[0].AxisMinimum = 0;
            lechart.AxesX[0].Title = lemanagerderesources.GetString("tempss");
            lechart.AxesX[0].ValueFormatString = "#.#";
            // lechart_Loaded hides the Y-axis labels once the chart is loaded.
            lechart.Loaded += new RoutedEventHandler(lechart_Loaded);
            lechart.AnimationEnabled = animation;

            //Indication du centre(milieu en y) du pied
            TrendLine myHLine = new TrendLine();
            myHLine.Orientation = System.Windows.Controls.Orientation.Horizontal;
            myHLine.LineColor = new SolidColorBrush(Colors.Black);
            myHLine.LineStyle = Visifire.Charts.LineStyles.Solid;
            myHLine.LineThickness = 2;
            myHLine.ToolTipText = "tooltip";
            double lapos = 0;
            // The reference line sits at the mean Y position of the Winshoe's nine sensors,
            // flipped against nbcase.Y the same way as the plotted points.
            for (int i = 0; i < 9; i++)
            {
                lapos += Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.positioncapt[
                    i + Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].indexdebvoie].Y * 1;
            }
            myHLine.Value = Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.nbcase.Y - (lapos / 9);
            lechart.TrendLines.Add(myHLine);
            if (Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.ModeActuelLoc == "2P")
            {
                Double lapos2 = 0;
                Visifire.Charts.TrendLine myHLine2 = new Visifire.Charts.TrendLine();
                myHLine2.Orientation = System.Windows.Controls.Orientation.Horizontal;
                myHLine2.LineColor = new SolidColorBrush(Colors.Black);
                myHLine2.LineStyle = Visifire.Charts.LineStyles.Solid;
                myHLine2.LineThickness = 2;
                for (int i = 0; i < 9; i++)
                {
                    lapos2 += Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.positioncapt[
                         i + Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].indexdebvoie].Y * 1;
                }
                myHLine2.Value = Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.nbcase.Y - (lapos2 / 9);
                lechart.TrendLines.Add(myHLine2);
            }
            Varglobales.legraph2D.modemanipulation = Modegraph.Modemanipulation.COURBETEMPS;
            Varglobales.legraph2D.modeanalyse = Modegraph.Modeanalyse.CDPYFT;

            SerieclassiqueLine pressionSeries1 = new SerieclassiqueLine(SerieADataRange, true);
            pressionSeries1.ShowInLegend = true;
            // The first series is labelled as the right foot only in single-foot "D" mode. The
            // second series is always added, even when empty.
            if (Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.ModeActuelLoc == "D")
            {
                pressionSeries1.LegendText = lemanagerderesources.GetString("pieddroit");
            }
            else
                pressionSeries1.LegendText = lemanagerderesources.GetString("piedgauche");
            pressionSeries1.Color = new SolidColorBrush(Colors.Blue);
            lechart.Series.Add(pressionSeries1);

            SerieclassiqueLine pressionSeries2 = new SerieclassiqueLine(SerieBDataRange, true);
            pressionSeries2.ShowInLegend = true;
            pressionSeries2.LegendText = lemanagerderesources.GetString("pieddroit");
            pressionSeries2.Color = new SolidColorBrush(Colors.Red);
            lechart.Series.Add(pressionSeries2);// End 2nd Graph


            lechart.AxesX[0].AxisMaximum = Varglobales.leswinshoesparenregistrements[0].Limitesslider[1];
            lechart.AxesX[0].AxisMinimum = Varglobales.leswinshoesparenregistrements[0].Limitesslider[0];
            // Entry 0 of the returned list is the first Winshoe's array and entry 1 the second's.
            revenu.Add(x1);
            revenu.Add(x2);
            return revenu;

        }

        /// <summary>
        /// Plots, for entry 0 of the global list, the side-to-side barycentre position of each
        /// Winshoe against time in a new top chart. A trend line marks each foot's mean sensor X
        /// position. X values are flipped against nbcase.X. The second Winshoe's series is added
        /// only in "2P" mode.
        /// </summary>
        public void Xft(bool animation = true)
        {
            Varglobales.legraph2D.modemanipulation = Modegraph.Modemanipulation.COURBETEMPS;
            Varglobales.legraph2D.modeanalyse = Modegraph.Modeanalyse.CDPXY;
            Varglobales.legraph2D.parametrernbgraphbinaire(10);
            DataPointCollection SerieADataRange = new DataPointCollection();
            DataPointCollection SerieBDataRange = new DataPointCollection();
            List<Int32> xz = new List<Int32>();
            List<Int32> xz2 = new List<Int32>();
            for (int i = 0; i < Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite.Count; i++)
            {
                if (i < Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite.Count)
                {
                    Varglobales.leswinshoesparenregistrements[0].calculcapteursactuels(i, false);

                    DataPoint ledatapointA = Varglobales.barycentrepression(Varglobales.leswinshoesparenregistrements[0], 1, i, Properties.Settings.Default.seuil);

                    SerieADataRange.Add(
                        new DataPoint()
                        {
                            XValue = (double)i / Varglobales.freqacq,
                            YValue = Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.nbcase.X - (double)ledatapointA.XValue
                        });
                }

                if (i < Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].listedatabytetraite.Count)
                {
                    Varglobales.leswinshoesparenregistrements[0].calculcapteursactuels(i, false);

                    DataPoint ledatapointB = Varglobales.barycentrepression(Varglobales.leswinshoesparenregistrements[0], 2, i, Properties.Settings.Default.seuil);

                    SerieBDataRange.Add(
                        new DataPoint()
                        {
                            XValue = (double)i / Varglobales.freqacq,
                            YValue = Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.nbcase.X - (double)ledatapointB.XValue
                        });
                }
            }
            Varglobales.legraph2D.grillegraph1.Children.Clear();
            Chart lechart = new ChartClassique(true, false);
            lechart.Titles[0].Text = lemanagerderesources.GetString("depmediolatbary");
            lechart.AxesY[0].Title = lemanagerderesources.GetString("mediolatunit");
            // "2P" mode doubles the Y range (40 instead of 20), presumably to fit both feet's
            // flipped X positions.
            if (Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.ModeActuelLoc == "2P")
            {
                lechart.AxesY[0].AxisMaximum = 40;
            }
            else
                lechart.AxesY[0].AxisMaximum = 20;
            lechart.AxesY[0].AxisMinimum = 0;
            lechart.Loaded += new RoutedEventHandler(lechart_Loaded);
            lechart.AxesX[0].Title = lemanagerderesources.GetString("tempss");
            lechart.AxesX[0].ValueFormatString = "#.#";
            lechart.AnimationEnabled = animation;

            //Indication du centre(milieu en x) du pied
            TrendLine myHLine = new TrendLine();
            myHLine.Orientation = System.Windows.Controls.Orientation.Horizontal;
            myHLine.LineColor = new SolidColorBrush(Colors.Black);
            myHLine.LineStyle = Visifire.Charts.LineStyles.Solid;
            myHLine.LineThickness = 2;
            double lapos = 0;
            for (int i = 0; i < 9; i++)
            {
                lapos += Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.positioncapt[
                    i + Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].indexdebvoie].X * 1;
            }
            myHLine.Value = Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.nbcase.X - (lapos / 9);
            lechart.TrendLines.Add(myHLine);
            if (Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.ModeActuelLoc == "2P")
            {
                Double lapos2 = 0;
                Visifire.Charts.TrendLine myHLine2 = new Visifire.Charts.TrendLine();
                myHLine2.Orientation = System.Windows.Controls.Orientation.Horizontal;
                myHLine2.LineColor = new SolidColorBrush(Colors.Black);
                myHLine2.LineStyle = Visifire.Charts.LineStyles.Solid;
                myHLine2.LineThickness = 2;
                for (int i = 0; i < 9; i++)
                {
                    lapos2 += Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.positioncapt[
                         i + Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].indexdebvoie].X * 1;
                }
                myHLine2.Value = Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.nbcase.X - (lapos2 / 9);
                lechart.TrendLines.Add(myHLine2);
            }
            SerieclassiqueLine pressionSeries1 = new SerieclassiqueLine(SerieADataRange, true);
            pressionSeries1.ShowInLegend = true;
            if (Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.ModeActuelLoc == "D")
            {
                pressionSeries1.LegendText = lemanagerderesources.GetString("pieddroit");
                pressionSeries1.Color = new SolidColorBrush(Colors.Red);
            }
            else
            {
                pressionSeries1.LegendText = lemanagerderesources.GetString("piedgauche");
                pressionSeries1.Color = new SolidColorBrush(Colors.Blue);
            }
            lechart.Series.Add(pressionSeries1);
            #region  2eme Graph
            if (Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.ModeActuelLoc == "2P")
            {
                SerieclassiqueLine pressionSeries2 = new SerieclassiqueLine(SerieBDataRange, true);
                pressionSeries2.ShowInLegend = true;
                pressionSeries2.LegendText = lemanagerderesources.GetString("pieddroit");
                pressionSeries2.Color = new SolidColorBrush(Colors.Red);
                lechart.Series.Add(pressionSeries2);// End 2nd Graph
            }
            #endregion
            // The analysis mode ends as CDPXFT, replacing the CDPXY value set at the start.
            Varglobales.legraph2D.modemanipulation = Modegraph.Modemanipulation.COURBETEMPS;
            Varglobales.legraph2D.modeanalyse = Modegraph.Modeanalyse.CDPXFT;
            Varglobales.legraph2D.grillegraph1.Children.Add(lechart);
            // The chart is attached before its X range is clipped to the slider limits of entry 0.
            lechart.AxesX[0].AxisMaximum = Varglobales.leswinshoesparenregistrements[0].Limitesslider[1];
            lechart.AxesX[0].AxisMinimum = Varglobales.leswinshoesparenregistrements[0].Limitesslider[0];

        }
        #endregion

        /// <summary>
        /// Hides the Y-axis labels once a chart has loaded. Yft and Xft attach it. AxisLabels may
        /// still be null at that point, in which case nothing is changed.
        /// </summary>
        void lechart_Loaded(object sender, RoutedEventArgs e)
        {
            Chart chart = sender as Chart;
            if (chart.AxesY[0].AxisLabels != null)
            {
                chart.AxesY[0].AxisLabels.Enabled = false;
            }
        }

        /// <summary>
        /// Overlays the combined barycentre paths of every recording from index 1 on one cleared
        /// chart. The window runs from Limitesslider[0] + decalagetempsbas to Limitesslider[0] +
        /// decalagetempshaut, both measured from the slider start. The saved boulepapillon setting
        /// decides whether tracking markers are created. Each 3D view then returns to the live
        /// display.
        /// </summary>
        public void barypapillontous(double decalagetempsbas = 0, double decalagetempshaut = 0)
        {
            Varglobales.legraph2D.modemanipulation = Modegraph.Modemanipulation.COURBE2D;
            Varglobales.legraph2D.modeanalyse = Modegraph.Modeanalyse.PAPILLON;
            // The chart is cleared once here, and barypapillon is called with effacergraphique
            // false so every recording lands on the same chart.
            Varglobales.effacergraph(false);
            for (int i = 1; i < Varglobales.leswinshoesparenregistrements.Count(); i++)
            {
                barypapillon(Varglobales.leswinshoesparenregistrements[i],
                    Varglobales.leswinshoesparenregistrements[i].Limitesslider[0] + decalagetempsbas,
                    Varglobales.leswinshoesparenregistrements[i].Limitesslider[0] + decalagetempshaut,
                    false, Properties.Settings.Default.boulepapillon);
                Varglobales.leswinshoesparenregistrements[i].legraph3D.bar3Dactive = true;
                Varglobales.leswinshoesparenregistrements[i].calculcapteursactuels(Varglobales.leswinshoesparenregistrements[i].numtrameactuelle, true); //Mise à jour pour que les pieds
                Varglobales.leswinshoesparenregistrements[i].legraph3D.infocalc3Daffich.Background = null;
                Varglobales.leswinshoesparenregistrements[i].legraph3D.suitsouris.Background = null;
                Varglobales.leswinshoesparenregistrements[i].legraph3D.degradevisible(true);

            }
        }
        /// <summary>
        /// Overlays the per-foot barycentre paths of every recording from index 1 on one cleared
        /// chart. The window runs from Limitesslider[0] + decalagetempsbas to Limitesslider[1] +
        /// decalagetempshaut, so the upper offset extends the slider end rather than the start. The
        /// animation argument is not forwarded, and animation is disabled on each call.
        /// </summary>
        public void cdpXYaffichetous(double decalagetempsbas = 0, double decalagetempshaut = 0, bool animation = true)
        {
            Varglobales.legraph2D.modemanipulation = Modegraph.Modemanipulation.COURBE2D;
            Varglobales.legraph2D.modeanalyse = Modegraph.Modeanalyse.CDPXY;
            Varglobales.effacergraph(false);
            for (int i = 1; i < Varglobales.leswinshoesparenregistrements.Count(); i++)
            {
                unenregistrement cet = Varglobales.leswinshoesparenregistrements[i];
                cdpXYaffiche(cet, cet.Limitesslider[0] + decalagetempsbas
                    , cet.Limitesslider[1] + decalagetempshaut, false, false);
                Varglobales.leswinshoesparenregistrements[i].legraph3D.bar3Dactive = true;
                Varglobales.leswinshoesparenregistrements[i].calculcapteursactuels(Varglobales.leswinshoesparenregistrements[i].numtrameactuelle, true); //Mise à jour pour que les pieds
                Varglobales.leswinshoesparenregistrements[i].legraph3D.infocalc3Daffich.Background = null;
                Varglobales.leswinshoesparenregistrements[i].legraph3D.suitsouris.Background = null;
            }
        }

        /// <summary>
        /// Adds each Winshoe's barycentre path over [tempsdebut, tempsfin) to the chart at
        /// grillegraph1.Children[0]. When a Winshoe has contact limits (leslimites), the path is
        /// cut into one series per contact period. Without limits, all samples form a single
        /// series. Nothing is drawn when grillegraph1 has no child.
        /// </summary>
        public void cdpXYaffiche(unenregistrement cetenregistrement, double tempsdebut, double tempsfin
            , bool effacergraphique = true, bool animation = true)
        {
            Varglobales.legraph2D.modemanipulation = Modegraph.Modemanipulation.COURBE2D;

            DataPointCollection SerieADataRange = new DataPointCollection();
            DataPointCollection SerieBDataRange = new DataPointCollection();
            if (effacergraphique) Varglobales.effacergraph(false);
            if (Varglobales.legraph2D.grillegraph1.Children.Count > 0)
            {
                Chart lechart = (Chart)Varglobales.legraph2D.grillegraph1.Children[0];
                // Bar transparency of the 3D view is set to 255.
                cetenregistrement.legraph3D.transparbar = 255;
                lechart.AnimationEnabled = animation;
                lechart.Titles[0].Text = lemanagerderesources.GetString("posbaryxy");
                //XValue = Medial, YValue = antero
                Axis lesxgauche = new Axis();
                lesxgauche.ViewportRangeEnabled = false;
                lesxgauche.Title = lemanagerderesources.GetString("mediolatunit");
                lesxgauche.AxisMinimum = 0;
                lesxgauche.AxisMaximum = 40;

                Axis lesygauche = new Axis();
                lesygauche.ViewportRangeEnabled = false;
                lesygauche.AxisMinimum = 0;
                lesygauche.AxisMaximum = 50;
                lesygauche.Title = lemanagerderesources.GetString("anteropostunit");
                // New axes replace the chart's own, with fixed ranges 0 to 40 and 0 to 50 and
                // viewport auto-ranging turned off.
                lechart.AxesX[0] = lesxgauche;
                lechart.AxesY[0] = lesygauche;

                int numcol1 = 0;
                int numcol2 = 0;
                for (int i = (int)(tempsdebut * Varglobales.freqacq); i < (int)(tempsfin * Varglobales.freqacq); i++)
                {
                    // leslimites[0][n].X and leslimites[1][n].X are the start and end, in seconds,
                    // of contact period n. Samples inside the current period are collected. For
                    // the first Winshoe, periods are taken while numcol1 is below Count - 1, and a
                    // sample at the end time is still included.
                    if (cetenregistrement.LesWinshoes[0].leslimites.Count > 0)
                    {
                        if (numcol1 < cetenregistrement.LesWinshoes[0].leslimites[0].Count - 1)
                        {
                            if (i >= cetenregistrement.LesWinshoes[0].leslimites[0][numcol1].X * Varglobales.freqacq)
                            {
                                if (i <= cetenregistrement.LesWinshoes[0].leslimites[1][numcol1].X * Varglobales.freqacq)
                                {
                                    DataPoint ledatapointA = Varglobales.barycentrepression(cetenregistrement, 1, i, Properties.Settings.Default.seuil);

                                    SerieADataRange.Add(
                                        new DataPoint()
                                        {
                                            XValue = ledatapointA.XValue,
                                            YValue = cetenregistrement.legraph3D.graphSurface.parametrecapteurloc.nbcase.Y - ledatapointA.YValue
                                        });
                                }
                                else
                                {
                                    // The first sample past the period's end closes it: the
                                    // collected points become a series and the next period starts.
                                    // Points of a period whose end is not passed before the window
                                    // ends are not turned into a series.
                                    SerieclassiqueLine pressionSeries = new SerieclassiqueLine(SerieADataRange, true);
                                    lechart.Series.Add(pressionSeries);
                                    SerieADataRange = new DataPointCollection();
                                    numcol1 += 1;
                                }
                            }
                        }
                    }
                    else
                    {
                        DataPoint ledatapointA = Varglobales.barycentrepression(cetenregistrement, 1, i, Properties.Settings.Default.seuil);

                        SerieADataRange.Add(
                            new DataPoint()
                            {
                                XValue = ledatapointA.XValue,
                                YValue = cetenregistrement.legraph3D.graphSurface.parametrecapteurloc.nbcase.Y - ledatapointA.YValue
                            });
                    }
                    if (cetenregistrement.LesWinshoes[1].leslimites.Count > 0)
                    {
                        // For the second Winshoe, every period up to the last is used, and the end
                        // time itself already closes the period.
                        if (numcol2 <= cetenregistrement.LesWinshoes[1].leslimites[0].Count - 1)
                        {
                            if (i >= cetenregistrement.LesWinshoes[1].leslimites[0][numcol2].X * Varglobales.freqacq)
                            {
                                if (i < cetenregistrement.LesWinshoes[1].leslimites[1][numcol2].X * Varglobales.freqacq)
                                {
                                    DataPoint ledatapointB = Varglobales.barycentrepression(cetenregistrement, 2, i, Properties.Settings.Default.seuil);
                                    SerieBDataRange.Add(
                                        new DataPoint()
                                        {
                                            XValue = ledatapointB.XValue,
                                            YValue = cetenregistrement.legraph3D.graphSurface.parametrecapteurloc.nbcase.Y - ledatapointB.YValue
                                        });
                                }
                                else
                                {

                                    SerieclassiqueLine pressionSeries2 = new SerieclassiqueLine(SerieBDataRange, true);
                                    pressionSeries2.MarkerEnabled = false;
                                    lechart.Series.Add(pressionSeries2);
                                    SerieBDataRange = new DataPointCollection();
                                    numcol2 += 1;
                                }
                            }
                        }
                    }
                    else
                    {
                        DataPoint ledatapointB = Varglobales.barycentrepression(cetenregistrement, 2, i, Properties.Settings.Default.seuil);
                        SerieBDataRange.Add(
                            new DataPoint()
                            {
                                XValue = ledatapointB.XValue,
                                YValue = cetenregistrement.legraph3D.graphSurface.parametrecapteurloc.nbcase.Y - ledatapointB.YValue
                            });

                    }
                }
                // Without contact limits, each Winshoe's points were collected into one series,
                // which is added here after the loop.
                if (cetenregistrement.LesWinshoes[0].leslimites.Count == 0)
                {
                    SerieclassiqueLine pressionSeries = new SerieclassiqueLine(SerieADataRange, true);
                    lechart.Series.Add(pressionSeries);
                    SerieADataRange = new DataPointCollection();
                }
                if (cetenregistrement.LesWinshoes[1].leslimites.Count == 0)
                {
                    SerieclassiqueLine pressionSeries2 = new SerieclassiqueLine(SerieBDataRange, true);
                    lechart.Series.Add(pressionSeries2);
                    SerieBDataRange = new DataPointCollection();
                }
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
