/*
 * Hosts video content whose XAML bindings resolve against a new VideoViewModel.
 */
using System.Windows;
using System.Windows.Controls;

namespace Winshoes_wpf
{
    /// <summary>
    /// Logique d'interaction pour Video.xaml
    /// </summary>
    public partial class Video : UserControl
    {
        //main viewmodel
       public VideoViewModel leVideoVM;

        
        public Video()
        {
            InitializeComponent();
            leVideoVM = new VideoViewModel();
            // Set after InitializeComponent so the bindings declared in XAML pick up this view
            // model.
            this.DataContext = leVideoVM;

        }
    }
}
