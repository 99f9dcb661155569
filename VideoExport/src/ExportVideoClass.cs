using System;
using System.Drawing;
using System.Resources;
using System.IO;
using System.Drawing.Imaging;
using AForge.Video.VFW;
using TranslationRes;


namespace VideoExport
{
    /// <summary>
    /// Pour l'ajout d'une video ou cours d'enregistrement avec les photo récupérer en décalé XYZ
    /// </summary>
    public class ExportVideoClass
    {
        /// <summary>
        /// Writer de la video
        /// </summary>
        private AVIWriter VFWriter = null;

        /// <summary>
        /// adresse de la video en création lors de l'enregistrement XYZ
        /// </summary>
        public string AdressedelavideoTemp;

        /// <summary>
        /// Pour l'utilisation des ressources
        /// </summary>
        private ResourceManager lemanagerderesources;

        /// <summary>
        /// The AVI writer, output path and resource manager are set up once here; each recording
        /// then goes creerexport, AjoutImageVideo for every frame, then arretenregistrvideo.
        /// </summary>
        public ExportVideoClass()
        {
            VFWriter = new AVIWriter("xvid");
            // Every recording writes to this one fixed path, so a new recording overwrites the
            // previous temporary file.
            AdressedelavideoTemp = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + System.IO.Path.DirectorySeparatorChar + "Peldera"+ System.IO.Path.DirectorySeparatorChar + "video" + System.IO.Path.DirectorySeparatorChar + "PelderaVidtemp.avi";

            // create ressource manager:
            lemanagerderesources = new System.Resources.ResourceManager(typeof(TranslationRes.SourceLangue));

            // Frame rate and quality are fixed before any Open call, so every recording from this
            // instance uses these values.
            VFWriter.FrameRate = 25;
            VFWriter.Quality = 1;
        }

        /// <summary>
        /// Ajout d'une image au flux ouvert actuellement
        /// </summary>
        /// <param name="limage">Bitmap de l'image</param>
        public void AjoutImageVideo(System.Drawing.Bitmap limage)
        {
            // Only valid between creerexport and arretenregistrvideo, while the writer is open.
            VFWriter.AddFrame(limage);
        }

        /// <summary>
        /// Export de la video dans le dossier des vidéos
        /// </summary>
        public void ExporterVideo()
        {
        }

        /// <summary>
        /// Pour démarrer un enregistrement de la video XYZ
        /// </summary>
        public void creerexport(int witdth, int height)
        {
            if (VFWriter != null)
            {
                string adresseVideo = AdressedelavideoTemp;
                // Frame size is fixed at Open, so every bitmap later passed to AjoutImageVideo
                // should have this width and height.
                Directory.CreateDirectory(Path.GetDirectoryName(adresseVideo));
                VFWriter.Open(adresseVideo, witdth, height);
            }
        }

        /// <summary>
        /// pour stopper l'enregistrement XYZ
        /// </summary>
        public void arretenregistrvideo()
        {
            if (VFWriter != null)
            {
                // Closing ends the AVI file; add no frames after this until creerexport opens it
                // again.
                VFWriter.Close();
            }
        }
    }
}
