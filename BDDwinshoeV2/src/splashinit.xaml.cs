/*
 * Shows the login window. It points the entity context at the database, loads the practitioners
 * into a local list and fills the identifier combo box. From there it either logs a practitioner
 * in or adds a new one. A successful login stores the identifier as the default, saves the
 * settings, opens the Encapsul window with the same context and practitioner, and closes this one.
 * Adding a practitioner saves the new row and reloads the list so that the combo box shows it.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;

using System.Windows;
using System.Windows.Controls;

using ZalvaNex;
using System.Data;
using System.Data.Entity;

namespace BDD_winshoeV2
{
    /// <summary>
    /// Interaction logic for Splashinit.xaml
    /// </summary>
    public partial class Splashinit : Window
    {
        private WinshoedatabaseEntities1 Contextentity = new WinshoedatabaseEntities1();
        private ObservableCollection<Praticien> _praticiens = new ObservableCollection<Praticien>();


        private Encapsul encapsulinstance;

        public Splashinit()
        {
            // The database switch runs before InitializeComponent and before the practitioner
            // load. As a result, the first query already uses the connection set up from
            // Encapsul.utilisa and Encapsul.Newmdp.
            UtilitairesBDD.ChangeDatabase(Contextentity, null, null, Encapsul.utilisa, Encapsul.Newmdp, true, "WinshoedatabaseEntities1");

            InitializeComponent();

            initialisepraticien();
        }
        private void initialisepraticien()
        {
            _praticiens.Clear();
            identifpraticienCbox.Items.Clear();

            foreach (Praticien lepraticien in from o in Contextentity.PraticienSet select o)
            {
                _praticiens.Add(lepraticien);
                // Superadministrator stays in the local list, so typing that identifier can still
                // log in, but the combo box does not offer it.
                if (lepraticien.Identifiant != "Superadministrator")
                {
                    identifpraticienCbox.Items.Add(lepraticien.Identifiant);
                }
            }
            identifpraticienCbox.Text = BDD_winshoeV2.Properties.Settings.Default.identifiantdefaut;
        }


        private void Button_Click(object sender, RoutedEventArgs e)//Se connecter
        {
            // Identifiers are matched by exact string equality, and the first match is used.
            var query = _praticiens.Where(h => h.Identifiant == identifpraticienCbox.Text);
            if (query.Count() > 0)
            {
                Praticien praticienpender = query.First();
                if (praticienpender.Mdp == MotDePasseTxtbx.Password)
                {
                    BDD_winshoeV2.Properties.Settings.Default.identifiantdefaut = praticienpender.Identifiant;
                    BDD_winshoeV2.Properties.Settings.Default.Save();
                    encapsulinstance = new Encapsul(Contextentity, praticienpender);
                    encapsulinstance.Show();
                    this.Close();
                }
                else MessageBox.Show("Mot de Passe erroné!");
            }
            else
            {
                MessageBox.Show("Vous devez choisir un utilisateur");
            }
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)//Ajouter
        {
            var query = _praticiens.Where(h => h.Identifiant == identifiantTxtbX.Text);
            // Uniqueness is checked against the list loaded at the last refresh, not by a fresh
            // database query.
            if (query.Count() == 0)
            {
                Praticien lepraticien = new Praticien();
                lepraticien.Nom = nomtxtbx.Text;
                lepraticien.Prenom = prenomtxtbx.Text;
                lepraticien.Identifiant = identifiantTxtbX.Text;
                lepraticien.Mdp = MDPTextbx.Text;
                Contextentity.PraticienSet.Add(lepraticien);
                Contextentity.SaveChanges();
                initialisepraticien();
            }
            else MessageBox.Show("Cet identifiant existe déjà!");


        }
    }
}
