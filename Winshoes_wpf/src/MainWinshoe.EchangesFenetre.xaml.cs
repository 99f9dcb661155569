/*
 * Window and patient-exchange handlers for the main window. The window's position, size and image
 * folder are restored from an XML settings file. Patient records are imported from a
 * "couplage.ini" file or from an "ExchangeOut.txt" batch file; both routes go through
 * PatientVersBDD, which adds, updates or deletes PatientSet entities on the shared _contextEntity,
 * and a single SaveChanges call commits the whole batch. Other handlers drive the 2D graph modes,
 * an on-screen filter preview, database backup and restore, language and unit selection, and
 * serial-port and webcam shutdown on closing. Unit changes are written to Properties.Settings and
 * pushed to Varglobales, the view model and the graphs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Threading;
using System.Drawing;
using ZalvaNex;
using System.Resources;
using System.Windows.Threading;
using System.Globalization;
using System.Xaml;
using System.Xml;
using System.Text.RegularExpressions;
using Xceed.Wpf.AvalonDock;
using Xceed.Wpf.AvalonDock.Layout;
using Xceed.Wpf.AvalonDock.Layout.Serialization;
using Utility_Class;
using Xceed.Wpf.AvalonDock.Controls;
using ChartVisifireUtility;
using Visifire.Charts;
using System.Windows.Media.Media3D;
using System.Data.Entity.Validation;
using System.Data.Entity;
using Ionic.Zip;
using System.Xml.Serialization;
using System.Diagnostics.Eventing.Reader;
using Microsoft.Win32;

namespace Winshoes_wpf
{
    /// <summary>
    /// Logique d'interaction pour MainWinshoe.xaml
    /// </summary>
    public partial class MainWinshoe : Window
    {
        /// <summary>
        /// Reads the saved window geometry and image folder, then applies them to this window. The
        /// elements are read forward-only with ReadToFollowing, so they must appear in the order
        /// parametres, wTop, wLeft, wWidth, wHeight, RepImage. A missing element leaves the reader
        /// at end of file. Its value then keeps its default, but the later read of RepImage throws
        /// and the outer catch skips applying the geometry. Any error leaves the window unchanged.
        /// </summary>
        public void PositionFenetreFromembededXML(string lefichier)
        {
            try
            {
                // Fallback geometry used when an element is absent: top-left corner, 1280 by 720.
                double Mytop = 0, Myleft = 0, Mywidth = 1280, Myheight = 720;
                if (File.Exists(lefichier))
                {
                    StringBuilder vartempo = new StringBuilder();
                    using (XmlReader reader = XmlReader.Create(lefichier))
                    {
                        vartempo = new StringBuilder();
                        reader.ReadToFollowing("parametres");

                        reader.ReadToFollowing("wTop");
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            // TryParse uses the current culture and writes 0 to the out value on
                            // failure, so a non-numeric wTop yields 0, not the default.
                            double.TryParse(vartempo.Append(reader.ReadElementContentAsString()).ToString(), out Mytop);
                        }
                        vartempo = new StringBuilder();
                        reader.ReadToFollowing("wLeft");
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            double.TryParse(vartempo.Append(reader.ReadElementContentAsString()).ToString(), out Myleft);
                        }
                        vartempo = new StringBuilder();
                        reader.ReadToFollowing("wWidth");
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            double.TryParse(vartempo.Append(reader.ReadElementContentAsString()).ToString(), out Mywidth);
                        }
                        vartempo = new StringBuilder();
                        reader.ReadToFollowing("wHeight");
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            double.TryParse(vartempo.Append(reader.ReadElementContentAsString()).ToString(), out Myheight);
                        }
                        vartempo = new StringBuilder();
                        reader.ReadToFollowing("RepImage");
                        // The element is read without a NodeType check: if RepImage is missing,
                        // this call throws and the whole method falls to the outer catch.
                        string path = vartempo.Append(reader.ReadElementContentAsString()).ToString();
                        try
                        {
                            // Varglobales.dossierretourimages is only updated once the folder
                            // exists or was created. A failure to create it is swallowed and
                            // leaves the previous value in place.
                            if (!Directory.Exists(path))
                            {
                                Directory.CreateDirectory(path);
                            }
                            Varglobales.dossierretourimages = path;
                        }
                        catch
                        {
                        }
                    }
                    // Manual placement is required, otherwise WPF ignores Top and Left in favour
                    // of the startup location.
                    WindowStartupLocation = WindowStartupLocation.Manual;
                    this.Top = Mytop;
                    this.Left = Myleft;
                    this.Width = Mywidth;
                    this.Height = Myheight;
                    // The window is made borderless only when the settings file was read
                    // successfully.
                    this.WindowStyle = WindowStyle.None;
                }
            }
            catch
            {
            }
        }

        #region couplage ajout patient
        /// <summary>
        /// Imports one patient from couplage.ini in the given folder and makes that patient the
        /// current one. The ini is cleared only after a successful save, so a failed save leaves it
        /// in place to be imported again.
        /// </summary>
        public void AjoutNouvPatientFromCouplageIni(string dossierdelarchive)
        {
            if (File.Exists(dossierdelarchive + @"\"+ "couplage.ini"))
            {
                        string[] detailspatient = IniRead.Convert(dossierdelarchive + @"\" + "couplage.ini");
                        // Index 1 holds the surname in the layout PatientVersBDD expects; an empty
                        // surname means there is nothing to import.
                        if (detailspatient[1] != "")
                        {
                            int nbajouts = PatientVersBDD(detailspatient, true);
                            // PatientVersBDD returns -1 when the birth date cannot be parsed. In
                            // that case nothing is saved and the ini is kept.
                            if (nbajouts >= 0)
                            {
                                try
                                {
                                    _contextEntity.SaveChanges();
                                    patientuc();
                                    // Emptying the file, rather than deleting it, marks the
                                    // coupling request as consumed so the next call finds no
                                    // surname.
                                    File.WriteAllText(dossierdelarchive + @"\" + "couplage.ini", "");
                    }
                                catch (System.Data.Entity.Validation.DbEntityValidationException e)
                                {
                                    // Each entity validation error is dumped to the console before
                                    // rethrowing, so the caller still sees the failure.
                                    foreach (var eve in e.EntityValidationErrors)
                                    {
                                        Console.WriteLine("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                            eve.Entry.Entity.GetType().Name, eve.Entry.State);
                                        foreach (var ve in eve.ValidationErrors)
                                        {
                                            Console.WriteLine("- Property: \"{0}\", Error: \"{1}\"",
                                                ve.PropertyName, ve.ErrorMessage);
                                        }
                                    }
                                    throw;
                                }
                            }
                        }
            }
        }

        /// <summary>
        /// arrière plan
        /// </summary>
        public void AjoutNouvPatientFromExchangeFile(string dossierdelarchive)
        {
            string lefichierextchangeout = System.IO.Path.Combine(System.IO.Path.GetFullPath(dossierdelarchive), "ExchangeOut.txt");
            if (File.Exists(lefichierextchangeout))
            {
                Thread thrd2 = new Thread(new ThreadStart(() =>
                {
                    try
                    {
                        // Checked again inside the thread because the file may have been consumed
                        // between the outer test and the thread starting.
                        if (File.Exists(lefichierextchangeout))
                        {
                            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
                            // Encoding.Default is used unless a byte order mark says otherwise,
                            // since detectEncodingFromByteOrderMarks is true.
                            StreamReader read = new StreamReader(lefichierextchangeout, Encoding.Default, true);
                            int nbajouts = 0, nbpatienttraites = 0, ignore = 0;
                            bool importinterrompu = false;
                            if (!read.Equals(StreamReader.Null))
                            {
                                string presettings = read.ReadToEnd();
                                read.Close();
                                if (presettings != "")
                                {
                                    // Splitting on "#\r\n" usually leaves a trailing empty entry
                                    // after the last record; empty entries are skipped in the loop
                                    // below and not counted as ignored.
                                    string[] lesinfosrecoup = System.Text.RegularExpressions.Regex.Split(presettings, "#\r\n");
                                    MessageBoxResult result = MessageBoxResult.Yes;
                                    // Confirmation is only asked for batches of more than 100
                                    // records; smaller batches import without prompting.
                                    if (lesinfosrecoup.Count() > 100)
                                    {
                                        result = MessageBox.Show(lemanagerderesources.GetString("importpat") + ": " + lesinfosrecoup.Count().ToString() + " . " + lemanagerderesources.GetString("patienter"), " ", MessageBoxButton.YesNo);
                                    }

                                    if (result == MessageBoxResult.Yes)
                                    {
                                        Application.Current.Dispatcher.BeginInvoke(new ThreadStart(() =>
                {
                                                progress.Content = lemanagerderesources.GetString("importpat");
                                            int longeur = lesinfosrecoup.Count();
                    // The maximum is 5% above the record count, for example 200 records give a
                    // maximum of 210. The bar therefore stops short of full while validation runs.
                    progressanalyse.Maximum = longeur + (0.05 * longeur);
                    progressanalyse.Minimum = 0;
                    progressanalyse.Visibility = Visibility.Visible;
                    progressanalyse2.Visibility = Visibility.Hidden;
                    analysegrid.Visibility = Visibility.Visible;
                }));

                                        foreach (string unpatient in lesinfosrecoup)
                                        {
                                            if (unpatient != "")
                                            {
                                                string[] pataexchange = System.Text.RegularExpressions.Regex.Split(unpatient, "\r\n");


                                                // A record needs at least 16 lines: PatientVersBDD
                                                // reads indices 0 to 14 and index 15 carries the
                                                // check value. Shorter records are counted in
                                                // ignore.
                                                if (pataexchange.Count() > 15)
                                                {
                                                    // The check value must equal codageexchange of the
                                                    // surname. The first mismatch stops the loop, but
                                                    // records processed before it are still saved below.
                                                    if (pataexchange[15] == codageexchange(pataexchange[1]))
                                                    {
                                                        nbajouts += PatientVersBDD(pataexchange, false);
                                                        nbpatienttraites++;

                                                        // The progress bar is updated every 50 records. The
                                                        // lambda reads the captured counter when it runs, so
                                                        // it may show a later count than 50, 100 and so on.
                                                        if (nbpatienttraites % 50 == 0 & nbpatienttraites != 0)
                                                        {

                                                            Application.Current.Dispatcher.BeginInvoke(new ThreadStart(() =>
                                        {
                                                            progressanalyse.Value = nbpatienttraites;
                                                        }));

                                                            Console.WriteLine(nbpatienttraites.ToString() + ":traités!");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        Application.Current.Dispatcher.BeginInvoke(new ThreadStart(() =>
                                {
                                                            MessageBox.Show(lemanagerderesources.GetString("bddverrou"));
                                                        }));
                                                        importinterrompu = true;
                                                        break;
                                                    }
                                                }
                                                else ignore++;
                                            }
                                        }


                                        try
                                        {
                                            Application.Current.Dispatcher.BeginInvoke(new ThreadStart(() =>
                                {
                                                progress.Content = lemanagerderesources.GetString("validation");
                                            }));
                                            // One SaveChanges commits every add, update and delete
                                            // queued by PatientVersBDD during the loop.
                                            _contextEntity.SaveChanges();
                                            // An interrupted import keeps the file so it can be
                                            // retried; a complete one empties it to avoid a second
                                            // import.
                                            if (!importinterrompu) File.WriteAllText(lefichierextchangeout, "");
                                        }
                                        catch (System.Data.Entity.Validation.DbEntityValidationException e)
                                        {
                                            foreach (var eve in e.EntityValidationErrors)
                                            {
                                                Console.WriteLine("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                                    eve.Entry.Entity.GetType().Name, eve.Entry.State);
                                                foreach (var ve in eve.ValidationErrors)
                                                {
                                                    Console.WriteLine("- Property: \"{0}\", Error: \"{1}\"",
                                                        ve.PropertyName, ve.ErrorMessage);
                                                }
                                            }
                                            // Rethrown to the catch at the end of the thread body,
                                            // which shows the error and hides the progress panel.
                                            throw;
                                        }
                                        finally
                                        {

                                        }
                                        Application.Current.Dispatcher.BeginInvoke(new ThreadStart(() =>
                                {
                                            progressanalyse.Visibility = Visibility.Hidden;
                                            analysegrid.Visibility = Visibility.Hidden;

                                            patientuc();
                                }));
                                    }
                                    // Reports the totals: added is the sum returned by
                                    // PatientVersBDD, and every other processed record counts as
                                    // modified. For example, 120 processed with 30 added shows 30
                                    // added and 90 modified, plus the number ignored.
                                    if (nbpatienttraites != 0)
                                    {
                                                MessageBox.Show(lemanagerderesources.GetString("patajdatabase") + nbajouts.ToString() + "   " + lemanagerderesources.GetString("nbpatmodif") + (nbpatienttraites - nbajouts).ToString() + "   " + lemanagerderesources.GetString("ignore") + ":" + ignore.ToString());
                                    }
                                }
                            }
                            else
                            {
                                MessageBox.Show(lemanagerderesources.GetString("pasfichselect"), lemanagerderesources.GetString("importwinpod"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                return;
                            }
                        }
                    }
                    catch (Exception e1)
                    {

                        // Any failure in the thread, including a rethrown validation error or a
                        // missing index, ends here. The exception text is appended to the caption.
                        MessageBox.Show(lemanagerderesources.GetString("erreurimportwinpod"), lemanagerderesources.GetString("importwinpod") + e1.ToString(), MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        Application.Current.Dispatcher.BeginInvoke(new ThreadStart(() =>
                               {
                                   progressanalyse.Visibility = Visibility.Hidden;
                                   analysegrid.Visibility = Visibility.Hidden;
                               }));
                    }

                }));
                thrd2.Start();
            }
        }
        /// <summary>
        /// Check value expected at index 15 of an exchange record. The surname length is multiplied
        /// by the character code of its first letter. That product is XORed with the distributor
        /// code written twice in a row and read as an integer. Example with a hypothetical code 12
        /// and surname "Dupont": 6 × 68 = 408, "1212" gives 1212, and 408 XOR 1212 = 1316. An empty
        /// surname throws on the first-character access.
        /// </summary>
        private string codageexchange(string nomdupatient)
        {
            int premierecar = nomdupatient[0];
            int coderetour = Convert.ToInt16(Varglobales.CODEDISTRIBUTEUR);
            // The doubled code must fit in Int32. A five-digit code such as 12345 gives
            // "1234512345", which makes Convert.ToInt32 throw OverflowException.
            string coderetour2 = coderetour.ToString() + coderetour.ToString();
            return ((nomdupatient.Length * premierecar) ^ Convert.ToInt32(coderetour2)).ToString();
        }

        /// <summary>
        /// Maps one record onto a PatientSet entity in _contextEntity without saving it. Field
        /// layout: 0 action, where A adds, M adds or updates and S deletes. Then 1 surname, 2 first
        /// name, 3 birth date d/m/y, 4 sex, 5 mass, 6 height, 7 shoe size, 8 address, 9 city, 10
        /// postcode, 11 landline, 12 mobile, 14 notes. Returns 1 when a new patient was added, 0
        /// otherwise, and -1 for an unparseable date.
        /// </summary>
        private int PatientVersBDD(string[] detailspatient, bool patientactuel)
        {
            int nbajouts = 0;
            // Records with 14 or fewer fields are ignored and return 0, since index 14 would be
            // out of range.
            if (detailspatient.Count() > 14)
            {
                string[] datepat = detailspatient[3].Split('/');
                // A date that does not split into exactly three parts falls back to 1900-01-01
                // instead of failing.
                DateTime ladate = new DateTime(1900, 1, 1);
                PatientSet Lepatient = new PatientSet();
                try
                {
                    if (datepat.Count() == 3)
                    {
                        int annepatient = Convert.ToInt32(datepat[2]);
                        // Years below 1800 are clamped, so a year part of 1750 becomes 1800.
                        // Non-numeric parts or an impossible day or month throw into the catch and
                        // return -1.
                        if (annepatient < 1800) annepatient = 1800;
                        ladate = new DateTime(annepatient, Convert.ToInt32(datepat[1]), Convert.ToInt32(datepat[0]));
                    }
                }
                catch { return -1; }


                string nomachercher = detailspatient[1].ToLower();
                string prenomachercher = detailspatient[2].ToLower();
                // An existing patient is matched on case-insensitive surname and first name plus
                // exact birth date. The query is deferred, so each Count() below runs it again
                // against the database.
                var dejapresent = from h in _contextEntity.PatientSet
                                  where h.Nom.ToLower().Equals(nomachercher)
                                  where h.Prenom.ToLower().Equals(prenomachercher)
                                  where h.DateNaissance.Equals(ladate)
                                  select h;
                if (dejapresent.Count() != 0)
                {
                    // A matched patient is tracked by the context, so the assignments below update
                    // it in place and are written by the caller's SaveChanges.
                    Lepatient = dejapresent.First();
                }
                // Creator and creation date are overwritten on updates as well as on new patients.
                Lepatient.CreateurId = leMainWindowVM.PraticienCourant.Id;
                Lepatient.DateCreation = System.DateTime.Now;
                // Names are lowered first, then title-cased, so "DUPONT" becomes "Dupont".
                if (nomachercher.Count() > 0) nomachercher = CultureInfo.InvariantCulture.TextInfo.ToTitleCase(nomachercher);
                if (prenomachercher.Count() > 0) prenomachercher = CultureInfo.InvariantCulture.TextInfo.ToTitleCase(prenomachercher);

                Lepatient.Nom = nomachercher;
                Lepatient.Prenom = prenomachercher;
                if (detailspatient[4] != "") Lepatient.Sexe = detailspatient[4];
                // Mass, height and shoe size fall back to 60, 170 and 40 when empty. The other
                // optional fields keep their previous value on an existing patient.
                if (detailspatient[5] != "") Lepatient.Masse = detailspatient[5];
                else Lepatient.Masse = "60";
                if (detailspatient[6] != "") Lepatient.Taille = detailspatient[6];
                else Lepatient.Taille = "170";
                if (detailspatient[7] != "") Lepatient.Pointure = detailspatient[7];
                else Lepatient.Pointure = "40";
                Lepatient.DateNaissance = ladate;
                // Age is the difference of calendar years only, ignoring month and day.
                Lepatient.Age = (DateTime.Now.Year - Lepatient.DateNaissance.Year).ToString();

                if (detailspatient[8] != "") Lepatient.Adresse = detailspatient[8];
                if (detailspatient[9] != "") Lepatient.Ville = detailspatient[9];
                if (detailspatient[10] != "") Lepatient.CodePostal = detailspatient[10];
                if (detailspatient[11] != "") Lepatient.TelFixe = detailspatient[11];
                if (detailspatient[12] != "") Lepatient.TelPortable = detailspatient[12];

                if (detailspatient[14] != "") Lepatient.Notes = detailspatient[14];
                // Both A and M add the patient when no match exists. When a match exists, the
                // entity is only updated and nothing is added.
                if (detailspatient[0] == "A" | (detailspatient[0] == "M" & dejapresent.Count() == 0))
                {
                    if (dejapresent.Count() == 0)
                    {
                        _contextEntity.PatientSet.Add(Lepatient);
                        nbajouts++;
                    }
                }

                if (detailspatient[0] == "S")
                {
                    if (dejapresent.Count() > 0)
                    {

                        // Deletion needs user confirmation per record. When confirmed, every
                        // matching patient is removed, not only the first.
                        MessageBoxResult resultsuppr = MessageBox.Show(lemanagerderesources.GetString("confirmsuppr") + " " + Lepatient.Nom + " " + Lepatient.Prenom + " ?", lemanagerderesources.GetString("suppression"), MessageBoxButton.YesNo, MessageBoxImage.Warning);
                        if (resultsuppr == MessageBoxResult.Yes)
                        {
                            foreach (var luti in dejapresent)
                            {
                                _contextEntity.PatientSet.Remove(luti);
                            }
                        }
                    }
                }
                else if (patientactuel) leMainWindowVM.LePatientCourant = Lepatient;

                return nbajouts;
            }
            else return nbajouts;
        }
        #endregion

        #region clickgraphs
                /// <summary>
                /// Each graph button sets the manipulation and analysis modes on the shared 2D
                /// graph, then redraws it with the user's 2D animation setting.
                /// </summary>
                private void papillon_Click(object sender, RoutedEventArgs e)
        {
            Varglobales.legraph2D.modemanipulation = Modegraph.Modemanipulation.COURBE2D;
            Varglobales.legraph2D.modeanalyse = Modegraph.Modeanalyse.PAPILLON;
            graph2Dautomatique(Personnalisation.parametresactifs.LesAnimations2D);
        }

        /// <summary>
        /// Uses the same manipulation and analysis modes as papillon_Click.
        /// </summary>
        private void papilloncomp_Click(object sender, RoutedEventArgs e)
        {
            Varglobales.legraph2D.modemanipulation = Modegraph.Modemanipulation.COURBE2D;
            Varglobales.legraph2D.modeanalyse = Modegraph.Modeanalyse.PAPILLON;
            graph2Dautomatique(Personnalisation.parametresactifs.LesAnimations2D);
        }

        /// <summary>
        /// Plots the foot's mean pressure over time.
        /// </summary>
        private void moyennepressioncom_Click(object sender, RoutedEventArgs e)
        {
            Varglobales.legraph2D.modemanipulation = Modegraph.Modemanipulation.COURBETEMPS;
            Varglobales.legraph2D.modeanalyse = Modegraph.Modeanalyse.MOYPRESSIONPIED;
            graph2Dautomatique(Personnalisation.parametresactifs.LesAnimations2D);
        }

        /// <summary>
        /// Plots the per-sensor mean pressures as a bar graph.
        /// </summary>
        private void moyenneparcaptcomp_Click(object sender, RoutedEventArgs e)
        {
            Varglobales.legraph2D.modemanipulation = Modegraph.Modemanipulation.BARGRAPH;
            Varglobales.legraph2D.modeanalyse = Modegraph.Modeanalyse.MOYPRESSCAPT;
            graph2Dautomatique(Personnalisation.parametresactifs.LesAnimations2D);
        }
        #endregion
        #region evenement fenetre
        /// <summary>
        /// Redraws the slider backgrounds, which are sized to the window. The support slider
        /// background is rebuilt only when the active 3D graph index is 0. The trigger slider is
        /// redrawn for the active recording when the index is non-negative.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (Varglobales.numgraph3Dactif == 0)
                creerfondsliderappui();
            effacerfondslidertrigger();
            if (Varglobales.numgraph3Dactif >= 0)
                TriggerAfficherSlider(Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif]);

            // The video frame slider is only resized when video is enabled and its reader has a
            // file open.
            if (leMainWindowVM.Videoenable & leMainWindowVM.LeWrapperVideo.readerglobal.IsOpen)
            {
                Varglobales.Lanalysecontrol.lanalysecontrolVM.acutaliserCadreSliderVideo(leMainWindowVM.LeWrapperVideo.nbimagestotaldevideo, leMainWindowVM.LeWrapperVideo.freqdelavideo, leMainWindowVM.SyncroTempsVideo);
            }
        }
        #endregion

        #region passebas Click with windows

        /// <summary>
        /// Previews a filter on one channel of the first device of the first recording as a red
        /// line series. The channel comes from the voie text box and the filter type from the combo
        /// box. Errors from parsing the voie or coeffiltre text are swallowed; other exceptions
        /// propagate after the cursor is reset.
        /// </summary>
        private void passebasbut2_Click(object sender, RoutedEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                Visifire.Charts.DataPointCollection Yfiltre = new DataPointCollection();

                Yfiltre.Clear();
                bool deriv = false;

                // Both arrays are sized to the number of processed samples, one value per sample
                // for the chosen channel.
                Array lesdata1 = Array.CreateInstance(typeof(double), Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite.Count);
                Array Yf = Array.CreateInstance(typeof(double), Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite.Count);

                int numvoie = Convert.ToInt16(voie.Text);

                for (int ncp = 0; ncp < Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite.Count; ncp++)
                {
                    lesdata1.SetValue(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite[ncp][numvoie], ncp);
                }

                switch (filtretypecombbox.SelectionBoxItem.ToString())
                {
                    case "Quick_lowpass":
                        // This moving average runs over all channels with a fixed window of 8, and
                        // then only the chosen channel is kept.
                        List<double[]> fc = GeneralMethods.moymobquick(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite, 8);
                        for (int i = 0; i < Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite.Count; i++)
                        {
                            Yf.SetValue(fc[i][numvoie], i);
                        }
                        break;
                    case "Lowpass_2pass":
                        Yf = GeneralMethods.moymob2pass(lesdata1, Convert.ToInt16(coeffiltre.Text));
                        break;
                    case "PolyRegress":
                        Yf = polyregress(numvoie);
                        break;
                    case "Derivation":
                        // Derivation ignores the chosen channel and differentiates the second
                        // array returned by the 2D graph's Yft.
                        List<Array> TPSData = Varglobales.legraph2D.Yft(true);
                        Yf = derivee(TPSData[1]);
                        deriv = true;
                        break;
                    default:
                        Yf = GeneralMethods.moymob2pass(lesdata1, Convert.ToInt16(coeffiltre.Text));
                        break;
                }
                for (int i = 0; i < Yf.Length; i++)
                {
                    // X values are in seconds: the sample index times the acquisition period.
                    DataPoint nouvpoint = new DataPoint()
                    {
                        XValue = i * (1 / Varglobales.freqacq),
                        YValue = (double)Yf.GetValue(i)
                    };
                    Yfiltre.Add(nouvpoint);
                }

                SerieclassiqueLine laseriefiltree = new SerieclassiqueLine(Yfiltre, true);
                laseriefiltree.Color = new SolidColorBrush(System.Windows.Media.Colors.Red);

                // A derivative has a different scale, so it gets a fresh chart replacing the
                // graph's contents. The other filters are overlaid on the chart already shown.
                if (deriv)
                {
                    Varglobales.legraph2D.grillegraph1.Children.Clear();
                    Visifire.Charts.Chart legraphique = new ChartClassique(true);
                    Varglobales.legraph2D.grillegraph1.Children.Add(legraphique);
                    legraphique.Series.Add(laseriefiltree);
                }
                else
                {
                    Visifire.Charts.Chart legraphique = (Visifire.Charts.Chart)Varglobales.legraph2D.grillegraph1.Children[0];
                    legraphique.Series.Add(laseriefiltree);
                }
            }
            catch (FormatException)
            {
            }
            catch (OverflowException)
            {
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }       // filtre passebas
        #endregion

        #region export click BDD

        /// <summary>
        /// Backs up the database under the distributor's product name and code, tagged with the
        /// current database version.
        /// </summary>
        private void exportBddbut_Click(object sender, RoutedEventArgs e)
        {
            UtilitairesBDD utilbdd = new UtilitairesBDD();
            utilbdd.Versionactuellebdd = Varglobales.versionbddactuellesoft;
            utilbdd.backupdatabase(Personnalisation.parametresactifs.NomProduitDistributeur, Varglobales.CODEDISTRIBUTEUR, leMainWindowVM.Editeurvisible);
        }

        private void RestaurBddbut_Click(object sender, RoutedEventArgs e)
        {
            // The warning only offers OK, so the restore always goes ahead after it is shown.
            MessageBox.Show(lemanagerderesources.GetString("supprbdd"), lemanagerderesources.GetString("attention"), MessageBoxButton.OK, MessageBoxImage.Warning);

            UtilitairesBDD utilbdd = new UtilitairesBDD();
            utilbdd.Versionactuellebdd = Varglobales.versionbddactuellesoft;
            // A successful restore forces the application to shut down, so it restarts against the
            // restored database.
            if (utilbdd.RestaureDatabase(Varglobales.CODEDISTRIBUTEUR, Personnalisation.parametresactifs.NomProduitDistributeur,"winshoedatabase", leMainWindowVM.Editeurvisible) == true)
            {
                MessageBox.Show(lemanagerderesources.GetString("reboot") + Personnalisation.parametresactifs.NomSoftDistributeur, lemanagerderesources.GetString("informations"), MessageBoxButton.OK, MessageBoxImage.Information);
                Application.Current.Shutdown();
            }
        }

        #endregion

        #region languageselection
        /// <summary>
        /// Opens the language dialog modally, then rebuilds the content of the currently selected
        /// ribbon tab.
        /// </summary>
        private void languebut_Click(object sender, RoutedEventArgs e)
        {
            Langueschange languef = new Langueschange();
            languef.ShowDialog();

            contentfonctiontab((System.Windows.Controls.Ribbon.RibbonTab)ribbon1.SelectedItem);
        }
        
        #endregion
        #region ribbon
        private void ribbon1_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Keeps the ribbon expanded whenever its size changes. Handled stops the event from
            // bubbling further.
            System.Windows.Controls.Ribbon.Ribbon r = sender as System.Windows.Controls.Ribbon.Ribbon;
            if (r != null)
            {
                r.IsMinimized = false;
            }
            e.Handled = true;
        }

        #endregion
        #region Evenement fenetre
        /// <summary>
        /// Releases hardware before the window closes: stops the timer, closes the serial ports of
        /// both devices of the first recording and stops the webcams. All errors are swallowed, so
        /// closing is never cancelled.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                Chrono.Stop();
                if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.IsOpen)
                {
                    Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.Close();
                    // After closing a port, the handler waits 200 ms and then clears AttendreData.
                    Thread.Sleep(200);
                    Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].AttendreData = false;
                }
                if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.IsOpen)
                {
                    Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.Close();
                    Thread.Sleep(200);
                    Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].AttendreData = false;
                }

                // Only video type 2 has webcams to stop; type 1 needs nothing here.
                switch (Varglobales.Lamesurecontrol.lamesureVM.typevideo)
                {
                    case 1:
                        break;
                    case 2:
                        Varglobales.Lamesurecontrol.lamesureVM.WebcamPreviewMesure?.arretwebcams();
                        break;
                }
            }
            catch { }
            Mouse.OverrideCursor = null;
        }

 
        #endregion
        #region unite de mesure

        private void typeunitecbox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            modifierletypedunite();
        }

        /// <summary>
        /// Applies the unit system chosen in typeunitecbox to the settings, the processing
        /// threshold and the graphs. The stored threshold is reset only when the system actually
        /// changes. modifvalmax is also forced to false when the system is unchanged, so the user's
        /// 3D scale maximum is kept.
        /// </summary>
        private void modifierletypedunite(bool modifvalmax = true)
        {
            // 0 metrique 1 imperial 2 metrique simple
            switch (typeunitecbox.SelectedIndex)
            {
                case 0:
                    if (Properties.Settings.Default.systemeunite != "metrique")
                    {
                        // Switching to metric sets the threshold to 200 and the 3D scale maximum
                        // to 4000. Imperial and simple metric use 1 and 50.
                        Properties.Settings.Default.seuil = 200;
                    }
                    else modifvalmax = false;
                    Properties.Settings.Default.systemeunite = "metrique";
                    Varglobales.seuilmintraitement = 200;
                    Properties.Settings.Default.Save();
                    if (modifvalmax)
                        valmax3Dtxtbxmainwds.Text = "4000";
                    break;
                case 1:
                    if (Properties.Settings.Default.systemeunite != "imperial")
                    {
                        Properties.Settings.Default.seuil = 1;
                    }
                    else modifvalmax = false;
                    Properties.Settings.Default.systemeunite = "imperial";
                    Varglobales.seuilmintraitement = 1;
                    Properties.Settings.Default.Save();
                    if (modifvalmax)
                        valmax3Dtxtbxmainwds.Text = "50";
                    break;
                case 2:
                    if (Properties.Settings.Default.systemeunite != "metriquesi")
                    {
                        Properties.Settings.Default.seuil = 1;
                    }
                    else modifvalmax = false;
                    Properties.Settings.Default.systemeunite = "metriquesi";
                    Varglobales.seuilmintraitement = 1;
                    Properties.Settings.Default.Save();
                    if (modifvalmax)
                        valmax3Dtxtbxmainwds.Text = "50";
                    break;
            }
            Properties.Settings.Default.Save();
            // Runs even when no index is selected. In that case the current saved system is pushed
            // again unchanged.
            leMainWindowVM.SystemedUnite = Winshoes_wpf.Properties.Settings.Default.systemeunite;
            Varglobales.legraph2D.Unitedeforce = FonctionsCommunes.unitefonctionsystunite(Winshoes_wpf.Properties.Settings.Default.systemeunite);
            Varglobales.legraph2D.Unitepourgraph = FonctionsCommunes.unitefonctionsystuniteabrege(Winshoes_wpf.Properties.Settings.Default.systemeunite);
            if (Varglobales.leswinshoesparenregistrements[0] != null)
            {
                Varglobales.leswinshoesparenregistrements[0].Unitedecetenregistrement = Winshoes_wpf.Properties.Settings.Default.systemeunite;
            }
     }

        /// <summary>
        /// Saves a new 3D scale maximum typed by the user and mirrors it onto the first recording's
        /// 3D graph. Text equal to the saved value does nothing. A positive integer is saved.
        /// Non-integer text is replaced by the saved value, which fires this handler again, and the
        /// second call is a no-op because the text then matches.
        /// </summary>
        private void valmax3Dtxtbxmainwds_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                int valmax;
                if (valmax3Dtxtbxmainwds.Text != Winshoes_wpf.Properties.Settings.Default.valmaxechelle.ToString())
                {
                    if (int.TryParse(valmax3Dtxtbxmainwds.Text, out valmax))
                    {
                        // Zero or negative integers are left in the box but not saved.
                        if (valmax > 0)
                        {
                            Winshoes_wpf.Properties.Settings.Default.valmaxechelle = Convert.ToInt32(valmax3Dtxtbxmainwds.Text);
                            Winshoes_wpf.Properties.Settings.Default.Save();
                            Varglobales.leswinshoesparenregistrements[0].legraph3D.max3dechelletxt.Text = Winshoes_wpf.Properties.Settings.Default.valmaxechelle.ToString();
                        }
                    }
                    else valmax3Dtxtbxmainwds.Text = Winshoes_wpf.Properties.Settings.Default.valmaxechelle.ToString();
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
