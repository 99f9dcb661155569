/*
 * Code-behind for a user control that only loads its XAML layout; it holds no logic.
 */
using System.Windows;
using System.Windows.Controls;

using System.Resources;

using Ionic.Zip;
using System.Windows.Threading;

namespace Winshoes_wpf
{
    /// <summary>
    /// Logique d'interaction pour controlvide.xaml
    /// </summary>
    /// 
    

    public partial class controlvide : UserControl
    {
        public controlvide()
        {
            InitializeComponent();
        }
    }
}
