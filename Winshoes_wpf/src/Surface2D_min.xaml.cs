/*
 * Shows a foot-sensor layout over a background image and lets the user move sensors by drag and
 * drop and switch them on or off by double-click. The ModeActuelLoc setter picks the background
 * and the grid size (nbcase) for one foot or two. repositionnercapt turns each sensor's cell
 * position into pixel coordinates on Capteurcanvas. gridItems_Drop does the reverse to store a
 * dropped cell. Sensor canvases are matched to parameter array entries through their Tag, which
 * holds 1 to 18. Tags above 9 are the second foot, shown only in "2P" mode.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using System.Threading;
using System.Media;
using System.Windows.Media.Animation;
using ZalvaNex;
using System.Windows.Ink;
using System.Windows.Media.Media3D;
using System.ComponentModel;
using System.Windows.Markup;




namespace Winshoes_wpf
{
    /// <summary>
    /// Logique d'interaction pour Surface2D_min.xaml
    /// </summary>
    /// 
    public partial class Surface2D_min : UserControl
    {
        /// <summary>
        /// Holds the value returned by Clone() in the constructor. Every method reads and writes
        /// nbcase, positioncapt and lescapteursactifs on this object, so it must be set before
        /// ModeActuelLoc is first assigned.
        /// </summary>
        public parametrecapteur parametrecapteurloc;
        private string _modeActuelLoc;
        /// <summary>
        /// Setting a mode also rebuilds nbcase and replaces the bordergeneral background. Any value
        /// other than "D", "G", "S" or "2P" is stored as "2P".
        /// </summary>
        public string ModeActuelLoc
        {
            get { return _modeActuelLoc; }
            set {
                string mode1 = value;//char par défaut 2 pieds
                int largeur;
                int largeurD;
                largeurD = Varglobales.largeurdoublepixel;
                Uri lurl;
                switch (mode1)
                {
                    case "D"://Droit
                        lurl = parametrecapteurloc.AdrFondDroit;
                        largeur = Varglobales.largeursimplepixel;
                    parametrecapteurloc.nbcase = new Point() {X=parametrecapteur.NBCASEREF.X,Y=parametrecapteur.NBCASEREF.Y};
                        break;

                    case "G":
                        lurl = parametrecapteurloc.AdrFondGauche;
                        parametrecapteurloc.nbcase = new Point() { X = parametrecapteur.NBCASEREF.X, Y = parametrecapteur.NBCASEREF.Y };
                        largeur = Varglobales.largeursimplepixel;
                        break;
                    case "S":
                        // "S" reuses the left-foot background with single-foot cell counts.
                        lurl = parametrecapteurloc.AdrFondGauche;
                        parametrecapteurloc.nbcase = new Point() { X = parametrecapteur.NBCASEREF.X, Y = parametrecapteur.NBCASEREF.Y };
                        largeur = Varglobales.largeursimplepixel;
                        break;
                    case "2P":
                        lurl = parametrecapteurloc.AdrFond2Pieds;
                        // Two feet side by side double the column count. For example, a reference
                        // of 20×20 cells becomes 40×20.
                        parametrecapteurloc.nbcase = new Point() { X = parametrecapteur.NBCASEREF.X * 2, Y = parametrecapteur.NBCASEREF.Y };
                        largeur = Varglobales.largeurdoublepixel;
                        break;
                    // The fallback loads the two-feet background but leaves nbcase as it was.
                    default:// "2P"
                        lurl = parametrecapteurloc.AdrFond2Pieds;
                        largeur = Varglobales.largeurdoublepixel;
                        mode1 = "2P";
                        break;
                }
                _modeActuelLoc = mode1;

                ImageBrush imgBrush = new ImageBrush();
                // The image is loaded from the URI chosen above and stretched to fill the whole
                // border.
                imgBrush.ImageSource = new BitmapImage(lurl);
                imgBrush.Stretch = System.Windows.Media.Stretch.Fill;
                bordergeneral.Background = imgBrush;
            }
        }
        public List<Color> listecouleursurf2d = Varglobales.listecouleur;
        string lasurprise = "";
        bool[] surprisecaptactif = new bool[9];
        /// <summary>
        /// Started only when the clicked tag sequence matches the value tested in
        /// capteur_MouseLeftButtonDown. It ticks every 50 ms into surprise.
        /// </summary>
        System.Timers.Timer Chronoegg = new System.Timers.Timer();
        /// <summary>
        /// Working copy of the sensor positions that surprise moves on each tick.
        /// </summary>
        Point[] positioncaptsurprise = new Point[18];
        /// <summary>
        /// Per-sensor step added to X and Y on each tick. The sign flips when a sensor reaches a
        /// grid edge.
        /// </summary>
        Point[] coefscaptsurprise = new Point[18];
        /// <summary>
        /// Remembers the last centring flag given to repositionnercapt, so gridItems_Drop applies
        /// the same 10-column shift.
        /// </summary>
        private bool centrageactuel = true;
        public Surface2D_min(parametrecapteur lesparametrescapteurs)
        {
            InitializeComponent();
            // The clone must be stored before ModeActuelLoc is set, because the setter writes
            // parametrecapteurloc.nbcase.
            parametrecapteurloc = lesparametrescapteurs.Clone();
            ModeActuelLoc = "2P";
            Random rnd = new Random();
            for (int i = 0; i < 18; i++)
            {
                // rnd.Next(-20, 20) returns -20 to 19, so each step lies between -1.0 and 0.95 in
                // increments of 0.05.
                coefscaptsurprise[i] = new Point() { X = rnd.Next(-20, 20) / 20.0, Y = rnd.Next(-20, 20) / 20.0 };
            }
        }
        #region deplacement capteur
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            repositionnercapt();
            
        }
        public void repositionnercapt(bool centragemode=true,bool modeparametres=false)
        {
            double wcase=0;//longueur en pixel d'une case
            centrageactuel = centragemode;
            // Before the first layout pass ActualWidth is 0, so a fixed pixel width stands in for
            // the real size.
            if (gridgeneralgraph2D.ActualWidth == 0)
                wcase = Varglobales.largeursimplepixel/Convert.ToDouble(parametrecapteurloc.nbcase.X);
            else
                wcase = gridgeneralgraph2D.ActualWidth / Convert.ToDouble(parametrecapteurloc.nbcase.X);//sémantique par rapport au nb de case utilisé 20 ou 40

            double hcase = 0;//hauteur en pxel d'une case
            if (gridgeneralgraph2D.ActualHeight == 0)
                hcase = 500 / Convert.ToDouble(parametrecapteurloc.nbcase.Y);
            else
                hcase = gridgeneralgraph2D.ActualHeight / Convert.ToDouble(parametrecapteurloc.nbcase.Y);
            Canvas lecanvas = null;
            // Index 0..17 maps to Tag 1..18. The matching canvas is found by scanning
            // Capteurcanvas children for a Canvas whose Tag equals indexcapt + 1.
            for (int indexcapt = 0; indexcapt < 18; indexcapt++)
            {
                foreach (UIElement canvascapt in Capteurcanvas.Children)
                {
                    string typecontrole = canvascapt.GetType().ToString();
                    if (typecontrole == "System.Windows.Controls.Canvas")
                    {
                        //pour chaque élément dont l'affichage dépend d'un capteur
                        Canvas allcanvas = (Canvas)canvascapt;
                        if (System.Convert.ToInt16(allcanvas.Tag) == indexcapt + 1)
                        {
                            lecanvas = allcanvas;
                            break;
                        }
                    }
                }
                if (lecanvas != null)
                {
                    // A fixed size keeps the centring offsets below (Width/2, Height/2)
                    // consistent.
                    lecanvas.Width = 14;
                    lecanvas.Height = 15;
                    foreach (UIElement unecase in lecanvas.Children)
                    {
                        if (unecase is Grid)
                        {
                            Grid unegridelement = (Grid)unecase;
                            foreach (UIElement labelunderline in unegridelement.Children)
                            {
                                if (labelunderline is Label)
                                {
                                    Label thelabel = (Label)labelunderline;
                                    // Every Label inside the sensor's Grid children is hidden.
                                    thelabel.Visibility = Visibility.Hidden;
                                }
                            }
                        }
                    }

                    lecanvas = capteurvisible(lecanvas, parametrecapteurloc.lescapteursactifs[indexcapt], modeparametres);

                    // The sensor is centred in its cell. For example, with Y = 4 and hcase = 25,
                    // top = 100 − 12.5 − 7.5 = 80.
                    Canvas.SetTop(lecanvas, (parametrecapteurloc.positioncapt[indexcapt].Y) * hcase - hcase / 2 - lecanvas.Height / 2);
                    // In single-foot mode with centring, sensors tagged 1..9 are drawn 10 columns
                    // further right. Sensors tagged 10..18 get no left set here.
                    if ((ModeActuelLoc == "G" | ModeActuelLoc == "D") & centragemode)
                    {//cas particulier des capteur 1 pieds centré
                        if (Convert.ToInt16(lecanvas.Tag) < 10)
                        {
                            Canvas.SetLeft(lecanvas, (parametrecapteurloc.positioncapt[indexcapt].X + 10) * wcase - wcase / 2 - lecanvas.Width / 2);
                        }
                    }
                    else
                        Canvas.SetLeft(lecanvas, (parametrecapteurloc.positioncapt[indexcapt].X) * wcase - wcase / 2 - lecanvas.Width / 2);


                    // Tags 10..18 stay visible only in two-feet mode. Otherwise they are hidden
                    // whatever their active state.
                    if (Convert.ToInt16(lecanvas.Tag) > 9)
                    {
                        if (ModeActuelLoc == "2P")
                            lecanvas = capteurvisible(lecanvas, parametrecapteurloc.lescapteursactifs[indexcapt], modeparametres);
                        else
                        {
                            lecanvas.Visibility = Visibility.Hidden;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// In normal mode, inactive sensors are hidden. In parameter mode, every sensor is shown
        /// and inactive ones are dimmed to 30% opacity.
        /// </summary>
        private Canvas capteurvisible(Canvas lecapteurloc,bool actif,bool modepara)
        {
            if (!modepara)
            {
                if (actif)
                    lecapteurloc.Visibility = Visibility.Visible;
                else
                    lecapteurloc.Visibility = Visibility.Hidden;
            }
            else
            {
                lecapteurloc.Visibility = Visibility.Visible;
                if (actif)
                    lecapteurloc.Opacity = 1;
                else
                    lecapteurloc.Opacity = 0.30;
            }
           return lecapteurloc;
        }
        private void capteur_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Canvas ff = (Canvas)sender;

            if (e.ClickCount == 1)
            {
                DataObject data = new DataObject(ff);
                
                // DoDragDrop blocks until the drag ends, so the Tag is appended after any drop has
                // already been handled.
                DragDrop.DoDragDrop(ff, data, DragDropEffects.Move);
                // Each single click appends the clicked Tag to a growing string. Only strings
                // shorter than 7 characters are compared to the trigger value.
                lasurprise += ff.Tag?.ToString();
                if (lasurprise.Length < 7)
                {
                    if (Convert.ToInt32(lasurprise) == 122325)
                    {
                        Chronoegg = new System.Timers.Timer();
                        Chronoegg.Interval = TimeSpan.FromMilliseconds(50).TotalMilliseconds;
                        Chronoegg.Elapsed += surprise;
                        parametrecapteurloc.positioncapt.CopyTo(positioncaptsurprise, 0);
                        Chronoegg.Start();
                    }
                }
                else
                    Chronoegg.Stop();
            }
            if (e.ClickCount == 2)
            {
                int nbcapt=Convert.ToInt16(ff.Tag);
                // Double-click toggles a sensor between active (opacity 1) and inactive (opacity
                // 0.2) and records the new state in lescapteursactifs.
                if (nbcapt > 0 & nbcapt < 19)
                {
                    if (ff.Opacity < 1)
                    {
                        ff.Opacity = 1;
                        parametrecapteurloc.lescapteursactifs[nbcapt-1] = true;
                    }
                    else
                    {
                        ff.Opacity = 0.2;
                        parametrecapteurloc.lescapteursactifs[nbcapt-1] = false;
                    }
                }
            }
            if (e.ClickCount > 2)
            {
               MessageBox.Show("nb click:" + e.ClickCount);
            }
        }

        /// <summary>
        /// Runs on a timer thread. Positions are updated here, and all UI work is posted through
        /// the Dispatcher.
        /// </summary>
        private void surprise(object source, System.Timers.ElapsedEventArgs e)
        {
            for (int i = 0; i < 18; i++)
            {
                positioncaptsurprise[i].X += coefscaptsurprise[i].X;
                // X bounces between 2 and 39 and Y between 2 and 49, which keeps sensors inside
                // the 40×50 grid set below.
                if (positioncaptsurprise[i].X>39)
                    coefscaptsurprise[i].X = -Math.Abs(coefscaptsurprise[i].X);
                if (positioncaptsurprise[i].X < 2)
                    coefscaptsurprise[i].X = Math.Abs(coefscaptsurprise[i].X);
                positioncaptsurprise[i].Y += coefscaptsurprise[i].Y;
                if (positioncaptsurprise[i].Y > 49)
                    coefscaptsurprise[i].Y = -Math.Abs(coefscaptsurprise[i].Y);
                if (positioncaptsurprise[i].Y< 2)
                    coefscaptsurprise[i].Y = Math.Abs(coefscaptsurprise[i].Y);
            }

            for (int index=0;index<9;index++) {
                 this.Dispatcher.BeginInvoke((ThreadStart)delegate ()
                 {
                     ModeActuelLoc = "2P";
                     parametrecapteurloc.nbcase = new Point() { X=40, Y= 50 };
                    // positioncapt now refers to the same array the timer keeps moving, so each
                    // repositioning shows the latest step.
                    parametrecapteurloc.positioncapt = positioncaptsurprise;
                     repositionnercapt();
                 });
            }
        }
            private void gridItems_Drop(object sender, DragEventArgs e)
        {
            // The data is the sensor Canvas that capteur_MouseLeftButtonDown put in the
            // DataObject.
            Canvas lecanvas = (Canvas)e.Data.GetData(typeof(Canvas));
            double hcase = Capteurcanvas.ActualHeight / parametrecapteurloc.nbcase.Y;//20 cases de ligne dans les 2  cas
            double wcase = Capteurcanvas.ActualWidth / parametrecapteurloc.nbcase.X;//Les objets des graphiques sont à partir des cases. Ici on les "dessine" en pixel

            //récupération du positionnement pour savoir dans quelle case c'est droppé
            Point position = e.GetPosition(Capteurcanvas);
            int ligne = (int) (position.Y / (Capteurcanvas.ActualHeight / parametrecapteurloc.nbcase.Y)) + 1;
            // For example, a drop at X = 123 on a 400 px canvas with 40 columns gives 10 px cells
            // and column (int)12.3 + 1 = 13.
            int colonne = (int)(position.X / (Capteurcanvas.ActualWidth / parametrecapteurloc.nbcase.X)) + 1;
            if (colonne <= 0)
                colonne = 1; 
            // Columns are clamped to 1..nbcase.X−2 and rows to 1..nbcase.Y−2, so a sensor cannot
            // be dropped on the outer cells.
            if (colonne >= parametrecapteurloc.nbcase.X-1)
                colonne = Convert.ToInt32(parametrecapteurloc.nbcase.X - 2);
            if (ligne <= 0)
                ligne = 1;
            if (ligne >= parametrecapteurloc.nbcase.Y - 1)
                ligne = Convert.ToInt32(parametrecapteurloc.nbcase.Y - 2);
            int indexcapt = Convert.ToInt16(lecanvas.Tag)-1;
            // This undoes the display shift that repositionnercapt applies to first-foot sensors
            // in centred single-foot mode. For example, column 13 is stored as X = 3.
            int decalage = ((ModeActuelLoc == "G" | ModeActuelLoc == "D") & centrageactuel & indexcapt < 9) ? 10 : 0;
            parametrecapteurloc.positioncapt[indexcapt].Y = ligne;
            parametrecapteurloc.positioncapt[indexcapt].X = colonne - decalage;
            Canvas.SetTop(lecanvas, parametrecapteurloc.positioncapt[indexcapt].Y * hcase - hcase / 2 - lecanvas.ActualHeight / 2);
            Canvas.SetLeft(lecanvas, (parametrecapteurloc.positioncapt[indexcapt].X + decalage) * wcase - wcase / 2 - lecanvas.ActualWidth / 2);
            // Stops the sensor itself from accepting drops after being placed.
            lecanvas.AllowDrop = false;
            // Restores full opacity only for sensors recorded as active.
            if (parametrecapteurloc.lescapteursactifs[indexcapt])
                lecanvas.Opacity = 1;

        }
        
        #endregion

        /// <summary>
        /// renvoie sous forme de lettre correspondant au chiffre
        /// </summary>
        /// <param name="number"></param>
        /// <param name="isCaps"></param>
        /// <returns></returns>
        private string Number2String(int number, bool isCaps)
        {
            // Maps 1 to 'A' (65) or 'a' (97). For example, 3 with isCaps false gives 'c'.
            return ((char)((isCaps ? 65 : 97) + (number - 1))).ToString();
        }

    }
}
