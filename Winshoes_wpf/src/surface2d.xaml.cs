/*
 * Shows a 2D sensor layout over a foot-outline background image. The user can drag sensor markers
 * onto grid cells, and a double-click toggles a sensor on or off. The ModeActuelLoc setter picks
 * the background image, the control width and the grid column count. repositionnercapt then turns
 * each sensor's cell coordinates into canvas pixels, using cell sizes derived from that width and
 * the grid height. The drag handlers snap a dropped marker to a cell and write it back into
 * parametrecapteurloc. A timer can animate every marker along bouncing paths, posting the redraws
 * to the UI thread through the Dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Threading;
using Winshoes_wpf;

namespace Winshoes_wpf
{
    /// <summary>
    /// Logique d'interaction pour Surface2D.xaml
    /// </summary>
    public partial class Surface2D : UserControl
    {
        /// <summary>
        /// Assigned from Clone() of the constructor argument. Every position, active flag and
        /// grid-size change made by this control goes to this object: positioncapt holds 1-based
        /// cell coordinates per sensor, and nbcase holds the grid size in cells.
        /// </summary>
        public parametrecapteur parametrecapteurloc;
        public List<Color> listecouleursurf2d = Varglobales.listecouleur;
        string _modeActuelLoc;

        /// <summary>
        /// Accepts "D", "G", "S" and "2P"; any other value is stored as "2P". That default branch
        /// keeps the previous nbcase, while "2P" doubles the reference column count (for example 20
        /// becomes 40).
        /// </summary>
        public string ModeActuelLoc
        {
            get { return _modeActuelLoc; }
            set
            {
                // Copied to a local so the default branch can rewrite it before storing.
                string ancienmodelc = value;
                // The width starts at the double width, so "2P" and the default branch match even
                // before the switch assigns it.
                int tailleimageD = Varglobales.largeursimplepixel; int tailleimageG = Varglobales.largeurdoublepixel; int tailleimage = tailleimageG;
                Uri adresseimagefond;
                switch (ancienmodelc)
                {
                    case "D":
                        adresseimagefond = parametrecapteurloc.AdrFondDroit;
                        tailleimage = tailleimageD;
                        parametrecapteurloc.nbcase = new Point { X = parametrecapteur.NBCASEREF.X, Y = parametrecapteur.NBCASEREF.Y };
                        break;
                    case "G":
                        adresseimagefond = parametrecapteurloc.AdrFondGauche;
                        tailleimage = tailleimageD;
                        parametrecapteurloc.nbcase = new Point { X = parametrecapteur.NBCASEREF.X, Y = parametrecapteur.NBCASEREF.Y };
                        break;
                    case "S":
                        adresseimagefond = parametrecapteurloc.AdrFondGauche;
                        tailleimage = tailleimageD;
                        parametrecapteurloc.nbcase = new Point { X = parametrecapteur.NBCASEREF.X, Y = parametrecapteur.NBCASEREF.Y };
                        break;
                    case "2P":
                        adresseimagefond = parametrecapteurloc.AdrFond2Pieds;
                        tailleimage = tailleimageG;
                        parametrecapteurloc.nbcase = new Point { X = parametrecapteur.NBCASEREF.X * 2, Y = parametrecapteur.NBCASEREF.Y };
                        break;
                    default:
                        adresseimagefond = parametrecapteurloc.AdrFond2Pieds;
                        tailleimage = tailleimageG;
                        ancienmodelc = "2P";
                        break;
                }
                // Stored after the fallback, so the getter only ever returns one of the four
                // handled modes.
                _modeActuelLoc = ancienmodelc;
               
                //Mise à jour du fond de d'image
                ImageBrush Dal_brush = new ImageBrush();
                // The width set here is what repositionnercapt compares against the single width
                // to choose how wide a cell is.
                Dal_brush.ImageSource = new BitmapImage(adresseimagefond);
                Dal_brush.Stretch = System.Windows.Media.Stretch.Fill;
                bordergeneral.Background = Dal_brush;
                bordergeneral.Width = tailleimage;

            }
        }
        /// <summary>
        /// Accumulates the Tag digits of single-clicked markers; capteur_MouseLeftButtonDown
        /// compares it to a fixed number to start the animation timer.
        /// </summary>
        string lasurprise = "";
        bool[] surprisecaptactif = new bool[9];
        private System.Timers.Timer Chronoegg = new System.Timers.Timer();
        /// <summary>
        /// Working copy of the sensor positions that surprise advances on every timer tick.
        /// </summary>
        System.Windows.Point[] positioncaptsurprise = new System.Windows.Point[18];
        /// <summary>
        /// Per-sensor step in cells per tick. Next(-20, 20) / 20.0 gives values from -1.0 to 0.95
        /// in steps of 0.05.
        /// </summary>
        System.Windows.Point[] coefscaptsurprise = new System.Windows.Point[18];
        /// <summary>
        /// Remembers the last centragemode passed to repositionnercapt, so gridItems_Drop applies
        /// the same 10-column offset the markers were drawn with.
        /// </summary>
        private bool centrageactuel = true;
        /// <summary>
        /// InitializeComponent must run before the mode is set, because the setter writes to
        /// bordergeneral. The clone must also be assigned first, because the setter reads
        /// parametrecapteurloc.
        /// </summary>
        public Surface2D(parametrecapteur lesparametrescapteurs)
        {
            InitializeComponent();
            this.parametrecapteurloc = lesparametrescapteurs.Clone();
            this.ModeActuelLoc = "2P";
            
            // Builds a pool of trail lines on Barycanvas. They have zero thickness, so they draw
            // nothing as created.
            for (int i = 0; i < Varglobales.longueurtraineebarycentre; i++)
            {
                Line laligne = new Line();
                laligne.Stroke = System.Windows.Media.Brushes.Black;
                laligne.X1 = 1; laligne.Y1 = 1; laligne.X2 = 50; laligne.Y2 = 50;
                laligne.StrokeEndLineCap = PenLineCap.Round;
                laligne.StrokeStartLineCap = PenLineCap.Round;
                laligne.HorizontalAlignment = HorizontalAlignment.Left;
                laligne.VerticalAlignment = VerticalAlignment.Top;
                laligne.StrokeThickness = 0;
                Barycanvas.Children.Add(laligne);

            }
            // A second, identical pool of lines for Barycanvas2.
            for (int i = 0; i < Varglobales.longueurtraineebarycentre; i++)
            {
                Line laligne = new Line();
                laligne.Stroke = System.Windows.Media.Brushes.Black;
                laligne.X1 = 1; laligne.Y1 = 1; laligne.X2 = 50; laligne.Y2 = 50;
                laligne.StrokeEndLineCap = PenLineCap.Round;
                laligne.StrokeStartLineCap = PenLineCap.Round;
                laligne.HorizontalAlignment = HorizontalAlignment.Left;
                laligne.VerticalAlignment = VerticalAlignment.Top;
                laligne.StrokeThickness = 0;
                Barycanvas2.Children.Add(laligne);

            }
            Random aleatoire = new Random();
            // One random step pair per sensor, 18 in all, matching the 18 marker tags.
            for (int i = 0; i < 18; i++)
            {
                coefscaptsurprise[i] = new Point { X = aleatoire.Next(-20, 20) / 20.0, Y = aleatoire.Next(-20, 20) / 20.0 };
            }
           
        }

        

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Cell width is the single or double pixel width divided by nbcase.X, chosen by the
        /// current border width; for example 800 px over 40 columns gives 20 px. Cell height
        /// divides the grid's actual height by nbcase.Y and falls back to 500 px before layout has
        /// run. The tile viewport makes the background grid pattern line up with those cells.
        /// </summary>
        public void repositionnercapt(bool centragemode = true,bool modeparametres= false)
        {
            double largeurcase=0;
            centrageactuel = centragemode;
            if (bordergeneral.Width == Varglobales.largeursimplepixel)      largeurcase = Varglobales.largeursimplepixel    / (parametrecapteurloc.nbcase.X);
            else                                                            largeurcase = Varglobales.largeurdoublepixel    / (parametrecapteurloc.nbcase.X);
            double hauteurcase = 0;
            if (gridgeneralgraph2D.ActualHeight == 0) hauteurcase = 500          / (parametrecapteurloc.nbcase.Y);
            else hauteurcase = gridgeneralgraph2D.ActualHeight / (parametrecapteurloc.nbcase.Y);
            gridBackgroundBrush.Viewport = new Rect(0, 0, largeurcase , hauteurcase );
            
            Canvas Onecanvas = null;
            // Markers are found by their Tag among the Canvas children of Capteurcanvas. Tag i+1
            // pairs with index i of positioncapt and lescapteursactifs.
            for (int i = 0; i < 18; i++)
            {
                Canvas currentcanvas = null;
                foreach (object x in Capteurcanvas.Children)
                {
                    string currenttype = x.GetType().ToString();
                    if (currenttype == "System.Windows.Controls.Canvas")
                    {
                        currentcanvas = (Canvas)x;
                        if (Convert.ToInt16(currentcanvas.Tag) == i + 1)
                        {
                            Onecanvas = currentcanvas;
                            break;
                        }
                    }
                }
                if (Onecanvas != null)
                {
                    Onecanvas = capteurvisible(Onecanvas, parametrecapteurloc.lescapteursactifs[i],modeparametres);
                    // Centres the marker on its cell. For example, Y = 3 and a 20 px cell give a
                    // centre at 3·20 − 10 = 50, so a 10 px marker gets its top at 45.
                    Canvas.SetTop(Onecanvas, parametrecapteurloc.positioncapt[i].Y * hauteurcase - hauteurcase / 2 - Onecanvas.Height / 2);
                    double mycanvasleft = (parametrecapteurloc.positioncapt[i].X * largeurcase - largeurcase / 2 - Onecanvas.Width / 2);
                    //decalage du second support
                    if ((this.ModeActuelLoc == "G" | this.ModeActuelLoc == "D") & centragemode)
                    {
                        if (Convert.ToInt16(Onecanvas.Tag) < 10)
                        {
                            Canvas.SetLeft(Onecanvas, (parametrecapteurloc.positioncapt[i].X + 10) * largeurcase - largeurcase / 2 - Onecanvas.Width / 2);
                        }
                    }
                    // atandart 2 pieds le reste en zone 2
                        else Canvas.SetLeft(Onecanvas, parametrecapteurloc.positioncapt[i].X * largeurcase - largeurcase / 2 - Onecanvas.Width / 2);
                    // Markers tagged 10 and above stay visible only in "2P" mode and are hidden in
                    // every other mode.
                    if (Convert.ToInt16(Onecanvas.Tag) > 9)
                    {
                        if (ModeActuelLoc == "2P") Onecanvas = capteurvisible(Onecanvas, parametrecapteurloc.lescapteursactifs[i],modeparametres);
                        else
                        {
                            Onecanvas.Visibility = Visibility.Hidden;
                        }
                    }
                }

            }


            
        }
        /// <summary>
        /// In normal mode, inactive sensors are hidden. In parameter mode, all sensors stay visible
        /// and inactive ones are dimmed to 0.3, so they can still be clicked and dragged.
        /// </summary>
        Canvas capteurvisible(Canvas lecapteurloc,bool actif,bool modepara)
        {
            if (!modepara)
            {
                if (actif) lecapteurloc.Visibility = Visibility.Visible;
                else lecapteurloc.Visibility = Visibility.Hidden;
            }
            else
            {
                lecapteurloc.Visibility = Visibility.Visible;
                if (actif) lecapteurloc.Opacity = 1;
                else lecapteurloc.Opacity = 0.3;
            }
            return lecapteurloc;


        }
       
        /// <summary>
        /// A single click starts a move drag. DoDragDrop returns once the drag ends, and then the
        /// marker's Tag is appended to lasurprise. While that string is shorter than 7 characters
        /// and equals the fixed value, a 50 ms timer starts from a copy of the current positions. A
        /// longer string stops the timer.
        /// </summary>
        void capteur_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Canvas elementsource = (Canvas)sender;
            if (e.ClickCount == 1)
            {
                DataObject data = new DataObject(elementsource);
                DragDrop.DoDragDrop(elementsource, data, DragDropEffects.Move);
                lasurprise += elementsource.Tag?.ToString(); 
                if (lasurprise.Length<7)
                {
                    int lasurp = Convert.ToInt32(lasurprise);
                    if (lasurp == 122325)
                    {
                        Chronoegg = new System.Timers.Timer();
                        Chronoegg.Interval = System.TimeSpan.FromMilliseconds(50).TotalMilliseconds;
                        Chronoegg.Elapsed += new System.Timers.ElapsedEventHandler(surprise);
                        this.parametrecapteurloc.positioncapt.CopyTo(positioncaptsurprise, 0);
                        Chronoegg.Start();
                    }
                }
                else Chronoegg.Stop();
            }
            // A double-click toggles the sensor's active flag for tags 1 to 18. Opacity goes to 1
            // or 0.2, and that same opacity tells the next double-click which way to toggle.
            if (e.ClickCount == 2)
            {
                int capteurtag= Convert.ToInt16(elementsource.Tag);
                if (capteurtag > 0 & capteurtag < 19)
                {
                    if (elementsource.Opacity < 1)
                    {
                        elementsource.Opacity = 1;
                        parametrecapteurloc.lescapteursactifs[capteurtag-1] = true;
                    }
                    else
                    {
                        elementsource.Opacity = 0.2;
                        parametrecapteurloc.lescapteursactifs[capteurtag - 1] = false;
                    }
                }

            }
           }
        /// <summary>
        /// Runs on the timer's thread. Each coordinate moves by its step, and the step's sign flips
        /// when the value leaves 2–39 in X or 2–49 in Y. For example, X = 39.5 with step 0.5 gets
        /// step −0.5 and moves back on the next tick.
        /// </summary>
        void surprise(Object source, System.Timers.ElapsedEventArgs e)
        {


            //CALCUL DES POSITIONS
            for (int i = 0; i < 18; i++)
            {
                this.positioncaptsurprise[i].X += this.coefscaptsurprise[i].X;
                if (this.positioncaptsurprise[i].X > 39) this.coefscaptsurprise[i].X = -Math.Abs(this.coefscaptsurprise[i].X);
                if (this.positioncaptsurprise[i].X < 2) this.coefscaptsurprise[i].X = Math.Abs(this.coefscaptsurprise[i].X);
                this.positioncaptsurprise[i].Y += this.coefscaptsurprise[i].Y;
                if (this.positioncaptsurprise[i].Y > 49) this.coefscaptsurprise[i].Y = -Math.Abs(this.coefscaptsurprise[i].Y);
                if (this.positioncaptsurprise[i].Y < 2) this.coefscaptsurprise[i].Y = Math.Abs(this.coefscaptsurprise[i].Y);
            }
           
            for (int i = 0; i < 9; i++)
            {
                // UI elements can only be touched on the Dispatcher thread, so the redraw is
                // posted there. positioncapt is set to the working array itself, not a copy, so
                // each later tick moves it directly. The grid is forced to 40 × 50 to match the
                // bounce limits above.
                this.Dispatcher.BeginInvoke(new ThreadStart(() =>
                {
                    this.ModeActuelLoc = "2P";
                    this.parametrecapteurloc.nbcase = new Point { X = 40, Y = 50 };
                    this.parametrecapteurloc.positioncapt = this.positioncaptsurprise;
                    this.repositionnercapt();
                }));
                }
        }

        /// <summary>
        /// Converts the drop point to 1-based cells: row = floor(y / cell height) + 1, column
        /// likewise. Columns are then kept between 1 and nbcase.X − 2, and rows the same way. For
        /// example, with 40 columns a drop in column 39 or 40 lands in column 38.
        /// </summary>
        private void gridItems_Drop(object sender, DragEventArgs e)
        {
            Canvas object2D = (Canvas)e.Data.GetData(typeof(Canvas));
            if (object2D == null) return;
            double hauteurcaseutilisateur = this.Capteurcanvas.ActualHeight / (parametrecapteurloc.nbcase.Y);
            double largeurcaseutilisateur = this.Capteurcanvas.ActualWidth / (parametrecapteurloc.nbcase.X);
            Point curpos = e.GetPosition(Capteurcanvas);
            // get position in matrix from mouse position
            int currow = (int)(curpos.Y / (Capteurcanvas.ActualHeight / parametrecapteurloc.nbcase.Y)) + 1;
            int curcolumn = (int)(curpos.X / (Capteurcanvas.ActualWidth / parametrecapteurloc.nbcase.X)) + 1;
            if (curcolumn <= 0) curcolumn = 1;
            if (curcolumn >= parametrecapteurloc.nbcase.X - 1) curcolumn = (int)parametrecapteurloc.nbcase.X - 2;
            if (currow <= 0) currow = 1;
            if (currow >= parametrecapteurloc.nbcase.Y - 1) currow = (int)parametrecapteurloc.nbcase.Y - 2;
            int currentcapindex = Convert.ToInt16(object2D.Tag)-1;
            // Removes the display offset for tags 1 to 9 in centred single-foot modes. The stored
            // column then matches what repositionnercapt expects, and the offset is added back
            // when drawing.
            int decalage = ((ModeActuelLoc == "G" | ModeActuelLoc == "D") & centrageactuel & currentcapindex < 9) ? 10 : 0;
            parametrecapteurloc.positioncapt[currentcapindex].Y = currow;
            parametrecapteurloc.positioncapt[currentcapindex].X = curcolumn - decalage;

            // change object FloatingImage position
            Canvas.SetTop(object2D, parametrecapteurloc.positioncapt[currentcapindex].Y * hauteurcaseutilisateur - hauteurcaseutilisateur / 2 - object2D.ActualHeight / 2);
            Canvas.SetLeft(object2D, (parametrecapteurloc.positioncapt[currentcapindex].X + decalage) * largeurcaseutilisateur - largeurcaseutilisateur / 2 - object2D.ActualWidth / 2);
            object2D.Visibility = Visibility.Visible;
            // Only active sensors get full opacity back. Inactive ones keep the 0.2 set during
            // dragging.
            if (parametrecapteurloc.lescapteursactifs[currentcapindex])   object2D.Opacity = 1;
            floatingTip.IsOpen = false;
        }

        /// <summary>
        /// Keeps the tip popup and the dimmed marker just beside the pointer, then labels the cell
        /// under it. Column indexes 20 and above are reduced by 20, so both halves use the same
        /// letters. For example, column index 22 and row index 4 read "Case:C5".
        /// </summary>
        private void gridItems_DragOver(object sender, DragEventArgs e)
        {
            Point curpos = e.GetPosition(gridItems);
            floatingTip.PlacementRectangle = new Rect(curpos.X, curpos.Y + 10, 40, 40);
            Canvas object2D = (Canvas)e.Data.GetData(typeof(Canvas));
            if (object2D == null) return;
            object2D.Opacity = 0.2;
            Canvas.SetTop(object2D, curpos.Y);
            Canvas.SetLeft(object2D, curpos.X+20);
            // get position in matrix from mouse position
            int currow = (int)(curpos.Y / (gridItems.ActualHeight / parametrecapteurloc.nbcase.Y));
            int curcolumn = (int)(curpos.X / (gridItems.ActualWidth / parametrecapteurloc.nbcase.X));
            if (curcolumn >= 20) curcolumn = curcolumn - 20;
            // show index in tooltip
            popuptext.Text = "Case:" + Number2String(curcolumn + 1, true) +(currow+1).ToString();
            floatingTip.IsOpen = true;

        }

        /// <summary>
        /// Maps 1 to 'A' (or 'a' when isCaps is false), 2 to 'B', and so on, by adding number − 1
        /// to the character code.
        /// </summary>
        private string Number2String(int number, bool isCaps)
        {
            return  ((char)((isCaps ? 65 : 97) + (number - 1))).ToString();
        }

        /// <summary>
        /// When the pointer leaves near any edge of the grid (the X test subtracts 400 px), the
        /// marker returns to its stored cell, its opacity is restored if it is active, and the
        /// popup closes.
        /// </summary>
        private void gridItems_DragLeave(object sender, DragEventArgs e)
        {
            double hauteurcaseutilisateur = this.Capteurcanvas.ActualHeight / (parametrecapteurloc.nbcase.Y);
            double largeurcaseutilisateur = this.Capteurcanvas.ActualWidth / (parametrecapteurloc.nbcase.X);
            Grid owner = (Grid)sender;
            string ownername = owner.Name;
            Point curpos = e.GetPosition(gridItems);
            // Each margin is one cell plus 10 px. Cell sizes come from Capteurcanvas, while the
            // pointer position comes from gridItems.
            if (curpos.X + 10 - 400 > gridItems.ActualWidth - largeurcaseutilisateur - 10 | curpos.X - 400 < largeurcaseutilisateur + 10 | curpos.Y + 10 > gridItems.ActualHeight - 10 - hauteurcaseutilisateur | curpos.Y < 10 + hauteurcaseutilisateur)
            {

                Canvas object2D = (Canvas)e.Data.GetData(typeof(Canvas));
                if (object2D == null) return;
                object2D.Visibility = Visibility.Visible;
                int currentcapindex = Convert.ToInt16(object2D.Tag) - 1;
                Canvas.SetTop(object2D, parametrecapteurloc.positioncapt[currentcapindex].Y * hauteurcaseutilisateur - hauteurcaseutilisateur / 2 - object2D.ActualHeight / 2);
                Canvas.SetLeft(object2D, parametrecapteurloc.positioncapt[currentcapindex].X * largeurcaseutilisateur - largeurcaseutilisateur / 2 - object2D.ActualWidth / 2);
                if (parametrecapteurloc.lescapteursactifs[currentcapindex]) object2D.Opacity = 1;
                object2D.AllowDrop = false;
                floatingTip.IsOpen = false;
            }

        }





    }
}
