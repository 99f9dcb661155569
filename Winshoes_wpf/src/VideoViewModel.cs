/*
 * Holds the current video frame as a GDI+ bitmap and exposes it to WPF as an ImageBrush. Setting
 * Lebitmap disposes the previous frame, converts the new one through VideoWrap, and assigns the
 * result to Limagebrush, which raises PropertyChanged. Lebitmapimage is a separate bound image
 * with its own notification.
 */
using AforgeVideoWrapper;
using System.ComponentModel;
using System.Windows.Media.Imaging;

namespace Winshoes_wpf
{
    public class VideoViewModel : INotifyPropertyChanged
    {
        VideoWrap lewrapaforge = new VideoWrap();
        private System.Drawing.Bitmap _lebitmap;

        private System.Windows.Media.ImageBrush _limagebrush = new System.Windows.Media.ImageBrush();

        private BitmapImage _lebitmapimage = new BitmapImage();

        public System.Drawing.Bitmap Lebitmap
        {
            get
            {
                return _lebitmap;
            }
            set
            {
                // The previously held bitmap is disposed before being replaced. A caller must
                // therefore not keep using a bitmap after assigning a new one.
                if (_lebitmap != null) _lebitmap.Dispose();
                _lebitmap = value;
                Limagebrush = lewrapaforge.BitmapToImagebrush(_lebitmap);
            }
        }


        public System.Windows.Media.ImageBrush Limagebrush
        {
            get
            {
                return _limagebrush;
            }
            set
            {
                _limagebrush = value;
                OnPropertyChanged("Limagebrush");
            }
        }

        public BitmapImage Lebitmapimage
        {
            get
            {
                return _lebitmapimage;
            }
            set
            {
                _lebitmapimage = value;
                OnPropertyChanged("Lebitmapimage");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The string overload wraps the name and forwards it to the virtual overload, so
        /// subclasses only need to override that one.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
