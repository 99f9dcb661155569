/*
 * Hosts the patient, exam, measure and analysis screens in one content area and keeps the current
 * patient and exam in a shared view model. Screen events flow back through handlers: choosing a
 * patient clears the current exam, choosing an exam sets it, and a measure's stored bytes are
 * decoded into 18 channels and plotted on the analysis screen. The toolbar buttons act on
 * whichever screen is shown, found from its runtime type name, to create, edit, validate, cancel
 * or delete records through one shared Entity Framework context. Imported CSV samples wait in
 * listedatabytetraite until a new measure serializes them into 38-byte framed records. Patient
 * additions, edits and deletions are also appended to an exchange file in a folder read from the
 * registry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ZalvaNex;
using TranslationRes;
using BDD_winshoeV2.ViewModels;
using Visifire.Charts;
using Microsoft.Win32;
using System.IO;
using System.Globalization;

namespace BDD_winshoeV2
{
  public partial class Encapsul : Window
  {
    // Attributs
    #region Attributs

    private EncapsulViewModel lencapsulVM;
    /// <summary>
    /// Screens are rebuilt by nouvpatientuc, nouvexamuc and nouvmesureuc; each rebuild replaces the
    /// field and subscribes the handler for that screen's event.
    /// </summary>
    private PatientUC lepatientuc;
    private ExamenUC lexamenuc;
    private MesureUC lamesureuc;

    /// <summary>
    /// Created once with the window, so the analysis screen and its chart survive screen switches;
    /// TraitDataBdd redraws into it even while another screen is shown.
    /// </summary>
    private AnalyseUC lanalyseuc = new AnalyseUC();
    /// <summary>
    /// Shared by every screen built here; Annulerbut_Click swaps in a fresh context and rebuilds
    /// the affected screens on it.
    /// </summary>
    private WinshoedatabaseEntities1 _contextEntity;
    /// <summary>
    /// One 18-value frame per CSV data row from the last import; ajoutmesure serializes the whole
    /// list into the new measure's DataSet, and each import clears it first.
    /// </summary>
    public List<Int16[]> listedatabytetraite = new List<Int16[]>();
    /// <summary>
    /// Per-channel chart points filled by importdatawinshoe, index 0 to 17 matching the 18 CSV
    /// channel columns.
    /// </summary>
    private DataPointCollection[] lalisteparvoie = new DataPointCollection[18];
    /// <summary>
    /// Login passed with Newmdp to UtilitairesBDD.ChangeDatabase whenever Cancel rebuilds the
    /// context.
    /// </summary>
    public static string utilisa = "sa";
    public  string motdp = "<db-password>";
    public static string Newmdp = "<new-db-password>";

    #endregion





    // Constructeurs
    #region Constructeurs

    public Encapsul(WinshoedatabaseEntities1 contextentitygeneral, Praticien lepraticien)
    {
      // Must run before nouvpatientuc, which writes into usercontrolgeneral from the XAML.
      InitializeComponent();
      _contextEntity = contextentitygeneral;

      // Built before nouvpatientuc because the patient screen is given
      // lencapsulVM.PraticienCourant.
      lencapsulVM = new EncapsulViewModel(_contextEntity,lepraticien);

      DataContext = lencapsulVM;
      nouvpatientuc();


    }

    #endregion



    // Gestions des événements
    #region Handler

    private void lepatientucVM_NouvPatientBddEvent(object sender, PatientsetEventArgs e)
    {
      if (e.Lepatientset != null)
      {
        // A newly chosen patient drops the current exam so a previous patient's exam is not
        // carried over to the new one.
        lencapsulVM.LePatientCourant = e.Lepatientset;
        lencapsulVM.Lexamencourant = null;

      }
      else
      { lencapsulVM.LePatientCourant = null; }
    }



    /// <summary>
    /// Keeps lencapsulVM.Lexamencourant in step with the exam screen; nouvmesureuc later passes it
    /// to the measure screen.
    /// </summary>
    private void lexamucVM_NouvExamBddEvent(object sender, ExamensetEventArgs e)
    {
      if (e.Lexamenset != null)
      { lencapsulVM.Lexamencourant = e.Lexamenset; }
      else
       { lencapsulVM.Lexamencourant = null; }

    }

  private void lamesureVM_NouvellesDonneesBddEvent(object sender, DatasetEventArgs e)
    {
      if (e.Ledataset != null)
      {
        // Decodes and plots the stored bytes on the analysis screen, whichever screen is currently
        // shown.
        TraitDataBdd(e.Ledataset);
      }
      else
      { // Si c'est un null, c'est une mesure vide
        // Removing the previous chart keeps stale curves from staying on the analysis screen.
        lanalyseuc.gridgraphique.Children.Clear();
      }

    }

 
    #endregion



    // Méthodes internes
    #region Medhodes Internes

    public void TraitDataBdd(DataSet ledataset)
    {

      List<Int16[]> lalistebyte = new List<Int16[]>();


        

      // Lowest index at which an end marker is accepted; 37 keeps the start index ncomp - 37 at 0
      // or more, and after each frame it moves one full 38-byte frame past the accepted end.
      int lebyteaexaminer = 37 ;
     

      // A local set of 18 channel series, separate from the field filled by CSV import; index i
      // holds channel i+1.
      DataPointCollection[] lalisteparvoie = new DataPointCollection[18];

      for (int etoile2 = 0; etoile2 < 18; etoile2++)
      {
        lalisteparvoie[etoile2] = new DataPointCollection();
      }




      // On se recale sur le premier env
      int mm = 0;
      // Finds the first byte equal to 2, the start marker written by SerializeDatas; if there is
      // none, mm ends at the array length and no frame is decoded, leaving empty series.
      for (mm = 0; mm < ledataset.Acquisition.Count(); mm++)
      {
        if (ledataset.Acquisition[mm] == 2)
        { 
            break;
        }
      }

      int cptn = 0;
      for (int ncomp = mm; ncomp < ledataset.Acquisition.Count(); ncomp++)
      {

        // A frame is accepted only when an end marker 3 sits exactly 37 bytes after a start marker
        // 2, matching 1 start byte, 36 data bytes and 1 end byte. Example: frames at 0 and 38 end
        // at 37 and 75; after the first, lebyteaexaminer becomes 75, so data bytes equal to 3
        // inside the second frame are passed over.
        if ((ncomp >= lebyteaexaminer) && (ledataset.Acquisition[ncomp] == 3) && (ledataset.Acquisition[ncomp - 37] == 2))
        {

          Int16[] leenvtraite = traiteunetramebinaireBdd(ledataset.Acquisition, ncomp - 37);
          cptn++;

          lalistebyte.Add(leenvtraite);
          for (int etoile3 = 0; etoile3 < 18; etoile3++)
          {
            // cptn is incremented first, so the k-th frame is plotted at x = k * 0.01, the first
            // at 0.01, with one point per channel.
            DataPoint lepoint = new DataPoint() { XValue = (cptn * 0.01), YValue = leenvtraite[etoile3] };
            lalisteparvoie[etoile3].Add(lepoint);
          }// fin for etoile
          lebyteaexaminer = ncomp + 38;
        }// fin si 3
      } // fin pour ncomp

      lanalyseuc.gridgraphique.Children.Clear();      


      // Affichage de la courbe   
      Chartclassique lepremierchart = new Chartclassique();

      // The two text boxes hold 1-based channel numbers, so "1" selects index 0; text that is not
      // a number, or a number outside 1 to 18, throws here.
      Serieclassique laserieeclassique = new Serieclassique(lalisteparvoie[Convert.ToInt16(lanalyseuc.numvoietxtbox.Text) - 1]);
      lepremierchart.Series.Add(laserieeclassique);
      Serieclassique laserieeclassique2 = new Serieclassique(lalisteparvoie[Convert.ToInt16(lanalyseuc.numvoietxtbox2.Text)-1]);
      lepremierchart.Series.Add(laserieeclassique2);

      lanalyseuc.gridgraphique.Children.Add(lepremierchart);


    }

    // Méthode qui rend pour une trame les valeurs des canaux (18 ici, 9 par semelle pour Winshoes_wpf)
    public static Int16[] traiteunetramebinaireBdd(Byte[] latrame, int IndexDebut, int lenombredecanal = 18)
    {
      
      Int16[] leenvtraite = new Int16[lenombredecanal];

      int iret;
      Int16 tabshort = 0;

      // Skips the start marker: channel i is read big-endian from bytes IndexDebut+1+2i (high) and
      // IndexDebut+2+2i (low). Example: bytes 0x01, 0x2C give 300.
      IndexDebut = IndexDebut + 1;

      for (iret = 0; iret < lenombredecanal; iret++)
      {
        tabshort = (Int16)((Convert.ToInt16(latrame[IndexDebut + iret * 2]) << 8) | latrame[IndexDebut + iret * 2 + 1]);
        // Values with the high bit set come out negative and are clamped to 0, e.g. 0x80, 0x00
        // gives -32768 and is stored as 0; values 0 to 32767 pass through.
        if (tabshort < 0)
        {
          tabshort = 0;
        }
        leenvtraite[iret] = tabshort;
      }
      return leenvtraite;
    }


    private void nouvpatientuc()
    {
      // The blank PatientSet opens the screen with no patient; the subscription lets a patient
      // chosen there become lencapsulVM.LePatientCourant.
      lepatientuc = new PatientUC(lencapsulVM.PraticienCourant, new PatientSet(), _contextEntity, false, "cm");
      lepatientuc.lepatientucVM.NouvPatientBddEvent += new PatientficheViewModel.NouvPatientBddhandler(lepatientucVM_NouvPatientBddEvent);
      usercontrolgeneral.Content = lepatientuc;
    }

    private void nouvexamuc()
    {
      // Built for lencapsulVM.LePatientCourant, the patient last reported by the patient screen's
      // event.
      lexamenuc = new ExamenUC(lencapsulVM.LePatientCourant, new ExamenSet(), _contextEntity, "cm"); 
      usercontrolgeneral.Content = lexamenuc;
      lexamenuc.lexamucVM.NouvExamBddEvent += new ExamenucViewModel.NouvExamenBddhandler(lexamucVM_NouvExamBddEvent);
    }
    private void nouvmesureuc()
    {
      // Takes the current patient and exam from the view model, both set only through the patient
      // and exam screen events.
      lamesureuc = new MesureUC(_contextEntity, lencapsulVM.LePatientCourant, lencapsulVM.Lexamencourant);
      usercontrolgeneral.Content = lamesureuc;
      lamesureuc.lamesureVM.NouvellesDonneesBddEvent += new MesureViewModel.NouvellesDonneesBddhandler(lamesureVM_NouvellesDonneesBddEvent);
    }

    private void ajoutmesure()
    {

      MesureSet lamesure = new MesureSet();
      // The exam screen and its current exam must both exist; otherwise only a message is shown
      // and nothing is saved.
      if (lexamenuc != null && lexamenuc.lexamucVM.LexamenCourant != null)
      {
        // Find loads the exam through _contextEntity so the new measure links to an entity tracked
        // by the same context.
        lamesure.ExamenSet = _contextEntity.ExamenSet.Find(lexamenuc.lexamucVM.LexamenCourant.ExamenId);
        lamesure.Type = "2 winshoes";
        lamesure.Heure = DateTime.Now;
        lamesure.Commentaire = "";

        lamesureuc.lamesureVM.Mesures.Add(lamesure);
        _contextEntity.MesureSet.Add(lamesure);

        // Saved before the DataSet is built so the measure is stored and can be found by MesureId
        // to link the data to it.
        _contextEntity.SaveChanges();

        DataSet ledataset = new DataSet();
        // Stores the frames from the last CSV import; with no import the list is empty and so is
        // the byte array.
        ledataset.Acquisition = SerializeDatas(listedatabytetraite);
        lamesureuc.lamesureVM.Datas.Add(ledataset);
        ledataset.MesureSet = _contextEntity.MesureSet.Find(lamesure.MesureId);

        _contextEntity.DataSet.Add(ledataset);
        // On met à jour les classes de manière automatique.
        try
        {
        _contextEntity.SaveChanges();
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
          throw;
        }


      }
      else
      { System.Windows.MessageBox.Show("Il faut d'abord créer un examen!"); }

      lamesureuc.lamesureVM.MesureCourant = lamesure;
    }

    /// <summary>
    /// Inverse of traiteunetramebinaireBdd: each array becomes byte 2, each value as high then low
    /// byte, then byte 3. With 18 values a frame is 38 bytes, e.g. a first value of 300 gives 2,
    /// 0x01, 0x2C. An empty list gives an empty array.
    /// </summary>
    private Byte[] SerializeDatas(List<Int16[]> LesDatasaSerializer)
    {
      List<Byte> LaSerialisation = new List<byte>();

      foreach (Int16[] ladata in LesDatasaSerializer)
      { // On met en premier le début de trame
        LaSerialisation.Add(2);
        foreach (Int16 ladonne in ladata)
        {
          // Negative values keep their two's-complement bytes, e.g. -1 becomes 0xFF, 0xFF, which
          // decoding turns into 0.
          LaSerialisation.Add((Byte)(ladonne >> 8));
          LaSerialisation.Add((Byte)(ladonne & 255));
        }// Fin foreach ladonne
        // On met en dernier la fin de trame
        LaSerialisation.Add((Byte)3);
      }// Fin foreach ladata
      return LaSerialisation.ToArray();

    }
    private void supprexam()
    {
    }



    private bool validerexamen()
    {
      // Reads from lexamenuc, so the exam screen must have been built; the caller runs this only
      // while that screen is shown.
      ExamenSet cetexamen = lexamenuc.lexamucVM.LexamenCourant;
      bool creainitok = false;
      // Patient, mass, height and shoe size must all be set, otherwise the user is asked to pick a
      // patient and false is returned.
      if ((cetexamen.PatientSet != null) & (cetexamen.MasseExam != null) & (cetexamen.TailleExam != null) & (cetexamen.PointureExam != null))
      {
        // An exam counts as new only if no stored exam has the same patient and the same Date; an
        // existing one is not added again, and SaveChanges below still stores edits to the tracked
        // exam.
        if (_contextEntity.ExamenSet.Where(h => h.PatientSet.PatientId.Equals(cetexamen.PatientSet.PatientId)).Where(h => h.Date.Equals(cetexamen.Date)).Count() <= 0)
        {
          _contextEntity.ExamenSet.Add(cetexamen);
          lexamenuc.lexamucVM.Examens.Add(cetexamen);
        }
        _contextEntity.SaveChanges();
        creainitok = true;
      }
      else
      {
        System.Windows.MessageBox.Show("Il faut choisir un patient");
      }
      return creainitok;
    }

    private bool validerpatient()
    { 
        bool creainitok = false;
        PatientSet cepatient = lepatientuc.lepatientucVM.LePatientCourant;

        // Name, first name, birth date, shoe size, height and mass are required; if any is missing
        // nothing is saved and false is returned.
        if (((cepatient.Nom != null) & (cepatient.Prenom != null)) && (cepatient.DateNaissance != null) && (cepatient.Pointure != null) && (cepatient.Taille != null) && (cepatient.Masse != null))
        {

          // A stored patient with the same name, first name and birth date counts as existing, so
          // this path saves edits rather than adding a duplicate.
          if (_contextEntity.PatientSet.Where(h => h.Nom.Equals(lepatientuc.lepatientucVM.LePatientCourant.Nom)).Where(h => h.Prenom.Equals(lepatientuc.lepatientucVM.LePatientCourant.Prenom)).Where(h => h.DateNaissance.Equals(lepatientuc.lepatientucVM.LePatientCourant.DateNaissance)).Count() > 0)
          {
            // Answering No returns false before any save, which leaves the form editable since
            // validerbut_Click only locks it on true.
            if (System.Windows.MessageBox.Show("Modification d'un patient existant, appliquer ces modifications", "Modifications", MessageBoxButton.YesNo) == MessageBoxResult.No)
            { return false;}
             // On signale à winpod qu'il y a une modif  du patient courant, c'est winpod qui gere les fichiers winshoe
            FichesPatientsWinpodEchangetxt(lencapsulVM.LePatientCourant,"M");


          }
          else
          {
            // New patients go into both the context and the screen's list so the list shows them
            // without a reload.
            _contextEntity.PatientSet.Add(cepatient);
            lepatientuc.lepatientucVM.Patients.Add(cepatient);
            System.Windows.MessageBox.Show("Ajout du nouveau patient: " + cepatient.Nom + " " + cepatient.Prenom);
            // On signale à winpod qu'il y a une modif patient, c'est winpod qui gere les fichiers winshoe
            FichesPatientsWinpodEchangetxt(lencapsulVM.LePatientCourant,"A");

          }
          // On met à jour les classes de manière automatique.
          try
          {
            // The exchange record was appended before this save, so it is written even if the save
            // then throws.
            _contextEntity.SaveChanges();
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
            throw;
          }

          creainitok = true;
        }
        else
        {
          System.Windows.MessageBox.Show("Il manque des informations minimum requises");
        }
        return creainitok;
      }

 
    /// <summary>
    /// Overwrites Couplage.ini in the registry folder with the patient in INI form, a [Patient]
    /// section and a [DossierMedical] section with height, weight and shoe size; several keys are
    /// written empty. With an empty folder path only a message is shown.
    /// </summary>
    private void CreerFichePatientWinpodCouplageini(PatientSet cepatient)
    {
      // On crée le fichier Couplage.ini, qui contient les informations du patient
      // Si Winpod est installé.    
      if (lencapsulVM.AddresseWinpod != "")
      {

        
        StreamWriter file = new StreamWriter((System.IO.Path.GetFullPath(lencapsulVM.AddresseWinpod) + "\\Couplage.ini"));
        if (!file.Equals(StreamWriter.Null))
        {
          file.WriteLine("[Patient]");
          file.WriteLine("CleUnique=");
          file.WriteLine("Nom=" + cepatient.Nom);
          file.WriteLine("Prenom=" + cepatient.Prenom);
          file.WriteLine("Patronyme=" + cepatient.Patronyme);
          file.WriteLine("titre=" + cepatient.Titre);
          file.WriteLine("DateNaissance=");
          file.WriteLine("Adr1=" + cepatient.Adresse);
          file.WriteLine("Adr2=");
          file.WriteLine("CP=" + cepatient.CodePostal);
          file.WriteLine("Ville=");
          file.WriteLine("tel1=" + cepatient.TelPortable);
          file.WriteLine("tel2=" + cepatient.TelFixe);
          file.WriteLine("fax=");
          // Sex is written as a digit through ConvertirSexe: 0 for "M", 1 for anything else.
          file.WriteLine("sexe=" + ConvertirSexe(cepatient.Sexe));
          file.WriteLine("");
          file.WriteLine("[DossierMedical]");
          file.WriteLine("TAILLE=" + cepatient.Taille);
          file.WriteLine("POIDS=" + cepatient.Masse);
          file.WriteLine("POINTURE=" + cepatient.Pointure);
          file.WriteLine("");
        }
        file.Close();
       }
      else
      { System.Windows.MessageBox.Show("Winpod n'est pas installé, pas de mise à jour BDD"); }

    }

    /// <summary>
    /// Appends one 12-line record to Exchange.txt, creating the file if missing: action code, name,
    /// first name, birth date, sex digit, mass, height, shoe size, address, city, postal code and
    /// mobile phone. Callers pass "A" for added, "M" for modified and "S" for deleted.
    /// </summary>
    private void FichesPatientsWinpodEchangetxt(PatientSet cepatient, string action)
    {
      if (lencapsulVM.AddresseWinpod != "")
      {
        string filePath;
        filePath = Path.GetFullPath(lencapsulVM.AddresseWinpod) + "\\Exchange.txt";
        // On ajoute au fichier Exchange.txt l'action et les informations du patient
        // Si Winpod est installé.      
        string chaine;
        // The birth date uses the invariant short date pattern, month/day/year, so 5 March 1980 is
        // written 03/05/1980 whatever the machine's culture.
        chaine = action + Environment.NewLine
                + cepatient.Nom+ Environment.NewLine
                + cepatient.Prenom + Environment.NewLine
                + cepatient.DateNaissance.ToString("d", CultureInfo.InvariantCulture) + Environment.NewLine
                + ConvertirSexe(cepatient.Sexe) + Environment.NewLine
                + cepatient.Masse + Environment.NewLine
                + cepatient.Taille + Environment.NewLine
                + cepatient.Pointure + Environment.NewLine
                + cepatient.Adresse + Environment.NewLine
                + cepatient.Ville + Environment.NewLine
                + cepatient.CodePostal + Environment.NewLine
                + cepatient.TelPortable + Environment.NewLine;

          File.AppendAllText(filePath, chaine);
      }
      else
      { System.Windows.MessageBox.Show("Winpod n'est pas installé, pas de mise à jour BDD"); }

    }

    /// <summary>
    /// Any value other than "M", including null or lowercase "m", maps to "1".
    /// </summary>
    private string ConvertirSexe(string SexeEnLettre)
    {
      string ConversionenChiffre = "0";
      if (SexeEnLettre == "M")
      {
        ConversionenChiffre = "0";
      }
      else
      {
        ConversionenChiffre = "1";
      }
      return ConversionenChiffre;
    }

    /// <summary>
    /// Same rule as ConvertirSexe: only "M" gives "masculin", anything else "feminin".
    /// </summary>
    private string ConvertirSexeComplet(string SexeEnLettre)
    {
      string ConversionenLettre = "feminin";
      if (SexeEnLettre == "M")
      {
        ConversionenLettre = "masculin";
      }

      return ConversionenLettre;
    }
    #endregion

    // Méthodes externes
    #region Methodes Externes

    private void patientbut_Click(object sender, RoutedEventArgs e)
    {
      // Shows the existing patient screen instead of rebuilding it, so its current patient and
      // edit state stay.
      usercontrolgeneral.Content = lepatientuc;
    }

    private void examenbut_Click(object sender, RoutedEventArgs e)
    {
      // Rebuilds the exam screen on each click, so it reflects lencapsulVM.LePatientCourant at
      // that moment.
      nouvexamuc();
    }

    private void mesurebut_Click(object sender, RoutedEventArgs e)
    {
      // Rebuilds the measure screen on each click with the view model's current patient and exam.
      nouvmesureuc();
    }

    private void analysebut_Click(object sender, RoutedEventArgs e)
    {
      usercontrolgeneral.Content = lanalyseuc;
    }

    private void nouvbut_Click(object sender, RoutedEventArgs e)
    {
      // Dispatch uses the full runtime type name of the shown screen, so these strings must match
      // the namespace and class names exactly; Content must not be null.
      string letype = usercontrolgeneral.Content.GetType().ToString();
      if (letype == "BDD_winshoeV2.PatientUC")
      {
        // A new patient starts blank, with its creator set to the current practitioner and both
        // edit flags on so every field can be filled; Doitvalider marks validation as pending.
        lepatientuc.lepatientucVM.LePatientCourant = new PatientSet();
        lepatientuc.lepatientucVM.LePatientCourant.CreateurId = lencapsulVM.PraticienCourant.Id;
        lepatientuc.lepatientucVM.Modifiable = true;
        lepatientuc.lepatientucVM.ModifiableEssentiel = true;
        lencapsulVM.Doitvalider = true;
      }
      else if (letype == "BDD_winshoeV2.ExamenUC")
      {
        ExamenSet lexamen = new ExamenSet();
        lexamen.Date = DateTime.Now;
        // The exam takes its patient from the patient screen, not from
        // lencapsulVM.LePatientCourant, as found in the current context (Cancel replaces it).
        PatientSet lepatient = lepatientuc.lepatientucVM.LePatientCourant;
        // Find loads the patient through _contextEntity so the exam links to an entity of the same
        // context; with no patient on the screen PatientSet stays null, which validerexamen
        // rejects.
        lexamen.PatientSet = (lepatient == null) ? null : _contextEntity.PatientSet.Find(lepatient.PatientId);
        lexamenuc.lexamucVM.LexamenCourant = lexamen;
        lexamenuc.lexamucVM.Modifiable = true;
        lencapsulVM.Doitvalider = true;
      }
      else if (letype == "BDD_winshoeV2.MesureUC")
      {
        // On the measure screen, New stores a measure built from the last CSV import instead of
        // opening a blank form.
        ajoutmesure();
      }
    }

    private void modifierbut_Click(object sender, RoutedEventArgs e)
    {
      string letype = usercontrolgeneral.Content.GetType().ToString();
      if (letype == "BDD_winshoeV2.PatientUC")
      {
        lepatientuc.lepatientucVM.Modifiable = true;
        // Editing leaves ModifiableEssentiel off, unlike New, which turns both flags on.
        lepatientuc.lepatientucVM.ModifiableEssentiel = false;
        lencapsulVM.Doitvalider = true;
      }
      else if (letype == "BDD_winshoeV2.ExamenUC")
      {
        lexamenuc.lexamucVM.Modifiable = true;
        lencapsulVM.Doitvalider = true;
      }
    }

    private void validerbut_Click(object sender, RoutedEventArgs e)
    {
      string letype = usercontrolgeneral.Content.GetType().ToString();
      if (letype == "BDD_winshoeV2.PatientUC")
      {
        // Edit flags and Doitvalider are cleared only on success, so a failed validation leaves
        // the form editable.
        if (validerpatient())
        {
          lepatientuc.lepatientucVM.Modifiable = false;
          lepatientuc.lepatientucVM.ModifiableEssentiel = false;
          lencapsulVM.Doitvalider = false;
        }
      }
      else if (letype == "BDD_winshoeV2.ExamenUC")
      {
        if (validerexamen())
        {
          lexamenuc.lexamucVM.Modifiable = false;
          lencapsulVM.Doitvalider = false;
        }
      }
    }

    private void Annulerbut_Click(object sender, RoutedEventArgs e)
    {
      switch (usercontrolgeneral.Content.GetType().ToString())
      {
        case "BDD_winshoeV2.PatientUC":
          usercontrolgeneral.Content = null;
          // Unsaved changes are dropped by swapping in a fresh context, reconnected through
          // UtilitairesBDD.ChangeDatabase with the static login; the screens are then rebuilt on
          // it.
          _contextEntity = new WinshoedatabaseEntities1();
          UtilitairesBDD.ChangeDatabase(_contextEntity, null, null, utilisa, Newmdp, true, "WinshoedatabaseEntities1");
          nouvpatientuc();
          lepatientuc.lepatientucVM.Patients = null;
          lepatientuc.lepatientucVM.Modifiable = false;
          break;
        case "BDD_winshoeV2.ExamenUC":
          usercontrolgeneral.Content = null;
          _contextEntity = new WinshoedatabaseEntities1();
          UtilitairesBDD.ChangeDatabase(_contextEntity, null, null, utilisa, Newmdp, true, "WinshoedatabaseEntities1");
          // The patient screen is rebuilt on the new context, with the same patient current.
          nouvpatientuc();
          // Find fetches the same patient by id as an entity of the new context; with no current
          // patient the rebuilt screen stays blank.
          if (lencapsulVM.LePatientCourant != null) lepatientuc.lepatientucVM.LePatientCourant = _contextEntity.PatientSet.Find(lencapsulVM.LePatientCourant.PatientId);
          nouvexamuc();
          lepatientuc.lepatientucVM.Modifiable = false;
          break;
        case "BDD_winshoeV2.MesureUC":
          // Cancel does nothing on the measure and analysis screens beyond clearing Doitvalider
          // below.
          break;
        case "BDD_winshoeV2.AnalyseUC":
          break;
      }
      // Runs for every screen, ending any pending validation.
      lencapsulVM.Doitvalider = false;
    }

    private void supprbut_Click(object sender, RoutedEventArgs e)
    {
      if (usercontrolgeneral.Content.GetType().ToString() == "BDD_winshoeV2.PatientUC")
      {
        // The patient is looked up by id in the database, so a patient never saved matches no rows
        // and nothing is deleted.
        IQueryable<PatientSet> presists = _contextEntity.PatientSet.Where(o => o.PatientId == lepatientuc.lepatientucVM.LePatientCourant.PatientId);
        if (presists.Count() > 0)
        {
          foreach (PatientSet std in presists)
          {
            // On signale à winpod qu'il y a une modif  du patient courant, c'est winpod qui gere les fichiers winshoe
            FichesPatientsWinpodEchangetxt(std,"S");
            // The exchange record is appended before removal, while the patient's fields are still
            // loaded.
            _contextEntity.PatientSet.Remove(std);

          }
          // One save deletes every matched row; the patient screen is then rebuilt blank.
          _contextEntity.SaveChanges();
          nouvpatientuc();
        }
      }
      else if (usercontrolgeneral.Content.GetType().ToString() == "BDD_winshoeV2.ExamenUC")
      {
        // Same pattern for exams: match by ExamenId, remove, save once, rebuild the exam screen.
        IQueryable<ExamenSet> presists = _contextEntity.ExamenSet.Where(o => o.ExamenId == lexamenuc.lexamucVM.LexamenCourant.ExamenId);
        if (presists.Count() > 0)
        {
          foreach (ExamenSet std in presists)
          {
            _contextEntity.ExamenSet.Remove(std);

          }
          _contextEntity.SaveChanges();
          nouvexamuc();
        }
      }
      else if (usercontrolgeneral.Content.GetType().ToString() == "BDD_winshoeV2.MesureUC")
      {
        // Removes the current measure by MesureId, saves, and rebuilds the measure screen.
        IQueryable<MesureSet> presists = _contextEntity.MesureSet.Where(o => o.MesureId == lamesureuc.lamesureVM.MesureCourant.MesureId);
        if (presists.Count() > 0)
        {
          foreach (MesureSet std in presists)
          {
            _contextEntity.MesureSet.Remove(std);
          }
          _contextEntity.SaveChanges();
          nouvmesureuc();
        }
      }
      else if (usercontrolgeneral.Content.GetType().ToString() == "BDD_winshoeV2.AnalyseUC")
      {

      }
    }

    private void wpod_Click(object sender, RoutedEventArgs e)
    {
      // An empty result makes the exchange and INI writers show a message instead of writing.
      lencapsulVM.AddresseWinpod = QuelleAdressWinpod();
    }

    public static string QuelleAdressWinpod()
    {
      string wp2 = "";

      // Looks under the 32-bit (Wow6432Node) software branch of HKLM, opened read-only.
      string strKey = @"SOFTWARE\Wow6432Node\Teltenix\Winpod";
      Microsoft.Win32.RegistryKey Key;
      Key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(strKey, false);
      if (Key != null)
      {
        // AppPath defaults to an empty string when the value is missing, and an absent key also
        // leaves wp2 empty.
        wp2 = (string)Key.GetValue("AppPath", "");
        Key.Close();
      }

      return wp2;
    }

    private void importerbut_Click(object sender, RoutedEventArgs e)
    {
      importdatawinshoe();
    }

    private void importdatawinshoe()
    {
      string LeFIchier = "";
      string lalignelue = "";
      // Mettre ici le nombre de valeur par ligne attendu
      DataPoint lepoint = new DataPoint();
      int i = 0;
      int lenombredenfants = 18;
      OpenFileDialog dlg = new OpenFileDialog();
    
      // Set filter for file extension and default file extension 
      dlg.DefaultExt = ".csv";
      dlg.Filter = "CSV documents (.csv)|*.csv";
    
      // Display OpenFileDialog by calling ShowDialog method
      Nullable<bool> result = dlg.ShowDialog();
    
      // Get the selected file name
      if (result == true) 
      { 
        LeFIchier = dlg.FileName; 
      }
      // The wait cursor is reset at the end; if the dialog is cancelled LeFIchier stays empty,
      // File.Exists is false and nothing is read.
      Mouse.OverrideCursor = Cursors.Wait;

      if (File.Exists(LeFIchier))
      {
        // Earlier imported frames are discarded only when a file exists to replace them.
        listedatabytetraite.Clear();
        StreamReader file = new StreamReader(LeFIchier);
        if (!file.Equals(StreamReader.Null))
        {
          lalignelue = file.ReadLine();
          lalignelue = file.ReadLine();
          lalignelue = file.ReadLine();
          lalignelue = file.ReadLine();
          lalignelue = file.ReadLine();
          for (int b = 0;b <18;b++ )
          {
            lalignelue = file.ReadLine();
          }
          // All 18 channel series are reset so points from an earlier import are not kept.
          for (int ji = 0; ji < lenombredenfants; ji++)
          {
            lalisteparvoie[ji] = new DataPointCollection();
          }
          Int16[] tablong = new Int16[18];
          while ((lalignelue = file.ReadLine()) != null)
          {

            // Each row is split on ';'. Channels 0 to 8 come from columns 1 to 9 and channels 9 to
            // 17 from columns 11 to 19, so columns 0 and 10 are skipped; e.g. channel 9 reads
            // b[11].
            String[] b = lalignelue.Split(';');
            tablong = new Int16[18];
            byte añajouter = 1;
            for (int etoile2 = 0; etoile2 < 18; etoile2++)
            {
              if (etoile2 > 8)
              {
                añajouter = 2;
              }
              // Row i is plotted at x = i * 0.01, the first at 0; a row under 20 columns, a
              // non-numeric cell or a value outside the Int16 range throws here.
              lepoint = new DataPoint() { XValue = (i * 0.01), YValue = Convert.ToInt16(b[etoile2 + añajouter]) };
              lalisteparvoie[etoile2].Add(lepoint);
              tablong[etoile2] = Convert.ToInt16(b[etoile2 + añajouter]);
            }
            // The same 18 values are kept for ajoutmesure to serialize later.
            listedatabytetraite.Add(tablong);
            i++;
          }
        }
        file.Close();
      }
      Mouse.OverrideCursor = null;
    }




    #endregion

  }// Fon classe
}// Fin namespace
