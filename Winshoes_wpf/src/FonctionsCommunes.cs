/*
 * Shared static helpers for layout parameter files. They create the user's working folders, write
 * a layout as a line-based text frame, and read a frame back into a parametrecapteur. A layout
 * holds a grid size, up to 18 positions, a background image, active flags and a trigger line.
 * creertramepara and liretramepara are two halves of one format read by fixed index, so a line
 * added or moved in one must be matched in the other. chargermodele opens a .par, .csv or .zip
 * through a file dialog, unpacks a zip, reads lines up to "#" and hands them to liretramepara.
 * creertrametrigger and String2trigger pair up the same way for trigger numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Resources;

using System.IO;
using Ionic.Zip;

namespace Winshoes_wpf
{
    public class FonctionsCommunes
    {

        /// <summary>
        /// Looks up localized strings by key; the file filter and every message box in
        /// chargermodele read through it.
        /// </summary>
        private static ResourceManager lemanagerderesources = new ResourceManager(typeof(TranslationRes.SourceLangue));

        /// <summary>
        /// These paths are built once, when the class is first used, under the user's Documents
        /// folder plus the distributor product name. Personnalisation.parametresactifs must already
        /// be set by then, and a later change of that name does not move them.
        /// </summary>
        public static string dossierPlacements = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)
           + Path.DirectorySeparatorChar + Personnalisation.parametresactifs.NomProduitDistributeur
           + Path.DirectorySeparatorChar + @"Placements";

        public static string dossierDatas = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)
        + Path.DirectorySeparatorChar + Personnalisation.parametresactifs.NomProduitDistributeur
        + Path.DirectorySeparatorChar + @"Datas";

        public static string dossierAndroid = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)
    + Path.DirectorySeparatorChar + Personnalisation.parametresactifs.NomProduitDistributeur
    + Path.DirectorySeparatorChar + @"Android";

        public static string dossierVideo = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)
          + Path.DirectorySeparatorChar + Personnalisation.parametresactifs.NomProduitDistributeur
          + Path.DirectorySeparatorChar + @"Videos";

        /// <summary>
        /// This one sits under the application-data folder with a fixed folder name, not under the
        /// distributor name.
        /// </summary>
        public static string dossierVideotemp = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData)
        + Path.DirectorySeparatorChar + "Winshoe"
        + Path.DirectorySeparatorChar + @"video";

        //creation du para du pied
        public static string creertramepara(string mode,Point nbcasefunc,Point[] positioncaptfunc,string adressedufond,string commentaire=" ",List<bool> capteursactives=null,string trametrigger=" ")
        {
            string trame = "";
            string tramesysteme = "gf";

            // Line breaks become "." because each field must stay on one line. An empty comment
            // becomes a space because chargermodele stops at the first empty line and treats it as
            // a load failure.
            commentaire = commentaire.Replace("\r\n", ".");
            if (commentaire == "") commentaire = " ";


            // Any unit setting other than "metrique", including "metriquesi", is written as "psi";
            // liretramepara does not read this header back.
            if (Properties.Settings.Default.systemeunite != "metrique") tramesysteme = "psi";

            // With mode "G" and a 3 by 8 grid the frame starts "mode;gf", "G", "nbcol;nblignes",
            // "3;8", "X capteur;Y capteur". liretramepara reads the mode at index 1, the grid at
            // index 3 and the positions from index 5.
            trame += "mode;" + tramesysteme + "\r\n" + mode + "\r\n" + "nbcol;nblignes" + "\r\n" + nbcasefunc.X.ToString() + ";" + nbcasefunc.Y.ToString() + "\r\n" + "X capteur;Y capteur" + "\r\n";

            // There is one "X;Y" line per position. With 18 positions, the background address
            // lands at index 24 and the active flags at index 27, where liretramepara reads them;
            // with fewer positions those indexes shift.
            foreach (Point z in positioncaptfunc)
            {
                trame += z.X.ToString() + ";" + z.Y.ToString() + "\r\n";
            }
            // A label line comes first, so with 18 positions the address itself is at index 24.
            trame += "adresse du fond"+ ":\r\n" + adressedufond + "\r\n";
            trame += "Commentaire"+ ":\r\n" + commentaire + "\r\n";
            string capteursok="";
            if (capteursactives != null)
            {
                foreach (bool unecapteuractive in capteursactives)
                {
                    // Each flag ends with a comma, so 18 flags give "1,1,0,...," and splitting on
                    // "," yields 19 pieces, of which the reader uses the first 18. Any value other
                    // than "0" reads back as active.
                    if (unecapteuractive) capteursok += "1,"; else capteursok += "0,";
                }
            }
            // A null or empty list becomes a single space, again to avoid an empty line. On
            // reading, " " splits into fewer than 18 pieces, so the active list is left untouched.
            if (capteursok == "") capteursok = " ";
            trame += capteursok+ "\r\n";
            
            // The trigger line sits at index 28 and is not parsed by liretramepara, but its
            // presence pushes the entry count above 28 so the active flags get read.
            trame += trametrigger + "\r\n"; 

            // chargermodele's reading loop stops when it reaches this "#" line.
            trame += "#\r\n";

            return trame;
        }

        // recupération des parametres d'un capteur a partir d'une série de paramétres
        public static parametrecapteur liretramepara(parametrecapteur parametresdepart, string[] parametresplit,string fichierimage="")
        {
            // More than 23 entries means the header and the position slots up to index 22 exist.
            // For example, entry 3 "3;8" sets nbcase to (3, 8).
            if (parametresplit.Count() > 23)
            {
                parametresdepart.mode = parametresplit[1];

                string[] tableaudimensions = parametresplit[3].Split(';');
                parametresdepart.nbcase.X = Convert.ToDouble(tableaudimensions[0]);
                parametresdepart.nbcase.Y = Convert.ToDouble(tableaudimensions[1]);


                string positionsuucapt = "";
                // Indexes 5 to 22 go into positioncapt[0..17], so positioncapt must hold at least
                // 18 items. The loop stops at the first empty entry, which cannot occur after
                // chargermodele's RemoveEmptyEntries split.
                for (int i = 0; i < 18; i++)
                {
                    positionsuucapt = parametresplit[i + 5];
                    if (positionsuucapt != "")
                    {
                        string[] tableaupos = positionsuucapt.Split(';');
                        parametresdepart.positioncapt[i] = new Point
                        {
                            X = Convert.ToDouble(tableaupos[0]),
                            Y = Convert.ToDouble(tableaupos[1])
                            ,
                        };
                    }
                    else break;
                }
            }
            // Background handling needs entries up to index 25. A non-empty fichierimage, such as
            // an image just extracted from a zip, overrides the address stored at index 24, of
            // which only the part before ";" is used.
            if (parametresplit.Count() > 25)
            {
                if (fichierimage == "")
                {
                    string[] tableaufond = parametresplit[24].Split(';');
                    fichierimage = tableaufond[0];
                }
                if (fichierimage.Split(':')[0].ToLower() != "pack")
                {
                    if (File.Exists(fichierimage))
                    { 
                        // The mode picks which background property is set: "G", "D", or anything
                        // else for the two-feet background.
                        switch (parametresdepart.mode)
                        {
                            case "G":
                                parametresdepart.AdrFondGauche = new Uri(fichierimage);
                                break;

                            case "D":
                                parametresdepart.AdrFondDroit = new Uri(fichierimage);
                                break;

                            default:
                                parametresdepart.AdrFond2Pieds = new Uri(fichierimage);
                                break;

                        }
                
                
                    }
                    else
                    {
                        // When the file is not on disk, the whole entry 24 is tried as a URI. A
                        // failure for "G" or "D" sets the built-in two-feet image in AdrFond2Pieds
                        // and leaves the left or right background unchanged. A failure in the
                        // default case is caught by the inner catch and keeps the previous value.
                        try
                        {
                            switch (parametresdepart.mode)
                            {
                                case "G":
                                    parametresdepart.AdrFondGauche = new Uri(parametresplit[24]);
                                    break;

                                case "D":
                                    parametresdepart.AdrFondDroit = new Uri(parametresplit[24]);
                                    break;

                                default:
                                    try
                                    {
                                        parametresdepart.AdrFond2Pieds = new Uri(parametresplit[24]);
                                    }
                                    catch { }
                                    break;

                            }
                        }
                        catch { parametresdepart.AdrFond2Pieds = new Uri("pack://application:,,,/Images/2pieds2.png"); }
                    }
                }
                else
                {
                    try
                    {
                        // Pack URIs go through the same mode switch, with the same two-feet
                        // fallback if the URI cannot be built.
                        switch (parametresdepart.mode)
                        {
                            case "G":
                                parametresdepart.AdrFondGauche = new Uri(fichierimage);
                                break;

                            case "D":
                                parametresdepart.AdrFondDroit = new Uri(fichierimage);
                                break;

                            default:
                                parametresdepart.AdrFond2Pieds = new Uri(fichierimage);
                                break;

                        }
                    }
                    catch { parametresdepart.AdrFond2Pieds = new Uri("pack://application:,,,/Images/2pieds2.png"); }
                }


            }
            //array possible dans parametres split 26,27,28
            if (parametresplit.Count() > 28)
            {
                // Entry 27 holds the comma-separated flags. Fewer than 18 pieces, such as the
                // single space written when no flags were given, leaves lescapteursactifs as it
                // was.
                string[] tableaucapteursact = parametresplit[27].Split(',');

                if (!(tableaucapteursact.Count() < 18))
                {

                    parametresdepart.lescapteursactifs.Clear();

                    for (int i = 0; i < 18; i++)
                    {

                        bool capteuractif = true;
                        if (tableaucapteursact[i] =="0")
                        {
                            capteuractif = false;
                        }
                        parametresdepart.lescapteursactifs.Add(capteuractif);
                        
                    }
                }
            }
            else
            {
                // Shorter frames without the flag line get 18 entries, all active.
                parametresdepart.lescapteursactifs.Clear();
                
                for (int i = 0; i < 18; i++)
                {
                    parametresdepart.lescapteursactifs.Add(true);
                }
            }

            return parametresdepart;
        }

        /// <summary>
        /// Creates whichever of the five working folders is missing; CreateDirectory also creates
        /// missing parent folders such as the product folder.
        /// </summary>
        public static void verifdossierbase()
        {
            if (!Directory.Exists(dossierPlacements))
            {
                Directory.CreateDirectory(dossierPlacements);
            }

            if (!Directory.Exists(dossierDatas))
            {
                Directory.CreateDirectory(dossierDatas);
            }

            if(! Directory.Exists(dossierAndroid))
            {
                Directory.CreateDirectory(dossierAndroid);
            }

            if (!Directory.Exists(dossierVideo))
            {
                Directory.CreateDirectory(dossierVideo);
            }

            if (!Directory.Exists(dossierVideotemp))
            {
                Directory.CreateDirectory(dossierVideotemp);
            }
        }

        /// <summary>
        /// Builds the trigger line as a leading "0" followed directly by the numbers joined with
        /// ";". For example, [5, 12] gives "05;12" and an empty list gives "0"; String2trigger
        /// reads these back as [5, 12] and [0].
        /// </summary>
        public static string creertrametrigger( List<int>listenumtrame)
        {
            string trametrigger = "0";
            if (listenumtrame.Count> 0)
            {
                for (int i = 0; i < listenumtrame.Count; i++)
                {
                    trametrigger += listenumtrame.ElementAt(i).ToString();
                    if (i != listenumtrame.Count-1) trametrigger += ";";
                }
            }
            return trametrigger;
        }


        /// <summary>
        /// Splits on ";" and parses each piece. A piece that fails to parse is added as 0 rather
        /// than skipped, because TryParse leaves val at 0, so " " gives [0]. A null string gives an
        /// empty list.
        /// </summary>
        public static List<int> String2trigger(string latrame)
        {
            List<int> resultat = new List<int>();

            if (latrame != null)
            {
                string[] lestriggers = latrame.Split(';');

                if (lestriggers.Count() > 0)
                {

                    foreach (string e in lestriggers)
                    {
                        try
                        {
                            int val = 0;
                            int.TryParse(e, out val);
                            resultat.Add(val);
                        }
                        catch
                        {
                        }
                    }
                }



            }
            return resultat;
        }

        /// <summary>
        /// Lets the user pick a file in the Placements folder and returns the parameters read from
        /// it; paravalide becomes true only after a frame has been parsed. erreursession tracks the
        /// outcome: 1 means nothing was loaded (dialog cancelled or file missing, no message,
        /// paravalide left as constructed), 0 means failure and shows "probcharg", and 2 means
        /// success. messagedebug only controls the message about an image that already exists.
        /// </summary>
        public static parametrecapteur chargermodele(bool messagedebug)
        {

             string cheminfichier = "";
       
              bool decompressfaite = false;

              // These are the same folders as dossierPlacements and dossierDatas, rebuilt from the
              // current product name at call time.
              string choixrepertoire = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)+Path.DirectorySeparatorChar + Personnalisation.parametresactifs.NomProduitDistributeur+Path.DirectorySeparatorChar+"Placements";
              string choixrepertoiredatas = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)+Path.DirectorySeparatorChar + Personnalisation.parametresactifs.NomProduitDistributeur+Path.DirectorySeparatorChar+"Datas";

              parametrecapteur para = new parametrecapteur();
              string imageenplus = "";
              byte erreursession = 1;

              #region fenetre choix
              Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

              // Set filter for file extension and default file extension
              dlg.DefaultExt = ".par";
              dlg.InitialDirectory = choixrepertoire;
              dlg.Filter = lemanagerderesources.GetString("fichierimplant") + " (.par),(.csv),par+image(.zip)|*.csv;*.zip;*.par";

              #endregion


              try
              {
                // lancement de la fenetre de choix
                Nullable<bool> result = dlg.ShowDialog();


                // Process open file dialog box results 
                if (result == true)
                {
                    // récupération du nom du fichier 
                    cheminfichier = dlg.FileName;

                    if (File.Exists(cheminfichier))
                    {

                        string cheminimageparezip = choixrepertoire;

                        // verification de l'extention



                        if (Path.GetExtension(cheminfichier) == ".zip")
                        // on a sélectionné un fichier zip
                        {
                            using (ZipFile zip = ZipFile.Read(cheminfichier))
                            {
                                // Only archives with one or two entries are unpacked; with any
                                // other count nothing is extracted and cheminfichier still names
                                // the selected zip.
                                if ((zip.Count == 2) | (zip.Count == 1))
                                {
                                    bool bonfichierzip = false;
                                    // The archive must contain at least one .csv or .par entry,
                                    // otherwise it is rejected without any message.
                                    foreach (ZipEntry e in zip)
                                    {
                                        string nom = e.FileName;
                                        if ((Path.GetExtension(nom) == ".csv") | (Path.GetExtension(nom) == ".par"))
                                        {
                                            bonfichierzip = true;
                                            break;
                                        }
                                    }

                                    // mauvais fichier deszip
                                    if (!bonfichierzip)
                                    {
                                        para.paravalide = false;
                                        return para;
                                    }

                                    // chaque entrée doit rester dans son dossier de destination
                                    foreach (ZipEntry e in zip)
                                    {
                                        string nom = e.FileName;
                                        string dossierbase = cheminimageparezip;
                                        string dossiercible = cheminimageparezip;
                                        if (Path.GetExtension(nom) == ".csv")
                                        {
                                            dossierbase = choixrepertoiredatas;
                                            dossiercible = Path.GetDirectoryName(Path.Combine(choixrepertoiredatas, nom));
                                        }
                                        else if (Path.GetExtension(nom) == ".par")
                                        {
                                            dossierbase = choixrepertoire;
                                            dossiercible = Path.GetDirectoryName(Path.Combine(choixrepertoire, nom));
                                        }

                                        // resteDansDossier compares full paths, so an entry name
                                        // like "..\x.par" that resolves outside its folder rejects
                                        // the whole archive before anything is extracted.
                                        if (!resteDansDossier(dossierbase, Path.Combine(dossiercible, nom)))
                                        {
                                            para.paravalide = false;
                                            return para;
                                        }
                                    }

                                    // bonfichier zip

                                    foreach (ZipEntry e in zip)
                                    {
                                        string nom = e.FileName;
                                        // .csv entries go to Datas and .par entries to Placements.
                                        // Every other entry is treated as the background image and
                                        // goes to Placements, and its path becomes imageenplus,
                                        // which later overrides the address stored in the frame.
                                        if ((Path.GetExtension(nom) == ".csv") | (Path.GetExtension(nom) == ".par"))
                                        {
                                            if (Path.GetExtension(nom) == ".csv")
                                            {
                                                cheminfichier = Path.Combine(choixrepertoiredatas, nom);
                                            }
                                            else cheminfichier = Path.Combine(choixrepertoire, nom);

                                            // An existing parameter file is not overwritten; after
                                            // the message, that existing file is what gets read
                                            // below.
                                            if (File.Exists(cheminfichier))
                                            {
                                                MessageBox.Show(lemanagerderesources.GetString("fichierpardejapresent"), "", MessageBoxButton.OK);
                                            }
                                            else
                                            {
                                                // decompressfaite marks that the file read below was
                                                // extracted here, so it is deleted once read.
                                                e.Extract(Path.GetDirectoryName(cheminfichier), ExtractExistingFileAction.OverwriteSilently);
                                                decompressfaite = true;
                                            }
                                        }
                                        else
                                        {
                                            imageenplus = Path.Combine(cheminimageparezip, nom);
                                            
                                            // A leftover "<image>.tmp" beside the image is
                                            // removed. An image that already exists is kept as is
                                            // and only reported when messagedebug is true.
                                            if (File.Exists(imageenplus + ".tmp"))
                                            {
                                                File.Delete(imageenplus + ".tmp");
                                            }

                                            if (File.Exists(imageenplus))
                                            {
                                                if (messagedebug) MessageBox.Show(lemanagerderesources.GetString("nomimageexistdeja"), "", MessageBoxButton.OK);
                                            }
                                            else e.Extract(cheminimageparezip, ExtractExistingFileAction.OverwriteSilently);

                                        }

                                    }
                                }

                            }
                        }
                        //fin si extension est un zip

                        string lacomposition = "";

                        StreamReader reader;
                        reader = new StreamReader(cheminfichier);
                        if (!reader.Equals(StreamReader.Null))
                        {
                            List<string> tableau = new List<string>();
                            string temp = "";
                            // Lines are collected until the "#" line. A null (end of file) or
                            // empty line before it sets erreursession to 0, so a file without "#"
                            // or with a blank line fails to load. Each kept line gets "\r"
                            // appended so it can be split again below.
                            do
                            {
                                temp = reader.ReadLine();

                                if (temp != null && temp != "")
                                {
                                    tableau.Add(temp);
                                    lacomposition = lacomposition + temp + "\r";
                                }
                                else
                                {
                                    erreursession = 0;
                                    break;
                                }
                            }
                            while (temp != "#");

                            if (erreursession != 0)
                            {


                                // The resulting array has the same indexes as the lines
                                // creertramepara wrote.
                                string[] CompositionSplit = lacomposition.Split(new[] { "\n", "\r\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);

                                // This sets the mode even for frames of 23 entries or fewer, which
                                // liretramepara's own check skips.
                                if (CompositionSplit.Count() > 1) para.mode = CompositionSplit[1];

                                para = liretramepara(para, CompositionSplit, imageenplus);
                                erreursession = 2;
                                para.paravalide = true;
                            }

                            reader.Close();

                            // Deletion comes after Close, so the reader no longer holds the file
                            // open.
                            if (decompressfaite)
                            {
                                //suppression du fichier de paramètre
                                if (File.Exists(cheminfichier)) File.Delete(cheminfichier);
                            }



                        }
                        else
                        {
                           
                            MessageBox.Show(lemanagerderesources.GetString("pasfichselect"), "Enregistrement", MessageBoxButton.OK, MessageBoxImage.Information);
                           
                            para.paravalide = false;
                            return para;

                        }
                        
                    }
                }
            }
            catch
            {
                // Any exception, whether from the dialog, the zip, reading or liretramepara, ends
                // in the failure message below.
                erreursession = 0;
            }

            if (erreursession == 0)
            {
                MessageBox.Show(lemanagerderesources.GetString("probcharg"));
                para.paravalide = false;
            }

            return para;
        }


        /// <summary>
        /// Returns whether chemin, once made absolute, lies inside dossier, ignoring case. A
        /// separator is appended to the base so "...\Placements" does not also accept
        /// "...\Placements2\a.par". For example, with base "C:\Docs\Placements", chemin
        /// "C:\Docs\Placements\..\x.par" resolves to "C:\Docs\x.par" and fails.
        /// </summary>
        private static bool resteDansDossier(string dossier, string chemin)
        {
            string basecomplete = Path.GetFullPath(dossier).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(chemin).StartsWith(basecomplete, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Maps "metrique" to "forcegf", "imperial" to "forcepsi" and "metriquesi" to
        /// "forcepascal"; any other value, including null, gives an empty string.
        /// </summary>
        public static string unitefonctionsystunite(string lesystunite)
        {
            string resultat = "";
            switch (lesystunite)
            {
                case "metrique": resultat = "forcegf";
                    break;
                case "imperial": resultat = "forcepsi";
                    break;
                case "metriquesi": resultat = "forcepascal";
                    break;
            }
            return resultat;

        }

        /// <summary>
        /// Gives the short unit text for the same three settings (gf, psi, Pa) and empty for
        /// anything else. Unlike creertramepara, "metriquesi" is not folded into psi here.
        /// </summary>
        public static string unitefonctionsystuniteabrege(string lesystunite)
        {
            string resultat = "";
            switch (lesystunite)
            {
                case "metrique": resultat = "gf";
                    break;
                case "imperial": resultat = "psi";
                    break;
                case "metriquesi": resultat = "Pa";
                    break;
            }
            return resultat;

        }

    }



}
