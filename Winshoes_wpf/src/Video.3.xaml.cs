/*
 * Hosts a video view bound to a new VideoViewModel, which is also public as leVideoVM.
 */
using AforgeVideoWrapper;
using System.Windows;
using System.Windows.Controls;

namespace Winshoes_wpf
{
    public partial class Video : UserControl
    {
        public VideoViewModel leVideoVM = null;

        public Video()
        {
            this.InitializeComponent();
 
            leVideoVM = new VideoViewModel();
            DataContext = leVideoVM;
        }
    }
}
