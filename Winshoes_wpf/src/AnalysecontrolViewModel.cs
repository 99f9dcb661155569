using System;
using System.ComponentModel;
using System.Windows;

namespace Winshoes_wpf
{
    //le ViewModel du contrôle d'analyse
    public class AnalysecontrolViewModel : INotifyPropertyChanged
    {
        private Affichgraphique _laffichagegraphique;

        private bool _videoCadreSliderVisible = false;

        private Thickness _margeCadreVideo = new Thickness(0);

        private double _largeurCadreVideo = 0;

        private string _letempsactuel = "";

        private string _letempsdebsel = "";

        private string _letempsfinsel = "";

        private string _ladureesel = "";

        public Affichgraphique Laffichagegraphique
        {
            get { return _laffichagegraphique; }
            set
            {
                _laffichagegraphique = value;
                OnPropertyChanged("Laffichagegraphique");
            }
        }

        public bool VideoCadreSliderVisible
        {
            get { return _videoCadreSliderVisible; }
            set
            {
                _videoCadreSliderVisible = value;
                OnPropertyChanged("VideoCadreSliderVisible");
            }
        }

        /// <summary>
        /// Marge gauche, en pixels, du cadre qui montre la plage de la vidéo sous le curseur de temps.
        /// </summary>
        public Thickness MargeCadreVideo
        {
            get { return _margeCadreVideo; }
            set
            {
                _margeCadreVideo = value;
                OnPropertyChanged("MargeCadreVideo");
            }
        }

        public double LargeurCadreVideo
        {
            get { return _largeurCadreVideo; }
            set
            {
                _largeurCadreVideo = value;
                OnPropertyChanged("LargeurCadreVideo");
            }
        }

        public string Letempsactuel
        {
            get { return _letempsactuel; }
            set
            {
                _letempsactuel = value;
                OnPropertyChanged("Letempsactuel");
            }
        }

        public string Letempsdebsel
        {
            get { return _letempsdebsel; }
            set
            {
                _letempsdebsel = value;
                OnPropertyChanged("Letempsdebsel");
            }
        }

        public string Letempsfinsel
        {
            get { return _letempsfinsel; }
            set
            {
                _letempsfinsel = value;
                OnPropertyChanged("Letempsfinsel");
            }
        }

        public string Ladureesel
        {
            get { return _ladureesel; }
            set
            {
                _ladureesel = value;
                OnPropertyChanged("Ladureesel");
            }
        }

        /// <summary>
        /// Place le cadre de la vidéo sur le curseur de temps : la vidéo commence à syncro secondes
        /// de l'enregistrement et dure nbImages / freq secondes. Comme pour les triggers et les
        /// appuis, la piste est le fond du curseur moins 20 pixels de chaque côté ; le cadre est
        /// limité à l'étendue du curseur.
        /// </summary>
        public void acutaliserCadreSliderVideo(int nbImages, double freq, double syncro)
        {
            double lemin = Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Minimum;
            double lemax = Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Maximum;
            double largeurpiste = Varglobales.Lanalysecontrol.fondslider.ActualWidth - 40;
            if (freq <= 0 || lemax <= lemin || largeurpiste <= 0) return;

            double debut = Math.Max(syncro, lemin);
            double fin = Math.Min(syncro + nbImages / freq, lemax);
            LargeurCadreVideo = Math.Max(0, largeurpiste * (fin - debut) / (lemax - lemin));
            MargeCadreVideo = new Thickness(20 + largeurpiste * (debut - lemin) / (lemax - lemin), 0, 0, 0);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
