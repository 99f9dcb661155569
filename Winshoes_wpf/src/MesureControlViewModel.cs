/*
 * Loads an exam's measurements and the data rows of the selected measurement from the Entity
 * Framework context, and shows live webcam frames as an image brush. Reading Mesures requeries the
 * exam's measurements ordered by time and selects the latest one. Selecting a measurement reads
 * Datas, which requeries its rows and raises NouvellesDonneesBddEvent with the first row, or with
 * null when no measurement is selected. Listeners therefore learn of new data as a side effect of
 * property reads, and each read queries the database again.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using ZalvaNex;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.ComponentModel;
using McVideoCapture;
using System.Windows;
using System.Data.Entity;


namespace Winshoes_wpf
{
    public class MesureControlViewModel : INotifyPropertyChanged
    {
        ZalvaNex.WinshoedatabaseEntities1 lecontextEntity;

        private ExamenSet _lexamenCourant;

        private MesureSet _mesureCourant;

        public event PropertyChangedEventHandler PropertyChanged;
        
        // EVENT
        public event NouvellesDonneesBddhandler NouvellesDonneesBddEvent;
        public delegate void NouvellesDonneesBddhandler(object sender, DatasetEventArgs e);

        public MesureControlViewModel(WinshoedatabaseEntities1 lecontexteentity,ExamenSet lexamen)
        {
            lecontextEntity = lecontexteentity;
            LexamenCourant = lexamen;
        }

        #region PROPERTIES 

        public WebcamGal WebcamPreviewMesure
        {
            get
            {
                return _webcamPreviewMesure;
            }
            set
            {
                // A null webcam swaps in an empty brush, so the preview goes blank.
                _webcamPreviewMesure = value;
                // l'aperçu de cadrevideoimage : pinceau figé, fait sur le thread de capture tant que l'image vit
                if (value != null) value.NouvelleImageEvent += (s, e) =>
                {
                    ImageBrush lebrush = lewrapaforge.BitmapToImagebrush(e.Frame);
                    // Freezing is needed because the brush is created off the UI thread; an
                    // unfrozen brush could not be used by WPF bindings on the UI thread.
                    lebrush.Freeze();
                    Limagebrush = lebrush;
                };
                else Limagebrush = new ImageBrush();
                OnPropertyChanged("WebcamPreviewMesure");
            }
        }
        WebcamGal _webcamPreviewMesure = null;
        AforgeVideoWrapper.VideoWrap lewrapaforge = new AforgeVideoWrapper.VideoWrap();

        public ExamenSet LexamenCourant
        {
            get 
            { 
                return _lexamenCourant; 
            }
            set 
            {  
                _lexamenCourant = value; 
            }
        }

        private ObservableCollection<MesureSet> _mesures = new ObservableCollection<MesureSet>(); 

        public ObservableCollection<MesureSet> Mesures
        {
            get
            {
                // Every read clears and reloads the collection, then selects the last measurement
                // by Heure; for example, measurements at 9:00, 9:10 and 9:20 select the 9:20 one.
                // An exam with no measurements selects null.
                _mesures.Clear();
                if (LexamenCourant != null) 
                {
                    var lesmesures = lecontextEntity.MesureSet.Where(o=>o.ExamenSet.ExamenId == LexamenCourant.ExamenId).OrderBy(o=>o.Heure);
                    foreach (var laMesure in lesmesures) _mesures.Add(laMesure);
                }
                if (_mesures.Count > 0)
                {
                    MesureCourant = _mesures.Last();
                }
                else MesureCourant = null;
                return _mesures;
            }
        }

        public MesureSet MesureCourant
        {
            get { return _mesureCourant; }
            set 
            { 
                _mesureCourant = value; 
                // Datas is read for its side effect: it reloads the rows and raises
                // NouvellesDonneesBddEvent for the new selection.
                ObservableCollection<DataSet> p = Datas;
            }
        }

        private ObservableCollection<DataSet> _datas = new ObservableCollection<DataSet>(); 
        public ObservableCollection<DataSet> Datas
        {
            get 
            {
                
                _datas.Clear();
                if (MesureCourant != null) 
                {
                    var lesdatas = lecontextEntity.DataSet.Where(o => o.MesureSet.MesureId == MesureCourant.MesureId);
                    int test = lesdatas.Count();
                    // A measurement with no rows raises no event, whereas a null measurement
                    // raises it with null.
                    if (lesdatas.Count() > 0)
                    {
                        foreach (var ladata in lesdatas) _datas.Add(ladata);
                        if (_datas.Count > 0)
                        {
                            // Only the first row is passed to listeners; the rest stay in the
                            // collection.
                            RaiseNouvellesDonneesBddEvent(_datas[0]);
                        }
                    }
                }
                else RaiseNouvellesDonneesBddEvent(null);
                return _datas;
            }
            
        }
        public int typevideo = 0;

        private System.Windows.Media.Imaging.BitmapImage _lebitmapimage = new BitmapImage();
        public BitmapImage Lebitmapimage
        {
            get { return _lebitmapimage; }
            set
            {
                _lebitmapimage = value;
                OnPropertyChanged("Lebitmapimage");
            }

        }

        private System.Windows.Media.ImageBrush _limagebrush = new ImageBrush();

        public System.Windows.Media.ImageBrush Limagebrush
        {
            get { return _limagebrush; }
            set
            {
                _limagebrush = value;
                OnPropertyChanged("Limagebrush");
            }
        }

        private bool _videoVisible = false;

        public bool VideoVisible
        {
            get { return _videoVisible; }
            set
            {
                _videoVisible = value;
                OnPropertyChanged("VideoVisible");
            }
        }

        #endregion PROPERTIES

        #region METHODES

        protected virtual void RaiseNouvellesDonneesBddEvent(DataSet ledatas) 
        {
            NouvellesDonneesBddhandler handler = NouvellesDonneesBddEvent;
            if (handler != null ) {
                handler(this, new DatasetEventArgs(ledatas));
            };
        }
        #endregion METHODES

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
    /// <summary>
    /// Carries one DataSet row, or null when no measurement is selected.
    /// </summary>
    public class DatasetEventArgs
    {
        public DatasetEventArgs(DataSet d) { Ledataset = d; }
        public DataSet Ledataset { get; private set; }
    }
}
