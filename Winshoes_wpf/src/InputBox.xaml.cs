/*
 * Code-behind for a user control that only loads its XAML layout and adds no logic.
 */
using System.Windows;
using System.Windows.Controls;

using System.Resources;

namespace Winshoes_wpf
{
    /// <summary>
    /// Logique d'interaction pour InputBox.xaml
    /// </summary>
    public partial class InputBox : UserControl
    {
       
        public InputBox()
        {
            InitializeComponent();
        }

        
    }
}
