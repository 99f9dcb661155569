/*
 * Tests the static parametresactifs class. QuelDistri maps a numeric code to a distributor name,
 * and appliquercodesecu sets the branding state that the class keeps.
 */
using Personnalisation;
using Xunit;

namespace Winshoes.Tests
{
    public class PersonnalisationTests
    {
        [WindowsFact("parametresactifs tient des pinceaux WPF (PresentationCore), absents de Mono")]
        public void QuelDistriDonneLeDistributeurDuCode()
        {
            Assert.Equal("Teltenix", parametresactifs.QuelDistri(35));
            Assert.Equal("Torravex", parametresactifs.QuelDistri(82));
            // An unknown code such as 45 gives "--" instead of throwing.
            Assert.Equal("--", parametresactifs.QuelDistri(45));
        }

        [WindowsFact("parametresactifs tient des pinceaux WPF (PresentationCore), absents de Mono")]
        public void AppliquercodesecuChoisitLaMarque()
        {
            // The state is static, so each call overwrites what the previous one set; each assert
            // reads it right after the call it checks.
            parametresactifs.appliquercodesecu("82");
            Assert.Equal("Emotion", parametresactifs.NomProduitDistributeur);
            parametresactifs.appliquercodesecu("73");
            Assert.Equal("client", parametresactifs.Patienttitre);
            parametresactifs.appliquercodesecu("pas un code");
            Assert.Equal("client", parametresactifs.Patienttitre); // un code illisible ne change rien
            parametresactifs.appliquercodesecu("35");
            Assert.Equal("W-inshoe", parametresactifs.NomProduitDistributeur);
        }
    }
}
