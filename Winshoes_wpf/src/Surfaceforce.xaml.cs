/*
 * Turns the sensor readings of one or two insoles, nine sensors each, into a pressure heat map.
 * interpolerAfficher spreads each reading into a square patch on a byte grid and keeps the highest
 * value per cell. It then doubles the grid's resolution as many times as the settings ask, and
 * queues dessinermatricecapteursOptimis on the UI dispatcher to paint the grid into
 * SurfForceVM.WriteableBmp2 through a foot-shaped mask. The export handler repeats the same steps
 * without display on a worker thread for each frame of the selected range. It overlays a foot
 * image on each frame, writes the frames to a video and then lets the user save it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using WpfAnimatedGif;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.IO;
using System.Threading;
using Ionic.Zip;
using ZendeRia;
using Color = System.Windows.Media.Color;
using Brushes = System.Windows.Media.Brushes;

namespace Winshoes_wpf
{
    public partial class SurfaceForce : UserControl
    {
        /// <summary>
        /// View model bound as DataContext. It supplies the reference maximum for normalising and
        /// receives each rendered bitmap.
        /// </summary>
        public SurfaceForceViewModel SurfForceVM;
        /// <summary>
        /// Sensor positions, indexed as sensor number plus 9 times the insole's index in the list
        /// passed to interpolerAfficher.
        /// </summary>
        public parametrecapteur parametrecapteurloc;
        private int _indexsurfforce;
        public int IndexDusurfaceforce
        {
            get { return _indexsurfforce; }
            // The index is mirrored into Tag, so code holding only the element can read it.
            set { _indexsurfforce = value;  this.Tag = value; }
        }
        public SurfaceForce(int indexenr, parametrecapteur lesparametrescapteurs)
        {
            // Must run first, because Barycanvas, Barycanvas2 and imgoptimise are created by the
            // XAML load.
            InitializeComponent();
            IndexDusurfaceforce = indexenr;
            
            this.SurfForceVM = new SurfaceForceViewModel();
            SurfForceVM.VideoPressureExportEnable = Personnalisation.parametresactifs.VideoPressureExportEnable;
            this.DataContext = SurfForceVM;
            this.parametrecapteurloc = lesparametrescapteurs;

            // Each canvas gets 100 rounded grey lines. They render nothing while StrokeThickness
            // stays 0.
            for (int i = 0; i < 100; i++)
            {
                Line newlineverticale = new Line();
                newlineverticale.Stroke = Brushes.Gray;
                newlineverticale.X1 = 1;
                newlineverticale.Y1 = 1;
                newlineverticale.X2 = 50;
                newlineverticale.Y2 = 50;
                newlineverticale.StrokeEndLineCap = PenLineCap.Round;
                newlineverticale.StrokeStartLineCap = PenLineCap.Round;
                newlineverticale.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                newlineverticale.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                newlineverticale.StrokeThickness = 0;
                Barycanvas.Children.Add(newlineverticale);
            }
            for (int i = 0; i < 100; i++)
            {
                Line newlineverticale = new Line();
                newlineverticale.Stroke = Brushes.Gray;
                newlineverticale.X1 = 1;
                newlineverticale.Y1 = 1;
                newlineverticale.X2 = 50;
                newlineverticale.Y2 = 50;
                newlineverticale.StrokeEndLineCap = PenLineCap.Round;
                newlineverticale.StrokeStartLineCap = PenLineCap.Round;
                newlineverticale.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                newlineverticale.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                newlineverticale.StrokeThickness = 0;
                Barycanvas2.Children.Add(newlineverticale);
            }
        }

        /// <summary>
        /// Returns the interpolated grid at once. When dessiner is true, painting happens later on
        /// the UI thread, after this method has returned. A valmaxref of -1 means the view model's
        /// ValmaxDeLenregistrement is used, which is 4000 unless changed. modeTempsPressImp is
        /// passed through to choose the colour scheme.
        /// </summary>
        public Byte[,] interpolerAfficher(List<Winshoe> listdewinshoe,
                           double valmaxref=-1, bool dessiner=true, int modeTempsPressImp=0)
        {
            if (valmaxref == -1)
                valmaxref = SurfForceVM.ValmaxDeLenregistrement;

            // Half-width of each sensor's patch. The loops below run from centre-5 to centre+4, so
            // a patch covers 10 by 10 cells.
            int tailleForceSurfForce = 5;
            int capteurslimitX = 40;
                        
            // A single insole gets a grid half as wide: 20 columns instead of 40, and always 50
            // rows.
            if (listdewinshoe.Count == 1)
            {
                capteurslimitX = 20;
            }
            int capteurslimitY = 50;
            Byte[,] tablvaleurfinal = new Byte[capteurslimitX, capteurslimitY];
            Byte[,] tablvaleur = new Byte[capteurslimitX, capteurslimitY];

            List<Byte[,]> tableauxlistints = new List<byte[,]>(); 

            Byte valconvert = 0;
            int indexdescapteurdsemelle = 0;
            for (int indexdeswinsh = 0; indexdeswinsh < listdewinshoe.Count; indexdeswinsh++) // indexdeswinsh = 0 ou 1
            {
                for (int indexcapteur = 0; indexcapteur < 9; indexcapteur++)
                {
                    // Insole 0 uses positions 0 to 8 and insole 1 uses 9 to 17, so positioncapt
                    // needs 9 entries for each insole in the list.
                    indexdescapteurdsemelle = (indexcapteur + (9 * indexdeswinsh));

                    tablvaleur = new Byte[capteurslimitX, capteurslimitY];
                    // Scales the reading to 0–255 against valmaxref and clips values above 255.
                    // For example, 2000 against 4000 gives 127.5, which becomes byte 127. A zero
                    // valmaxref with a positive reading gives infinity, which the clip turns into
                    // 255.
                    Double valdicapteusnormalisse = listdewinshoe.ElementAt(indexdeswinsh).leregistreSemelle.ValeurDesCapteurs[indexcapteur] / valmaxref * 255;
                    if (valdicapteusnormalisse > 255) valdicapteusnormalisse = 255;
                    valconvert = (byte)valdicapteusnormalisse;

                    // Positions are 1-based and are shifted to 0-based cells, with anything below
                    // 0 clamped to the first row or column.
                    int yb = (int)parametrecapteurloc.positioncapt[indexdescapteurdsemelle].Y - 1;
                    if (yb < 0) yb = 0;
                    int xb = (int)parametrecapteurloc.positioncapt[indexdescapteurdsemelle].X - 1;
                    if (xb < 0) xb = 0;
                    for (int ye = yb - tailleForceSurfForce; ye < yb + tailleForceSurfForce; ye++)
                    {
                        for (int xe = xb - tailleForceSurfForce; xe < xb + tailleForceSurfForce; xe++)
                        {
                            // The 3 by 3 core around the centre gets the full value. Outside it,
                            // the value is scaled down linearly by the x distance and then by the
                            // y distance. For example, with 200 at dx=3 and dy=2: 200 - 2/4·200 =
                            // 100, then 100 - 1/4·100 = 75. At dx=5 the first step gives 0, which
                            // is not written.
                            if (Math.Abs(xe - xb) > 1 | Math.Abs(ye - yb) > 1)
                            {
                                Double itemp = valconvert - (double)(Math.Abs(xe - xb) - 1) / (tailleForceSurfForce - 1) * (valconvert);
                                Double itemp2 = itemp - (double)(Math.Abs(ye - yb) - 1) / (tailleForceSurfForce - 1) * itemp;
                                // Only strictly positive results are written, and cells falling
                                // outside the grid are dropped, so patches near an edge are
                                // clipped, not wrapped.
                                if (itemp2 > 0 & itemp2 < 256)
                                {
                                    if (xe >= 0 & xe < capteurslimitX & ye >= 0 & ye < capteurslimitY) tablvaleur[xe, ye] = (byte)itemp2;
                                }
                            }
                            else
                            {
                                if (xe >= 0 & xe < capteurslimitX & ye >= 0 & ye < capteurslimitY) tablvaleur[xe, ye] = valconvert;
                            }
                        }
                    }
                    // Each sensor draws into its own grid, so overlapping patches are combined by
                    // maximum below rather than added together.
                    tableauxlistints.Add(tablvaleur);
                }
            }
            // Each final cell takes the largest value any sensor grid has there. Overlaps of 120
            // and 90 give 120, so a cell never goes above 255.
            for (int j = 0; j < capteurslimitY; j++)
            {
                for (int i = 0; i < capteurslimitX; i++)
                {
                    Byte maxlist=0;
                    foreach (Byte[,] tableauxlisp in tableauxlistints)
                    {
                        if (tableauxlisp[i, j] > maxlist)
                        {
                            maxlist = tableauxlisp[i, j];
                        }
                    }
                    tablvaleurfinal[i, j] = maxlist;
                }
            }

            int largtabl = tablvaleurfinal.GetLength(0);
            int hautabl = tablvaleurfinal.GetLength(1);
            // Each pass doubles both dimensions. With two passes, a 40 by 50 grid becomes 160 by
            // 200. Each resize leaves its last row and column at 0.
            int nb_interp = Winshoes_wpf.Properties.Settings.Default.nbinterpolsurfforce;
            for (int i = 0; i < nb_interp; i++)
            {
                Byte[,] valeur_interp_deux_x_y = resizeBilinearGray2D(tablvaleurfinal, 2, 2);
                tablvaleurfinal = valeur_interp_deux_x_y;
            }

            // "2P" picks the two-feet mask. With one insole, its lateralitecewinsh value picks the
            // mask: "D" gives 1piedD2 and anything else gives 1piedG2.
            String modewinshoe="2P";
            if (listdewinshoe.Count == 1)
            {
                modewinshoe = listdewinshoe[0].lateralitecewinsh;
            }
            
            if (dessiner == true & 1 == 1)
            {
                // WPF controls and the view model's bitmap belong to the UI thread, so painting is
                // queued there. This lets the method also be called from other threads.
                System.Windows.Application.Current.Dispatcher.BeginInvoke((ThreadStart)delegate()
                {
                    dessinermatricecapteursOptimis(tablvaleurfinal, modewinshoe, dessiner, modeTempsPressImp); 
                }
            );
            }
            return tablvaleurfinal;
        }

        /// <summary>
        /// Draws each grid cell as a pixelsize-square block on a black bitmap twice the grid's
        /// size, and returns the bitmap. When afficher is true, it also sets the mask on
        /// imgoptimise and publishes the bitmap to the view model. When afficher is false, it
        /// touches neither, which is how the export thread calls it.
        /// </summary>
        private WriteableBitmap dessinermatricecapteursOptimis(Byte[,] tablvaleurs, String modewinshoe, bool afficher = true, int modeTempsPressImp = 0)
        {
            
            int valcutvignette = 20;
            // Cells at or below 20 stay black in mode 0 and in any other mode. Modes 1 and 2 paint
            // every cell above 0.
            if (modeTempsPressImp == 1 | modeTempsPressImp == 2) valcutvignette = 0;
            int tablafflargeur = tablvaleurs.GetLength(0);
            int tablaffhaut = tablvaleurs.GetLength(1);
            int largeurimage = tablafflargeur * 2;
            int hautimage = tablaffhaut * 2;
            WriteableBitmap writbmpimageForces = BitmapFactory.New(largeurimage, hautimage);
            writbmpimageForces.Clear(Colors.Black);

            // !!! début : IMPORTANT pour accès pixel directes
            writbmpimageForces.Lock();

            // Always 2 here, because the image is exactly twice the grid's width.
            int pixelsize = (int)((double)largeurimage / tablafflargeur);
            // Little extension to get a sort of bitmap from the WriteableBitmap
            using (var context = writbmpimageForces.GetBitmapContext())
            {
                int arrayx = 0;
                int arrayy = 0;
                byte valeurpixel = 0;

                for (int y = 0; y < tablaffhaut; y++)
                {
                    for (int x = 0; x < tablafflargeur; x++)
                    {
                        valeurpixel = tablvaleurs[x, y];
                        if (valeurpixel > valcutvignette)
                        {
                            Color newcolor = new Color();
                            if (modeTempsPressImp == 0)
                            {
                                // The hue is inverted, so strong pressure maps to red and weak
                                // pressure to blue. 255 gives hue 0, which is red; 21 gives hue
                                // 234, which is blue. Alpha is 255 here because the enclosing test
                                // has already passed.
                                newcolor = ColorFromHrapide(255 - valeurpixel);
                                if (valeurpixel > valcutvignette) newcolor.A = (byte)255;
                                else newcolor.A = (byte)0;
                            }
                            if (modeTempsPressImp == 1)
                            {
                                // Mode 1 shows pressure as blue intensity and mode 2 as red
                                // intensity, both fully opaque.
                                newcolor = Color.FromArgb(255, 0, 0, valeurpixel);
                            }
                            if (modeTempsPressImp == 2)
                            {
                                newcolor = Color.FromArgb(255, valeurpixel, 0, 0);
                            }

                            arrayx = x * pixelsize;
                            arrayy = y * pixelsize;
                            writbmpimageForces.FillRectangle(arrayx, arrayy, arrayx + (pixelsize), arrayy + (pixelsize), newcolor);
                        }
                    }
                }
                if (afficher)
                {
                    ImageBrush ib = new ImageBrush();
                    // An OpacityMask keeps only the parts of the heat map where the mask image's
                    // pixels have alpha, which clips the map to the foot outline.
                    if (modewinshoe == "2P")
                    {
                        ib.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/2pieds2.png"));
                        imgoptimise.OpacityMask = ib;
                    }
                    else
                    {
                        ImageBrush ib2 = new ImageBrush();
                        if (modewinshoe == "D")
                        {
                            ib2.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/1piedD2.png"));
                        }
                        else
                        {
                            ib2.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Images/1piedG2.png"));
                        }
                        imgoptimise.OpacityMask = ib2;
                    }
                    // The setter raises PropertyChanged, so the bound image shows the new bitmap.
                    SurfForceVM.WriteableBmp2 = writbmpimageForces;
                }
            }
            // !!! fin : IMPORTANT pour accès pixel directes
            writbmpimageForces.Unlock();
            return writbmpimageForces;
        }    
       
        /// <summary>
        /// Converts a hue in degrees into a fully saturated, full-brightness colour. hi picks one
        /// of six 60-degree sectors, and f is the position inside that sector. For hue 30, hi is 0
        /// and f is 0.5, so tt rounds 127.5 to 128 and the colour is orange (255,128,0). A negative
        /// hue gives a negative hi, which falls through to the last branch.
        /// </summary>
        public Color ColorFromHrapide(Double hue)
        {
            int hi = Convert.ToInt32(Math.Floor(hue / 60)) % 6;
            double f = hue / 60 - Math.Floor(hue / 60);
            byte v = 255;
            byte q = 255;
            byte p = 0;
            byte t = Convert.ToByte(255 * (1 - f));
            byte tt = Convert.ToByte(255 * f);

            if (hi == 0)
                return Color.FromArgb(v, q, tt, p);
            else if (hi == 1)
                return Color.FromArgb(v, t, q, p);
            else if (hi == 2)
                return Color.FromArgb(v, p, q, tt);
            else if (hi == 3)
                return Color.FromArgb(v, p, t, q);
            else if (hi == 4)
                return Color.FromArgb(v, tt, p, q);
            else
                return Color.FromArgb(v, q, p, t);
        }  
        /// <summary>
        /// Bilinear upsampling by integer factors. Each destination cell reads four neighbouring
        /// source cells at scale (old-0.5)/new. With width 40 and factor 2, the scale is 0.49375.
        /// At j=78 this gives 38.51, so cells 38 and 39 are read. That keeps x+1 and y+1 inside the
        /// source.
        /// </summary>
        public Byte[,] resizeBilinearGray2D(Byte[,] pixels, int coefmultipliX, int coefmultipliY)
        {
            int oldarrlarg = pixels.GetLength(0);
            int oldarrhaut = pixels.GetLength(1);
            int newarrlarg = oldarrlarg * coefmultipliX;
            int newarrhaut = oldarrhaut * coefmultipliY;
            int A, B, C, D, x, y,index, gray;
            float xratio = ((float)(oldarrlarg - 0.5)) / newarrlarg;
            float yratio = ((float)(oldarrhaut - 0.5)) / newarrhaut;
            float xDiff, yDiff;
            Byte[,] destarr = new Byte[newarrlarg, newarrhaut];
            // The loops stop one short in each direction, so the last destination row and column
            // keep their initial 0.
            for (int i = 0; i < newarrhaut - 1; i++)
            {
                for (int j = 0; j < newarrlarg - 1; j++)
                {
                    x = (int)(xratio * j);
                    y = (int)(yratio * i);
                    // When all four neighbours are 0 the result is 0, so empty areas skip the
                    // weighting.
                    if (pixels[x, y] == 0 & pixels[x + 1, y] == 0 & pixels[x, y + 1] == 0 & pixels[x + 1, y + 1] == 0) gray = 0;
                    else
                    {
                        xDiff = (xratio * j) - x;
                        yDiff = (yratio * i) - y;
                        index = y * oldarrlarg + x;
                        A = pixels[x, y] & 0xff;
                        B = pixels[x + 1, y] & 0xff;
                        C = pixels[x, y + 1] & 0xff;
                        D = pixels[x + 1, y + 1] & 0xff;
                        // The four weights add up to 1, so the result stays within the largest
                        // neighbour and fits in a byte.
                        gray = (int)(A * (1 - xDiff) * (1 - yDiff) + B * (xDiff) * (1 - yDiff) +

                            C * (yDiff) * (1 - xDiff) + D * (xDiff * yDiff));
                    }
                    destarr[j, i] = (Byte)gray;
                    
                }
                
            }
            return destarr;
        }
        /// <summary>
        /// A variant of the resize above. It uses scale (old-1)/new and takes the horizontal
        /// neighbour at x-1 instead of x+1. Destination cells whose source column x is 0 keep 0.
        /// With this scale, y+1 stays within the source's last row.
        /// </summary>
        public Byte[,] resizeBilinearGray2D_inverse(Byte[,] pixels, int coefmultipliX, int coefmultipliY)
        {
            int oldarrlarg = pixels.GetLength(0);
            int oldarrhaut = pixels.GetLength(1);
            int newarrlarg = oldarrlarg * coefmultipliX;
            int newarrhaut = oldarrhaut * coefmultipliY;
            int A, B, C, D, x, y, gray;
            float xratio = ((float)(oldarrlarg - 1)) / newarrlarg;
            float yratio = ((float)(oldarrhaut - 1)) / newarrhaut;
            float xDiff, yDiff;
            Byte[,] destarr = new Byte[newarrlarg, newarrhaut];
            for (int i = newarrhaut - 1; i >= 0; i--)
            {
                for (int j = 0; j < newarrlarg; j++)
                {
                    x = (int)(xratio * j);
                    y = (int)(yratio * i);
                    xDiff = (xratio * j) - x;
                    yDiff = (yratio * i) - y;
                    if (x > 0)
                    {
                        A = pixels[x, y] & 0xff;
                        B = pixels[x - 1, y] & 0xff;
                        C = pixels[x, y + 1] & 0xff;
                        D = pixels[x - 1, y + 1] & 0xff;
                        gray = (int)(A * (1 - xDiff) * (1 - yDiff) + B * (xDiff) * (1 - yDiff) +

                            C * (yDiff) * (1 - xDiff) + D * (xDiff * yDiff));
                        destarr[j,i] = (Byte)gray;
                        
                    }
                }
                
            }
            return destarr;
        }
        /// <summary>
        /// Round-trips the WPF bitmap through an in-memory BMP encoding, so GDI+ code can draw on
        /// it as a System.Drawing.Bitmap.
        /// </summary>
        private Bitmap BitmapFromWriteableBitmap(WriteableBitmap writeBmp)
        {
            Bitmap bmp;
            using (MemoryStream outStream = new MemoryStream())
            {
                BitmapEncoder enc = new BmpBitmapEncoder();
                enc.Frames.Add(BitmapFrame.Create((BitmapSource)writeBmp));
                enc.Save(outStream);
                bmp = new Bitmap(outStream);
            }
            return bmp;
        }

        /// <summary>
        /// The whole export runs on a new thread, so the UI stays responsive. Each UI change goes
        /// back through the dispatcher. The first recording's insoles 0 and 1 are always used, so
        /// that recording must hold at least two.
        /// </summary>
        private void exportvidmenu_Click(object sender, RoutedEventArgs e)
        {
            new System.Threading.Thread(() =>
            {

                VideoExport.ExportVideoClass lexportvideo = new VideoExport.ExportVideoClass();
                List<ZendeRia.Winshoe> listdewinshoe = new List<Winshoe>();
                listdewinshoe.Add(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0]);
                listdewinshoe.Add(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1]);

                // The foot overlay is encoded to PNG in memory and reloaded as a GDI+ image, so it
                // can be drawn onto each GDI+ frame.
                BitmapImage bmp = new BitmapImage(new Uri("pack://application:,,,/Images/2pieds2_inv.png", UriKind.RelativeOrAbsolute));
                PngBitmapEncoder enc = new PngBitmapEncoder();
                enc.Frames.Add(BitmapFrame.Create(bmp));
                MemoryStream mStream = new MemoryStream();
                // sauvegarde du Bitmap Image dans le flux memoire
                enc.Save(mStream);
                // flush du flux memoire
                mStream.Flush();
                System.Drawing.Image imageSource = System.Drawing.Image.FromStream(mStream);

                // The slider limits are multiplied by freqacq and truncated to frame indices.
                // Limits of 2 and 5 with freqacq 100 give frames 200 to 499.
                int indexdebut = (int)(Varglobales.leswinshoesparenregistrements[0].Limitesslider[0] * Varglobales.freqacq);
                int indexfin = (int)(Varglobales.leswinshoesparenregistrements[0].Limitesslider[1] * Varglobales.freqacq);

                MainWinshoe.main.Dispatcher.BeginInvoke((ThreadStart)delegate()
                {
                    MainWinshoe.main.progress.Content = "extract";
                    MainWinshoe.main.progressanalyse2.Visibility = Visibility.Hidden;
                    MainWinshoe.main.progressanalyse.Visibility = Visibility.Visible;
                    MainWinshoe.main.progressanalyse.Value = 0;
                    MainWinshoe.main.progressanalyse.Minimum = indexdebut;
                    MainWinshoe.main.progressanalyse.Maximum = indexfin;
                    
                    MainWinshoe.main.analysegrid.Visibility = Visibility.Visible;

                }
            );

                int nbframestocalc = indexfin - indexdebut;

                // About one tenth of the frame count, never below 1. Every howoften frames the
                // progress bar goes up by 10.
                int howoften = (int)(nbframestocalc / 10);
                if (howoften < 1) howoften = 1;

                for (int i = indexdebut; i < indexfin; i++)
                {
                    // This runs first for each frame i, ahead of the interpolation that reads the
                    // insoles' current sensor values.
                    Varglobales.leswinshoesparenregistrements[0].calculcapteursactuels(i,false);
                    // With dessiner false nothing is queued to the UI. The frame is rendered here
                    // with afficher false, so the on-screen map and mask are not changed.
                    Byte[,] valeursDesCapteursInterpol = interpolerAfficher(listdewinshoe, SurfForceVM.ValmaxDeLenregistrement, false, 0);
                    System.Drawing.Bitmap lebmp = BitmapFromWriteableBitmap(dessinermatricecapteursOptimis(valeursDesCapteursInterpol, "2P",false,0));
                    if ((i - indexdebut) % howoften == 0)
                        MainWinshoe.main.Dispatcher.BeginInvoke((ThreadStart)delegate() 
                        {
                            MainWinshoe.main.progressanalyse.Value += 10;
                        });
                    //fusion de deux images
                    using (Graphics gr = Graphics.FromImage(lebmp))
                    {
                        gr.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        // The overlay is stretched over the whole frame, whatever the size of its
                        // own image.
                        gr.DrawImage(imageSource, new System.Drawing.Rectangle(0, 0, lebmp.Width, lebmp.Height),
                                                new System.Drawing.Rectangle(0, 0, imageSource.Width, imageSource.Height),
                                                GraphicsUnit.Pixel);
                        gr.Save();
                    }

                    // The video is created on the first frame with that frame's size. Every later
                    // frame has the same size because the grid dimensions do not change.
                    if (i == indexdebut) lexportvideo.creerexport(lebmp.Width, lebmp.Height);
                    lexportvideo.AjoutImageVideo(lebmp);
                }
                lexportvideo.arretenregistrvideo();

                // The save dialog must run on the UI thread. The video is copied from its
                // temporary path, overwriting any existing file. Cancelling copies nothing.
                System.Windows.Application.Current.Dispatcher.BeginInvoke((ThreadStart)delegate()
                {
                    MainWinshoe.main.progressanalyse.Visibility = Visibility.Hidden;
                    MainWinshoe.main.analysegrid.Visibility = Visibility.Hidden;

                    #region enregistrer video
                    string nomduficher = "";
                        System.Windows.Forms.SaveFileDialog fbd = new System.Windows.Forms.SaveFileDialog();
                        fbd.DefaultExt = ".avi";
                        fbd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                        fbd.Filter = "video (.avi)|*.avi";
                        System.Windows.Forms.DialogResult resultatexportvideo = fbd.ShowDialog();
                        if (resultatexportvideo == System.Windows.Forms.DialogResult.OK)
                        {
                            nomduficher = fbd.FileName;
                            System.IO.File.Copy(lexportvideo.AdressedelavideoTemp, nomduficher, true);
                        }
                    
                    #endregion
                }
            );
            }
            ).Start();
        }
    }
}
