/*
 * View model for the comparison control. It exposes an observable collection of AvalonDock
 * anchorable panes for 3D comparison graphs. The constructor creates the collection empty, so a
 * binding never starts from null. Adding or removing panes is reported by ObservableCollection
 * itself. Only replacing the whole collection raises PropertyChanged.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Utility_Class;
using ChartVisifireUtility;
using Xceed.Wpf.AvalonDock.Layout;

namespace Winshoes_wpf
{
    public class comparcontrolViewModel : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The delegate is copied to a local before the test, so a handler removed in between
        /// cannot cause a NullReferenceException.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        public comparcontrolViewModel()
        {
            Collectiongraph3Ddecomparaison = new System.Collections.ObjectModel.ObservableCollection<LayoutAnchorable>();
        }
        private System.Collections.ObjectModel.ObservableCollection<LayoutAnchorable> _collectiongraph3Ddecomparaison;
        public System.Collections.ObjectModel.ObservableCollection<LayoutAnchorable> Collectiongraph3Ddecomparaison
        {
            get { return this._collectiongraph3Ddecomparaison; }
            set
            {
                this._collectiongraph3Ddecomparaison = value;
                this.OnPropertyChanged("Collectiongraph3Ddecomparaison");
            }
        }
    }
}
