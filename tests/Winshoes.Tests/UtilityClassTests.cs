/*
 * Tests helpers from Utility_Class: hex decoding, an AES round trip, moving averages, and
 * IniRead's conversion of a patient INI file into fifteen fields.
 */
using System;
using System.IO;
using System.Text;
using Utility_Class;
using Xunit;

namespace Winshoes.Tests
{
    public class UtilityClassTests
    {
        [Fact]
        public void HextodoubleLitTroisEntiersSignesALEchelle1e5()
        {
            // Each group of eight hex digits is one signed 32-bit value divided by 100000.
            // 000186A0 is 100000, giving 1.0, and 000000FA is 250, giving 0.0025.
            double[] v = GeneralMethods.hextodouble("000186A0FFFE7960000000FA");
            Assert.Equal(new[] { 1.0, -1.0, 0.0025 }, v);
        }

        [Fact]
        public void AesChiffreEtDechiffre()
        {
            byte[] cle = new byte[32], iv = new byte[16];
            for (int i = 0; i < cle.Length; i++) cle[i] = (byte)(i * 7);
            byte[] chiffre = GeneralMethods.EncryptStringToBytes_Aes("semelle n°12", cle, iv);

            Assert.NotEqual(Encoding.UTF8.GetBytes("semelle n°12"), chiffre);
            Assert.Equal("semelle n°12", GeneralMethods.DecryptStringFromBytes_Aes(chiffre, cle, iv));
            // An empty plaintext is refused with ArgumentNullException rather than encrypted.
            Assert.Throws<ArgumentNullException>(() => GeneralMethods.EncryptStringToBytes_Aes("", cle, iv));
        }

        [Fact]
        public void MoyennesGlissantes()
        {
            Assert.Equal(3.0, GeneralMethods.moyenne(new double[] { 1, 2, 6 }));

            // Une rampe reste une rampe après la double passe (compensation des bords).
            double[] rampe = new double[150];
            for (int i = 0; i < rampe.Length; i++) rampe[i] = i;
            // A centred average leaves a straight line unchanged, so matching to 6 places at every
            // index, the ends included, shows the edge handling keeps the ramp straight.
            double[] lisse = (double[])GeneralMethods.moymob2pass((double[])rampe.Clone(), 10);
            for (int i = 0; i < rampe.Length; i++) Assert.Equal(i, lisse[i], 6);

            // Passe simple : moyenne des paramètres échantillons, recentrée ; les bords restent.
            double[] marche = new double[20];
            for (int i = 10; i < 20; i++) marche[i] = 10;
            // The input steps from 0 to 10 at index 10 and the window is 4, so index 10 gets (0 +
            // 10 + 10 + 10) / 4 = 7.5.
            double[] m1 = (double[])GeneralMethods.moymob1pass(marche, 4);
            Assert.Equal(0, m1[0]);
            Assert.Equal(7.5, m1[10]); // moyenne de 9..12
            Assert.Equal(10, m1[17]); // fin du tableau : moyenne de 16..19, pas 0
        }

        [WindowsFact("IniRead appelle GetPrivateProfileSection de kernel32, que Mono n'a pas")]
        public void IniReadConvertRemplitLesQuinzeCases()
        {
            string fichier = Path.Combine(Path.GetTempPath(), "couplage_test.ini");
            // The file is written with Encoding.Default, the ANSI code page, and holds a [Patient]
            // and a [DossierMedical] section.
            File.WriteAllText(fichier, "[Patient]\r\nNom=Durand\r\nPrenom=Marie\r\nDateNaissance=19800315\r\nremarque=a##b\r\n[DossierMedical]\r\nPoids=60\r\nPointure=38\r\n", Encoding.Default);

            string[] champs = IniRead.Convert(fichier);

            Assert.Equal(15, champs.Length);
            // Index 0 comes out "M" and index 9 empty, though the file sets neither. DateNaissance
            // 19800315 comes out as 15/03/1980, and "##" in remarque becomes a line break.
            Assert.Equal("M", champs[0]);
            Assert.Equal("Durand", champs[1]);
            Assert.Equal("15/03/1980", champs[3]);
            Assert.Equal("60", champs[5]);
            Assert.Equal("38", champs[7]);
            Assert.Equal("a\r\nb", champs[14]);
            Assert.Equal("", champs[9]);
        }
    }
}
