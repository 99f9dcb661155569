/*
 * Holds what a report view binds to: the exam, the practitioner, the general comment, the unit
 * system and the logo. Every setter stores its value and raises PropertyChanged under the
 * property's name. The logo path setter is the one with logic: it resolves the path, builds a new
 * ImageBrush and publishes it through Imagedulogo. The entity context passed to the constructor is
 * not kept.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ZalvaNex;

namespace Winshoes_wpf
{
    //le ViewModel du rapport
    public class RapportViewModel : INotifyPropertyChanged
    {
        private ExamenSet _lexamenCourant;

        private Praticien _praticiencourant;

        private string _commentgeneral = "";

        private string _systemeUnite;

        private string _adressedulogo;

        private ImageBrush _imagedulogo;

        /// <summary>
        /// Le contexte, l'examen et le praticien peuvent être null : rapport vide du démarrage.
        /// </summary>
        public RapportViewModel(WinshoedatabaseEntities1 lecontexteentity, ExamenSet lexamen, Praticien lepraticien, string sysunites)
        {
            // Values go through the public setters, so construction follows the same path as later
            // changes; no handler is attached yet, so these notifications reach no one.
            LexamenCourant = lexamen;
            Praticiencourant = lepraticien;
            SystemeUnite = sysunites;
            // The logo path is read from the user settings on every construction; a path that
            // names no existing file falls back to the personalisation logo.
            Adressedulogo = Properties.Settings.Default.adresselogo;
        }

        public ExamenSet LexamenCourant
        {
            get { return _lexamenCourant; }
            set
            {
                _lexamenCourant = value;
                // The notification names are string literals, so renaming a property without its
                // string stops bindings from refreshing.
                OnPropertyChanged("LexamenCourant");
            }
        }

        public Praticien Praticiencourant
        {
            get { return _praticiencourant; }
            set
            {
                _praticiencourant = value;
                OnPropertyChanged("Praticiencourant");
            }
        }

        public string Commentgeneral
        {
            get { return _commentgeneral; }
            set
            {
                _commentgeneral = value;
                OnPropertyChanged("Commentgeneral");
            }
        }

        public string SystemeUnite
        {
            get { return _systemeUnite; }
            set
            {
                _systemeUnite = value;
                OnPropertyChanged("SystemeUnite");
            }
        }

        public string Adressedulogo
        {
            get { return _adressedulogo; }
            set
            {
                // Un fichier absent laisse le logo de la personnalisation ; une image illisible
                // laisse le cadre du logo vide.
                _adressedulogo = System.IO.File.Exists(value) ? value : Personnalisation.parametresactifs.ImageRapportLogo;
                // A new brush is built on each change instead of editing the old one, so assigning
                // Imagedulogo raises a change the view picks up.
                var lelogo = new ImageBrush();
                lelogo.Stretch = Stretch.Uniform;
                try
                {
                    // Uri(string) needs an absolute path or URI; a relative path throws here and
                    // ends in the same empty catch.
                    lelogo.ImageSource = new BitmapImage(new Uri(_adressedulogo));
                }
                catch { }
                // Adressedulogo raises no notification of its own; the view only learns of a
                // change through Imagedulogo.
                Imagedulogo = lelogo;
            }
        }

        public ImageBrush Imagedulogo
        {
            get { return _imagedulogo; }
            set
            {
                _imagedulogo = value;
                OnPropertyChanged("Imagedulogo");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first means a handler removed between the null test and the
            // call cannot cause a NullReferenceException.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
