/*
 * Binding source for the pressure-map control. It exposes the rendered bitmap and two boolean
 * flags, each raising PropertyChanged when set. ValmaxDeLenregistrement is a plain field that
 * gives the full-scale reading used when none is passed.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media.Imaging;
using ZendeRia;

namespace Winshoes_wpf
{
    public class SurfaceForceViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A blank 200 × 400 bitmap gives the binding an image before the first render replaces it.
        /// </summary>
        private WriteableBitmap _writeableBmp2 = BitmapFactory.New(200, 400);

        
        /// <summary>
        /// Readings at or above this value map to 255. As a field, changing it raises no
        /// notification, and it only affects grids built afterwards.
        /// </summary>
        public double ValmaxDeLenregistrement = 4000;

        public WriteableBitmap WriteableBmp2
        {
            get
            {
                return _writeableBmp2;
            }
            set
            {
                _writeableBmp2 = value;
                OnPropertyChanged("WriteableBmp2");
            }
        }

        /// <summary>
        /// The control's constructor overwrites this default with the personalisation setting.
        /// </summary>
        private bool _videoPressureExportEnable = true;

        public bool VideoPressureExportEnable
        {
            get { return _videoPressureExportEnable; }
            set { _videoPressureExportEnable = value;OnPropertyChanged("VideoPressureExportEnable"); }
        }

        private bool _bary3Dvisible = true;

        public bool Bary3Dvisible
        {
            get { return _bary3Dvisible; }
            set { _bary3Dvisible = value; OnPropertyChanged("Bary3Dvisible"); }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
