/*
 * Shows a surface with up to 18 sensor markers (child canvases tagged 1 to 18) laid out on a grid
 * of cells. Users can drag a marker to a new cell or double-click it to switch it on or off. The
 * ModeActuelLoc setter picks the background image and the grid size, and repositionnercapt turns
 * each sensor's cell in parametrecapteurloc into canvas coordinates, both on load and from the
 * timer animation. The drop, click and animation handlers all read and edit the same cloned
 * parametrecapteurloc.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Threading;
using System.ComponentModel;

namespace Winshoes_wpf
{
    /// <summary>
    /// Logique d'interaction pour Surface2D_min.xaml
    /// </summary>
    public partial class Surface2D_min : UserControl
    {
        /// <summary>
        /// Sensor settings this control reads and edits: cell counts (nbcase), 1-based cell
        /// positions (positioncapt) and active flags (lescapteursactifs), each sensor indexed by
        /// its tag minus one.
        /// </summary>
        public parametrecapteur parametrecapteurloc;
        string _modeActuelLoc;
        public string ModeActuelLoc
        {
            get { return _modeActuelLoc; }
            // Needs parametrecapteurloc and bordergeneral to exist already, so the constructor
            // sets the mode only after InitializeComponent and the Clone. D, G and S use the
            // reference cell count, and 2P doubles the column count.
            set
            {
                string newmode = value;
                int sizef = Varglobales.largeursimplepixel, sizefloc;
                Uri adrfond;

                switch (newmode)
                {
                    case "D": adrfond = parametrecapteurloc.AdrFondDroit;
                        sizefloc = sizef;
                        parametrecapteurloc.nbcase = new Point(parametrecapteur.NBCASEREF.X, parametrecapteur.NBCASEREF.Y);
                        break;
                    case "G": adrfond = parametrecapteurloc.AdrFondGauche;
                        sizefloc = sizef;
                        parametrecapteurloc.nbcase = new Point(parametrecapteur.NBCASEREF.X, parametrecapteur.NBCASEREF.Y);
                        break;
                    case "S": adrfond = parametrecapteurloc.AdrFondGauche;
                        sizefloc = sizef;
                        parametrecapteurloc.nbcase = new Point(parametrecapteur.NBCASEREF.X, parametrecapteur.NBCASEREF.Y);
                        break;
                    case "2P": adrfond = parametrecapteurloc.AdrFond2Pieds;
                        sizefloc = Varglobales.largeurdoublepixel;
                        parametrecapteurloc.nbcase = new Point(parametrecapteur.NBCASEREF.X * 2, parametrecapteur.NBCASEREF.Y);
                        break;
                    // Any other value falls back to 2P and its background but leaves nbcase as it
                    // was.
                    default: adrfond = parametrecapteurloc.AdrFond2Pieds;
                        sizefloc = Varglobales.largeurdoublepixel;
                        newmode = "2P";
                        break;
                }

                _modeActuelLoc = newmode;

                ImageBrush FondOn = new ImageBrush();
                FondOn.ImageSource = new BitmapImage(adrfond);
                FondOn.Stretch = Stretch.Fill;
                bordergeneral.Background = FondOn;
            }
        }
        /// <summary>
        /// Holds the same list object as Varglobales.listecouleur, not a copy.
        /// </summary>
        public List<System.Windows.Media.Color> listecouleursurf2d = Varglobales.listecouleur;

        /// <summary>
        /// Tags of single-clicked sensors are appended here as text and then compared as a number
        /// to start the animation.
        /// </summary>
        private string lasurprise = "";

        bool[] surprisecaptactif = new bool[9];
        System.Timers.Timer Chronoegg = new System.Timers.Timer();
        /// <summary>
        /// Positions moved by the animation, with the matching coefficients holding each sensor's
        /// step per tick.
        /// </summary>
        Point[] positioncaptsurprise = new Point[18];
        Point[] coefscaptsurprise = new Point[18];

        public Surface2D_min(parametrecapteur lesparametrescapteurs)
        {
            InitializeComponent();

            // Edits go to the object returned by Clone rather than to the caller's argument.
            parametrecapteurloc = lesparametrescapteurs.Clone();

            ModeActuelLoc = "2P";

            Random rd = new Random();

            for (int k = 0; k < 18; k++)
            {
                // Each step is Next(-20, 20) / 20, from -1.0 to 0.95 in 0.05 increments because
                // the upper bound is exclusive; a draw of 10 gives 0.5 cell per tick.
                coefscaptsurprise[k] = new Point(rd.Next(-20, 20) / 20d, rd.Next(-20, 20) / 20d);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            repositionnercapt();
        }
        /// <summary>
        /// Centres each of the 18 sensors in its cell, where cell size is the grid's actual size
        /// divided by nbcase. Before layout gives a size, it falls back to largeursimplepixel wide
        /// and 500 high. Example: 500 high with 50 rows gives 10 per row, so row 3 gets Top 30 - 5
        /// - 7.5 = 17.5. modeparametres shows inactive sensors dimmed instead of hidden.
        /// </summary>
        public void repositionnercapt(bool centragemode = true, bool modeparametres = false)
        {
            double deltax = 0; if (gridgeneralgraph2D.ActualWidth == 0) deltax = (Varglobales.largeursimplepixel) / parametrecapteurloc.nbcase.X; else deltax = (gridgeneralgraph2D.ActualWidth) / parametrecapteurloc.nbcase.X;
            double deltay = 0; if (gridgeneralgraph2D.ActualHeight == 0) deltay = 500 / parametrecapteurloc.nbcase.Y; else deltay = (gridgeneralgraph2D.ActualHeight) / parametrecapteurloc.nbcase.Y;
            Canvas lecapteurloc = null;
            for (int index = 0; index < 18; index++)
            {

                Canvas lecapteur = null;
                // Looks for the child Canvas whose Tag equals index + 1, skipping children of
                // other types.
                foreach (object o in Capteurcanvas.Children)
                {

                    string sss = o.GetType().ToString();
                    if (sss == "System.Windows.Controls.Canvas")
                    {
                        lecapteur = (Canvas)o;
                        if (Convert.ToInt16(lecapteur.Tag) == index + 1)
                        {
                            lecapteurloc = lecapteur;
                            break;
                        }
                    }
                }

                if (lecapteurloc != null)
                {
                    // Fixed size that the centring offsets below subtract half of; labels inside
                    // the marker's grids are hidden.
                    lecapteurloc.Width = 14;
                    lecapteurloc.Height = 15;
                    foreach (UIElement ui in lecapteurloc.Children)
                    {
                        if (ui is Grid)
                        {
                            Grid g = (Grid)ui;
                            foreach (UIElement uib in g.Children)
                            {
                                if (uib is Label)
                                {
                                    Label l = (Label)uib;
                                    l.Visibility = System.Windows.Visibility.Hidden;
                                }
                            }
                        }
                    }
                    lecapteurloc = capteurvisible(lecapteurloc, parametrecapteurloc.lescapteursactifs[index], modeparametres);
                    Canvas.SetTop(lecapteurloc, (parametrecapteurloc.positioncapt[index].Y) * deltay - deltay / 2 - lecapteurloc.Height / 2);
                    double tmpposx = (parametrecapteurloc.positioncapt[index].X) * deltax - deltax / 2 - lecapteurloc.Width / 2;
                    // In G or D mode, sensors tagged below 10 move 10 columns right, while those
                    // tagged 10 and above get no Left here and are hidden below.
                    if ((ModeActuelLoc == "G" || ModeActuelLoc == "D") && centragemode) /*ajout bug mode simple : l pct(n) doit etre à n+10*/
                    {
                        if (Convert.ToInt16(lecapteurloc.Tag) < 10)
                        {
                            Canvas.SetLeft(lecapteurloc, (parametrecapteurloc.positioncapt[index].X + 10) * deltax - deltax / 2 - lecapteurloc.Width / 2);
                        }
                    }
                    else Canvas.SetLeft(lecapteurloc, (parametrecapteurloc.positioncapt[index].X) * deltax - deltax / 2 - lecapteurloc.Width / 2);

                    // Sensors tagged 10 to 18 are shown only in 2P.
                    if (Convert.ToInt16(lecapteurloc.Tag) > 9)
                    {
                        if (ModeActuelLoc == "2P") lecapteurloc = capteurvisible(lecapteurloc, parametrecapteurloc.lescapteursactifs[index], modeparametres); else lecapteurloc.Visibility = System.Windows.Visibility.Hidden;
                    }
                }
            }
        }



        /// <summary>
        /// Outside parameter mode, inactive sensors are hidden. In parameter mode every sensor is
        /// visible and inactive ones are drawn at 0.3 opacity. The same canvas is returned.
        /// </summary>
        private Canvas capteurvisible(Canvas lecapteurloc, bool actif, bool modepara)
        {
            if (!modepara)
            {
                if (actif) lecapteurloc.Visibility = System.Windows.Visibility.Visible; else lecapteurloc.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                lecapteurloc.Visibility = System.Windows.Visibility.Visible;
                if (actif) lecapteurloc.Opacity = 1; else lecapteurloc.Opacity = 0.3;
            }
            return lecapteurloc;
        }

        private void capteur_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Canvas lecapteurloc = (Canvas)sender;

            // DoDragDrop blocks until the drag ends, so the tag bookkeeping below runs after any
            // drop has been handled.
            if (e.ClickCount == 1)
            {   
                DataObject idd = new DataObject(lecapteurloc);
                DragDrop.DoDragDrop(lecapteurloc, idd, DragDropEffects.Move);

                lasurprise += lecapteurloc.Tag;
                // While the text is shorter than seven characters, it is parsed, and a match
                // starts a 50 ms timer animating a copy of the positions. From seven characters
                // on, each single click stops the timer.
                if (lasurprise.Length < 7)
                {
                    int esteregg = Convert.ToInt32(lasurprise);
                    if (esteregg == 122325)
                    {
                        Chronoegg = new System.Timers.Timer();
                        Chronoegg.Interval = TimeSpan.FromMilliseconds(50).TotalMilliseconds;
                        Chronoegg.Elapsed += new System.Timers.ElapsedEventHandler(surprise);
                        parametrecapteurloc.positioncapt.CopyTo(positioncaptsurprise, 0);
                        Chronoegg.Start();
                    }
                }
                else Chronoegg.Stop();
            }

            // Any opacity below 1 counts as inactive, so the click makes the sensor active at full
            // opacity; otherwise it turns it inactive at 0.2. Tags outside 1 to 18 are ignored.
            if (e.ClickCount == 2)
            {
                int ii = Convert.ToInt16 (lecapteurloc.Tag);
                if (ii > 0 && ii < 19)
                {
                    if (lecapteurloc.Opacity < 1)
                    {
                        lecapteurloc.Opacity = 1;
                        parametrecapteurloc.lescapteursactifs[ii - 1] = true;
                    }
                    else
                    {
                        lecapteurloc.Opacity = 0.2;
                        parametrecapteurloc.lescapteursactifs[ii- 1] = false;
                    }
                }
            }

            if (e.ClickCount > 2)
            {
                MessageBox.Show("nb click:" + e.ClickCount.ToString());
            }
        }

        /// <summary>
        /// Each tick moves every sensor by its step and flips the step's sign above 39 columns or
        /// 49 rows or below 2, so sensors bounce inside the 40 by 50 grid set below.
        /// </summary>
        private void surprise(Object source, System.Timers.ElapsedEventArgs e)
        {
            for (int k = 0; k < 18; k++)
            {
                positioncaptsurprise[k].X += coefscaptsurprise[k].X;
                if (positioncaptsurprise[k].X > 39) coefscaptsurprise[k].X = -Math.Abs(coefscaptsurprise[k].X);
                if (positioncaptsurprise[k].X < 2) coefscaptsurprise[k].X = Math.Abs(coefscaptsurprise[k].X);

                positioncaptsurprise[k].Y += coefscaptsurprise[k].Y;
                if (positioncaptsurprise[k].Y > 49) coefscaptsurprise[k].Y = -Math.Abs(coefscaptsurprise[k].Y);
                if (positioncaptsurprise[k].Y < 2) coefscaptsurprise[k].Y = Math.Abs(coefscaptsurprise[k].Y);
            }

            // System.Timers.Timer raises Elapsed on a thread-pool thread, so the layout change is
            // queued onto the UI thread through the Dispatcher. After the assignment, positioncapt
            // is the same array that later ticks move.
            for (int index = 0; index < 9; index++)
            {
                this.Dispatcher.BeginInvoke(new ThreadStart(() =>
                                              {
                                                  ModeActuelLoc = "2P"; parametrecapteurloc.nbcase = new Point(40, 50); parametrecapteurloc.positioncapt = positioncaptsurprise; repositionnercapt();
                                              }));
            }

        }

        /// <summary>
        /// Turns the drop point into 1-based row i and column j, clamps both to 1..nbcase-2, stores
        /// them and centres the marker. Example: width 400 and 20 columns give 20 per column, so x
        /// = 395 gives j = 19 + 1 = 20, clamped to 18, and Left = 18*20 - 10 - half the marker
        /// width.
        /// </summary>
        private void gridItems_Drop(object sender, DragEventArgs e)
        {
            Canvas lecapteurloc = (Canvas)e.Data.GetData(typeof(Canvas));

            // Here deltax holds the row height and deltay the column width.
            double deltax = Capteurcanvas.ActualHeight / parametrecapteurloc.nbcase.Y;
            double deltay = Capteurcanvas.ActualWidth / parametrecapteurloc.nbcase.X;

            Point pp = e.GetPosition(Capteurcanvas);

            int i = (int)(pp.Y / (Capteurcanvas.ActualHeight / parametrecapteurloc.nbcase.Y)) + 1;
            int j = (int)(pp.X / (Capteurcanvas.ActualWidth / parametrecapteurloc.nbcase.X)) + 1;

            if (!(j > 0)) j = 1; if (j >= parametrecapteurloc.nbcase.X - 1) j = (int)parametrecapteurloc.nbcase.X - 2;
            if (!(i > 0)) i = 1; if (i >= parametrecapteurloc.nbcase.Y - 1) i = (int)parametrecapteurloc.nbcase.Y - 2;
            int indexx = Convert.ToInt16(lecapteurloc.Tag) - 1;
            parametrecapteurloc.positioncapt[indexx].Y = i;
            parametrecapteurloc.positioncapt[indexx].X = j;

            Canvas.SetTop(lecapteurloc, (parametrecapteurloc.positioncapt[indexx].Y) * deltax - deltax / 2 - lecapteurloc.ActualHeight / 2);
            Canvas.SetLeft(lecapteurloc, (parametrecapteurloc.positioncapt[indexx].X) * deltay - deltay / 2 - lecapteurloc.ActualWidth / 2);
            lecapteurloc.AllowDrop = false;

            // Only restores full opacity for active sensors; inactive ones keep their current
            // opacity.
            if (parametrecapteurloc.lescapteursactifs[indexx] == true) lecapteurloc.Opacity = 1;
        }

        /// <summary>
        /// Maps 1 to A or a, 2 to B or b; for example 3 with isCaps gives 65 + 2, which is 'C'.
        /// </summary>
        string Number2String(int number, bool isCaps)
        {
            return ((char)((isCaps ? 65 : 97) + (number - 1))).ToString();
        }

    }
}
