// Stand-in de Xceed.Wpf.AvalonDock (volets ancrables) : pas d'ancrage, les volets sont montrés côte à côte.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Xceed.Wpf.AvalonDock.Layout
{
    /// <summary>Un volet : montre son Content ; Title, CanHide et CanAutoHide sont gardés.</summary>
    public class LayoutAnchorable : ContentControl
    {
        public string Title { get; set; }
        public bool CanHide { get; set; }
        public bool CanAutoHide { get; set; }
    }

    /// <summary>Une pile de volets : montre chacun de ses Children.</summary>
    public class LayoutAnchorablePane : ItemsControl
    {
        public ObservableCollection<LayoutAnchorable> Children { get; } = new ObservableCollection<LayoutAnchorable>();

        public LayoutAnchorablePane()
        {
            ItemsSource = Children;
        }
    }

    /// <summary>L'élément que la vue pose (comparecontrol) : ses Children sont montrés côte à côte, sur une ligne.</summary>
    public class LayoutAnchorablePaneGroup : ItemsControl
    {
        public ObservableCollection<LayoutAnchorablePane> Children { get; } = new ObservableCollection<LayoutAnchorablePane>();

        public LayoutAnchorablePaneGroup()
        {
            var grille = new FrameworkElementFactory(typeof(UniformGrid));
            grille.SetValue(UniformGrid.RowsProperty, 1);
            ItemsPanel = new ItemsPanelTemplate(grille);
            ItemsSource = Children;
        }
    }
}

// Espaces de noms importés par 010 sans rien y prendre.
namespace Xceed.Wpf.AvalonDock.Controls { internal static class EspaceImporte { } }
namespace Xceed.Wpf.AvalonDock.Themes { internal static class EspaceImporte { } }
namespace Xceed.Wpf.AvalonDock.Converters { internal static class EspaceImporte { } }
namespace Xceed.Wpf.AvalonDock.Layout.Serialization { internal static class EspaceImporte { } }
