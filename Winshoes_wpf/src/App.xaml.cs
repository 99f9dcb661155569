using System.Windows;

namespace Winshoes_wpf
{
    public partial class App : Application
    {
    }
}
