/*
 * View model holding the AvalonDock panes used for comparison. The constructor starts with an
 * empty collection. Replacing the collection raises PropertyChanged, while adding or removing
 * panes is reported through the collection's own CollectionChanged.
 */
using System.ComponentModel;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using Xceed.Wpf.AvalonDock.Layout;


namespace Winshoes_wpf
{
    public class comparcontrolViewModel : INotifyPropertyChanged
    {

        private ObservableCollection<LayoutAnchorable> _collectiongraph3Ddecomparaison;
        public event PropertyChangedEventHandler PropertyChanged;



        public comparcontrolViewModel()
        {
            // Assigned through the property, so the collection is never null after construction.
            Collectiongraph3Ddecomparaison = new ObservableCollection<LayoutAnchorable>();
        }

        public ObservableCollection<LayoutAnchorable> Collectiongraph3Ddecomparaison 
        {
            get { return _collectiongraph3Ddecomparaison; } 
            set { _collectiongraph3Ddecomparaison = value;  OnPropertyChanged("Collectiongraph3Ddecomparaison"); } 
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
