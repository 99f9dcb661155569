/*
 * Renders a pressure map of insole sensor readings as a coloured image. interpolerAfficher builds
 * a coarse grid by stamping a fading square around each of nine sensors per Winshoe and keeping
 * the per-cell maximum. It then doubles the grid's resolution a configured number of times with
 * resizeBilinearGray2D. dessinermatricecapteursOptimis turns the grid into a WriteableBitmap,
 * masks it to a foot outline and publishes it through SurfForceVM.WriteableBmp2.
 * exportvidmenu_Click runs the same pipeline without display on a background thread, once per
 * sample between the slider limits. It overlays a PNG on each frame, appends the frames to a video
 * export, and finally offers a save dialog. Sensor positions come from parametrecapteurloc, which
 * the constructor sets.
 */
using AforgeVideoWrapper;
using Nsemelle_base;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using VideoExport;
using ZendeRia;
using ChartVisifireUtility;
using Color = System.Windows.Media.Color;
using Brushes = System.Windows.Media.Brushes;
using Rectangle = System.Drawing.Rectangle;

namespace Winshoes_wpf
{
    /// <summary>
    /// Logique d'interaction pour SurfaceForce.xaml
    /// </summary>
    public partial class SurfaceForce : UserControl
    {
        /// <summary>
        /// Serves as the DataContext. Its ValmaxDeLenregistrement supplies the default full-scale
        /// reading for interpolerAfficher.
        /// </summary>
        public SurfaceForceViewModel SurfForceVM;
        /// <summary>
        /// positioncapt is indexed as sensor + 9 × Winshoe index, so it needs at least nine entries
        /// per Winshoe passed to interpolerAfficher.
        /// </summary>
        public parametrecapteur parametrecapteurloc;
        int _indexsurfforce;

        /// <summary>
        /// The setter also copies the index into Tag, so the index can be read from the control's
        /// Tag.
        /// </summary>
        public int IndexDusurfaceforce
        {
            get
            {
                return _indexsurfforce;
            }
            set
            {
                _indexsurfforce = value;
                this.Tag = value;
            }
        }
        /// <summary>
        /// InitializeComponent must run first, because Barycanvas and Barycanvas2, used below, are
        /// created by it.
        /// </summary>
        public SurfaceForce(int indexenr, parametrecapteur lesparametrescapteurs)
        {
            InitializeComponent();
            IndexDusurfaceforce = indexenr;
            SurfForceVM = new SurfaceForceViewModel();
            SurfForceVM.VideoPressureExportEnable = Personnalisation.parametresactifs.VideoPressureExportEnable;
            DataContext = SurfForceVM;
            
            
            parametrecapteurloc = lesparametrescapteurs;

            // Pre-creates 100 grey, round-capped lines with zero thickness, so they draw nothing
            // until their thickness is raised.
            for (int ii = 0; ii < 100; ii++)
            {
                Line l = new Line();
                l.Stroke = Brushes.Gray;
                l.X1 = 1;
                l.Y1 = 1;
                l.X2 = 50;
                l.Y2 = 50;
                l.StrokeEndLineCap = PenLineCap.Round;
                l.StrokeStartLineCap = PenLineCap.Round;
                l.HorizontalAlignment = HorizontalAlignment.Left;
                l.VerticalAlignment = VerticalAlignment.Top;
                l.StrokeThickness = 0;
                Barycanvas.Children.Add(l);
            }

            // Creates the same set of 100 invisible lines on the second canvas.
            for (int ii = 0; ii < 100; ii++)
            {
                Line l = new Line();
                l.Stroke = Brushes.Gray;
                l.X1 = 1;
                l.Y1 = 1;
                l.X2 = 50;
                l.Y2 = 50;
                l.StrokeEndLineCap = PenLineCap.Round;
                l.StrokeStartLineCap = PenLineCap.Round;
                l.HorizontalAlignment = HorizontalAlignment.Left;
                l.VerticalAlignment = VerticalAlignment.Top;
                l.StrokeThickness = 0;
                Barycanvas2.Children.Add(l);
            }

        }

        /// <summary>
        /// Returns the interpolated grid at once. Drawing, when dessiner is true, is only queued on
        /// the dispatcher. The base grid is 40 × 50 cells for two Winshoes and 20 × 50 for one.
        /// With two doubling passes, for example, 40 × 50 becomes 160 × 200.
        /// </summary>
        public byte[,] interpolerAfficher( List<Winshoe> listdewinshoe,double valmaxref = -1,bool dessiner=true, int modeTempsPressImp=0)
        {
            // A valmaxref of -1 means "not given", and the view model's recording maximum is used
            // instead.
            if (valmaxref==-1) valmaxref = SurfForceVM.ValmaxDeLenregistrement;
            // The stamp loops run from −5 to +4 around the sensor, so it covers 10 × 10 cells and
            // reaches one cell further toward lower indexes.
            int ecartautourcapteur = 5;
            int width = 40;
            if (listdewinshoe.Count==1)
                width=20;
            int height = 50;

            byte[,] tablvaleurfinal = new byte[width, height];
            byte[,] tablcapteurcourant = new byte[width, height];

            List<byte[,]> listetableaucapteurs = new List<byte[,]>();

            byte valeurentreecapteurcourant=0;

            int indexcapteurtotal = 0;

            for (int index1p = 0; index1p < listdewinshoe.Count; index1p++)
            {
                for (int indcapt = 0; indcapt < 9; indcapt++)
                {
                    indexcapteurtotal = indcapt + 9 * index1p;
                    tablcapteurcourant = new byte[width, height];

                    // The reading is scaled so that valmaxref maps to 255, then clamped. For
                    // example, 2000 with a reference of 4000 gives 127.5, stored as 127; 6000
                    // would give 382.5 and is clamped to 255.
                    double valeurbrute = listdewinshoe.ElementAt(index1p).leregistreSemelle.ValeurDesCapteurs[indcapt] / valmaxref * 255d;
                    if (valeurbrute > 255d) valeurbrute = 255d;
                    valeurentreecapteurcourant = (byte)valeurbrute;

                    // Positions are 1-based. Subtracting 1 converts them to array indexes, and a
                    // negative result is clamped to 0.
                    int indy = (int)(parametrecapteurloc.positioncapt[indexcapteurtotal].Y-1);
                    if (indy<0)indy=0;
                    int indx = (int)(parametrecapteurloc.positioncapt[indexcapteurtotal].X-1);
                    if (indx<0)indx=0;
                    for (int yy = indy - ecartautourcapteur; yy < indy + ecartautourcapteur; yy++)
                    {
                        for (int xx = indx - ecartautourcapteur; xx < indx + ecartautourcapteur; xx++)
                        {
                            // The 3 × 3 block around the sensor gets the full value. Outside it
                            // the value is reduced linearly along x and then along y. For example,
                            // a value of 200 at dx = 3, dy = 1 gives 200 − (2/4)·200 = 100, and
                            // the y step leaves it at 100. At |dx| = 5 the value reaches 0 and the
                            // cell is not written.
                            if (Math.Abs(xx - indx) > 1 | Math.Abs(yy - indy) > 1)
                            {

                                double newval = (valeurentreecapteurcourant - ((Math.Abs(xx - indx) - 1) / (double)(ecartautourcapteur - 1)) * valeurentreecapteurcourant);
                                newval = (newval - ((Math.Abs(yy - indy) - 1) / (double)(ecartautourcapteur - 1)) * newval);
                                // Only values strictly between 0 and 256 are stored. The bounds
                                // check drops cells that a stamp near an edge would place outside
                                // the grid.
                                if ((newval > 0) & (newval < 256))
                                {

                                    if ((xx >= 0) & (xx < width) & (yy >= 0) & (yy < height)) tablcapteurcourant[xx, yy] = (byte)newval;
                                }
                            }
                            else
                            {
                                if ((xx >= 0) & (xx < width) & (yy >= 0) & (yy < height)) tablcapteurcourant[xx, yy] = valeurentreecapteurcourant;

                            }
                        }
                    }
                    // Each sensor keeps its own grid, so overlapping stamps can be combined
                    // afterwards.
                    listetableaucapteurs.Add(tablcapteurcourant);

                }
            }

            // Each cell takes the largest value across all sensor grids. Overlapping stamps
            // therefore never add up past 255.
            for (int ii = 0; ii < height; ii++)
            {
                for (int jj = 0; jj < width; jj++)
                {
                    byte maxval = 0;
                    foreach (var subarr in listetableaucapteurs)
                    {
                        if (subarr[jj, ii] > maxval)
                        {
                            maxval = subarr[jj, ii];
                        }
                    }
                    tablvaleurfinal[jj, ii]=maxval;
                }
            }

            // interpol bilin
            int ixsize = tablvaleurfinal.GetLength(0);
            int iysize = tablvaleurfinal.GetLength(1);
            // The number of doubling passes comes from application settings. Each pass doubles
            // both dimensions, and 0 keeps the base grid.
            int xtenf = Winshoes_wpf.Properties.Settings.Default.nbinterpolsurfforce;
            for (int ii = 0; ii < xtenf; ii++)
            {
                tablvaleurfinal= resizeBilinearGray2D(tablvaleurfinal, 2, 2);
            }
            // "2P" selects the two-foot mask. With a single Winshoe its lateralitecewinsh value is
            // passed instead, and "D" selects one mask image while any other value selects the
            // other.
            string modewinshoe = "2P";
            if (listdewinshoe.Count==1)
            {
                modewinshoe = listdewinshoe[0].lateralitecewinsh;
            }

            // BeginInvoke lets this method be called off the UI thread. The drawing runs later on
            // the application dispatcher, using the same array that is returned here.
            if (dessiner){ Application.Current.Dispatcher.BeginInvoke(new ThreadStart(() => { dessinermatricecapteursOptimis(tablvaleurfinal, modewinshoe, dessiner, modeTempsPressImp); }), null); }


            return tablvaleurfinal;
        }

        /// <summary>
        /// Builds a bitmap twice the grid's size in each dimension and paints every cell above the
        /// threshold as a 2 × 2 block; other cells stay black. Mode 0 maps the value to a hue, mode
        /// 1 to blue intensity, and mode 2 to red intensity. With afficher false the bitmap is only
        /// returned, leaving the mask and the view model untouched.
        /// </summary>
        private WriteableBitmap dessinermatricecapteursOptimis(byte[,] tablvaleurs,string modewinshoe, bool afficher=true, int modeTempsPressImp=0)
        {
            int couleurbase = 20;
            // The threshold is 20 in hue mode and 0 in the single-colour modes, where every
            // non-zero cell is painted.
            if (modeTempsPressImp==1 | modeTempsPressImp==2) couleurbase=0;
            int wsource = tablvaleurs.GetLength(0);
            int hsource = tablvaleurs.GetLength(1);
            int wfinal = wsource * 2;
            int hfinal = hsource * 2;

            WriteableBitmap wbmp = BitmapFactory.New(wfinal, hfinal);
            wbmp.Clear(Colors.Black);
            wbmp.Lock();
            // Because wfinal is exactly twice wsource, this factor is always 2.
            int coefreduction = (int)((double)wfinal / (double)wsource);





            using (var context = wbmp.GetBitmapContext())
            {
                int x = 0;
                int y = 0;
                byte valcourante = 0;
                for (int ii = 0; ii < hsource; ii++)
                {
                    for (int jj = 0; jj < wsource; jj++)
                    {

                        valcourante = tablvaleurs[jj, ii];
                        if (valcourante > couleurbase)
                        {
                            Color macouleurcourante = new Color();
                            if (modeTempsPressImp == 0){
                                // The value is inverted before becoming a hue. 255 gives hue 0
                                // (red), while a low value such as 21 gives hue 234, which falls
                                // in the blue sextant. High pressure therefore shows red and low
                                // pressure blue.
                                macouleurcourante = ColorFromHrapide(255 - valcourante);
                                if (valcourante > couleurbase) { macouleurcourante.A = 255; } else { macouleurcourante.A = 0; }                                
                            } 
                            if (modeTempsPressImp == 1) { macouleurcourante = Color.FromArgb(255, 0, 0, valcourante);}
                            if (modeTempsPressImp == 2) { macouleurcourante = Color.FromArgb(255, valcourante, 0, 0); }
                            x = jj * coefreduction;
                            y = ii * coefreduction;
                            wbmp.FillRectangle(x, y, x + coefreduction, y + coefreduction, macouleurcourante);
                        }

                    }
                }
                if (afficher)
                {
                    // The foot-shaped PNG is applied as an opacity mask on imgoptimise, so only
                    // the image's pixels inside the outline show.
                    if (modewinshoe == "2P")
                    {
                        ImageBrush macouleur6 = new ImageBrush();
                        macouleur6.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/2pieds2.png"));
                        imgoptimise.OpacityMask = macouleur6;
                    }
                    else
                    {
                        ImageBrush macouleur6 = new ImageBrush();
                        if (modewinshoe=="D")
                        {
                            macouleur6.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/1piedD2.png"));

                        }
                        else
                        {
                            macouleur6.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/1piedG2.png"));
                        }

                        imgoptimise.OpacityMask = macouleur6;
                    }
                    // Assigning through the property raises PropertyChanged, so the bound image
                    // refreshes.
                    SurfForceVM.WriteableBmp2 = wbmp;
                }

            
            }
            // Unlock comes after the bitmap context is disposed, closing the Lock taken before
            // drawing.
            wbmp.Unlock();
            return wbmp;
        }

        /// <summary>
        /// Converts a hue in degrees to a fully saturated, full-brightness colour. hi picks one of
        /// six 60° sextants and f is the position within it. For example, hue 90 gives hi = 1 and f
        /// = 0.5, so q = 128 and the colour is (128, 255, 0). Hues of 360 or more wrap around
        /// through the modulo.
        /// </summary>
        public System.Windows.Media.Color ColorFromHrapide(double hue)
        {
            int hi = Convert.ToInt32(Math.Floor(hue / 60)) % 6;
            double f = (hue / 60) - Math.Floor(hue / 60);

            byte q = Convert.ToByte(255 * (1 - f));
            byte t = Convert.ToByte(255 * f);
            byte s255 = Convert.ToByte(255);
            byte z0 = Convert.ToByte(0);
            if (hi == 0)
                return System.Windows.Media.Color.FromArgb(255, s255, t, z0);
            else if (hi == 1)
                return System.Windows.Media.Color.FromArgb(255, q, s255, z0);
            else if (hi == 2)
                return System.Windows.Media.Color.FromArgb(255, z0, s255, t);
            else if (hi == 3)
                return System.Windows.Media.Color.FromArgb(255, z0, q, s255);
            else if (hi == 4)
                return System.Windows.Media.Color.FromArgb(255, t, z0, s255);
            else
                return System.Windows.Media.Color.FromArgb(255, s255, z0, q);
        }
        /// <summary>
        /// Scales the grid up by the given factors using bilinear interpolation. Each output cell
        /// maps back to source cell (int)(ratio·k). With factor 2 and w = 40, x_ratio is 39.5/80,
        /// and k2 = 78 maps to x = 38, so x + 1 stays in range. The loops stop one short, so the
        /// last output row and column keep 0.
        /// </summary>
        public byte[,] resizeBilinearGray2D(byte[,] pixels, int coefmultipliX, int coefmultipliY)
        {
            int w = pixels.GetLength(0);
            int h = pixels.GetLength(1);
            int w2 = w * coefmultipliX;
            int h2 = h * coefmultipliY;
            byte[,] temp = new byte[w2, h2];
            int a, b, c, d, x, y, index;
            int val = 0;
            // Apply the x ratio
            float x_ratio = ((float)(w - 0.5)) / w2;
            float y_ratio = ((float)(h - 0.5)) / h2;

            // Loop across the y axis
            for (int k1 = 0; k1 < h2 - 1; k1++)
            {
                // loop across the x axis
                for (int k2 = 0; k2 < w2 - 1; k2++)
                {
                    // Get the x & y in the original
                    x = (int)(x_ratio * k2);
                    y = (int)(y_ratio * k1);

                    //no need to interpol black pixel
                    if (pixels[x, y] == 0 & pixels[x + 1, y] == 0 & pixels[x, y + 1] == 0 &
                        pixels[x + 1, y + 1] == 0) val = 0;
                    else
                    {
                        // get the difference between original pixels
                        float x_diff = x_ratio * k2 - x;
                        float y_diff = y_ratio * k1 - y;
                        index = y * w + x;
                        a = pixels[x, y] & 0xFF;
                        b = pixels[x + 1, y] & 0xFF;
                        c = pixels[x, y + 1] & 0xFF;
                        d = pixels[x + 1, y + 1] & 0xFF;
                        // bilinear interpolation
                        val = (int)(a * (1 - x_diff) * (1 - y_diff) + b * x_diff * (1 - y_diff) + c * y_diff * (1 - x_diff) + d * (x_diff * y_diff));
                    }

                    // The four weights sum to 1, so the result stays between 0 and 255 and the
                    // byte cast cannot wrap.
                    temp[k2, k1] = (byte)val;
                }
            }

            return temp;
        }
        /// <summary>
        /// A variant that uses ratio (w−1)/w2, walks rows from the bottom, and takes its horizontal
        /// neighbour at x−1 instead of x+1. Output cells that map to x = 0 are never written and
        /// stay 0. Since y ≤ h−2 here, y + 1 stays in range.
        /// </summary>
        public byte[,] resizeBilinearGray2D_inverse(byte[,] pixels, int coefmultipliX, int coefmultipliY)
        {
            int w = pixels.GetLength(0);
            int h = pixels.GetLength(1);
            int w2 = w * coefmultipliX;
            int h2 = h * coefmultipliY;
            byte[,] temp = new byte[w2, h2];
            int a, b, c, d, x, y;
            int val = 0;
            // Apply the x ratio
            float x_ratio =  (float)(w-1) / (float)w2;
            float y_ratio = (float)(h-1) / (float)h2;

            float x_diff, y_diff;

            // Loop across the y axis
            for (int k1 = h2 - 1; k1 >= 0; k1--)
            {
                // loop across the x axis
                for (int k2 =  0; k2 < w2 ; k2++)
                {
                    // Get the x & y in the original
                    x = (int)(x_ratio * k2);
                    y = (int)(y_ratio * k1);
                    x_diff = x_ratio * k2 - x;
                    y_diff = y_ratio * k1 - y;

                    if (x>0)
                    {
                        a = pixels[x, y] & 0xFF;
                        b = pixels[x-1, y] & 0xFF;
                        c = pixels[x, y + 1] & 0xFF;
                        d = pixels[x-1, y + 1] & 0xFF;
                        // bilinear interpolation
                        val = (int)(a * (1 - x_diff) * (1 - y_diff) + b * x_diff * (1 - y_diff) + c * y_diff * (1 - x_diff) + d * (x_diff * y_diff));
                        temp[k2, k1] = (byte)val;

                    }
                   
                }
            }

            return temp;
        }

        /// <summary>
        /// Converts a WPF bitmap to a GDI+ bitmap by encoding it as BMP into a memory stream and
        /// loading the GDI+ bitmap from that stream.
        /// </summary>
        private System.Drawing.Bitmap BitmapFromWriteableBitmap(WriteableBitmap writeBmp)
        {
            System.Drawing.Bitmap bmp;
            using (MemoryStream outStream = new MemoryStream())
            {
                BitmapEncoder enc = new BmpBitmapEncoder();
                enc.Frames.Add(BitmapFrame.Create((BitmapSource)writeBmp));
                enc.Save(outStream);
                bmp = new System.Drawing.Bitmap(outStream);
            }
            return bmp;
        }

        /// <summary>
        /// Needs the first recording to hold at least two Winshoes, since indexes 0 and 1 are read.
        /// Both the frame loop and the encoding run on a new thread, and every UI change is posted
        /// back to the dispatcher.
        /// </summary>
        private void exportvidmenu_Click(object sender, RoutedEventArgs e)
        {
            new Thread(() =>
            {
                        VideoExport.ExportVideoClass lexportvideo = new ExportVideoClass();
                        List<ZendeRia.Winshoe> listdewinshoe = new List<ZendeRia.Winshoe>();

                        listdewinshoe.Add(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0]);
                        listdewinshoe.Add(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1]);
                       

                        // The overlay PNG is re-encoded into a memory stream and loaded as a
                        // System.Drawing.Image, so GDI+ can draw it onto each frame.
                        BitmapImage grid2pieds1 = new BitmapImage(new Uri(@"pack://application:,,,/Images/2pieds2_inv.png", UriKind.RelativeOrAbsolute));
                        
                        PngBitmapEncoder encoder = new PngBitmapEncoder();
                        encoder.Frames.Add(BitmapFrame.Create(grid2pieds1));

                        MemoryStream mem = new MemoryStream();

                        encoder.Save(mem);
                        mem.Flush();

                        System.Drawing.Image immm = System.Drawing.Image.FromStream(mem);

                        // Slider limits are multiplied by Varglobales.freqacq to get sample
                        // indexes. For example, limits 2.0 and 7.0 at a rate of 100 give samples
                        // 200 to 699.
                        int  indexdebut=(int)(Varglobales.leswinshoesparenregistrements[0].Limitesslider[0]*Varglobales.freqacq);
                        int indexfin =(int)(Varglobales.leswinshoesparenregistrements[0].Limitesslider[1]*Varglobales.freqacq);
                        

                        // The progress bar's range is set to the sample indexes being exported.
                        MainWinshoe.main.Dispatcher.BeginInvoke(new ThreadStart(() =>
                        {


                            MainWinshoe.main.progress.Content = "extract";
                            MainWinshoe.main.progressanalyse2.Visibility = System.Windows.Visibility.Hidden;
                            MainWinshoe.main.progressanalyse.Visibility = System.Windows.Visibility.Visible;
                            MainWinshoe.main.progressanalyse.Value = 0;
                            MainWinshoe.main.progressanalyse.Minimum = indexdebut;
                            MainWinshoe.main.progressanalyse.Maximum = indexfin;
                            MainWinshoe.main.analysegrid.Visibility = Visibility.Visible;

                        }), null);

                        // A progress update is posted once every nbrtour frames, and the minimum
                        // of 1 keeps the modulo from dividing by zero. For example, 500 frames
                        // give nbrtour = 50, so updates are posted at frames 0, 50, …, 450.
                        int cinq = indexfin-indexdebut;
                        int nbrtour = (int)(cinq / 10d);
                        if (nbrtour < 1) nbrtour = 1;
                        for (int ii = indexdebut; ii < indexfin; ii++) 
                        {
                      
                        // calculcapteursactuels is called with sample ii before the frame for that
                        // sample is built from listdewinshoe.
                        Varglobales.leswinshoesparenregistrements[0].calculcapteursactuels(ii, false);
                        // With dessiner false nothing is queued to the UI. The grid is drawn
                        // directly on this thread with afficher false, so the on-screen image is
                        // left unchanged.
                        byte[,] result = interpolerAfficher(listdewinshoe, SurfForceVM.ValmaxDeLenregistrement, false);

                        System.Drawing.Bitmap imgbmp = BitmapFromWriteableBitmap(dessinermatricecapteursOptimis(result,"2P",false));
                        if ((ii - indexdebut) % nbrtour == 0)  MainWinshoe.main.Dispatcher.BeginInvoke(new ThreadStart(() => { MainWinshoe.main.progressanalyse.Value = MainWinshoe.main.progressanalyse.Value + 10; }), null);

                        // The overlay is stretched to the frame's full size and drawn over it.
                        using (Graphics grD = Graphics.FromImage(imgbmp))
                            {
                                grD.InterpolationMode = InterpolationMode.HighQualityBicubic;

                                //put overlay image .PNG
                                grD.DrawImage(immm, new Rectangle(0, 0, imgbmp.Width, imgbmp.Height),
                                    new Rectangle(0, 0, immm.Width, immm.Height),
                                    GraphicsUnit.Pixel);

                                grD.Save();
                            }
                            // The export is created on the first frame using that frame's size.
                            // Every later frame comes from the same pipeline and has the same
                            // size.
                            if (ii == indexdebut) lexportvideo.creerexport(imgbmp.Width, imgbmp.Height);

                            lexportvideo.AjoutImageVideo(imgbmp);
                        }
                        // After the last frame the recording is stopped. Back on the UI thread,
                        // the progress display is hidden and a save dialog is shown.
                        lexportvideo.arretenregistrvideo();
                    Application.Current.Dispatcher.BeginInvoke(new ThreadStart(() =>
                    {

                        MainWinshoe.main.progressanalyse.Visibility = System.Windows.Visibility.Hidden;
                        MainWinshoe.main.analysegrid.Visibility = Visibility.Hidden;

                        string lenomlerapport = "";
                        System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();

                        sfd.DefaultExt = ".avi";
                        sfd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                        sfd.Filter = "video (.avi)|*.avi";
                        System.Windows.Forms.DialogResult resultenregistrermod = sfd.ShowDialog();
                        if (resultenregistrermod == System.Windows.Forms.DialogResult.OK)
                        {
                            lenomlerapport = sfd.FileName;
                            // The temporary video is copied to the chosen path, overwriting any
                            // existing file. If the dialog is cancelled, nothing is copied.
                            File.Copy(lexportvideo.AdressedelavideoTemp, lenomlerapport, true);
                        }
                    }), null);
             }).Start();
        }
    }
}
