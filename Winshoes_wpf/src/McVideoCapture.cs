using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using AForge.Video;
using AForge.Video.DirectShow;
using AForge.Video.VFW;

namespace McVideoCapture
{
    public class IntEventArgs : EventArgs
    {
        public IntEventArgs(int b)
        {
            leint = b;
        }

        public int leint { get; private set; }
    }

    /// <summary>
    /// Une webcam de la galerie : sa source de capture, réglée sur la résolution choisie, et une copie
    /// de la dernière image reçue.
    /// </summary>
    public class Webcam
    {
        public bool CamActive { get; set; }
        public VideoCaptureDevice lasource;
        public Bitmap derniereimage = null;
        public int frequence = 25;

        public Webcam(string moniker, int numpropriete, bool active)
        {
            lasource = new VideoCaptureDevice(moniker);
            // la propriété choisie est l'indice de la résolution dans la liste de la caméra
            if (numpropriete >= 0 && numpropriete < lasource.VideoCapabilities.Length)
            {
                lasource.VideoResolution = lasource.VideoCapabilities[numpropriete];
                frequence = lasource.VideoResolution.AverageFrameRate;
            }
            CamActive = active;
        }
    }

    /// <summary>
    /// Enregistreur AVI de la galerie : les images des webcams ouvertes, côte à côte, dans un seul
    /// fichier. Le fichier est créé à la première image, quand leur taille est connue.
    /// </summary>
    public class Enregistreur
    {
        public bool enregistrementvideoencours = false;
        private string adressefichier = "";
        private AVIWriter lewriter = null;
        private Size taille;
        private readonly object verrou = new object();

        public void demarrer(string adresse)
        {
            lock (verrou)
            {
                arreter();
                adressefichier = adresse;
                enregistrementvideoencours = true;
            }
        }

        public void arreter()
        {
            lock (verrou)
            {
                if (lewriter != null) lewriter.Close();
                lewriter = null;
                adressefichier = "";
                enregistrementvideoencours = false;
            }
        }

        public void ajouterimage(List<Bitmap> lesimages, int frequence)
        {
            lock (verrou)
            {
                if (!enregistrementvideoencours || adressefichier == "") return;
                try
                {
                    if (lewriter == null)
                    {
                        taille = new Size(0, 0);
                        foreach (Bitmap limage in lesimages) taille = new Size(taille.Width + limage.Width, Math.Max(taille.Height, limage.Height));
                        lewriter = new AVIWriter("xvid");
                        lewriter.FrameRate = frequence;
                        lewriter.Open(adressefichier, taille.Width, taille.Height);
                    }
                    using (Bitmap limagegal = new Bitmap(taille.Width, taille.Height, PixelFormat.Format24bppRgb))
                    {
                        using (Graphics legraphique = Graphics.FromImage(limagegal))
                        {
                            int x = 0;
                            foreach (Bitmap limage in lesimages)
                            {
                                legraphique.DrawImage(limage, x, 0, limage.Width, limage.Height);
                                x += limage.Width;
                            }
                        }
                        lewriter.AddFrame(limagegal);
                    }
                }
                catch (Exception exc)
                {
                    Console.WriteLine(exc.ToString());
                    arreter();
                }
            }
        }
    }

    /// <summary>
    /// Les webcams choisies (deux au plus) : la webcam i de lalistwebcamobj est la caméra numwebcamchoixi,
    /// réglée sur sa résolution numproprietewebcami, et active si le bit i du masque est mis. Les
    /// webcams actives sont ouvertes ; ToutesWebcamReadyEvent est levé, sur le thread qui a créé la
    /// galerie, quand chacune a donné sa première image. L'enregistrement passe par le writer AVI ;
    /// recmode et coefencodffmpeg, les réglages d'un encodage ffmpeg, et les 1er, 2e et 5e
    /// arguments n'y servent pas.
    /// </summary>
    public class WebcamGal
    {
        public delegate void ToutesWebcamReadyEventHandler(object sender, IntEventArgs e);
        public event ToutesWebcamReadyEventHandler ToutesWebcamReadyEvent;

        // une propriété, pour que l'onglet vidéo de l'assistant liste les webcams
        public List<Webcam> lalistwebcamobj { get; } = new List<Webcam>();
        // chaque image de la première webcam ouverte, sur le thread de capture (l'aperçu)
        public event NewFrameEventHandler NouvelleImageEvent;
        public Enregistreur EnregistreurGal = new Enregistreur();

        private readonly List<Webcam> lesouvertes;
        private readonly SynchronizationContext contexte = SynchronizationContext.Current;
        private readonly object verrou = new object();
        private bool toutespretes = false;

        public WebcamGal(int parametre1, int parametre2, int recmode, int coefencodffmpeg, int parametre5, int masqueactivation,
            int numwebcamchoix0, int numwebcamchoix1, int numproprietewebcam0, int numproprietewebcam1)
        {
            FilterInfoCollection lescameras = new FilterInfoCollection(FilterCategory.VideoInputDevice);
            int[] leschoix = { numwebcamchoix0, numwebcamchoix1 };
            int[] lesproprietes = { numproprietewebcam0, numproprietewebcam1 };
            for (int i = 0; i < leschoix.Length; i++)
            {
                if (leschoix[i] < 0 || leschoix[i] >= lescameras.Count) continue;
                bool active = (masqueactivation & (1 << lalistwebcamobj.Count)) != 0;
                lalistwebcamobj.Add(new Webcam(lescameras[leschoix[i]].MonikerString, lesproprietes[i], active));
            }
            lesouvertes = lalistwebcamobj.FindAll(w => w.CamActive);
            foreach (Webcam lawebcam in lesouvertes)
            {
                lawebcam.lasource.NewFrame += nouvelleimage;
                lawebcam.lasource.Start();
            }
        }

        public void arretwebcams()
        {
            EnregistreurGal.arreter();
            foreach (Webcam lawebcam in lesouvertes)
            {
                lawebcam.lasource.NewFrame -= nouvelleimage;
                lawebcam.lasource.SignalToStop();
            }
            foreach (Webcam lawebcam in lesouvertes) lawebcam.lasource.WaitForStop();
        }

        /// <summary>
        /// Ferme l'enregistrement en cours ; si demarrer et qu'un fichier est donné, en démarre un
        /// nouveau dans ce fichier.
        /// </summary>
        public void EnregistrementGeneralStartStop(string adresse, bool demarrer)
        {
            if (demarrer && adresse != "") EnregistreurGal.demarrer(adresse);
            else EnregistreurGal.arreter();
        }

        // la première webcam ouverte cadence l'enregistrement
        private void nouvelleimage(object sender, NewFrameEventArgs eventArgs)
        {
            bool premierefoisprete = false;
            lock (verrou)
            {
                Webcam lawebcam = lesouvertes.Find(w => w.lasource == sender);
                if (lawebcam.derniereimage != null) lawebcam.derniereimage.Dispose();
                lawebcam.derniereimage = (Bitmap)eventArgs.Frame.Clone();
                if (lawebcam == lesouvertes[0] && NouvelleImageEvent != null) NouvelleImageEvent(this, new NewFrameEventArgs(lawebcam.derniereimage));
                if (!lesouvertes.TrueForAll(w => w.derniereimage != null)) return;
                premierefoisprete = !toutespretes;
                toutespretes = true;
                if (lawebcam == lesouvertes[0]) EnregistreurGal.ajouterimage(lesouvertes.ConvertAll(w => w.derniereimage), lawebcam.frequence);
            }
            if (premierefoisprete)
            {
                IntEventArgs lesargs = new IntEventArgs(lesouvertes.Count);
                if (contexte != null) contexte.Post(o => leverToutesWebcamReady(lesargs), null);
                else leverToutesWebcamReady(lesargs);
            }
        }

        private void leverToutesWebcamReady(IntEventArgs lesargs)
        {
            if (ToutesWebcamReadyEvent != null) ToutesWebcamReadyEvent(this, lesargs);
        }
    }
}
