/*
 * Holds the values the splash screen displays: image paths, the distributor's name and postal
 * address, the software name, and the brushes for buttons, text and background. Each field is
 * filled once from Personnalisation.parametresactifs by its initializer, when the instance is
 * created. Setters only store the new value and raise no PropertyChanged event.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;

namespace Winshoes_wpf
{
    class SplashScreenViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string _adresseImageBoitier=Personnalisation.parametresactifs.ImageFondSplashBoitier;
        public string AdresseImageBoitier{get { return _adresseImageBoitier; } set{  _adresseImageBoitier = value; }}

        private string _adresseImageLogo = Personnalisation.parametresactifs.ImageFondSplashLogo;
        public string AdresseImageLogo { get { return _adresseImageLogo; } set { _adresseImageLogo = value; } }

        private string _adressePostaleDistri = Personnalisation.parametresactifs.AdressePostaleDistri;
        public string AdressePostaleDistri { get { return _adressePostaleDistri; } set { _adressePostaleDistri = value; } }

        private string _nomsoftdistri = Personnalisation.parametresactifs.NomSoftDistributeur;
        public string Nomsoftdistri { get { return _nomsoftdistri; } set { _nomsoftdistri = value; } }

        /// <summary>
        /// The distributor code is converted to a 16-bit integer before QuelDistri looks up the
        /// name. If the code cannot be converted, the initializer throws, so constructing the view
        /// model fails.
        /// </summary>
        private string _nomdudistri = Personnalisation.parametresactifs.QuelDistri(Convert.ToInt16 (Varglobales.CODEDISTRIBUTEUR));

        public string Nomdudistri { get { return _nomdudistri; } set { _nomdudistri = value; } }


        private Brush _couleurfondbouton = Personnalisation.parametresactifs.CouleurFondBout;
        public Brush Couleurfondbouton { get { return _couleurfondbouton; } set { _couleurfondbouton = value; } }

        private Brush _couleurtextbouton = Personnalisation.parametresactifs.CouleurtextBout;
        public Brush Couleurtextbouton { get { return _couleurtextbouton; } set { _couleurtextbouton = value; } }

        private Brush _couleurtextsplash = Personnalisation.parametresactifs.CouleurTextSplash;
        public Brush Couleurtextsplash { get { return _couleurtextsplash; } set { _couleurtextsplash = value; } }

        private Brush _couleurfondsplash = Personnalisation.parametresactifs.CouleurFondSplash;
        public Brush Couleurfondsplash { get { return _couleurfondsplash; } set { _couleurfondsplash = value; } }

        private string _adresseimageCE = Personnalisation.parametresactifs.AdresseImageCE;
        public string AdresseimageCE { get { return _adresseimageCE; } set { _adresseimageCE = value; } }

        /// <summary>
        /// The handler is copied to a local first, so an unsubscribe on another thread between the
        /// null check and the call cannot cause a null reference.
        /// </summary>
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
