using System.Resources;
using Xunit;

namespace Winshoes.Tests
{
    public class TranslationResTests
    {
        [Fact]
        public void SourceLangueDonneLesTextesDesMessages()
        {
            // Comme les fenêtres : un ResourceManager sur la classe SourceLangue.
            var lemanagerderesources = new ResourceManager(typeof(TranslationRes.SourceLangue));
            // Message de UtilitairesBDD.RestaureDatabaseSQLScript quand la restauration réussit.
            Assert.Equal("Restauration de la base de données réussie !", lemanagerderesources.GetString("restaurreuss") + "!");
            // Titre d'axe du système d'unités "metriquesi" (FonctionsCommunes.unitefonctionsystunite).
            Assert.Equal("Pression (Pa)", lemanagerderesources.GetString("forcepascal"));
        }
    }
}
