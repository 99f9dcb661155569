/*
 * Tests Winshoe's decoding of insole data in four parts: binary frames pulled out of a noisy byte
 * stream, offset subtraction with clamping, the battery percentage, and ASCII lines split across
 * reception buffers. Trame builds a binary frame from a counter and nine values, so the expected
 * results can be read straight from each call.
 */
using System.Collections.Generic;
using Xunit;
using ZendeRia;

namespace Winshoes.Tests
{
    public class ZendeRiaTests
    {
        // Trame binaire de 24 octets : 0x02, compteur 32 bits gros-boutiste, 9 valeurs 16 bits, 0x03.
        static List<byte> Trame(int compteur, params short[] valeurs)
        {
            // The shifts take the counter most significant byte first, and the cast keeps only the
            // low 8 bits, so 7 becomes 0, 0, 0, 7.
            var t = new List<byte> { 2, (byte)(compteur >> 24), (byte)(compteur >> 16), (byte)(compteur >> 8), (byte)compteur };
            // Each value goes high byte then low byte, so 4000 is written as 0x0F, 0xA0.
            foreach (short v in valeurs) { t.Add((byte)(v >> 8)); t.Add((byte)v); }
            t.Add(3);
            return t;
        }

        [Fact]
        public void TraitementbinaireDecodeLesTramesApresLeBruit()
        {
            var ws = new Winshoe(1);
            // The noise byte 0x55 and a stray end byte 0x03 come before the first start byte and
            // must be skipped.
            var flux = new List<byte> { 0x55, 0x03 };
            flux.AddRange(Trame(7, 100, 5, 4000, 0, 0, 0, 0, 0, 250));
            flux.AddRange(Trame(8, 1, 2, 3, 4, 5, 6, 7, 8, 9));
            // The trailing start byte with nothing after it must not produce a third frame.
            flux.Add(2); // début de trame incomplète

            List<double[]> trames = ws.traitementbinaire(flux);

            Assert.Equal(2, trames.Count);
            // The counter comes first, then the nine values. 5 becomes 0 because it is under 10,
            // while 100, 4000 and 250 pass unchanged.
            Assert.Equal(new double[] { 7, 100, 0, 4000, 0, 0, 0, 0, 0, 250 }, trames[0]);
            Assert.Equal(8, trames[1][0]);
            Assert.Equal(0, trames[1][9]); // valeurs sous 10 ramenées à 0
        }

        [Fact]
        public void TraitementbinaireSoustraitLoffsetEtBorneAZero()
        {
            var ws = new Winshoe(2);
            // Offsets are indexed by channel. The first value, 300, minus 50 gives 250, and the
            // second, 300 minus 500, is clamped to 0 instead of going negative.
            ws.leregistreSemelle.Offsets[0] = 50;
            ws.leregistreSemelle.Offsets[1] = 500;

            double[] trame = ws.traitementbinaire(Trame(1, 300, 300, 0, 0, 0, 0, 0, 0, 0))[0];

            Assert.Equal(250, trame[1]);
            Assert.Equal(0, trame[2]);
            Assert.Equal(9, ws.indexdebvoie);

            // Pleine échelle : la valeur brute 4095 se lit 4095, pas 0.
            Assert.Equal(4095, ws.traitementbinaire(Trame(2, 0, 0, 4095, 0, 0, 0, 0, 0, 0))[0][3]);
        }

        [Fact]
        public void CalculniveaubatterieDonneLePourcentage()
        {
            var ws = new Winshoe(1);
            // The percentage runs linearly from VALMINBATT to VALMAXBATT. The minimum gives 0, the
            // maximum 100, and 2825 sits halfway, giving 50.
            ws.calculniveaubatterie(Winshoe.VALMINBATT);
            Assert.Equal(0, ws.leregistreWinshoe.NiveauBatterie);
            ws.calculniveaubatterie(2825);
            Assert.Equal(50, ws.leregistreWinshoe.NiveauBatterie);
            ws.calculniveaubatterie(Winshoe.VALMAXBATT);
            Assert.Equal(100, ws.leregistreWinshoe.NiveauBatterie);
        }
    
        [Fact]
        public void TraitementasciiGardeLesLignesCompletesEtLitLaBatterie()
        {
            var ws = new Winshoe(1);
            // The second frame is split across the two buffers after "TC_;2;1", so the buffers
            // must be joined before lines are cut. The "status ok" line has no TC_ prefix, and the
            // unfinished "TC_;3;incomplete" is left out.
            var tampons = new List<string>
            {
                "TC_;1;10;20;30;40;50;60;70;80;90;2825;0\r\nstatus ok\r\nTC_;2;1",
                "1;21;31;41;51;61;71;81;91;3130;0\r\nTC_;3;incomplete"
            };

            List<string> lignes = ws.traitementascii(tampons);

            // The lines come back without their TC_; prefix but keep the trailing \r. The battery
            // reading 3130 in the last complete line gives 100.
            Assert.Equal(new[] { "1;10;20;30;40;50;60;70;80;90;2825;0\r", "2;11;21;31;41;51;61;71;81;91;3130;0\r" }, lignes);
            Assert.Equal(100, ws.leregistreWinshoe.NiveauBatterie);
        }
    }
}
