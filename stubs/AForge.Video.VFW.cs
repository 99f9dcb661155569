// Stand-in de AForge.Video.VFW (écriture de fichiers AVI) : écrit un AVI dont chaque image est un JPEG (MJPG).
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace AForge.Video.VFW
{
    public class AVIWriter
    {
        public int FrameRate { get; set; } = 25;
        /// <summary>
        /// Never read: frames are saved at the JPEG encoder's default quality, while AForge passes
        /// Quality to the codec.
        /// </summary>
        public int Quality { get; set; }

        private BinaryWriter fichier;
        private long posTailleRiff, posNbImagesAvih, posNbImagesStrh, posTailleMovi;
        private readonly List<int> tailles = new List<int>();

        /// <summary>Le codec demandé est sans effet : les images sont toujours écrites en JPEG.</summary>
        public AVIWriter(string codec)
        {
        }

        public void Open(string fileName, int width, int height)
        {
            Close();
            tailles.Clear();
            fichier = new BinaryWriter(new FileStream(fileName, FileMode.Create));
            Code("RIFF"); posTailleRiff = Position(); fichier.Write(0); Code("AVI ");
            Code("LIST"); fichier.Write(4 + 64 + 12 + 64 + 48); Code("hdrl");
            Code("avih"); fichier.Write(56);
            fichier.Write(1000000 / FrameRate); fichier.Write(0); fichier.Write(0); fichier.Write(0x10); // AVIF_HASINDEX
            posNbImagesAvih = Position(); fichier.Write(0);
            fichier.Write(0); fichier.Write(1); fichier.Write(width * height * 3); fichier.Write(width); fichier.Write(height);
            fichier.Write(new byte[16]);
            Code("LIST"); fichier.Write(4 + 64 + 48); Code("strl");
            Code("strh"); fichier.Write(56); Code("vids"); Code("MJPG");
            fichier.Write(0); fichier.Write(0); fichier.Write(0); fichier.Write(1); fichier.Write(FrameRate); fichier.Write(0);
            posNbImagesStrh = Position(); fichier.Write(0);
            fichier.Write(width * height * 3); fichier.Write(-1); fichier.Write(0);
            fichier.Write((short)0); fichier.Write((short)0); fichier.Write((short)width); fichier.Write((short)height);
            Code("strf"); fichier.Write(40);
            fichier.Write(40); fichier.Write(width); fichier.Write(height); fichier.Write((short)1); fichier.Write((short)24);
            Code("MJPG"); fichier.Write(width * height * 3); fichier.Write(new byte[16]);
            Code("LIST"); posTailleMovi = Position(); fichier.Write(0); Code("movi");
        }

        /// <summary>
        /// The frame size is not checked against the width and height given to Open, unlike AForge,
        /// which rejects a frame of another size; with no file open this fails on the null writer,
        /// where AForge throws an IOException.
        /// </summary>
        public void AddFrame(Bitmap frameImage)
        {
            MemoryStream jpeg = new MemoryStream();
            frameImage.Save(jpeg, ImageFormat.Jpeg);
            Code("00dc"); fichier.Write((int)jpeg.Length); fichier.Write(jpeg.GetBuffer(), 0, (int)jpeg.Length);
            if (jpeg.Length % 2 == 1) fichier.Write((byte)0);
            tailles.Add((int)jpeg.Length);
        }

        /// <summary>Écrit l'index et complète les tailles et le nombre d'images laissés à zéro dans l'en-tête.</summary>
        public void Close()
        {
            if (fichier == null) return;
            long finMovi = Position();
            Code("idx1"); fichier.Write(16 * tailles.Count);
            int decalage = 4;
            foreach (int taille in tailles)
            {
                Code("00dc"); fichier.Write(0x10); fichier.Write(decalage); fichier.Write(taille); // AVIIF_KEYFRAME
                decalage += 8 + taille + taille % 2;
            }
            long fin = Position();
            Ecrire(posTailleRiff, (int)(fin - 8));
            Ecrire(posNbImagesAvih, tailles.Count);
            Ecrire(posNbImagesStrh, tailles.Count);
            Ecrire(posTailleMovi, (int)(finMovi - posTailleMovi - 4));
            fichier.Close();
            fichier = null;
        }

        private long Position()
        {
            return fichier.BaseStream.Position;
        }

        private void Code(string code)
        {
            fichier.Write(Encoding.ASCII.GetBytes(code));
        }

        private void Ecrire(long position, int valeur)
        {
            fichier.Seek((int)position, SeekOrigin.Begin);
            fichier.Write(valeur);
        }
    }
}
