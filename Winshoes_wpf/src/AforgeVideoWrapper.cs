using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Media;
using AForge.Video.FFMPEG;

namespace AforgeVideoWrapper
{
    public class IntEventArgs : EventArgs
    {
        public IntEventArgs(int b)
        {
            leint = b;
        }

        public int leint { get; private set; }
    }

    public class NewImageEventArgs : EventArgs
    {
        public NewImageEventArgs(Bitmap limage, int lenumimage)
        {
            Limage = limage;
            numimage = lenumimage;
        }

        public Bitmap Limage;
        public int numimage;
    }

    /// <summary>
    /// Lecteur d'un fichier vidéo image par image. Le lecteur ne lit que vers l'avant : revenir en
    /// arrière rouvre le fichier. Un fichier qui ne s'ouvre pas laisse readerglobal fermé, une
    /// fréquence et un nombre d'images à 0.
    /// </summary>
    public class VideoWrap
    {
        public VideoFileReader readerglobal = new VideoFileReader();
        public double freqdelavideo = 0;
        public double tempsentre2imagesvideo = 0;
        public int nbimagestotaldevideo = 0;
        public int numimageencours = 0;
        public string AdresseDeLaVideoEnCours { get; private set; }

        public bool Lectureencours
        {
            get { return _lectureencours; }
        }
        private volatile bool _lectureencours = false;

        public delegate void NouvImageEventHandler(object sender, NewImageEventArgs e);
        /// <summary>Levé à chaque image montrée ; pendant la lecture, depuis le thread de lecture.</summary>
        public event NouvImageEventHandler NouvImageEvent;

        public delegate void StopLectureEventHandler(object sender, IntEventArgs e);
        /// <summary>
        /// Levé quand une lecture s'arrête (fin de la vidéo, stop ou pause), sur le thread qui a créé
        /// le lecteur, avec le numéro de la dernière image.
        /// </summary>
        public event StopLectureEventHandler StopLectureEvent;

        private readonly object verrou = new object();
        private readonly ManualResetEvent arretlecture = new ManualResetEvent(false);
        private readonly SynchronizationContext contexte = SynchronizationContext.Current;
        private Thread threadlecture = null;
        // numéro de l'image que rendra la prochaine lecture de readerglobal
        private int prochaineimagelue = 0;

        public double FreqVideo(string adresse)
        {
            return lireinfovideo(adresse, lereader => lereader.FrameRate);
        }

        public int NbFrameVideo(string adresse)
        {
            return (int)lireinfovideo(adresse, lereader => lereader.FrameCount);
        }

        // ouvre la vidéo le temps de lire une information ; 0 si elle ne s'ouvre pas
        private static double lireinfovideo(string adresse, Func<VideoFileReader, double> linfo)
        {
            using (VideoFileReader lereader = new VideoFileReader())
            {
                try
                {
                    lereader.Open(adresse);
                    return linfo(lereader);
                }
                catch (Exception exc)
                {
                    Console.WriteLine(exc.ToString());
                    return 0;
                }
            }
        }

        public void ouvrirvideo(string adresse)
        {
            pause();
            lock (verrou)
            {
                readerglobal.Close();
                AdresseDeLaVideoEnCours = adresse;
                prochaineimagelue = 0;
                try
                {
                    readerglobal.Open(adresse);
                }
                catch (Exception exc)
                {
                    Console.WriteLine(exc.ToString());
                }
            }
        }

        /// <summary>
        /// Place la vidéo sur l'image demandée (0 avant le début) et la montre par NouvImageEvent si
        /// afficher. Au-delà de la fin, rien ne change.
        /// </summary>
        public void AtteindreFrame(int numimage, bool afficher)
        {
            if (numimage < 0) numimage = 0;
            Bitmap limage;
            lock (verrou)
            {
                limage = lireimage(numimage);
            }
            if (limage == null) return;
            if (afficher && NouvImageEvent != null) NouvImageEvent(this, new NewImageEventArgs(limage, numimage));
            else limage.Dispose();
        }

        /// <summary>
        /// Lit la vidéo à partir de imagedepart sur un thread, à vitesse % de la fréquence de la vidéo
        /// (100 = temps réel), jusqu'à la fin, stop ou pause.
        /// </summary>
        public void lecture(double vitesse, int imagedepart)
        {
            pause();
            if (imagedepart < 0) imagedepart = 0;
            arretlecture.Reset();
            _lectureencours = true;
            threadlecture = new Thread(() => boucledelecture(vitesse, imagedepart));
            threadlecture.IsBackground = true;
            threadlecture.Start();
        }

        /// <summary>Demande l'arrêt de la lecture sans l'attendre (appelable depuis NouvImageEvent).</summary>
        public void stop()
        {
            _lectureencours = false;
            arretlecture.Set();
        }

        /// <summary>Arrête la lecture et attend la fin du thread, pour que readerglobal puisse être fermé.</summary>
        public void pause()
        {
            stop();
            Thread lethread = threadlecture;
            if (lethread != null && lethread != Thread.CurrentThread) lethread.Join();
        }

        private void boucledelecture(double vitesse, int imagedepart)
        {
            // écart entre deux images en ms : 40 ms à 25 images/s et 100 %
            double intervalle = 100000d / (freqdelavideo * vitesse);
            Stopwatch chrono = Stopwatch.StartNew();
            int numimage = imagedepart;
            while (_lectureencours && intervalle > 0 && !double.IsInfinity(intervalle))
            {
                Bitmap limage;
                lock (verrou)
                {
                    limage = lireimage(numimage);
                }
                if (limage == null) break;
                if (NouvImageEvent != null) NouvImageEvent(this, new NewImageEventArgs(limage, numimage));
                numimage++;
                // l'image suivante est due (numimage - imagedepart) intervalles après le départ
                double attente = (numimage - imagedepart) * intervalle - chrono.ElapsedMilliseconds;
                if (attente > 0 && arretlecture.WaitOne((int)Math.Min(attente, int.MaxValue))) break;
            }
            _lectureencours = false;
            IntEventArgs lesargs = new IntEventArgs(numimageencours);
            if (contexte != null) contexte.Post(o => leverStopLecture(lesargs), null);
            else leverStopLecture(lesargs);
        }

        private void leverStopLecture(IntEventArgs lesargs)
        {
            if (StopLectureEvent != null) StopLectureEvent(this, lesargs);
        }

        /// <summary>Lit l'image numimage dans readerglobal ; null si la vidéo est fermée, finie ou illisible.</summary>
        private Bitmap lireimage(int numimage)
        {
            try
            {
                if (!readerglobal.IsOpen) return null;
                if (numimage < prochaineimagelue)
                {
                    readerglobal.Close();
                    readerglobal.Open(AdresseDeLaVideoEnCours);
                    prochaineimagelue = 0;
                }
                while (prochaineimagelue < numimage)
                {
                    using (Bitmap limagesautee = readerglobal.ReadVideoFrame())
                    {
                        if (limagesautee == null) return null;
                    }
                    prochaineimagelue++;
                }
                Bitmap limage = readerglobal.ReadVideoFrame();
                if (limage == null) return null;
                prochaineimagelue++;
                numimageencours = numimage;
                return limage;
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc.ToString());
                return null;
            }
        }

        /// <summary>
        /// Extrait les images offset à offset + nbimages - 1 de la vidéo, chacune dans un flux
        /// (JPEG si enjpeg, sinon PNG). Les images avant le début de la vidéo (offset négatif)
        /// reprennent la première, pour que l'indice dans la liste reste celui du temps. La liste
        /// s'arrête à la fin de la vidéo ; elle est vide si la vidéo ne se lit pas.
        /// </summary>
        public static List<MemoryStream> FractionnerVideoStream(string adresse, int offset, int nbimages, bool enjpeg)
        {
            List<MemoryStream> laliste = new List<MemoryStream>();
            using (VideoFileReader lereader = new VideoFileReader())
            {
                try
                {
                    lereader.Open(adresse);
                    Bitmap limage = lereader.ReadVideoFrame();
                    for (int numimage = 0; numimage < offset && limage != null; numimage++)
                    {
                        limage.Dispose();
                        limage = lereader.ReadVideoFrame();
                    }
                    for (int i = 0; i < nbimages && limage != null; i++)
                    {
                        MemoryStream lestream = new MemoryStream();
                        limage.Save(lestream, enjpeg ? ImageFormat.Jpeg : ImageFormat.Png);
                        laliste.Add(lestream);
                        if (offset + i >= 0)
                        {
                            limage.Dispose();
                            limage = lereader.ReadVideoFrame();
                        }
                    }
                    if (limage != null) limage.Dispose();
                }
                catch (Exception exc)
                {
                    Console.WriteLine(exc.ToString());
                }
            }
            return laliste;
        }

        public ImageBrush BitmapToImagebrush(Bitmap lebitmap)
        {
            ImageBrush lebrush = new ImageBrush(Utility_Class.GeneralMethods.BitmapToBitmapimage(lebitmap));
            lebrush.Stretch = Stretch.Uniform;
            return lebrush;
        }
    }
}
