/*
 * View model shared with the SurfaceForce control. WriteableBmp2 holds the heat map currently
 * shown. It starts as a blank 200 by 400 bitmap and is replaced on each displayed render.
 * ValmaxDeLenregistrement is the full-scale value that readings are divided by before being scaled
 * to 0–255. It is a plain field, so changing it raises no notification. The two flags are
 * bindable, and VideoPressureExportEnable is overwritten from Personnalisation when the control is
 * built.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using WpfAnimatedGif;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using Ionic.Zip;

namespace Winshoes_wpf
{
    public class SurfaceForceViewModel:INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
        /// <summary>
        /// Placeholder shown until the first render replaces it through the setter, which notifies
        /// bindings.
        /// </summary>
        private WriteableBitmap _writeableBmp2= BitmapFactory.New(200, 400);
        public WriteableBitmap WriteableBmp2
        {
            get { return _writeableBmp2; }
            set
            {
                _writeableBmp2 = value;
                OnPropertyChanged("WriteableBmp2");
            }
        }
        /// <summary>
        /// A reading equal to this value maps to 255; with 4000, a reading of 1000 maps to 63.
        /// </summary>
        public double ValmaxDeLenregistrement = 4000;
        private bool _videoPressureExportEnable = true;
        public bool VideoPressureExportEnable
        {
            get { return _videoPressureExportEnable; }
            set
            {
                _videoPressureExportEnable = value;
                OnPropertyChanged("VideoPressureExportEnable");
            }
        }
        private bool _bary3Dvisible = true;
        public bool Bary3Dvisible
        {
            get { return _bary3Dvisible; }
            set
            {
                _bary3Dvisible = value;
                OnPropertyChanged("Bary3Dvisible");
            }
        }
        
    }
}
