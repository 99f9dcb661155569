/*
 * Tests two parts of ZalvaNex's database layer without a server. versionbddscript reads the
 * version from a SQL script's BddversionSet insert. The embedded Entity Framework model must map
 * entities, keys and associations to the expected columns. The model test builds an
 * EntityConnection from the resource metadata and only generates SQL with ToTraceString.
 */
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.IO;
using System.Linq;
using Xunit;
using ZalvaNex;

namespace Winshoes.Tests
{
    public class ZalvaNexTests
    {
        [WindowsFact("versionbddscript affiche ses erreurs par MessageBox : WPF manque sous Mono")]
        public void VersionbddscriptLitLaVersionDeLaLigneBddversionSet()
        {
            var util = new UtilitairesBDD();
            string script = Path.GetTempFileName();
            try
            {
                File.WriteAllLines(script, new[] {
                    "INSERT [dbo].[PraticienSet] ([Identifiant]) VALUES (N'Admin')",
                    "INSERT [dbo].[BddversionSet] ([Id], [Version], [IDcode]) VALUES (1, N'1.02', N'035')" });
                // The Version value N'1.02' gives 1.02; a script with no BddversionSet insert
                // gives -1.
                Assert.Equal(1.02, util.versionbddscript(script));

                File.WriteAllLines(script, new[] { "INSERT [dbo].[PraticienSet] ([Identifiant]) VALUES (N'Admin')" });
                Assert.Equal(-1, util.versionbddscript(script));
            }
            finally { File.Delete(script); }

            // Le script de départ livré à côté de l'assemblage porte la version attendue par le logiciel.
            string livre = Path.Combine(Path.GetDirectoryName(new System.Uri(typeof(UtilitairesBDD).Assembly.CodeBase).LocalPath), "scriptsqlremplirtable", "BDDexemple.sql");
            // The path comes from CodeBase, the build output folder, where the
            // scriptsqlremplirtable folder is expected to sit.
            Assert.Equal(1.03, util.versionbddscript(livre));
        }

        [Fact]
        public void LeModeleEmbarqueRelieLesEntitesAuxColonnes()
        {
            // Même forme que la chaîne WinshoedatabaseEntities1 des fichiers de configuration ; aucun serveur n'est ouvert.
            var connexion = new EntityConnection("metadata=res://*/WinshoesEntityModel.csdl|res://*/WinshoesEntityModel.ssdl|res://*/WinshoesEntityModel.msl;"
                + "provider=System.Data.SqlClient;provider connection string=\"data source=MACHINE\\sqlteltenix0;initial catalog=winshoedatabase\"");
            using (var contexte = new ObjectContext(connexion))
            {
                // Navigating from DataSet through MesureSet and ExamenSet to PatientSet forces
                // joins, so the trace must name the foreign-key columns the store mapping defines.
                string sql = ((ObjectQuery<DataSet>)contexte.CreateObjectSet<DataSet>()
                    .Where(d => d.MesureSet.ExamenSet.PatientSet.Nom == "x")).ToTraceString();
                Assert.Contains("[MesureSet_MesureId]", sql);
                Assert.Contains("[PatientSet_PatientId]", sql);

                // Effacer un patient, un examen ou une mesure efface ce qui en dépend.
                Assert.Equal("Cascade Cascade Cascade", string.Join(" ",
                    contexte.MetadataWorkspace.GetItems<AssociationType>(DataSpace.CSpace).Select(a => a.AssociationEndMembers[0].DeleteBehavior)));

                // Semelle's key maps to the column [SemelleSetId], so a filter on Id must be
                // translated to that name.
                Assert.Contains("[SemelleSetId]", ((ObjectQuery<Semelle>)contexte.CreateObjectSet<Semelle>().Where(s => s.Id == 1)).ToTraceString());
            }
        }
    }
}
