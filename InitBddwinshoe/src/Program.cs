/*
 * Sets up a database and points a neighbouring executable's configuration at it, and returns 1 on
 * success or -1 otherwise. With no argument, Main rewrites that executable's connection string
 * with Modifconfigwishoe and then builds the database with Remplirbdd. With an argument such as
 * "Bdd;X", the part before the first semicolon picks one of the two steps, and any second part is
 * written into every application setting by Modifdistribwishoe. Remplirbdd creates the database,
 * runs the table and data scripts, and restores a .bak file if the scripts cannot be used.
 */
using System;
using System.Linq;
using System.Configuration.Install ;
using System.ServiceProcess;
using System.Data.SqlClient;
using System.IO;
using ZalvaNex;
using System.Threading;
using System.Configuration;
using System.Reflection;
using System.Linq.Expressions;
using System.Xml;


namespace InitBdd_winshoe
{
    public class Program
    {   //c'est ici que l'administrateur enregsitre le password actuel du user sa ,le nouveau password personnalisé pour user sa et l'utilisateur sa.
        /// <summary>
        /// Modifconfigwishoe puts this user name in place of the "utilisateur" placeholder in the
        /// connection string.
        /// </summary>
        public static string utilisa = "sa";//user de wishoedatebase,id de la machine 
        public static  string motdp ="CHANGE_ME_CURRENT_PASSWORD";//mot de passe de wishoedatabase
        /// <summary>
        /// Modifconfigwishoe puts this value in place of the "codecapteur" placeholder, so the
        /// rewritten connection string expects the password that updatepassworddatabase sets.
        /// </summary>
        public static string Newmdp = "CHANGE_ME_NEW_PASSWORD";//nouveau mot de passe de wishoedatabase
        /// <summary>
        /// A failure and a thrown exception both leave resultat at -1, and the console then waits
        /// for a key before the process exits with that code.
        /// </summary>
        private static int Main(string[] args)
        {
            
            int resultat = -1;
            string nomdelamachine = Environment.MachineName;
            try
            {
                System.Diagnostics.Trace.WriteLine("!!!!!!!!!!!!!!!!");
                if (args.Length == 0)
                {
                    
                    if (Modifconfigwishoe(nomdelamachine) && Remplirbdd(nomdelamachine))
                        resultat = 1;
                }
                else
                {
                    // For example, "Winshoe;X" gives Tab[0]="Winshoe" and Tab[1]="X". The step
                    // names are case-sensitive, and any other first part runs neither step.
                    string[] Tab = args[0].Split(';');
                    System.Diagnostics.Trace.WriteLine("################" + args[0]);
                    if (Tab[0] == "Winshoe" && Modifconfigwishoe(nomdelamachine))
                        resultat = 1;
                    if (Tab[0] == "Bdd" && Remplirbdd(nomdelamachine))
                        resultat = 1;
                    // The distribution value is written whichever step was named, and even when
                    // that step failed.
                    if (Tab.Count() > 1)
                        Modifdistribwishoe(Tab[1]);
           
                }
            }
            catch 
            {
                System.Console.WriteLine("La base de données ne peut être initialisée.");
                System.Console.WriteLine("Appuyez sur une touche pour terminer.");
                System.Console.ReadKey();
                
            }
            if (resultat<0)
            {
                System.Console.WriteLine("Appuyez sur une touche pour terminer.");
                System.Console.ReadKey();
            }
            return resultat;

        }
        /// <summary>
        /// Creates the database first, then runs the table script and the data scripts in order. If
        /// the sample data script is missing or table creation fails, it falls back to restoring a
        /// backup.
        /// </summary>
        public static bool Remplirbdd(string nomdelamachine,string nomduproduit="")
        {//isntalle le database 
            bool verif = false;
            string dir_current_exe = "";
            UtilitairesBDD UtilitairesBDD = new UtilitairesBDD();

            if (UtilitairesBDD.CreerDatabase(nomdelamachine, true, "winshoedatabase") > 0)
            {
                dir_current_exe = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\scriptsqlcreertable\\" + "WinshoesEntityModel.edmx.sql";
                string FileSqlscript = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\scriptsqlremplirtable\\" + "BDDexemple.sql";
                // Pauses four seconds after creating the database and five seconds after creating
                // the tables before the next script runs.
                Thread.Sleep(4000);
                // Checking that BDDexemple.sql exists comes first, so without that file the table
                // script is never run and the backup restore is tried instead.
                if (File.Exists(FileSqlscript) && UtilitairesBDD.creertables(nomdelamachine, dir_current_exe, true))
                {
                    Thread.Sleep(5000);
                    string FiledirSqlRemplirtable = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\scriptsqlremplirtable";
                    // Runs the scripts of the whole scriptsqlremplirtable folder, not only
                    // BDDexemple.sql.
                    if (UtilitairesBDD.remplirtablesdossier(nomdelamachine, FiledirSqlRemplirtable, true))
                    {
                        System.Console.WriteLine("La configuration de la base de données est réussie!");
                        verif = true;
                        
                    }

                    else
                        System.Console.WriteLine("Problème de remplissage des tables.");
              
                }
                else
                    verif = importbybak(UtilitairesBDD,nomduproduit);
            }
            else
                System.Console.WriteLine("Problème initialisation de la database.");

            return verif;
        }

        /// <summary>
        /// Returns false when nomduproduit is empty. For an executable at C:\app\x.exe and product
        /// "P", it looks for C:\P_Database_Backup\ori.bak.
        /// </summary>
        private static bool importbybak(UtilitairesBDD lutilitairenbdd, string nomduproduit)
        {
            bool verif = false;
            if (nomduproduit != "")
            {
                string FilesqlBak = Path.GetPathRoot(Assembly.GetExecutingAssembly().Location) + nomduproduit + "_Database_Backup\\" + "ori.bak";
                if (File.Exists(@FilesqlBak) && lutilitairenbdd.RestaureDatabaseBak(FilesqlBak, "winshoedatabase"))
                    verif = true;
            }
            return verif;
        }

          public bool updatepassworddatabase(string nomduserveur)
        {
            bool verifcmd = false;
            // Changes the password from motdp to Newmdp for user utilisa on the given server.
            verifcmd = UtilitairesBDD.ChangerPasswordDatabase(nomduserveur, utilisa, motdp, Newmdp);

            return verifcmd;
        }
        /// <summary>
        /// Any exception, including a missing "WinshoedatabaseEntities1" entry, is swallowed and
        /// gives false.
        /// </summary>
        public static bool Modifconfigwishoe(string nommachine)
        {
         
            bool verif = false;
            try
            {//mettre à jour le logiciel
            string  dossierainstaller = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Winshoes_wpf.exe");
            if (File.Exists(dossierainstaller))
            {
                System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(dossierainstaller);
                ConnectionStringsSection Conchaine = config.ConnectionStrings;
                // For example, "...;data source=OLD\SQLEXPRESS;user id=utilisateur" splits into
                // the prefix and "OLD\SQLEXPRESS;user id=utilisateur".
                string[] tab =Conchaine.ConnectionStrings["WinshoedatabaseEntities1"].ConnectionString.Split(new string[] { "data source=" }, StringSplitOptions.None);
                string newconnection = "";//!!!!! attention il faut que dans config du winshoesoft il y ait id de la machaine et le nom de l'instance
                if (tab.Count() > 1)
                {
                    // Only the segment after the first backslash is kept, so the instance name and
                    // the rest of the string survive while the old machine name is dropped. A data
                    // source without a backslash leaves newconnection empty and nothing is saved.
                    string[] tab1 = tab[1].Split('\\');
                    if (tab1.Count()>1)
                        newconnection =tab[0]+"data source=" + nommachine + "\\" + tab1[1];
                }
                newconnection = newconnection.Replace("utilisateur", utilisa);
                newconnection = newconnection.Replace("codecapteur", Newmdp);
            
                if (newconnection!="")
                {
                    config.ConnectionStrings.ConnectionStrings["WinshoedatabaseEntities1"].ConnectionString = newconnection;
                    // Encrypts the connection strings section with the Windows DPAPI provider
                    // before saving, unless it is already protected.
                    if (!Conchaine.SectionInformation.IsProtected)
                        Conchaine.SectionInformation.ProtectSection("DataProtectionConfigurationProvider");
                    config.Save(ConfigurationSaveMode.Modified);
                    System.Console.WriteLine("Winshoe Software paramétré avec succès!");
                    verif = true;
                }
            }
            else
                System.Console.WriteLine("l'éxecutable WinshoeSoft est introuvable");
            }
            catch { }
            return verif;
        }
        public static bool Modifdistribwishoe(string distrib)
        {

            bool verif = false;
            try
            {//mettre à jour le logiciel
                string dossierainstaller = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Winshoes_wpf.exe.config");
                if (File.Exists(dossierainstaller))
                {
                    XmlDocument Filexml = new XmlDocument();
                    Filexml.Load(dossierainstaller);
                    foreach (XmlElement sections in Filexml.SelectNodes("configuration"))
                    {
                        foreach (XmlElement section in sections.SelectNodes("applicationSettings")) 
                        {
                            // Takes the first child of applicationSettings, the settings group,
                            // and overwrites the value of every setting in it with distrib.
                            foreach (XmlElement sectionenfant in section.ChildNodes[0])
                            {
                                sectionenfant.FirstChild.InnerText = distrib;
                            }
                        }

                    }
                    Filexml.Save(dossierainstaller);
                }
                else
                    System.Console.WriteLine("l'éxecutable WinshoeSoft est introuvable");
            }
            catch { }
            return verif;
        }


    }

}
