/*
 * Tests the Matrix solver behind the least-squares fit: exact recovery of a cubic from noiseless
 * samples, a row swap on a zero pivot, and SingularMatrixException on dependent rows.
 */
using NumericalMethods.ThirdBlog;
using Xunit;

namespace Winshoes.Tests
{
    public class MatrixTests
    {
        // Les équations normales de MainWinshoe.Regress : (Zt Z) a = Zt y, une colonne par puissance de t.
        private static double[] Moindrescarres(int nbpoints, double[] coefs)
        {
            double[,] z = new double[nbpoints, 4];
            double[] y = new double[nbpoints];
            for (int k = 0; k < nbpoints; k++)
            {
                // Samples sit at t = 0, 0.01, 0.02 and so on, so with 500 points t reaches 4.99;
                // the columns hold 1, t, t² and t³.
                double t = k * 0.01;
                for (int j = 0; j < 4; j++) z[k, j] = System.Math.Pow(t, j);
                y[k] = coefs[0] + coefs[1] * t + coefs[2] * t * t + coefs[3] * t * t * t;
            }
            Matrix matz = (Matrix)z;
            Matrix transp = matz.Transpose();
            // The 4×4 normal matrix is solved against Zᵗy, and the one-column result is cast back
            // to an array of the four coefficients.
            return (double[])(transp * matz).SolveFor(transp * (Matrix)y);
        }

        [Fact]
        public void UneCubiqueParDesPointsExactsRendSesCoefficients()
        {
            double[] coefs = { 5, -2, 0.3, -0.01 };
            double[] a = Moindrescarres(500, coefs);
            for (int j = 0; j < 4; j++) Assert.Equal(coefs[j], a[j], 6);
        }

        [Fact]
        public void UnPivotNulEchangeLesLignes()
        {
            Matrix m = (Matrix)new double[,] { { 0, 2 }, { 3, 1 } };
            // The first pivot is 0, so the rows must swap: 3x + y = 5 and 2y = 4 give y = 2, then
            // x = 1.
            Assert.Equal(new double[] { 1, 2 }, (double[])m.SolveFor((Matrix)new double[] { 4, 5 }));
        }

        [Fact]
        public void UnSystemeSingulierLeveSingularMatrixException()
        {
            Matrix lignesliees = (Matrix)new double[,] { { 1, 2 }, { 2, 4 } };
            // The second row is twice the first, so the determinant is 1·4 − 2·2 = 0.
            Assert.Throws<SingularMatrixException>(() => lignesliees.SolveFor((Matrix)new double[] { 1, 2 }));
            // Trois échantillons ne fixent pas les quatre coefficients d'une cubique.
            Assert.Throws<SingularMatrixException>(() => Moindrescarres(3, new double[] { 1, 1, 1, 1 }));
        }
    }
}
