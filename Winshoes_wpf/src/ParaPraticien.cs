/*
 * Backs the practitioner-settings panel. The view model holds the database context, the session's
 * practitioner, the practitioner being edited, the lazily loaded practitioner list and the report
 * logo, and it raises PropertyChanged so bound controls refresh. The UserControl builds that view
 * model in its constructor and makes it the DataContext, and its handlers then act on it. Adding
 * sets a new practitioner as current, deleting removes the current one from the context, saves and
 * rebuilds the list, and picking an image goes through the logo property. The logo path and the
 * patient-sharing flag are written to application settings and saved each time they change.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Microsoft.Win32;
using ZalvaNex;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Winshoes_wpf.Properties;

namespace Winshoes_wpf
{
    //le ViewModel du parampraticien
    public class ParaPraticienViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Public so the UI class can query and save through the same context the list was loaded
        /// from.
        /// </summary>
        public WinshoedatabaseEntities1 lecontextEntity;
        private Praticien _praticiendelasession;

        /// <summary>
        /// The practitioner shown for editing. It starts as the session's one and is replaced by
        /// the add and delete handlers.
        /// </summary>
        private Praticien _praticiencourant;

        private string _adressedulogo;

        private ImageBrush _imagedulogo;

        private bool _pouradminvisible = true;

        /// <summary>
        /// Null until first read, when the getter fills it from the database. Setting it to null
        /// forces a reload on the next read.
        /// </summary>
        private ObservableCollection<Praticien> _praticiens;

        public ParaPraticienViewModel(WinshoedatabaseEntities1 lecontexteentity, Praticien lepraticien)
        {
            lecontextEntity = lecontexteentity;
            Praticiencourant = lepraticien;
            Praticiendelasession = lepraticien;
            // An Autorisation below 1, such as 0, makes the admin-only parts visible. A value of 1
            // or more hides them, and new practitioners are created with 1.
            if (Praticiendelasession.Autorisation < 1)
            {
                Pouradminvisible = true;
            }
            else Pouradminvisible = false;

            // An empty stored path falls back to the default report logo. Either way the
            // Adressedulogo setter checks the file and writes the result back to settings.
            if (Winshoes_wpf.Properties.Settings.Default.adresselogo != "")
            {
                Adressedulogo = Winshoes_wpf.Properties.Settings.Default.adresselogo;
            }
            else
                Adressedulogo = Personnalisation.parametresactifs.ImageRapportLogo;
        }

        public Praticien Praticiendelasession
        {
            get { return _praticiendelasession; }
            set
            {
                _praticiendelasession = value;
                OnPropertyChanged("Praticiendelasession");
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

        public ObservableCollection<Praticien> Praticiens
        {
            get
            {
                if (_praticiens == null)
                {
                    // Ordered by name so the list appears alphabetically. The query runs against
                    // the database once per reload.
                    var lespraticiens = from s in lecontextEntity.PraticienSet orderby s.Nom select s;
                    _praticiens = new ObservableCollection<Praticien>();
                    foreach (var unpraticien in lespraticiens)
                    {
                      
                      //on ne prends pas le SuperAdmin
                        if (unpraticien.Identifiant != "Superadministrator")
                        {
                            _praticiens.Add(unpraticien);
                        }
                    }
                }
                return _praticiens;
            }
            set
            {
                _praticiens = value;
                OnPropertyChanged("Praticiens");
            }
        }

        /// <summary>
        /// A missing file, or one that fails to load as a bitmap, is replaced by the default logo,
        /// so the stored setting holds the path actually shown.
        /// </summary>
        public string Adressedulogo
        {
            get { return _adressedulogo; }
            set
            {
                var lelogo = new ImageBrush();
                lelogo.Stretch = Stretch.Uniform;
                if (System.IO.File.Exists(value))
                {
                    _adressedulogo = value;
                    try
                    {
                        lelogo.ImageSource = new BitmapImage(new Uri(_adressedulogo));
                    }
                    catch
                    {
                        _adressedulogo = Personnalisation.parametresactifs.ImageRapportLogo;
                        lelogo.ImageSource = new BitmapImage(new Uri(_adressedulogo));
                    }
                }
                else
                {
                    _adressedulogo = Personnalisation.parametresactifs.ImageRapportLogo;
                    lelogo.ImageSource = new BitmapImage(new Uri(_adressedulogo));
                }
                // Saving on each assignment, including the one made by the constructor, keeps the
                // stored path in step with the displayed logo.
                Settings.Default.adresselogo = _adressedulogo;
                Settings.Default.Save();
                // Views are notified through Imagedulogo, because this property raises no change
                // event of its own.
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

        public bool Pouradminvisible
        {
            get { return _pouradminvisible; }
            set
            {
                _pouradminvisible = value;
                OnPropertyChanged("Pouradminvisible");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        //Fondamental pour le fonctionnement de l'information dans la vue
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is copied first so that a subscriber detaching between the null test and
            // the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    //class de l'UI
    public partial class ParametresPraticien : UserControl
    {
        /// <summary>
        /// Supplies localized message and dialog-filter texts by key.
        /// </summary>
        private System.Resources.ResourceManager lemanagerderesources = new System.Resources.ResourceManager(typeof(TranslationRes.SourceLangue));

        public ParaPraticienViewModel lepraticienVM;

        public ParametresPraticien(WinshoedatabaseEntities1 uncontext, Praticien unpraticien)
        {
            InitializeComponent();
            //on definit le viewmodel
            lepraticienVM = new ParaPraticienViewModel(uncontext, unpraticien);
            DataContext = lepraticienVM;
            //on recupere la valeur pour le checkbox de partage
            Partagechckbx.IsChecked = Settings.Default.partagepatients;
        }

        //pour permettre au praticien d'ajouter un autre praticien.
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The new practitioner is only made current here; this handler does not add it to the
            // context.
            Praticien lepraticien = new Praticien();
            lepraticien.Autorisation = 1;
            lepraticienVM.Praticiencourant = lepraticien;
        }

        private void Partagechckbx_Click(object sender, RoutedEventArgs e)
        {
            // Written and saved at once so the choice survives a restart.
            Winshoes_wpf.Properties.Settings.Default.partagepatients = (bool)Partagechckbx.IsChecked;
            Winshoes_wpf.Properties.Settings.Default.Save();
        }

        private void logodurapport_MouseEnter(object sender, MouseEventArgs e)
        {
            // OverrideCursor applies to the whole application, which is why MouseLeave must set it
            // back to null.
            Mouse.OverrideCursor = System.Windows.Input.Cursors.Hand;
        }

        private void logodurapport_MouseLeave(object sender, MouseEventArgs e)
        {
            Mouse.OverrideCursor = null;
        }

        private void supprbut_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens when no practitioner is selected.
            if (lepraticienVM.Praticiencourant != null)
            {
                //on ne doit pas suppr son propre compte.
                if (lepraticienVM.Praticiencourant != lepraticienVM.Praticiendelasession)
                {
                    // The check against the session's practitioner compares references, and the
                    // user must confirm before anything is removed.
                    MessageBoxResult dr = MessageBox.Show(
                        lemanagerderesources.GetString("confsupprpratitien"),
                        lemanagerderesources.GetString("suppression"), MessageBoxButton.YesNo,
                        MessageBoxImage.Exclamation);
                    if (dr == MessageBoxResult.Yes)
                    {
                        // The practitioner is looked up again by Id so that the entity removed is
                        // the one the context tracks.
                        var praticienexist = from o in lepraticienVM.lecontextEntity.PraticienSet
                            where o.Id == lepraticienVM.Praticiencourant.Id
                            select o;
                        // If the row is already gone, nothing is saved and the list is left as it
                        // is.
                        if (praticienexist.Count() > 0)
                        {
                            foreach (var lepraticien in praticienexist)
                            {
                                lepraticienVM.lecontextEntity.PraticienSet.Remove(lepraticien);

                            }
                            lepraticienVM.lecontextEntity.SaveChanges();
                            // Nulling the backing list raises PropertyChanged for the bound list,
                            // and reading the property right after rebuilds it from the database.
                            lepraticienVM.Praticiens = null;
                            var lespraticiens = lepraticienVM.Praticiens;
                            // The reload makes the ComboBox write null; the session's own account becomes current again.
                            lepraticienVM.Praticiencourant = lepraticienVM.Praticiendelasession;
                        }
                    }
                }
                else MessageBox.Show(lemanagerderesources.GetString("supprpratitien1"), lemanagerderesources.GetString("info"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void butchanglogo_Click(object sender, RoutedEventArgs e)
        {
            // Opens in the user's Pictures folder and shows only png, gif, bmp and tiff files
            // under a localized label.
            var laboitedialogue = new OpenFileDialog();
            laboitedialogue.DefaultExt = ".png";
            laboitedialogue.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            laboitedialogue.Filter = lemanagerderesources.GetString("imagefich") + @" (.png .gif .bmp .tiff)|*.png;*.gif;*.bmp;*.tiff";
            string nomdelimage = "";
            try
            {
                bool? result = laboitedialogue.ShowDialog();
                if (result == true)
                {
                    nomdelimage = laboitedialogue.FileName;
                    if (System.IO.File.Exists(nomdelimage))
                    {
                        // The property setter loads the image, falls back to the default logo on
                        // failure and saves the path.
                        lepraticienVM.Adressedulogo = nomdelimage;
                    }
                }
            }
            catch { }
        }
    }
}
