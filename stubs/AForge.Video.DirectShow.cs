// Stand-in de AForge.Video.DirectShow (capture des webcams) : aucune caméra n'est listée, aucune ne s'ouvre.
using System;
using System.Drawing;

namespace AForge.Video
{
    public delegate void NewFrameEventHandler(object sender, NewFrameEventArgs eventArgs);

    public class NewFrameEventArgs : EventArgs
    {
        public NewFrameEventArgs(Bitmap frame)
        {
            Frame = frame;
        }

        public Bitmap Frame { get; private set; }
    }
}

namespace AForge.Video.DirectShow
{
    public static class FilterCategory
    {
        public static readonly Guid VideoInputDevice = new Guid("860BB310-5D01-11d0-BD3B-00A0C911CE86");
    }

    public class FilterInfo
    {
        public string MonikerString { get; private set; }
    }

    /// <summary>Les périphériques de la catégorie demandée : aucun ici.</summary>
    public class FilterInfoCollection
    {
        public FilterInfoCollection(Guid category)
        {
        }

        public int Count
        {
            // Always 0 here, unlike AForge, which enumerates the DirectShow devices of the
            // category.
            get { return 0; }
        }

        public FilterInfo this[int index]
        {
            get { throw new ArgumentOutOfRangeException("index"); }
        }
    }

    public class VideoCapabilities
    {
        public Size FrameSize { get; private set; }
        public int AverageFrameRate { get; private set; }
    }

    /// <summary>La caméra n'est pas présente : elle n'a aucune résolution et ne donne aucune image.</summary>
    public class VideoCaptureDevice
    {
        public VideoCaptureDevice(string deviceMoniker)
        {
        }

        public event NewFrameEventHandler NewFrame
        {
            // Handlers are dropped and NewFrame never fires, unlike AForge, which raises it for
            // each frame.
            add { }
            remove { }
        }

        public VideoCapabilities[] VideoCapabilities
        {
            get { return new VideoCapabilities[0]; }
        }

        public VideoCapabilities VideoResolution { get; set; }

        public void Start()
        {
        }

        public void SignalToStop()
        {
        }

        public void WaitForStop()
        {
        }
    }
}
