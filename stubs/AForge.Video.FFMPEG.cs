// Stand-in de AForge.Video.FFMPEG (lecture de fichiers vidéo par FFmpeg) : sans décodeur, aucun fichier ne s'ouvre.
using System;
using System.Drawing;
using System.IO;

namespace AForge.Video.FFMPEG
{
    public class VideoFileReader : IDisposable
    {
        public bool IsOpen
        {
            get { return false; }
        }

        public int FrameRate
        {
            get { throw PasOuvert(); }
        }

        public long FrameCount
        {
            get { throw PasOuvert(); }
        }

        public void Open(string fileName)
        {
            throw new NotSupportedException("Aucun décodeur vidéo (FFmpeg) dans cette version : " + fileName + " ne peut pas être lu.");
        }

        public Bitmap ReadVideoFrame()
        {
            throw PasOuvert();
        }

        public void Close()
        {
        }

        public void Dispose()
        {
        }

        private static IOException PasOuvert()
        {
            return new IOException("Aucun fichier vidéo ouvert.");
        }
    }
}
