// Stand-in de AForge.Video.FFMPEG (lecture de fichiers vidéo par FFmpeg) : VideoFileReader passe la main à FFMpegCore
// et donc aux programmes ffmpeg et ffprobe, installés à part (voir le README). ffprobe donne la fréquence, la durée et
// la taille des images ; ffmpeg décode les images une à une, vers l'avant seulement, en BGR 24 bits sur sa sortie.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using FFMpegCore;

namespace AForge.Video.FFMPEG
{
    public class VideoFileReader : IDisposable
    {
        private Process ffmpeg = null;
        private int frequence;
        private long nbimages;
        private int largeur;
        private int hauteur;

        public bool IsOpen
        {
            get { return ffmpeg != null; }
        }

        public int FrameRate
        {
            get { if (!IsOpen) throw PasOuvert(); return frequence; }
        }

        public long FrameCount
        {
            get { if (!IsOpen) throw PasOuvert(); return nbimages; }
        }

        public void Open(string fileName)
        {
            Close();
            IMediaAnalysis analyse = FFProbe.Analyse(fileName);
            VideoStream leflux = analyse.PrimaryVideoStream;
            if (leflux == null) throw new IOException("Aucune image vidéo dans " + fileName + ".");
            double lafrequence = leflux.AverageFrameRate > 0 ? leflux.AverageFrameRate : leflux.RealFrameRate;
            TimeSpan laduree = leflux.Duration > TimeSpan.Zero ? leflux.Duration : analyse.Format.Duration;
            frequence = (int)Math.Round(lafrequence);
            nbimages = (long)Math.Round(laduree.TotalSeconds * frequence);
            largeur = leflux.Width.GetValueOrDefault();
            hauteur = leflux.Height.GetValueOrDefault();
            // ffmpeg redresse les vidéos tournées d'un quart de tour : largeur et hauteur s'échangent
            if (leflux.Rotation % 180 != 0)
            {
                largeur = hauteur;
                hauteur = leflux.Width.GetValueOrDefault();
            }
            // images brutes à fréquence fixe : l'image n est celle du temps n / FrameRate
            string lesarguments = FFMpegArguments.FromFileInput(fileName)
                .OutputToFile("pipe:1", false, options => options.WithCustomArgument("-f rawvideo -pix_fmt bgr24 -r " + frequence))
                .Arguments;
            ProcessStartInfo lelancement = new ProcessStartInfo(GlobalFFOptions.GetFFMpegBinaryPath(), lesarguments);
            lelancement.UseShellExecute = false;
            lelancement.CreateNoWindow = true;
            lelancement.RedirectStandardInput = true;
            lelancement.RedirectStandardOutput = true;
            lelancement.RedirectStandardError = true;
            ffmpeg = Process.Start(lelancement);
            // le journal de ffmpeg est lu et jeté, pour qu'il ne bloque jamais la sortie des images
            ffmpeg.BeginErrorReadLine();
        }

        /// <summary>Image suivante de la vidéo ; null à la fin.</summary>
        public Bitmap ReadVideoFrame()
        {
            if (!IsOpen) throw PasOuvert();
            int laligne = largeur * 3;
            byte[] lesoctets = new byte[laligne * hauteur];
            int nblus = 0;
            while (nblus < lesoctets.Length)
            {
                int n = ffmpeg.StandardOutput.BaseStream.Read(lesoctets, nblus, lesoctets.Length - nblus);
                if (n == 0) return null;
                nblus += n;
            }
            Bitmap limage = new Bitmap(largeur, hauteur, PixelFormat.Format24bppRgb);
            BitmapData lesdonnees = limage.LockBits(new Rectangle(0, 0, largeur, hauteur), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            for (int y = 0; y < hauteur; y++)
            {
                Marshal.Copy(lesoctets, y * laligne, lesdonnees.Scan0 + y * lesdonnees.Stride, laligne);
            }
            limage.UnlockBits(lesdonnees);
            return limage;
        }

        public void Close()
        {
            if (ffmpeg == null) return;
            try
            {
                if (!ffmpeg.HasExited) ffmpeg.Kill();
            }
            catch (InvalidOperationException) { }
            catch (Win32Exception) { }
            ffmpeg.Dispose();
            ffmpeg = null;
        }

        public void Dispose()
        {
            Close();
        }

        private static IOException PasOuvert()
        {
            return new IOException("Aucun fichier vidéo ouvert.");
        }
    }
}
