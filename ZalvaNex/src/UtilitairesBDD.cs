/*
 * Runs database chores against the SQL Server instance sqlteltenix0, reached by adding
 * \sqlteltenix0 to a machine name, so "PC01" becomes PC01\sqlteltenix0. Each method builds its own
 * connection string and opens and closes its own connection, with Windows authentication except
 * where a login name and password are tested or changed. A .bak backup stores a protection code in
 * its DESCRIPTION. RestaureDatabase reads that code back through InfoBackup before it calls
 * RestaureDatabaseBak. A .sql restore first checks the script's version against
 * Versionactuellebdd, then runs creertables and then remplirtablesfichier. Names and text put into
 * SQL go through QuoteIdentifier and EscapeLiteral.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Windows;
using System.Data.Entity.Core.EntityClient;
using System.Configuration;


using System.IO;//manipulation des fichiers
using Microsoft.SqlServer.Management.Common;
using System.Globalization;



using Microsoft.SqlServer.Management.Smo;




using Microsoft.Win32;
using System.Windows.Input;


using System.Reflection; //pour des informations de version


using System.Resources;
using TranslationRes;
namespace ZalvaNex
{
    /// <summary>
    /// Helper class for the local SQL Server instance named sqlteltenix0 on the given machine: it
    /// creates, drops, backs up and restores the database and edits tables. Errors are mostly shown
    /// in a message box and not rethrown, so callers only learn of a failure through the returned
    /// status or value.
    /// </summary>
    public class UtilitairesBDD
    {
        /// <summary>
        /// Backing store for Versionactuellebdd, the database version the caller expects. It stays
        /// 0 until a caller sets it.
        /// </summary>
        private double _versionactuellebdd;
        /// <summary>
        /// RestaureDatabaseSQLScript compares this value for exact equality with the value
        /// versionbddscript reads from a script, so the caller must set it before a .sql restore.
        /// </summary>
        public double Versionactuellebdd
        {
            get { return _versionactuellebdd; }
            set { _versionactuellebdd = value; }
        }

        /// <summary>
        /// Points an Entity Framework context at another database by rewriting the connection
        /// string of the context's store connection. Only the non-empty arguments override parts of
        /// the configured string.
        /// </summary>
        public static void ChangeDatabase(
WinshoedatabaseEntities1 source,
string initialCatalog = "",
string dataSource = "",
string userId = "",
string password = "",
bool integratedSecuity = true,
string configConnectionStringName = "")
        {
            try
            {
                // With no name given, the connection string entry named after the context's
                // runtime type is read from the executable's configuration. If no entry has that
                // name, the lookup gives null and the access to ConnectionString throws, which the
                // catch then rethrows.
                if (string.IsNullOrEmpty(configConnectionStringName))
                    configConnectionStringName = source.GetType().Name; //takes the name of the EF type

                // create a connection string from the configuration
                var efString = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None)
                                              .ConnectionStrings.ConnectionStrings[configConnectionStringName].ConnectionString;
                // The configured value is an EF connection string, so the builder splits it to
                // reach the inner provider string that holds server, catalog and credentials.
                var csb = new EntityConnectionStringBuilder(efString);

                // EF's store connection is System.Data.SqlClient, which refuses the keywords
                // Microsoft.Data.SqlClient's builder writes (Multiple Active Result Sets).
                var scsb = new System.Data.SqlClient.SqlConnectionStringBuilder(csb.ProviderConnectionString);

                // Empty arguments leave the configured values in place. Passing only dataSource
                // keeps the configured catalog and login and changes only the server.
                if (!string.IsNullOrEmpty(initialCatalog)) //set target catalog if set
                    scsb.InitialCatalog = initialCatalog;

                if (!string.IsNullOrEmpty(dataSource)) //set target server if set
                    scsb.DataSource = dataSource;

                if (!string.IsNullOrEmpty(userId))
                    scsb.UserID = userId;

                if (!string.IsNullOrEmpty(password))
                    scsb.Password = password;

                // IntegratedSecurity is always overwritten. With the default true, the server uses
                // Windows credentials and any userId or password given is not used, so SQL logins
                // need false here. The assignment on the next line changes the store connection
                // string, which has to happen before the context opens that connection.
                scsb.IntegratedSecurity = integratedSecuity;

                // set the connection string for that db context
                source.Database.Connection.ConnectionString = scsb.ConnectionString;
            } 
            catch (Exception ex) 
            {
                throw ex;
            }
        }



        /// <summary>
        /// Returns 0 when creation failed, 1 when a database of that name already exists (a
        /// case-insensitive match), or 2 when it was created. Every failure is shown in a message
        /// box whatever silent is. Silent hides only the success message.
        /// </summary>
        public int CreerDatabase(string nomduserveur, bool silent = false, string nomdatabase = "winshoedatabase")
        {
            /*
             0: problème
             1: database existe déjà
             2: database a été créée
             */
            int status = 0;
            // If GetDatabaseNames fails, it gives back a one-element array holding null, and
            // that null entry is skipped.
            string[] databasenames = GetDatabaseNames(nomduserveur);
            bool databaseexists = false;
            // The names are compared in lower case, so "WinShoeDatabase" counts as a match for the
            // default "winshoedatabase" and nothing is created.
            foreach (string n in databasenames)
            {
                if (n != null && n.ToLower() == nomdatabase.ToLower())//attention aux majuscules aucune creation
                {
                    databaseexists = true;
                    break;
                }
            }


            // Returning here skips the connection entirely, so an existing database is reported
            // without any change to it.
            if (databaseexists) { return 1; }//database exite
            SqlConnection myConn = new SqlConnection();
            // CREATE DATABASE runs while connected to master, because the target catalog does not
            // exist yet.
            myConn.ConnectionString = @"Data Source=" + nomduserveur + @"\sqlteltenix0;Initial Catalog=master;Integrated Security=SSPI;TrustServerCertificate=True;";
            // The name is bracket-quoted, so a name with spaces or a ] still forms one identifier.
            // For example, a]b becomes [a]]b].
            SqlCommand myCommand = new SqlCommand("CREATE DATABASE " + QuoteIdentifier(nomdatabase), myConn);

            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();
                if (!silent)
                {
                    MessageBox.Show("DataBase is Created Successfully", "MyProgram", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
                // Status becomes 2 only after ExecuteNonQuery returns. An exception leaves it at
                // 0.
                status = 2;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "MyProgram", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            finally
            {
                if (myConn.State == ConnectionState.Open)
                {
                    myConn.Close();
                }
            }
            return status;
        }



        /// <summary>
        /// Lists the user databases of the instance through SMO and leaves out system databases and
        /// snapshots. The starting one-slot array is what a caller gets back when SMO throws, after
        /// the error has been shown.
        /// </summary>
        public string[] GetDatabaseNames(string nomduserveur)
        {
            string[] ListDatabaseNames = new string[1];
            try
            {
                // SMO opens the connection that is passed in when it enumerates Databases. The
                // Where filter removes master, model, msdb and tempdb, since they are system
                // objects.
                ListDatabaseNames = new Microsoft.SqlServer.Management.Smo.Server(new ServerConnection(new SqlConnection(" Data Source=" + nomduserveur + @"\sqlteltenix0;Integrated Security=SSPI;TrustServerCertificate=True;")))
                    .Databases.Cast<Database>()
                    .Where(database => !database.IsSystemObject && !database.IsDatabaseSnapshot)
                    .Select(database => (database.Name)).ToArray();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }

            return ListDatabaseNames;

        }



        /// <summary>
        /// Drops a database on the instance and reports success or the exception in a message box.
        /// Nothing is returned, so callers cannot tell the two outcomes apart.
        /// </summary>
        public void EffacerDatabase(string nomduserveur, string NomDatabase)
        {
            SqlConnection myConn = new SqlConnection();
            myConn.ConnectionString = @"Data Source=" + nomduserveur + @"\sqlteltenix0;Initial Catalog=master;Integrated Security=SSPI;TrustServerCertificate=True;";
            // USE master moves the session off the target. SINGLE_USER WITH ROLLBACK IMMEDIATE
            // rolls back and disconnects other sessions so they cannot block the DROP, and the
            // three statements run as one batch.
            SqlCommand myCommand = new SqlCommand("USE master; ALTER DATABASE " + QuoteIdentifier(NomDatabase) + " SET SINGLE_USER WITH ROLLBACK IMMEDIATE; DROP DATABASE " + QuoteIdentifier(NomDatabase), myConn);
            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();
                MessageBox.Show("DataBase is Erased Successfully", "MyProgram", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "MyProgram", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            finally
            {
                if (myConn.State == ConnectionState.Open)
                {
                    myConn.Close();
                }
            }
        }

        /// <summary>
        /// Turns off the Windows password-policy check for a SQL login, using a
        /// Windows-authenticated connection to master. The current Windows account therefore needs
        /// permission to alter logins.
        /// </summary>
        public static void Check_policy_off(string nomduserveur, string utilisateur)
        {
            SqlConnection myConn = new SqlConnection();
            myConn.ConnectionString = @"Data Source=" + nomduserveur + @"\sqlteltenix0;Initial Catalog=master;Integrated Security=SSPI;TrustServerCertificate=True;";
            // A login name can't be a parameter in ALTER LOGIN, so it is bracket-quoted and
            // concatenated.
            string sqlCommand = @"ALTER LOGIN " + QuoteIdentifier(utilisateur) + " WITH CHECK_POLICY = OFF; ";
            SqlCommand myCommand = new SqlCommand(sqlCommand, myConn);
            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "MyProgram", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            finally
            {
                if (myConn.State == ConnectionState.Open)
                {
                    myConn.Close();
                }
            }
        }





        /// <summary>
        /// Returns true only when a SQL authentication login to master on the sqlteltenix0 instance
        /// opens. A null user or password becomes an empty string.
        /// </summary>
        public static bool Testerconnexion(string nomduserveur, string utilisateur, string password, bool debug = false)
        {
            bool resultatconnexion = false;
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = nomduserveur + @"\sqlteltenix0";
            builder.InitialCatalog = "Master";
            builder.UserID = utilisateur ?? "";
            builder.Password = password ?? "";
            builder.TrustServerCertificate = true;
            using (SqlConnection connection = new SqlConnection(builder.ConnectionString))
            {
                try
                {
                    // Open throws on a wrong password or an unreachable instance, and the catch
                    // turns that into false. The using block disposes the connection in both
                    // cases.
                    connection.Open();
                    if (connection.State == System.Data.ConnectionState.Open)
                    {
                        resultatconnexion = true;
                        connection.Close();
                    }

                }
                catch (Exception ex)
                {
                    if (debug)
                    {
                        MessageBox.Show(ex.ToString(), "MyProgram", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                }
            }
            return resultatconnexion;
        }

        /// <summary>
        /// Creates a SQL login with the given password and a user for it in winshoedatabase. Errors
        /// are shown only when debugmode is set.
        /// </summary>
        public static bool AjoutUtilisateur(string nomduserveur, string nomdelutilisateur, string motdepasse, bool debugmode = false)
        {
            bool resultatconnexion = false;
            SqlConnection myConn = new SqlConnection();
            // The connection goes to winshoedatabase rather than master, so CREATE USER adds the
            // user to that database for the new login.
            myConn.ConnectionString = @"Data Source=" + nomduserveur + @"\sqlteltenix0;Initial Catalog=winshoedatabase;Integrated Security=SSPI;TrustServerCertificate=True;";

            try
            {

                myConn.Open();
                // CREATE LOGIN and CREATE USER take no parameters here, so the names are
                // bracket-quoted and the password is put inside single quotes with each quote
                // doubled. For example, a password of ab'c is written as 'ab''c'.
                SqlCommand myCommand = new SqlCommand(@"CREATE LOGIN " + QuoteIdentifier(nomdelutilisateur) + @" WITH PASSWORD = '" + EscapeLiteral(motdepasse) + @"'; CREATE USER " + QuoteIdentifier(nomdelutilisateur) + @" FOR LOGIN " + QuoteIdentifier(nomdelutilisateur), myConn);
                myCommand.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                if (debugmode)
                {
                    MessageBox.Show(e.ToString(), "MyProgram", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }


            }
            finally
            {
                if (myConn.State == ConnectionState.Open)
                {
                    myConn.Close();
                }
            }


            return resultatconnexion;
        }

        /// <summary>
        /// Changes a SQL login's password by signing in with the old one. Returns true when
        /// SqlConnection.ChangePassword finishes without an exception.
        /// </summary>
        public static bool ChangerPasswordDatabase(string nomduserveur, string utilisateur, string ancienpassword, string nouveaupassword)
        {
            bool resultatconnexion = false;

            // The policy check is turned off first, so the new password is not held to the Windows
            // complexity rules. If this step fails, its error is shown and the change is still
            // tried.
            Check_policy_off(nomduserveur, utilisateur);
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = nomduserveur + @"\sqlteltenix0";
            builder.InitialCatalog = "master";
            builder.UserID = utilisateur ?? "";
            builder.Password = ancienpassword ?? "";
            builder.TrustServerCertificate = true;
            // The builder sets no integrated security, so the connection string describes a SQL
            // authentication login. ChangePassword needs that kind of login to sign in with the
            // old password.
            string connstring = builder.ConnectionString;
            try
            {
                // ChangePassword opens its own connection with the old credentials and sets the
                // new password. A wrong old password throws, and the catch below reports it.
                SqlConnection.ChangePassword(connstring, nouveaupassword);
                resultatconnexion = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "MyProgram", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }

            return resultatconnexion;
        }


        /// <summary>
        /// Drops every user table of winshoedatabase after first removing all foreign keys, and
        /// reports the outcome in a message box.
        /// </summary>
        public bool supprimtables(string nomduserveur)
        {
            bool resultatconnexion = false;
            SqlConnection myConn = new SqlConnection();
            myConn.ConnectionString = @"Data Source=" + nomduserveur + @"\sqlteltenix0;Initial Catalog=winshoedatabase;Integrated Security=SSPI;TrustServerCertificate=True;";
            // Foreign keys are dropped before any table. Otherwise a DROP TABLE on a table that
            // another table still refers to would fail, depending on schema order.
            supprimercontraintes(nomduserveur);
            SqlCommand myCommand;

            try
            {
                myConn.Open();
                // GetSchema("Tables") gives one row per table or view. Column 2 is the table name,
                // and the schema column is not used.
                System.Data.DataTable tables = myConn.GetSchema("Tables");
                foreach (System.Data.DataRow row in tables.Rows)
                {
                    string tablename = (string)row[2];
                    // The sysobjects test with type 'U' skips views listed by GetSchema, so only
                    // user tables are dropped. The bare name is resolved in the connection's
                    // default schema.
                    myCommand = new SqlCommand(
                        "if EXISTS(select name from sysobjects where type = 'U' and name = '" + EscapeLiteral(tablename) + @"') drop table " + QuoteIdentifier(tablename), myConn);
                    myCommand.ExecuteNonQuery();
                }
                MessageBox.Show("Toutes les tables ont été supprimées", "MyProgram", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "MyProgram", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            finally
            {
                if (myConn.State == ConnectionState.Open)
                {
                    myConn.Close();
                }
            }
            return resultatconnexion;
        }

        /// <summary>
        /// Drops every foreign key on every table of winshoedatabase through SMO. The database name
        /// is fixed here, whatever catalog the connection string names.
        /// </summary>
        public bool supprimercontraintes(string nomduserveur)
        {
            bool resultatconnexion = false;
            SqlConnection myConn = new SqlConnection();
            myConn.ConnectionString = @"Data Source=" + nomduserveur + @"\sqlteltenix0;Initial Catalog=winshoedatabase;Integrated Security=SSPI;TrustServerCertificate=True;";

            try
            {

                // The SqlConnection is handed to SMO unopened, and SMO opens it when it first
                // reads server objects.
                Microsoft.SqlServer.Management.Smo.Server server = new Microsoft.SqlServer.Management.Smo.Server(new ServerConnection(myConn));
                // If no database has this name, the indexer gives null and the loop below throws.
                // The catch then shows that error.
                Microsoft.SqlServer.Management.Smo.Database db = server.Databases["winshoedatabase"];
                foreach (Microsoft.SqlServer.Management.Smo.Table t in db.Tables)
                {
                    foreach (Microsoft.SqlServer.Management.Smo.ForeignKey fk in t.ForeignKeys.Cast<Microsoft.SqlServer.Management.Smo.ForeignKey>().ToList())
                    {
                        // Each foreign key is dropped on the server. The loop runs over a copy,
                        // since Drop also removes the key from t.ForeignKeys.
                        fk.Drop();
                    }
                }







                MessageBox.Show("Toutes les contraintes ont été supprimées", "MyProgram", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "MyProgram", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            finally
            {
                if (myConn.State == ConnectionState.Open)
                {
                    myConn.Close();
                }
            }
            return resultatconnexion;
        }

        /// <summary>
        /// Deletes all rows from every table of winshoedatabase while keeping the tables,
        /// constraints and identity settings.
        /// </summary>
        public bool viderlestables(string nomduserveur)
        {
            bool resultatconnexion = false;
            SqlConnection myConn = new SqlConnection();
            myConn.ConnectionString = @"Data Source=" + nomduserveur + @"\sqlteltenix0;Initial Catalog=winshoedatabase;Integrated Security=SSPI;TrustServerCertificate=True;";

            SqlCommand myCommand;

            try
            {
                myConn.Open();
                // sp_msforeachtable runs the quoted statement once per user table and puts that
                // table's name where the ? stands. NOCHECK turns off foreign key and check
                // constraints.
                new SqlCommand(@"EXEC sp_msforeachtable ""ALTER TABLE ? NOCHECK CONSTRAINT all""", myConn).ExecuteNonQuery();
                // DELETE, unlike TRUNCATE, does not reset identity columns, so rows inserted later
                // continue the old numbering.
                System.Data.DataTable tables = myConn.GetSchema("Tables");
                foreach (System.Data.DataRow row in tables.Rows)
                {
                    string tablename = (string)row[2];
                    // The tables are emptied in schema order while constraint checking is off, so
                    // a DELETE on a table that other rows still refer to does not fail. Checking
                    // is turned back on before the connection closes.
                    myCommand = new SqlCommand("DELETE FROM " + QuoteIdentifier(tablename), myConn);
                    myCommand.ExecuteNonQuery();
                }
                MessageBox.Show("toutes les tables sont vides", "MyProgram", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "MyProgram", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            finally
            {
                if (myConn.State == ConnectionState.Open)
                {
                    // Checking is turned back on in finally, so it is restored even when a DELETE
                    // throws partway. It runs only while the connection is still open.
                    new SqlCommand(@"EXEC sp_msforeachtable ""ALTER TABLE ? CHECK CONSTRAINT all""", myConn).ExecuteNonQuery();
                    myConn.Close();
                }
            }
            return resultatconnexion;
        }

        /// <summary>
        /// Runs a whole T-SQL schema script file against winshoedatabase through SMO. Returns true
        /// only when the file exists and the script ran without an exception.
        /// </summary>
        public bool creertables(string nomduserveur, string adressefichiersql, bool silent = false)
        {
            bool resultatconnexion = false;
            try
            {
                string connectionString = @" Data Source=" + nomduserveur + @"\sqlteltenix0;Initial Catalog=winshoedatabase;Integrated Security=SSPI;TrustServerCertificate=True;";
                // A missing file is reported in a message box and gives false. Any exception after
                // this point is swallowed and also gives false, with no message.
                if (File.Exists(adressefichiersql))
                {
                    FileInfo file = new FileInfo(adressefichiersql);
                    string script = file.OpenText().ReadToEnd();
                    Microsoft.SqlServer.Management.Smo.Server server = new Microsoft.SqlServer.Management.Smo.Server(new ServerConnection(new SqlConnection(connectionString)));
                    // SMO's ExecuteNonQuery splits the script at GO separator lines and runs each
                    // batch in turn. A plain SqlCommand would reject those lines.
                    server.ConnectionContext.ExecuteNonQuery(script);
                    if (!silent)
                    {
                        MessageBox.Show("Tables créées!", "Création tables", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                    resultatconnexion = true;
                }
                else { MessageBox.Show("Le script de création de table est absent"); }
            }

            catch
            {
            }
            return resultatconnexion;
        }



        /// <summary>
        /// Looks up user-facing messages by key from the TranslationRes.SourceLangue resources, in
        /// the current UI culture.
        /// </summary>
        ResourceManager lemanagerderesources = new ResourceManager(typeof(TranslationRes.SourceLangue));
        /// <summary>
        /// Lets the user pick a backup file and restores it into ladatabase. Without deverou, only
        /// .bak files are offered, and one is restored only when the code stored in its DESCRIPTION
        /// equals codeprotection. With deverou, .sql scripts are offered as well and no code check
        /// is made.
        /// </summary>
        public bool RestaureDatabase(string codeprotection, string nomduproduit, string ladatabase = "winshoedatabase", bool deverou=false)
        {
            bool resultatconnexion = false;
            try
            {
                // The folder sits at the root of the drive holding the executable. For example, an
                // exe in D:\Apps\Prog and a product name P give D:\P_Database_Backup.
                string backupFolder = System.IO.Path.GetPathRoot(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location)) + nomduproduit + @"_Database_Backup";


                OpenFileDialog op = new OpenFileDialog();
                op.DefaultExt = "*.*";
                // The deverou filter is a single entry that matches both .sql and .bak, so the
                // dialog shows both kinds at once.
                if (deverou)
                {
                    op.Filter = "SQL script documents (.sql),SQL Bak documents (.bak)|*.sql;*.bak";
                }
                else
                {
                    op.Filter = "SQL script documents (.bak)|*.bak";
                }
                op.InitialDirectory = backupFolder;

                // ShowDialog returns true only when a file was picked. On cancel, nothing is
                // restored and the result stays false.
                if (op.ShowDialog() == true)
                {
                    string extension = System.IO.Path.GetExtension(op.FileName);
                    // The wait cursor is set for the whole restore and cleared after both
                    // extension branches.
                    Mouse.OverrideCursor = Cursors.Wait;

                    if (extension.ToLower() == ".bak")
                    {
                        if (!deverou)

                        {
                            // InfoBackup returns "" when the header can't be read, so such a file
                            // restores only when codeprotection is also "".
                            if (InfoBackup(op.FileName) == codeprotection)
                            { resultatconnexion = RestaureDatabaseBak(op.FileName, ladatabase); }
                            else { MessageBox.Show(lemanagerderesources.GetString("bddverrou")); }
                        }
                        else
                        { resultatconnexion = RestaureDatabaseBak(op.FileName, ladatabase); }
                    }

                    //------------IMPORTER UNE BDD SQL DEVEROUILLAGE
                    if (extension.ToLower() == ".sql")
                    {
                        // A .sql file is restored by the script path, whose own version check
                        // applies instead of the protection code.
                        resultatconnexion = RestaureDatabaseSQLScript(op.FileName);
                    }

                    Mouse.OverrideCursor = null;
                }
            }
            catch
            {
                resultatconnexion = false;
            }
            return resultatconnexion;
        }
        /// <summary>
        /// Restores a .bak file over a database on this machine's instance, creating the database
        /// first if needed. Returns true only when the restore statement ran.
        /// </summary>
        public bool RestaureDatabaseBak(string adressedubakup, string nomdeladatabase = "winshoedatabase")
        {
            bool resultatconnexion = false;

            string oldpath = "";
            string localmachinename = Environment.MachineName;

            // CreerDatabase returns 1 or 2 once the database exists, and the restore needs a
            // database to connect to. It runs with silent false, so a newly created database is
            // announced before the restore.
            if (CreerDatabase(localmachinename, false, nomdeladatabase) > 0)
            {
                string connectionString = @" Data Source=" + localmachinename + @"\sqlteltenix0;Initial Catalog=" + nomdeladatabase + ";Integrated Security=SSPI;TrustServerCertificate=True;";

                try
                {

                    // Finds the folder of master.mdf by cutting the file path just before
                    // "master.mdf". For example, D:\Data\master.mdf gives D:\Data\, with the
                    // trailing backslash, so the new file names can be appended directly.
                    String selectquery = @" SELECT SUBSTRING(filename, 1, CHARINDEX(N'master.mdf', LOWER(filename)) - 1) " + Environment.NewLine +
                                    @"FROM master.dbo.sysdatabases" + Environment.NewLine +
                                    @"WHERE name = 'master';";

                    // SMO runs the restore script below, so its GO line is split off as a batch
                    // separator.
                    Server server2 = new Server(new ServerConnection(new SqlConnection(connectionString)));
                    SqlDataReader myReader = server2.ConnectionContext.ExecuteReader(selectquery);
                    if (myReader.HasRows)
                    {

                        while (myReader.Read())
                        {
                            oldpath = myReader.GetString(0);
                        }
                    }
                    myReader.Close();
                    string restorerequete = "";
                    // When the master folder is found, the data and log files are moved next to
                    // master's files. Otherwise, a fixed folder path is used.
                    if (oldpath != "")
                    {
                        // REPLACE lets the backup overwrite the existing database. MOVE takes the
                        // logical file names nomdeladatabase and nomdeladatabase_log, so a backup
                        // whose logical names differ fails here and is reported by the catch.
                        restorerequete = @"USE [master]" + Environment.NewLine +
                            "ALTER DATABASE " + QuoteIdentifier(nomdeladatabase) + @" SET SINGLE_USER WITH ROLLBACK IMMEDIATE" + Environment.NewLine +
                            "RESTORE DATABASE " + QuoteIdentifier(nomdeladatabase) + Environment.NewLine +
                            "FROM DISK='" + EscapeLiteral(adressedubakup) + "'" + Environment.NewLine +
                            "WITH" + Environment.NewLine +

                            "REPLACE," + Environment.NewLine +
                            "MOVE '" + EscapeLiteral(nomdeladatabase) + "' TO '" + EscapeLiteral(oldpath) + "Winshoedatabase.mdf'," + Environment.NewLine +
                            @"MOVE '" + EscapeLiteral(nomdeladatabase) + "_log' TO '" + EscapeLiteral(oldpath) + "Winshoedatabase_log.ldf'" + Environment.NewLine +
                            "ALTER DATABASE " + QuoteIdentifier(nomdeladatabase) + " SET MULTI_USER" + Environment.NewLine +
                            "GO";
                    }
                    else
                    {
                        // Same statement as above, except that the files go to the fixed data
                        // folder written in the script.
                        restorerequete = "USE [master]" + Environment.NewLine +
                            "ALTER DATABASE " + QuoteIdentifier(nomdeladatabase) + " SET SINGLE_USER WITH ROLLBACK IMMEDIATE" + Environment.NewLine +
                            "RESTORE DATABASE " + QuoteIdentifier(nomdeladatabase) + Environment.NewLine +
                            "FROM DISK='" + EscapeLiteral(adressedubakup) + "'" + Environment.NewLine +
                            "WITH" + Environment.NewLine +

                            "REPLACE," + Environment.NewLine +
                            "MOVE '" + EscapeLiteral(nomdeladatabase) + "' TO 'C:\\Program Files\\Microsoft SQL Server\\MSSQL11.SQLTELTENIX0\\MSSQL\\DATA\\Winshoedatabase.mdf'," + Environment.NewLine +
                            @"MOVE '" + EscapeLiteral(nomdeladatabase) + "_log' TO 'C:\\Program Files\\Microsoft SQL Server\\MSSQL11.SQLTELTENIX0\\MSSQL\\DATA\\Winshoedatabase_log.ldf'" + Environment.NewLine +
                            "ALTER DATABASE " + QuoteIdentifier(nomdeladatabase) + " SET MULTI_USER" + Environment.NewLine +
                            "GO";
                    }

                    // SINGLE_USER WITH ROLLBACK IMMEDIATE in the script disconnects other
                    // sessions, this method's own connection included, because USE master comes
                    // first. The closing SET MULTI_USER opens the database again.
                    server2.ConnectionContext.ExecuteNonQuery(restorerequete);

                    MessageBox.Show(lemanagerderesources.GetString("restaurreuss") + "!");
                    resultatconnexion = true;
                }

                catch (Exception ex)
                {
                    MessageBox.Show(lemanagerderesources.GetString("importerreur") + Environment.NewLine + ex.ToString());
                }



            }

            return resultatconnexion;
        }

        /// <summary>
        /// Reads one column of a winshoedatabase table on this machine's instance and returns it as
        /// text. Any exception reaches the caller.
        /// </summary>
        public string lirevaleur(string NomdelaTable, string NomdelaClef)
        {
            string targetdb = "winshoedatabase";
            string localmachinename = Environment.MachineName;
            string connectionString = @" Data Source=" + localmachinename + @"\sqlteltenix0;Initial Catalog=" + targetdb + ";Integrated Security=SSPI;TrustServerCertificate=True;";
            string valeurretour = "";
            // No WHERE clause is used, so every row is read. Table and column names are
            // bracket-quoted.
            string selectquery = @" SELECT " + QuoteIdentifier(NomdelaClef) + Environment.NewLine +
                            @"FROM " + QuoteIdentifier(NomdelaTable);


            SqlDataReader myReader = null;
            Server server2 = new Server(new ServerConnection(new SqlConnection(connectionString)));

            myReader = server2.ConnectionContext.ExecuteReader(selectquery);
            if (myReader.HasRows)
            {

                // Each row overwrites the previous value, so the last row read wins. An empty
                // table gives "", and a NULL gives "" through DBNull's ToString.
                while (myReader.Read())
                {
                    valeurretour = myReader.GetValue(0).ToString();
                }
            }
            myReader.Close();

            return valeurretour;

        }


        /// <summary>
        /// Reads the header of a backup file and returns the BackupDescription of the last backup
        /// set listed. This is the protection code that BackupDatabaseFormatBak writes.
        /// </summary>
        public string InfoBackup(string adressedubackup)
        {
            string targetdb = "winshoedatabase";
            string localmachinename = Environment.MachineName;
            string connectionString = @" Data Source=" + localmachinename + @"\sqlteltenix0;Initial Catalog=" + targetdb + ";Integrated Security=SSPI;TrustServerCertificate=True;";
            string valeurretour = "";
            // RESTORE HEADERONLY reads only the backup's header and changes no database. The file
            // path is quoted as a literal.
            string selectquery = @" RESTORE HEADERONLY " + Environment.NewLine +
                            @"FROM DISK= '" + EscapeLiteral(adressedubackup) + "'";

            Server server2 = new Server(new ServerConnection(new SqlConnection(connectionString)));
            try
            {
                SqlDataReader myReader = server2.ConnectionContext.ExecuteReader(selectquery);
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        // A NULL description comes back as "" through DBNull's ToString.
                        valeurretour = myReader["BackupDescription"].ToString();

                    }
                }
                myReader.Close();
            }
            catch (Exception ex)
            {
                // On failure the error is shown and "" is returned, which the code check in
                // RestaureDatabase then compares.
                MessageBox.Show(ex.ToString());
            }


            return valeurretour;

        }



        /// <summary>
        /// Sets one column to the same value in every row of a winshoedatabase table. Returns false
        /// on any exception, without a message.
        /// </summary>
        public bool changervaleurstring(string NomdelaTable, string NomdelaClef, string valeur)
        {
            bool statut = true;
            string localmachinename = Environment.MachineName;
            SqlConnection myConn = new SqlConnection();
            myConn.ConnectionString = @"Data Source=" + localmachinename + @"\sqlteltenix0;Initial Catalog=winshoedatabase;Integrated Security=SSPI;TrustServerCertificate=True;";
            // Identifiers can't be parameters, so they are bracket-quoted. The value itself is
            // sent as the @valeur parameter.
            string add_blocs = "UPDATE " + QuoteIdentifier(NomdelaTable) + " SET " + QuoteIdentifier(NomdelaClef) + " = @valeur";
            try
            {
                myConn.Open();
                SqlCommand myCommand = new SqlCommand(add_blocs, myConn);
                // A null value is sent as DBNull, so the column is set to SQL NULL.
                myCommand.Parameters.AddWithValue("@valeur", (object)valeur ?? DBNull.Value);
                myCommand.ExecuteNonQuery();

            }
            catch (Exception)
            {
                statut = false;
            }
            finally
            {
                if (myConn.State == ConnectionState.Open)
                {
                    myConn.Close();
                }
            }
            return statut;
        }


        /// <summary>
        /// Adds a nullable VARCHAR column to a table unless a column of that name already exists.
        /// Returns false and shows the error on failure.
        /// </summary>
        public bool ajoutcolonnetable(string nomdelatable, string nomdelacolonne, string longueurmaxstring)
        {
            bool statut = true;
            string localmachinename = Environment.MachineName;
            SqlConnection myConn = new SqlConnection();
            myConn.ConnectionString = @"Data Source=" + localmachinename + @"\sqlteltenix0;Initial Catalog=winshoedatabase;Integrated Security=SSPI;TrustServerCertificate=True;";
            // The existence test matches the table and column names through sysobjects and
            // syscolumns, without a schema. longueurmaxstring goes into VARCHAR(...) as given, so
            // "50" gives VARCHAR(50). Existing rows get NULL in the new column.
            string add_blocs = @"IF NOT EXISTS(select sysobjects.name, syscolumns.Name from syscolumns inner join sysobjects on syscolumns.id = sysobjects.id WHERE sysobjects.name = '" + EscapeLiteral(nomdelatable) + "' AND syscolumns.Name = '" + EscapeLiteral(nomdelacolonne) + "')ALTER TABLE " + QuoteIdentifier(nomdelatable) + " ADD " + QuoteIdentifier(nomdelacolonne) + " VARCHAR(" + longueurmaxstring + ") NULL";
            //-- Column doesn't exist, so add it
            try
            {
                myConn.Open();
                SqlCommand myCommand = new SqlCommand(add_blocs, myConn);
                myCommand.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "MyProgram", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                statut = false;
            }
            finally
            {
                if (myConn.State == ConnectionState.Open)
                {
                    myConn.Close();
                }
            }
            return statut;
        }

        /// <summary>
        /// Creates a table unless a user table with that name exists. Its single column is an
        /// identity key named after the table.
        /// </summary>
        public bool ajoutunetable(string nomdelatable)
        {
            bool statut = true;
            string localmachinename = Environment.MachineName;
            SqlConnection myConn = new SqlConnection();
            myConn.ConnectionString = @"Data Source=" + localmachinename + @"\sqlteltenix0;Initial Catalog=winshoedatabase;Integrated Security=SSPI;TrustServerCertificate=True;";
            // The key column is the table name plus "Id". For example, a table Client gets
            // [ClientId] int IDENTITY(1,1), numbered from 1 in steps of 1.
            string add_blocs = @"if NOT EXISTS(select name from sysobjects where type = 'U' and name = '" + EscapeLiteral(nomdelatable) + @"') CREATE TABLE " + QuoteIdentifier(nomdelatable) + @" (" + QuoteIdentifier(nomdelatable + "Id") + @" int IDENTITY(1,1) NOT NULL) ";
            //-- Table doesn't exist, so add it
            try
            {
                myConn.Open();
                SqlCommand myCommand = new SqlCommand(add_blocs, myConn);
                myCommand.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "MyProgram", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                statut = false;
            }
            finally
            {
                if (myConn.State == ConnectionState.Open)
                {
                    myConn.Close();
                }
            }
            return statut;
        }


        /// <summary>
        /// Fails when an index, a default or another constraint still depends on the column, since
        /// SQL Server refuses such a drop. The error is then shown and false is returned.
        /// </summary>
        public bool supprcolonnedanstable(string nomdelatable, string nomdelacolonne)
        {
            bool statut = false;
            string localmachinename = Environment.MachineName;
            SqlConnection myConn = new SqlConnection();
            myConn.ConnectionString = @"Data Source=" + localmachinename + @"\sqlteltenix0;Initial Catalog=winshoedatabase;Integrated Security=SSPI;TrustServerCertificate=True;";
            // This statement drops the column from the table. The method returns true when it
            // succeeds.
            string add_blocs = @"ALTER TABLE " + QuoteIdentifier(nomdelatable) + " DROP COLUMN " + QuoteIdentifier(nomdelacolonne);

            try
            {
                myConn.Open();
                SqlCommand myCommand = new SqlCommand(add_blocs, myConn);
                myCommand.ExecuteNonQuery();
                statut = true;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "supprcolonne", MessageBoxButton.OK, MessageBoxImage.Asterisk);
               
                
            }
            finally
            {
                if (myConn.State == ConnectionState.Open)
                {
                    myConn.Close();
                }
            }
            return statut;
        }


        /// <summary>
        /// Finds the data version in a .sql fill script. Returns -1 when no version line exists,
        /// and 0 when the version text on that line does not parse.
        /// </summary>
        public double versionbddscript(string adressescriptremplir)
        {
            // -1 stays only when no line matches. TryParse always writes its out value, so a
            // failed parse leaves 0.
            double valeurretour = -1;
            // The reader is opened outside the try, so a missing file throws to the caller.
            // RestaureDatabaseSQLScript catches that and shows its import error.
            System.IO.StreamReader file = new System.IO.StreamReader(adressescriptremplir);

            string line = "";
            try
            {
                while ((line = file.ReadLine()) != null)
                {
                    // The first line that inserts into BddversionSet and contains VALUES is the
                    // one used.
                    if (line != null && line.Contains("INSERT [dbo].[BddversionSet]") & line.Contains("VALUES"))
                    {
                        // Splitting on single quotes puts the text of the first quoted literal at
                        // index 1. For example, VALUES (1, N'2.5') gives "2.5".
                        string[] stateregundefined = line.Split(new char[] { '\'' });
                        if (stateregundefined.Length > 1)
                        {
                            // The invariant culture with AllowDecimalPoint reads "2.5" as 2.5 on
                            // any system locale. A sign or a thousands separator makes the parse
                            // fail.
                            double.TryParse(stateregundefined[1], NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out valeurretour);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }


            return valeurretour;
        }


        /// <summary>
        /// Restores from a .sql data script by rebuilding the schema and then running the script.
        /// Returns true only when the version matches and both steps succeed.
        /// </summary>
        public bool RestaureDatabaseSQLScript(string adressescriptremplir)
        {
            bool resultatconnexion = false;

            try
            {


                // The comparison is exact equality on doubles. A script whose version does not
                // parse gives 0, which matches an unset Versionactuellebdd.
                if (versionbddscript(adressescriptremplir) == Versionactuellebdd)
                {
                    string localmachinename = Environment.MachineName;
                    // The schema script is read from the scriptsqlcreertable folder next to the
                    // running assembly.
                    string addressescriptsql = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\scriptsqlcreertable\WinshoesEntityModel.edmx.sql";
                    // && ensures the fill script runs only after the schema script succeeded. Both
                    // run silently, so only the message on the next line is shown.
                    if (creertables(localmachinename, addressescriptsql, true) && remplirtablesfichier(localmachinename, adressescriptremplir, true))
                    {
                        MessageBox.Show(lemanagerderesources.GetString("restaurreuss") + "!");

                        resultatconnexion = true;

                    }
                }
                else { MessageBox.Show(lemanagerderesources.GetString("verionbddpb")); }


            }
            catch
            {
                MessageBox.Show(lemanagerderesources.GetString("importerreur"));
            }
            return resultatconnexion;
        }

        /// <summary>
        /// Asks for a target file under the product's backup folder, creating that folder first,
        /// and writes a .bak backup stamped with the protection code. A .sql data script is written
        /// instead only when deverrou is set and the chosen name ends in .sql.
        /// </summary>
        public void backupdatabase(string nomduproduit, string lecodeprotection, bool deverrou = false)
        {
            string path2 = "";
            // This is the same folder rule RestaureDatabase uses, so the open dialog starts where
            // backups are saved.
            string backupFolder = System.IO.Path.GetPathRoot(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)) + nomduproduit + @"_Database_Backup";

            if (!System.IO.Directory.Exists(backupFolder))
            {
                System.IO.Directory.CreateDirectory(backupFolder);
            }

            Microsoft.Win32.SaveFileDialog op = new Microsoft.Win32.SaveFileDialog();
            op.RestoreDirectory = true;
            op.InitialDirectory = backupFolder;
            op.DefaultExt = ".bak";
            op.Filter = "SQL Bak documents (.bak)|*.bak";
            if (op.ShowDialog() == true)
            {
                path2 = op.FileName;
                // The extension is checked in lower case, so a file named X.BAK also takes the
                // .bak path.
                if (System.IO.Path.GetExtension(path2).ToLower() == ".bak")
                {
                    BackupDatabaseFormatBak(path2, lecodeprotection);
                }
                if (deverrou && System.IO.Path.GetExtension(path2).ToLower() == ".sql")
                {
                    BackupDatabaseFormatSQLscript(path2);
                }
            }
        }


        /// <summary>
        /// Backs up winshoedatabase on this machine's instance to a .bak file and writes code into
        /// the backup's DESCRIPTION. An empty file name does nothing.
        /// </summary>
        public void BackupDatabaseFormatBak(string backupFileName = "", string code = "lecodeprotec")
        {
            string localmachinename = Environment.MachineName;


            // The target folder is created first, because BACKUP fails when the folder on disk
            // does not exist.
            if (backupFileName != "")
            {
                string path2 = System.IO.Path.GetDirectoryName(backupFileName);
                if (!System.IO.Directory.Exists(path2))
                {
                    System.IO.Directory.CreateDirectory(path2);
                }

                try
                {
                    string connectionString = @" Data Source=" + localmachinename + @"\sqlteltenix0;Initial Catalog=winshoedatabase;Integrated Security=SSPI;TrustServerCertificate=True;";

                    
                    string requetebackup = "";
                    // Whether or not the target file already exists, WITH FORMAT starts a new
                    // full media set that replaces what the file held. Both write code into
                    // DESCRIPTION, which is what
                    // InfoBackup later reads and RestaureDatabase compares with the protection
                    // code.
                    if (System.IO.File.Exists(backupFileName))
                    {
                        requetebackup = @"USE winshoedatabase;" + Environment.NewLine +
                                 @"GO" + Environment.NewLine +
                                  @"BACKUP DATABASE winshoedatabase" + Environment.NewLine +
                                 @"TO DISK = '" + EscapeLiteral(backupFileName) + "'" + Environment.NewLine +

                                 @"WITH FORMAT," + Environment.NewLine +
                                @"MEDIANAME = 'SQLServerBackups'," + Environment.NewLine +
                                       @"DESCRIPTION = '" + EscapeLiteral(code) + "'," + Environment.NewLine +
                                     @"NAME = 'Full Backup of winshoedatabase';" + Environment.NewLine +
                                     @"GO" + Environment.NewLine;
                    }
                    else
                    {
                        requetebackup = @"USE winshoedatabase;" + Environment.NewLine +
                                 @"GO" + Environment.NewLine +
                                  @"BACKUP DATABASE winshoedatabase" + Environment.NewLine +
                                 @"TO DISK = '" + EscapeLiteral(backupFileName) + "'" + Environment.NewLine +

                                 @"WITH FORMAT," + Environment.NewLine +
                                @"MEDIANAME = 'SQLServerBackups'," + Environment.NewLine +
                                       @"DESCRIPTION = '" + EscapeLiteral(code) + "'," + Environment.NewLine +
                                     @"NAME = 'Full Backup of winshoedatabase';" + Environment.NewLine +
                                     @"GO" + Environment.NewLine;
                    }



                    // SMO splits the statement at its GO lines, so USE and BACKUP run as separate
                    // batches.
                    Server server2 = new Server(new ServerConnection(new SqlConnection(connectionString)));
                    server2.ConnectionContext.ExecuteNonQuery(requetebackup);
                    MessageBox.Show(lemanagerderesources.GetString("backupok"));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(lemanagerderesources.GetString("probleme") + ex.ToString());
                }


            }

        }

        /// <summary>
        /// Writes the rows of every user table of winshoedatabase to a text file as T-SQL
        /// statements, without any schema. A file like this is what the .sql restore runs after
        /// creertables has rebuilt the tables.
        /// </summary>
        public void BackupDatabaseFormatSQLscript(string backupFileName = "")
        {

            if (backupFileName != "")
            {
                // CreateText replaces any existing file with an empty one before anything is
                // written.
                StreamWriter sw = System.IO.File.CreateText(backupFileName);
                //this reads the existing database, note autentication is Windows Autentication

                SqlConnection myConn;
                myConn = new SqlConnection();
                string localmachinename = Environment.MachineName;
                // The connection goes to master. The database is picked by name through SMO below.
                myConn.ConnectionString = @"Data Source=" + localmachinename + @"\sqlteltenix0;Initial Catalog=master;Integrated Security=SSPI;TrustServerCertificate=True;";

                Server srv;
                srv = new Server(new ServerConnection(myConn));
                string iDBIDSelectedValue = "winshoedatabase";
                Database winshoedatabase;
                winshoedatabase = srv.Databases[iDBIDSelectedValue];
                Scripter scptr;
                scptr = new Scripter(srv);
                // Only data is scripted, with no CREATE statements, so running the file needs the
                // tables to exist already.
                scptr.Options.ScriptData = true;
                scptr.Options.ScriptSchema = false;
                scptr.Options.ScriptDataCompression = false;
                scptr.Options.Statistics = false;
                sw.WriteLine(@"USE [" + iDBIDSelectedValue + "]");
                // Constraint checking is turned off at the top of the file, so inserts can run in
                // any table order and are not rejected by foreign keys.
                sw.WriteLine(@"EXEC sp_msforeachtable ""ALTER TABLE ? NOCHECK CONSTRAINT all""");
                foreach (Microsoft.SqlServer.Management.Smo.Table tb in winshoedatabase.Tables)
                {
                    if (!tb.IsSystemObject)
                    {
                        // EnumScript returns the script for the table one statement at a time.
                        // Each statement is written on its own line and flushed at once.
                        foreach (string s in scptr.EnumScript(new Microsoft.SqlServer.Management.Sdk.Sfc.Urn[] { tb.Urn }))
                        {//this is the write ot sql file
                            sw.WriteLine(s);
                            sw.Flush();
                        }
                    }
                }
                // The file ends by turning constraint checking back on for every table.
                sw.WriteLine(@"EXEC sp_msforeachtable ""ALTER TABLE ? CHECK CONSTRAINT all""");
                sw.Flush();

                sw.Dispose();

                MessageBox.Show(lemanagerderesources.GetString("backupok"));
            }

        }







        #region scriptsql
        /// <summary>
        /// Runs every .sql file in a folder against winshoedatabase, one file at a time. Returns
        /// true once all files have run, including when the folder holds none.
        /// </summary>
        public bool remplirtablesdossier(string nomduserveur, string adressedossierscriptsql, bool silent = false)
        {
            bool resultatconnexion = false;
            try
            {

                string connectionString = @" Data Source=" + nomduserveur + @"\sqlteltenix0;Initial Catalog=winshoedatabase;Integrated Security=SSPI;TrustServerCertificate=True;";

                // GetFiles does not guarantee any order, so the scripts must not depend on one
                // another's order. An exception stops the loop, and files already run stay
                // applied.
                DirectoryInfo dinfo = new DirectoryInfo(adressedossierscriptsql);

                //Get a list of all the .sql files
                FileInfo[] Files = dinfo.GetFiles("*.sql");
                //Looping to the list of files
                foreach (FileInfo file in Files)
                {
                    // Each file gets its own SMO Server and connection, and its GO separators are
                    // handled as in creertables.
                    FileInfo file2 = new FileInfo(file.FullName);
                    string script = file2.OpenText().ReadToEnd();
                    Microsoft.SqlServer.Management.Smo.Server server = new Microsoft.SqlServer.Management.Smo.Server(new ServerConnection(new SqlConnection(connectionString)));
                    server.ConnectionContext.ExecuteNonQuery(script);
                }

                if (!silent)
                {
                    MessageBox.Show("Tables remplies!", "Remplissage tables", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
                resultatconnexion = true;

            }
            catch (Exception ex)
            {
                MessageBox.Show("problème de remplissage" + ex.ToString());
            }
            return resultatconnexion;
        }



        /// <summary>
        /// Runs one T-SQL script file against winshoedatabase through SMO. Returns true when it
        /// ran, and shows the error and returns false otherwise.
        /// </summary>
        public bool remplirtablesfichier(string nomduserveur, string adressefichierscriptsql, bool silent = false)
        {
            bool resultatconnexion = false;
            try
            {

                string connectionString = @" Data Source=" + nomduserveur + @"\sqlteltenix0;Initial Catalog=winshoedatabase;Integrated Security=SSPI;TrustServerCertificate=True;";
                // The whole file is read into memory and sent as one script, which SMO splits at
                // its GO lines.
                string script = new System.IO.StreamReader(adressefichierscriptsql).ReadToEnd();
                Microsoft.SqlServer.Management.Smo.Server server = new Microsoft.SqlServer.Management.Smo.Server(new ServerConnection(new SqlConnection(connectionString)));
                server.ConnectionContext.ExecuteNonQuery(script);

                if (!silent)
                {
                    MessageBox.Show("Tables remplies!", "Remplissage tables", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
                resultatconnexion = true;

            }
            catch (Exception ex)
            {
                MessageBox.Show("problème de remplissage" + ex.ToString());
            }
            return resultatconnexion;
        }

        #endregion

        /// <summary>
        /// Wraps a name in square brackets and doubles each ], so a]b becomes [a]]b]. A null name
        /// becomes [].
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "[" + (name ?? "").Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Doubles each single quote for use inside a T-SQL string literal, so O'Neil becomes
        /// O''Neil. The caller adds the surrounding quotes, and null becomes "".
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return (value ?? "").Replace("'", "''");
        }




    }
}
