/*
 * Draws sensor readings as a 3D bar chart inside a WPF user control, along with a vertical
 * colour-gradient legend. The scene holds a flat base plate that carries a 2D surface, 18 sensor
 * bars and two extra dark bars. Each bar's height is its value in graphSurface's sensor parameters
 * divided by the 3D scale maximum. Each bar's colour comes from a hue ramp running from
 * blue-violet at zero to red at the maximum. Construction adds the scene objects to ViewPort in a
 * fixed order, and later updates reach bars by their child index, so that order must hold.
 * Hovering over a bar thickens it and shows a tooltip, and clicking it either ticks the matching
 * channel checkbox or adds the sensor's curve to the shared 2D chart, using state held in
 * Varglobales and MainWinshoe.main.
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
using System.Windows.Shapes;
using System.Windows.Media.Media3D;
using System.Printing;
using System.Windows.Controls.Ribbon;

namespace Winshoes_wpf
{   /// <summary>
    /// Interaction logic for Graphique3D.xaml
    /// </summary>

    public partial class Graphique3D : UserControl
    {
        /// <summary>
        /// Base plate model built by CreateBasePlateAndBarContainer and added to ViewPort before
        /// the 18 sensor bars.
        /// </summary>
        public ModelVisual3D graphBaseModel;
        /// <summary>
        /// 2D surface passed to CubeBuilder with the plate's other faces; its parametrecapteurloc
        /// supplies every bar's grid position and value.
        /// </summary>
        public Surface2D graphSurface;
        int _indexgraph3D;
        parametrecapteur paracaptgraph3D;
        
        /// <summary>
        /// Index of this graph among the recordings; the setter also copies it into Tag, which the
        /// mouse handlers cast back to int to pick the recording in
        /// Varglobales.leswinshoesparenregistrements.
        /// </summary>
        public int IndexDuGraph3D
        {
            get { return _indexgraph3D; }
            set
            {
                _indexgraph3D = value;
                // Tag must keep holding an int, because Colmouseenter and Colmousedown do
                // (int)Tag.
                this.Tag = value as object;
            }

        }
        public bool evennementclicsouscrit = false;
        /// <summary>
        /// Supplies the localized "capteur" and "valeur" labels shown in the bar tooltip.
        /// </summary>
        System.Resources.ResourceManager lemanagerderesources = new System.Resources.ResourceManager(typeof(TranslationRes.SourceLangue));

        public Graphique3D(int indexdugraph3D, parametrecapteur lesparacaptinput)
        {
            // Both fields are set before InitializeComponent because UserControl_Initialized
            // builds the bars, and actualiserunebarre reads graphSurface and paracaptgraph3D.
            graphSurface = new Surface2D(lesparacaptinput);
            paracaptgraph3D = lesparacaptinput;
            InitializeComponent();
            IndexDuGraph3D = indexdugraph3D;
            // Shows the starting 3D scale maximum; editing this box later goes through
            // max3dechelletxt_TextChanged.
            max3dechelletxt.Text = paracaptgraph3D.Valmaxechelle3D.ToString();

        }

        private void UserControl_Initialized(object sender, EventArgs e)
        {
            // Resets the shared width of all 18 bars to the normal value, clearing any widening
            // left by a previous hover.
            for(int i=0; i<18;i++)
              Varglobales.epaisseurbarre[i]=Varglobales.EPAISSEURNORM;
            graphSurface.gridItems.Visibility = Visibility.Hidden;

            // Builds the plate and bars once, when the control is initialized.
            CreateBasePlateAndBarContainer();
            
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The gradient is built on Loaded because its size depends on ActualHeight, which is
            // only known after layout.
            degradercreer();
        }
        
        void degradercreer()
        {
           // The legend is 30% of the control height, drawn as one line per pixel; with
           // ActualHeight 400 this gives 120 lines, and with a height of 0 no lines are drawn.
           int taillebarremax=(int)(0.3*this.ActualHeight);
           ledegrade.Children.Clear();
           ledegrade.Height = taillebarremax;
           // Pushes the legend group down by half the control height.
           degradegroupe.Margin = new Thickness(6, 0.5*this.ActualHeight, 6, 6);

            for (int i = 0; i < taillebarremax; i++)
            {
                Line newLine = new Line();

                newLine.X1 = 0;
                newLine.X2 = 10;
                newLine.Y1 = 1;
                newLine.Y2 = 1;
                newLine.HorizontalAlignment = HorizontalAlignment.Stretch;
                newLine.VerticalAlignment = VerticalAlignment.Top;
                newLine.StrokeThickness = 1;
                // Line i sits taillebarremax-i from the top, so i=0 is at the bottom and the last
                // line is 1 unit from the top; low values are therefore drawn at the bottom.
                newLine.Margin = new Thickness(0,taillebarremax-i, 0, 0);
              
                // Fraction 0 to just under 1; with 120 lines, i=60 gives 0.5, which maps to a
                // green hue through capteurtocouleur.
                double ll = ((double)i/(double)taillebarremax);
              
                newLine.Stroke= new SolidColorBrush(capteurtocouleur(ll));
                ledegrade.Children.Add(newLine);
            }
        }
        

        /// <summary>
        /// Places one of the two extra bars: numwinsh 1 moves ViewPort child 21, and any other
        /// value moves child 22. Calling it with a value of 0, widths of 0 and position (10,10)
        /// flattens the bar to zero height at x=0, z=-1, which is how those bars are hidden.
        /// </summary>
        public void Bary3DMAJ(int numwinsh, double valeurC2P, double decalage, Point laposition, double largcaseechellelocale, double hautcaseechellelocale)
        {
            int numbarre = 21;
            if (numwinsh == 1) numbarre = 21; else numbarre = 22;

            double valeurencentimetres = 0.06;
            Transform3DGroup transfBase = new Transform3DGroup();
            // Fixed 0.06 footprint in x and z; the height scale is the value itself, with no
            // division by the 3D scale maximum.
            transfBase.Children.Add(new ScaleTransform3D(valeurencentimetres, valeurC2P, valeurencentimetres));
            // x is the centre of grid column laposition.X, shifted by decalage; y lifts the bar by
            // half its scaled height minus 0.01, the same offset the sensor bars use; z starts at
            // -1, the plate's far edge for a plate scaled to 2.
            transfBase.Children.Add(new TranslateTransform3D(decalage + laposition.X*largcaseechellelocale - largcaseechellelocale/2, valeurC2P / 2d - 0.01, -1d + laposition.Y * hautcaseechellelocale - hautcaseechellelocale / 2));
            // Relies on the build order in CreateBasePlateAndBarContainer, which puts the two
            // extra bars at children 21 and 22.
            ViewPort.Children[numbarre].Transform = transfBase;
        }

        /// <summary>
        /// Calcul d'un dégradé suivant le procédé de transformation de couleurs classique HSV (Hue/Saturation/Value) le bleu correspond à 240° et le rouge à 0°.
        /// </summary>
        public Color capteurtocouleur(double laval)
        {
            int i = 255;
            int d = 0;
            // Hue is 255 - 255*laval. Value 0 gives hue 255 (RGB 64,0,255), 0.5 gives 127.5
            // (0,255,32), and 1 gives 0 (red). Values above 1 wrap past red: 1.2 gives hue -51,
            // which lands in the last branch of ColorFromHrapide as (255,0,217).
            return ColorFromHrapide(i + (d - i) * laval);
        }
        /// <summary>
        /// Standard RGB to HSV conversion with hue in degrees in [0,360) and saturation and value
        /// in [0,1]; for RGB (0,128,255), blue is the maximum, so hue = 60*(0-0.502)/1+240 ≈ 210.
        /// </summary>
        public static void ColorToHSV(Color rgbColor, out double hue, out double saturation, out double value)
        {
            double red = rgbColor.R / 255d;
            double green = rgbColor.G / 255d;
            double blue = rgbColor.B / 255d;

            double max = Math.Max(red, Math.Max(green, blue));
            double min = Math.Min(red, Math.Min(green, blue));

            // A grey colour (max == min) has no defined hue and gets 0; the modulo in the red
            // branch keeps negative results in range, e.g. magenta gives -60+360 = 300.
            if (max == min)
                hue = 0d;
            else if (max == red)
                hue = (60d * (green - blue) / (max - min) + 360d) % 360d;
            else if (max == green)
                hue = 60d * (blue - red) / (max - min) + 120d;
            else
                hue = 60d * (red - green) / (max - min) + 240d;

            // Black has value 0, so its saturation is set to 0 to avoid dividing by zero.
            if (max == 0d)
                saturation = 0d;
            else
                saturation = 1d - min / max;

            value = max;
        }

        /// <summary>
        /// Crée une couleur au format HSV à partir des valeurs Hue/Saturation/Value.
        /// </summary>
        public static Color ColorFromHSV(double hue, double saturation, double value)
        {
            // Sector 0 to 5 of the hue circle, with f as the position inside the sector; a
            // negative hue gives a negative remainder in C#, which falls through to the last
            // branch.
            int hi = Convert.ToInt32(Math.Floor(hue / 60)) % 6;
            double f = hue / 60 - Math.Floor(hue / 60);

            value = value * 255;
            // Convert.ToByte throws OverflowException when a product leaves 0 to 255, so value and
            // saturation must stay within [0,1].
            byte v = Convert.ToByte(value);
            byte p = Convert.ToByte(value * (1 - saturation));
            byte q = Convert.ToByte(value * (1 - f * saturation));
            byte t = Convert.ToByte(value * (1 - (1 - f) * saturation));

            if (hi == 0)
                return Color.FromArgb(255, v, t, p);
            else if (hi == 1)
                return Color.FromArgb(255, q, v, p);
            else if (hi == 2)
                return Color.FromArgb(255, p, v, t);
            else if (hi == 3)
                return Color.FromArgb(255, p, q, v);
            else if (hi == 4)
                return Color.FromArgb(255, t, p, v);
            else
                return Color.FromArgb(255, v, p, q);
        }
        /// <summary>
        /// Alpha used by ColorFromHrapide, and hence by every gradient colour; Colmousedown sets it
        /// back to 255.
        /// </summary>
        public byte transparbar = 255;
        /// <summary>
        /// Fast hue-to-RGB conversion with saturation and value fixed at 1 and alpha taken from
        /// transparbar; p is always 0, and q and t ramp the third channel down or up across each
        /// 60° sector.
        /// </summary>
        public Color ColorFromHrapide(double hue)
        {
            int hi = Convert.ToInt32(Math.Floor(hue / 60)) % 6;
            double f = hue / 60 - Math.Floor(hue / 60);

            byte v = 255;
            byte p = 0;
            // Since f is in [0,1), q and t stay within 0 to 255, so these conversions never
            // overflow for any hue.
            byte q = Convert.ToByte(255*(1 - f));
            byte t = Convert.ToByte(255 * f);

            if (hi == 0)
                return Color.FromArgb(transparbar, v, t, p);
            else if (hi == 1)
                return Color.FromArgb(transparbar, q, v, p);
            else if (hi == 2)
                return Color.FromArgb(transparbar, p, v, t);
            else if (hi == 3)
                return Color.FromArgb(transparbar, p, q, v);
            else if (hi == 4)
                return Color.FromArgb(transparbar, t, p, v);
            else
                return Color.FromArgb(transparbar, v, p, q);
        }

        /// <summary>
        /// Creates the base plate and all the bars of the 3D view.
        /// </summary>
        private void CreateBasePlateAndBarContainer()
        {
            //--------CREATION DE LA BASE--------------
            graphBaseModel = CubeBuilder.Build(Brushes.WhiteSmoke, Brushes.WhiteSmoke, Brushes.WhiteSmoke, Brushes.WhiteSmoke,graphSurface, Brushes.WhiteSmoke);

            // Flattens the mesh to a 2 by 0.05 by 2 slab and lowers it by half its thickness; the
            // bar z formulas start at -1, the slab's far edge at this scale.
            Transform3DGroup transfBase = new Transform3DGroup();
            transfBase.Children.Add(new ScaleTransform3D(2, 0.05, 2));
            transfBase.Children.Add(new TranslateTransform3D(0, -0.025, 0));
            graphBaseModel.Transform = transfBase;
            // Order matters: actualiserunebarre reaches bar i at child i+3, and Bary3DMAJ uses
            // children 21 and 22, so the plate must be followed by the 18 bars and then the two
            // extra bars.
            ViewPort.Children.Add(graphBaseModel);

            //-----------CREATION DES 18 BARRES-----------------
            ModelUIElement3D fondbute = new ModelUIElement3D();
         
            // Each sensor bar starts brown, shares the CubeMesh resource, stores its index 0 to 17
            // in the attached AssociatedID, and gets the hover and click handlers;
            // actualisertoutesbarres then replaces its material and transform.
            for (int i = 0; i < 18; i++)
            {

                Point positionelt = graphSurface.parametrecapteurloc.positioncapt[i];
                double barray = (2d) / (graphSurface.parametrecapteurloc.nbcase.Y);
                double barrax = (2d) / (graphSurface.parametrecapteurloc.nbcase.X);
                fondbute = new ModelUIElement3D
                {
                    Model = new GeometryModel3D
                       (
                           (MeshGeometry3D)Resources["CubeMesh"],
                           new DiffuseMaterial(new SolidColorBrush(Colors.Chocolate))
                       )
                };

                // The handlers read this index back to know which sensor the pointer is on.
                fondbute.SetValue(BarBuilderBehaviors.AssociatedIDProperty, i);

                fondbute.MouseEnter += new MouseEventHandler(Colmouseenter);
                fondbute.MouseLeave += new MouseEventHandler(Colmouseleave);
                fondbute.MouseDown += new MouseButtonEventHandler(Colmousedown);
                ViewPort.Children.Add(fondbute);
            }

            // on y ajoute deux barres en plus pour les capteurs dépressions
            graphSurface.parametrecapteurloc.valeurcapt[18] = 0d;
            // Clears values 18 and 19, which are read by no bar here.
            graphSurface.parametrecapteurloc.valeurcapt[19] = 0d;

            fondbute = new ModelUIElement3D
            {
                Model = new GeometryModel3D
                   (
                       (MeshGeometry3D)Resources["CubeMesh"],
                       new DiffuseMaterial(new SolidColorBrush(Colors.DarkSlateGray))
                   )
            };
            // The extra bars get no AssociatedID and no mouse handlers, so they never react to the
            // pointer; each is collapsed right away by Bary3DMAJ.
            ViewPort.Children.Add(fondbute);
            Bary3DMAJ(1,0,0,new Point(){X=10,Y=10},0,0);

            fondbute = new ModelUIElement3D
            {
                Model = new GeometryModel3D
                   (
                       (MeshGeometry3D)Resources["CubeMesh"],
                       new DiffuseMaterial(new SolidColorBrush(Colors.DarkSlateGray))
                   )
            };
            ViewPort.Children.Add(fondbute);
            Bary3DMAJ(2,0,0,new Point(){X=10,Y=10},0,0);
            // Gives the 18 new bars their real heights, positions and gradient colours.
            actualisertoutesbarres();
        }

        /// <summary>
        /// While bar3Dactive is true, widens the hovered bar, recomputes the current sensor values
        /// for this graph's recording, redraws the bar and opens a tooltip at the pointer.
        /// </summary>
        private void Colmouseenter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (bar3Dactive)
            {
                ModelUIElement3D _clickedElement = (ModelUIElement3D)sender;
                int lindex = (int)_clickedElement.GetValue(BarBuilderBehaviors.AssociatedIDProperty);
                // Records the wider width in the shared array before redrawing.
                Varglobales.epaisseurbarre[lindex] = Varglobales.EPAISSEURGROSSE;
           
                // Refreshes this recording's sensor values at its current frame, so the tooltip
                // shows the up-to-date value.
                Varglobales.leswinshoesparenregistrements[(int)Tag].calculcapteursactuels(Varglobales.leswinshoesparenregistrements[(int)Tag].numtrameactuelle,true);
                actualiserunebarre(lindex, Varglobales.EPAISSEURGROSSE);

                Point p = e.GetPosition(ViewPort);
                floatingTip.PlacementRectangle = new Rect(p.X, p.Y, 40, 40);

                string wshitxt = "";
                string capteurtext = "";
                // Indices 0 to 8 belong to the first device and 9 to 17 to the second; index 4
                // shows as device 1, sensor 5, and index 12 as device 2, sensor 4.
                if (lindex > 8)
                {
                    wshitxt = Personnalisation.parametresactifs.NomProduitDistributeur+" 2";
                    capteurtext = (lindex-8).ToString();
                }
                else
                {
                    wshitxt = Personnalisation.parametresactifs.NomProduitDistributeur+" 1";
                    capteurtext = (lindex+1).ToString();
                }
                popuptext.Text = wshitxt + "\r" + lemanagerderesources.GetString("capteur") + ": " + capteurtext + "\r" + lemanagerderesources.GetString("valeur")+ ":" + graphSurface.parametrecapteurloc.valeurcapt[lindex] + " " + FonctionsCommunes.unitefonctionsystuniteabrege(Winshoes_wpf.Properties.Settings.Default.systemeunite);
                floatingTip.IsOpen = true;
            }
        }
        /// <summary>
        /// The action depends on the Tag string of the selected ribbon tab: "3" ticks the channel
        /// checkbox and flags the sensor for the 2D graph, "4" adds the sensor's curve to the
        /// shared 2D chart, and any other tab does nothing.
        /// </summary>
        private void Colmousedown(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (bar3Dactive)
            {
                RibbonTab rt = (RibbonTab)MainWinshoe.main.ribbon1.SelectedItem;

                ModelUIElement3D _clickedElement = (ModelUIElement3D)sender;
                int lindex = (int)_clickedElement.GetValue(BarBuilderBehaviors.AssociatedIDProperty);

                transparbar = 255;
                // Requires the selected ribbon item to be a RibbonTab, because the cast above
                // throws otherwise.
                switch (rt.Tag as string)
                {
                    case "3":

               
                        foreach (object mawincobox in MainWinshoe.main.voiesselectpanel.Items)
                        {
                            string typedeWCBox =  mawincobox.GetType().ToString();
                            // Checkbox names are expected as text_N with a 1-based channel number
                            // after the first underscore; a box named voie_5 gives numvoie 4 and
                            // is ticked when bar 4 is clicked.
                            if (mawincobox.GetType().ToString() == "System.Windows.Controls.CheckBox")
                            {
                                CheckBox wincaseacocher = (CheckBox)mawincobox;
                                string WCBname = wincaseacocher.Name.ToString();
                                string[] nomdecompose = WCBname.Split('_');
                                string numvoiehorspl = nomdecompose[1];
                                int numvoie = (Convert.ToInt16(numvoiehorspl) - 1);
                                if (numvoie == lindex)
                                    wincaseacocher.IsChecked = true;
                            }
                        }
                        // In this tab the flag is always written to the first recording, whatever
                        // this graph's index is.
                        Varglobales.leswinshoesparenregistrements[0].Capteurs3DversGraph2D[lindex] = true;
                        MainWinshoe.main.graphaffichselection();
                        break;
                    // Makes this graph the active one, clears the 2D chart when the active graph
                    // changes or when it was showing an analysis, and adds this sensor's curve as
                    // a spline series.
                    case "4":
                        int nutab = (int)Tag;
                        // The previous active graph loses its highlight, and this graph takes the
                        // highlight colour; the 2D chart is cleared only if another graph was
                        // active.
                        if (Varglobales.numgraph3Dactif >= 0)
                        {
                            Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].legraph3D.Background = null;
                        if (Varglobales.numgraph3Dactif != nutab)
                            { Varglobales.effacergraph(false); }
                            Varglobales.numgraph3Dactif = nutab;
                            Background = new SolidColorBrush(Varglobales.lacouleur);
                            Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].Capteurs3DversGraph2D[lindex] = true;
                            MainWinshoe.main.reactualisationenfants();
                        }
                        // Switches the 2D graph to a time curve of sensor pressure, clearing it
                        // first if another analysis mode was shown.
                        if (Varglobales.legraph2D.modeanalyse != Modegraph.Modeanalyse.PRESSIONCAPT) // si on sélectionne un capteur tandis que l'on est encore sur un graph d'analyse
                            { Varglobales.effacergraph(false); }
                        Varglobales.legraph2D.modemanipulation = Modegraph.Modemanipulation.COURBETEMPS;
                        Varglobales.legraph2D.modeanalyse = Modegraph.Modeanalyse.PRESSIONCAPT;
                        suitsouris.Background = null;

                        
                        List<System.Windows.Point> lesegment = new List<Point>();
                        string contenutext = "Winshoe 1-" + (lindex + 1).ToString();
                        if (lindex > 8) contenutext = "Winshoe 2-" + (lindex + 1 - 9).ToString();
                        Visifire.Charts.DataSeries serie = new Visifire.Charts.DataSeries();
                        serie.Tag = nutab;
                        Visifire.Charts.DataPointCollection lesdonnees = Varglobales.leswinshoesparenregistrements[nutab].listededonnes[lindex];
                        // Branch taken when numgraph3Dactif is still negative at this point.
                        if (Varglobales.numgraph3Dactif < 0)
                        {
                            // Converts slider positions, in seconds relative to Limitesslider[0],
                            // into sample indices. For example, with Limitesslider[0]=2, a lower
                            // slider of 1, an upper slider of 3 and freqacq=100, samples 300 to
                            // 499 are copied.
                            int indexdebutanalyse = (int)((Varglobales.leswinshoesparenregistrements[nutab].Limitesslider[0] + Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Value) * Varglobales.freqacq);
                            int indexfinanalyse = (int)((Varglobales.leswinshoesparenregistrements[nutab].Limitesslider[0] + Varglobales.Lanalysecontrol.changetempslider2.UpperSlider.Value) * Varglobales.freqacq);

                            Visifire.Charts.DataPoint nouvaldata = new Visifire.Charts.DataPoint();
                            Visifire.Charts.DataPointCollection nouvciadonness = new Visifire.Charts.DataPointCollection();
                            for (int i = indexdebutanalyse; i < indexfinanalyse; i++)
                            {
                                // X is re-based so the copied window starts at 0 s; in the example
                                // above, X runs from 0 to 1.99.
                                nouvaldata = new Visifire.Charts.DataPoint { XValue = (double)(i - indexdebutanalyse) / Varglobales.freqacq, YValue = lesdonnees[i].YValue };
                                nouvciadonness.Add(nouvaldata);
                            }
                            serie.DataPoints = nouvciadonness;
                        }
                        else
                        {

                            // Uses the recording's own point collection without copying it.
                            serie.DataPoints = lesdonnees;
                        }
                        Visifire.Charts.Chart lechart = (Visifire.Charts.Chart)Varglobales.legraph2D.grillegraph1.Children[0];
                        Visifire.Charts.Legend lalegende = lechart.Legends[0];
                        serie.LegendText = Convert.ToString(nutab) + ") " + contenutext;
                        serie.ShowInLegend = true;
                        serie.RenderAs = Visifire.Charts.RenderAs.Spline;
                        Double hue, saturation, value;
                        ColorToHSV(Varglobales.listecouleur[lindex],out hue, out saturation, out value);
                        // Darkens the sensor's base colour for later recordings: value is divided
                        // by nutab, so recordings 0 and 1 keep full brightness and recording 3
                        // gets a third of it.
                        value = value / Math.Max(1, nutab);
                        serie.Color = new SolidColorBrush(ColorFromHSV(hue, saturation, value));
                        serie.MarkerEnabled = false;
                        serie.LabelEnabled = true;


                    MainWinshoe.main.graphajoutdataserie(serie);

                    Varglobales.legraph2D.parametrernbgraphbinaire(10,false);
                        break;
                }

            }
        }

        /// <summary>
        /// While bar3Dactive is true, restores the normal width in the shared array, redraws the
        /// bar and closes the tooltip.
        /// </summary>
        private void Colmouseleave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (bar3Dactive)
            {
                string g = sender.GetType().ToString();
                ModelUIElement3D _clickedElement = (ModelUIElement3D)sender;
                int lindex = (int)_clickedElement.GetValue(BarBuilderBehaviors.AssociatedIDProperty);
                Varglobales.epaisseurbarre[lindex] = Varglobales.EPAISSEURNORM;
                // Redraws with the default 0.07 width and the gradient colour.
                actualiserunebarre(lindex);
                floatingTip.IsOpen = false;
            }
        }
      

        /// <summary>
        /// Redraws the 18 sensor bars, the ModelUIElement3D children at indices 3 to 20, passing
        /// each one's sensor index (child index minus 3), a 0.07 width and the chosen colour mode.
        /// </summary>
        public void actualisertoutesbarres(int codecouleur = 0)
        {
            foreach (object ViewPortIteration in ViewPort.Children)
            {
                string z = ViewPortIteration.GetType().ToString();
                if (z == "System.Windows.Media.Media3D.ModelUIElement3D")
                {
                    ModelUIElement3D objet = (ModelUIElement3D)ViewPortIteration;
                    int numelt = ViewPort.Children.IndexOf(objet);
                    // This excludes the plate and the two extra bars at 21 and 22.
                    if (numelt > 2 & numelt < 21)
                    {
                        
                        actualiserunebarre(numelt - 3,0.07,codecouleur);
                    }
                }
            }
        }
        /// <summary>
        /// Sets all 18 sensor values to 0, so every bar redraws at zero height. When deplacer is
        /// true, it also moves the first device's sensors to column 9 and the second device's to
        /// column 14, at rows 5, 9, … 37 (sensor 2 goes to row 13).
        /// </summary>
        public void cachertoutesbarres3D(bool deplacer=false)
        {
            for (int i = 0; i < 9; i++)
            {graphSurface.parametrecapteurloc.valeurcapt[i] = 0;
                if (deplacer) graphSurface.parametrecapteurloc.positioncapt[i] = new Point() { X = 9 , Y = i*4+5 };
            }
            for (int i = 9; i < 18; i++)
            {graphSurface.parametrecapteurloc.valeurcapt[i] = 0;
                if (deplacer) graphSurface.parametrecapteurloc.positioncapt[i] = new Point() { X = 14 , Y = (i-9) * 4 + 5 };
            }
            actualisertoutesbarres();
        }
        public void degradevisible(bool visible)
        {
            if (visible)
            {
                degradegroupe.Visibility = Visibility.Visible;
            }
            else
                degradegroupe.Visibility = Visibility.Collapsed;

        }
        /// <summary>
        /// Zeroes the two extra values, hides both Barycanvas layers on the surface and flattens
        /// the two extra bars.
        /// </summary>
        public void cachercdp3D()
        {
            graphSurface.parametrecapteurloc.valeurcapt[18] = 0;
            graphSurface.parametrecapteurloc.valeurcapt[19] = 0;
            graphSurface.Barycanvas.Visibility = Visibility.Hidden;
            graphSurface.Barycanvas2.Visibility = Visibility.Hidden;

            Bary3DMAJ(1, 0, 0, new Point() { X = 10, Y = 10 }, 0,0);
            Bary3DMAJ(2, 0, 0, new Point() { X = 10, Y = 10 }, 0,0);
        }

        public void reinitcamera()
        {

        }
        /// <summary>
        /// Sizes, places and colours sensor bar lindex, which is ViewPort child lindex+3. Height is
        /// the sensor value divided by the 3D scale maximum, or 1 when that maximum is 0; width and
        /// depth are epaisseurcol. codecouleur 1 gives RGB 86,109,255, 2 gives 255,175,175, and any
        /// other value gives the value gradient.
        /// </summary>
        public void actualiserunebarre(int lindex, double epaisseurcol = 0.07,int codecouleur=0)
        {
           
            double barray = (2d) / (graphSurface.parametrecapteurloc.nbcase.Y);
            // Rows split the 2-unit depth by nbcase.Y, while a column is 1/NBCASEREF.X wide
            // whatever the local nbcase.X is.
            double barrax = (2d) / (2 * parametrecapteur.NBCASEREF.X);

            Point positionelt = graphSurface.parametrecapteurloc.positioncapt[lindex];
            double laval = graphSurface.parametrecapteurloc.valeurcapt[lindex];
            double valeurenz = 1d;
            // A value above the maximum gives a height above 1 and a colour past red in the ramp.
            if (paracaptgraph3D.Valmaxechelle3D != 0)
                valeurenz = laval / paracaptgraph3D.Valmaxechelle3D;

            Transform3DGroup transf = new Transform3DGroup();
            transf.Children.Add(new ScaleTransform3D(epaisseurcol, valeurenz, epaisseurcol));

                // In "2P" mode, columns start at the plate's left edge (-1); in any other mode
                // they start at -0.5.
                double decalagex = -1.0d;
            if (graphSurface.ModeActuelLoc != "2P")
            {
                decalagex = -0.5d;
            }

                double dxt = decalagex + positionelt.X * (barrax) - barrax / 2;
                // The bar is centred in its 1-based column, and a centre at or past x=1 is pulled
                // back to 0. For example, with 20 reference columns, column 10 gives -1 + 0.5 -
                // 0.025 = -0.525.
                if (dxt >= 1) dxt = 0;
            transf.Children.Add(new TranslateTransform3D(dxt, valeurenz / 2d - 0.01, -1d + positionelt.Y * barray - barray / 2));

            // Reaches the bar through its child index, so the build order in
            // CreateBasePlateAndBarContainer must be kept.
            ModelUIElement3D objet = (ModelUIElement3D)(object)ViewPort.Children[lindex + 3];
            GeometryModel3D _GeometryModelToAnimate = (GeometryModel3D)(object)objet.Model;
            ViewPort.Children[lindex + 3].Transform = transf;
            switch (codecouleur)
            {
                case(1):
                _GeometryModelToAnimate.Material = new DiffuseMaterial( new SolidColorBrush(Color.FromArgb(255,86,109,255)));
                    break;
                case(2):
                _GeometryModelToAnimate.Material = new DiffuseMaterial( new SolidColorBrush(Color.FromArgb(255,255,175,175)));
                    break;
                default:
                    _GeometryModelToAnimate.Material = new DiffuseMaterial(new SolidColorBrush(capteurtocouleur(valeurenz)));
                    break;
            }

        }

        /// <summary>
        /// The pointer-following element suitsouris is shown, hidden and moved only when this
        /// graph's index is above 0.
        /// </summary>
        private void cadregeneral_MouseLeave(object sender, MouseEventArgs e)
        {
            if (IndexDuGraph3D > 0)
            {
                suitsouris.Visibility = Visibility.Hidden;
            }
        }

        private void cadregeneral_MouseEnter(object sender, MouseEventArgs e)
        {
            if (IndexDuGraph3D > 0)
            {
                suitsouris.Visibility = Visibility.Visible;
            }
        }

        private void cadregeneral_MouseMove(object sender, MouseEventArgs e)
        {
            if (IndexDuGraph3D > 0)
            {
                Point p = e.GetPosition(cadregeneral);
                    // Offsets the element 15 units right and down from the pointer.
                    Canvas.SetLeft(suitsouris, p.X + 15);
                    Canvas.SetTop(suitsouris, p.Y + 15);
            }
        }

        /// <summary>
        /// Acts only once at least one recording exists. A positive integer is saved to the
        /// valmaxechelle setting and copied into the first recording's scale box. Zero or a
        /// negative number is ignored, and non-numeric text is replaced by the saved setting.
        /// </summary>
        private void max3dechelletxt_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (Varglobales.leswinshoesparenregistrements.Count > 0)
            { 
            int lamax;
            if (int.TryParse(max3dechelletxt.Text, out lamax))
            {
                if (lamax > 0)
                {
                    Winshoes_wpf.Properties.Settings.Default.valmaxechelle= Convert.ToInt32(max3dechelletxt.Text);
                    Winshoes_wpf.Properties.Settings.Default.Save();
                    Varglobales.leswinshoesparenregistrements[0].legraph3D.max3dechelletxt.Text = Winshoes_wpf.Properties.Settings.Default.valmaxechelle.ToString();
                }
            }
            else
                max3dechelletxt.Text = Winshoes_wpf.Properties.Settings.Default.valmaxechelle.ToString();
        }
        }
        public int numtraineeactuelle1 = 0;
        public int numtraineeactuelle2 = 0;
        /// <summary>
        /// Gates all three bar mouse handlers; when false, hovering and clicking bars do nothing.
        /// </summary>
        public bool bar3Dactive = true;
       
        private void exportvidmenu_Click(object sender, RoutedEventArgs e)
        {
        }




    }

    /// <summary>
    /// Defines the attached int property AssociatedID (default 0) that tags each 3D sensor bar with
    /// its sensor index so the mouse handlers can identify it.
    /// </summary>
    public static class BarBuilderBehaviors
    {
        public static int GetAssociatedReadingSet(DependencyObject d)
        {
            return (int)d.GetValue(AssociatedIDProperty);
        }

        public static void SetAssociatedReading(DependencyObject d, int value)
        {
            d.SetValue(AssociatedIDProperty, value);
        }
        /// <summary>
        /// Registered as attached, so it can be set on ModelUIElement3D objects, which are not
        /// controls.
        /// </summary>
        public static readonly DependencyProperty AssociatedIDProperty =
            DependencyProperty.RegisterAttached("AssociatedID", typeof(int), typeof(BarBuilderBehaviors), new FrameworkPropertyMetadata(0));
    }
}
