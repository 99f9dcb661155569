// Stand-in de WriteableBitmapEx (dessin dans un WriteableBitmap) : création, remplissage et rectangles pleins, en Pbgra32.
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;

namespace System.Windows.Media.Imaging
{
    public static class BitmapFactory
    {
        public static WriteableBitmap New(int pixelWidth, int pixelHeight)
        {
            return new WriteableBitmap(pixelWidth, pixelHeight, 96, 96, PixelFormats.Pbgra32, null);
        }
    }

    /// <summary>Tient le bitmap verrouillé jusqu'à Dispose (le verrou de WriteableBitmap se compte, il peut s'imbriquer).</summary>
    public sealed class BitmapContext : IDisposable
    {
        private readonly WriteableBitmap bitmap;

        public BitmapContext(WriteableBitmap bitmap)
        {
            this.bitmap = bitmap;
            bitmap.Lock();
        }

        public void Dispose()
        {
            bitmap.Unlock();
        }
    }

    public static class WriteableBitmapExtensions
    {
        public static BitmapContext GetBitmapContext(this WriteableBitmap bmp)
        {
            return new BitmapContext(bmp);
        }

        public static void Clear(this WriteableBitmap bmp, Color color)
        {
            bmp.FillRectangle(0, 0, bmp.PixelWidth, bmp.PixelHeight, color);
        }

        /// <summary>Remplit de x1,y1 inclus à x2,y2 exclus, coupé aux bords du bitmap.</summary>
        public static void FillRectangle(this WriteableBitmap bmp, int x1, int y1, int x2, int y2, Color color)
        {
            x1 = Math.Max(x1, 0); y1 = Math.Max(y1, 0);
            x2 = Math.Min(x2, bmp.PixelWidth); y2 = Math.Min(y2, bmp.PixelHeight);
            if (x2 <= x1 || y2 <= y1) return;

            // Pbgra32 : les composantes sont prémultipliées par l'alpha.
            int a = color.A;
            int pixel = (a << 24) | (color.R * a / 255 << 16) | (color.G * a / 255 << 8) | (color.B * a / 255);
            int[] ligne = new int[x2 - x1];
            for (int i = 0; i < ligne.Length; i++) ligne[i] = pixel;

            bmp.Lock();
            for (int y = y1; y < y2; y++)
            {
                Marshal.Copy(ligne, 0, bmp.BackBuffer + y * bmp.BackBufferStride + x1 * 4, ligne.Length);
            }
            bmp.AddDirtyRect(new Int32Rect(x1, y1, x2 - x1, y2 - y1));
            bmp.Unlock();
        }
    }
}

// Espace de noms importé par 010 sans rien y prendre.
namespace WriteableBitmapEx { internal static class EspaceImporte { } }
