/*
 * View model for a video display. Assigning a GDI+ bitmap to Lebitmap converts it through
 * VideoWrap into Limagebrush, which raises PropertyChanged so bound views repaint. The view model
 * takes ownership of each bitmap it is given and disposes the previous one on the next assignment.
 * A caller must therefore pass a new bitmap every time and not use one after replacing it.
 * Lebitmapimage is a separate bindable image that is unrelated to this conversion.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using AforgeVideoWrapper;
using System.Drawing;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Winshoes_wpf
{
    public class VideoViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Converter used by the Lebitmap setter to turn each GDI+ bitmap into a WPF brush.
        /// </summary>
        VideoWrap lewrapaforge = new VideoWrap();

        private System.Drawing.Bitmap _lebitmap;
        public System.Drawing.Bitmap Lebitmap
        {
            get { return _lebitmap; }
            set 
            { 
                // The old bitmap is disposed before the new one is stored, so frames do not pile
                // up. Assigning the same instance again would dispose it before it is converted.
                if (_lebitmap!=null) _lebitmap.Dispose(); 
                _lebitmap = value;
                // Goes through the Limagebrush setter, so the change notification is raised from
                // here.
                Limagebrush = lewrapaforge.BitmapToImagebrush(_lebitmap);
            }
        }
        
        private ImageBrush _limagebrush =new ImageBrush();
        public ImageBrush Limagebrush 
        {
            get { return _limagebrush; }
            set 
            {
                _limagebrush = value;
                OnPropertyChanged("Limagebrush");
            }
        }
        private BitmapImage _lebitmapimage = new BitmapImage();
        public BitmapImage Lebitmapimage
        {
            get { return _lebitmapimage; }
            set
            {
                _lebitmapimage = value;
                OnPropertyChanged("Lebitmapimage");
            }
        }
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Wraps the name in event args and forwards it to the overridable overload.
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
        #endregion
    }
}
