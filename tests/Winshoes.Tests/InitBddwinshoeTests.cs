/*
 * Tests the console Program methods that rewrite the desktop application's configuration file.
 * They work on real files next to the test assembly. The constructor copies the application's
 * App.config over Winshoes_wpf.exe.config and writes an empty Winshoes_wpf.exe, so
 * ConfigurationManager.OpenExeConfiguration can open that configuration. Dispose deletes both
 * files, and xunit builds one instance per test, so each test starts from a fresh copy. One test
 * checks the connection string rewritten for this machine and encrypted, twice in a row. The other
 * checks the distributor value written into applicationSettings.
 */
using System;
using System.Configuration;
using System.IO;
using System.Xml;
using InitBdd_winshoe;
using Xunit;

namespace Winshoes.Tests
{
    // Les méthodes de la console cherchent Winshoes_wpf.exe et sa configuration à côté de leur assemblage
    // (sa copie d'ombre sous xunit) : chaque test y pose une copie de l'App.config de 010 et un exécutable vide.
    public class InitBddwinshoeTests : IDisposable
    {
        /// <summary>
        /// Location gives the assembly as actually loaded, which may be a shadow copy, whereas the
        /// constructor uses CodeBase to reach the build output.
        /// </summary>
        private static readonly string dossier = Path.GetDirectoryName(typeof(Program).Assembly.Location);
        private readonly string exe = Path.Combine(dossier, "Winshoes_wpf.exe");
        private readonly string config = Path.Combine(dossier, "Winshoes_wpf.exe.config");

        public InitBddwinshoeTests()
        {
            string sortie = Path.GetDirectoryName(new Uri(typeof(Program).Assembly.CodeBase).LocalPath);
            // From the build output folder, three levels up and then Winshoes_wpf/src hold the
            // source App.config; overwrite is true so a file left by an earlier run does not make
            // the copy fail.
            File.Copy(Path.Combine(sortie, "..", "..", "..", "Winshoes_wpf", "src", "App.config"), config, true);
            // The re-reads below open the configuration through this path, so the file has to
            // exist; its content is never read.
            File.WriteAllBytes(exe, new byte[0]);
        }

        public void Dispose()
        {
            File.Delete(exe);
            File.Delete(config);
        }

        [Fact]
        public void ModifconfigwishoePointeLaChaineSurCetteMachineEtProtegeLaSection()
        {
            // The instance is tied to this machine's name and the password to Program.Newmdp, so
            // the expected text follows whatever that property holds.
            string attendu = "data source=" + Environment.MachineName + "\\sqlteltenix0;initial catalog=winshoedatabase;user id=sa;password=" + Program.Newmdp + ";";

            Assert.True(Program.Modifconfigwishoe(Environment.MachineName));

            string brut = File.ReadAllText(config);
            // The raw file must name the DPAPI provider and no longer show the instance name,
            // which shows the section is stored encrypted and not just rewritten.
            Assert.Contains("configProtectionProvider=\"DataProtectionConfigurationProvider\"", brut);
            Assert.DoesNotContain("sqlteltenix0", brut);
            var relue = ConfigurationManager.OpenExeConfiguration(exe).ConnectionStrings;
            Assert.True(relue.SectionInformation.IsProtected);
            Assert.Contains(attendu, relue.ConnectionStrings["WinshoedatabaseEntities1"].ConnectionString);

            // Un second passage sur la section déjà protégée la garde chiffrée et lisible.
            Assert.True(Program.Modifconfigwishoe(Environment.MachineName));
            // Reopened from disk so the checks read what the second call wrote, not a
            // configuration object already in memory.
            relue = ConfigurationManager.OpenExeConfiguration(exe).ConnectionStrings;
            Assert.True(relue.SectionInformation.IsProtected);
            Assert.Contains(attendu, relue.ConnectionStrings["WinshoedatabaseEntities1"].ConnectionString);
        }

        [Fact]
        public void ModifdistribwishoeEcritLeDistributeurDansApplicationSettings()
        {
            Program.Modifdistribwishoe("torravex");

            var doc = new XmlDocument();
            doc.Load(config);
            Assert.Equal("torravex", doc.SelectSingleNode("configuration/applicationSettings/Winshoes_wpf.Properties.Settings/setting[@name='distributeur']/value").InnerText);
            // The userSettings value from the copied App.config is checked to show that writing
            // the distributor left the rest of the file in place.
            Assert.Equal("Admin", doc.SelectSingleNode("configuration/userSettings/Winshoes_wpf.Properties.Settings/setting[@name='identifiantdefaut']/value").InnerText);
        }
    }
}
