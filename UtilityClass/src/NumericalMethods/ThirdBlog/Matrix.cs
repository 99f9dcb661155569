using System;

namespace NumericalMethods.ThirdBlog
{
    /// <summary>
    /// Matrix of doubles: product, transpose and solution of a square linear system,
    /// enough for a least-squares fit by the normal equations.
    /// </summary>
    public class Matrix
    {
        private readonly double[,] valeurs;

        private Matrix(double[,] valeurs)
        {
            this.valeurs = valeurs;
        }

        private int NbLignes { get { return valeurs.GetLength(0); } }
        private int NbColonnes { get { return valeurs.GetLength(1); } }

        /// <summary>
        /// Copy of a two-dimensional array.
        /// </summary>
        public static explicit operator Matrix(double[,] tableau)
        {
            return new Matrix((double[,])tableau.Clone());
        }

        /// <summary>
        /// Column vector (n x 1) of an array.
        /// </summary>
        public static explicit operator Matrix(double[] vecteur)
        {
            double[,] colonne = new double[vecteur.Length, 1];
            for (int i = 0; i < vecteur.Length; i++) colonne[i, 0] = vecteur[i];
            return new Matrix(colonne);
        }

        /// <summary>
        /// The elements read row by row: a column or row vector gives back its values.
        /// </summary>
        public static explicit operator double[](Matrix m)
        {
            double[] vecteur = new double[m.valeurs.Length];
            int k = 0;
            foreach (double v in m.valeurs) vecteur[k++] = v;
            return vecteur;
        }

        public Matrix Transpose()
        {
            double[,] t = new double[NbColonnes, NbLignes];
            for (int i = 0; i < NbLignes; i++)
                for (int j = 0; j < NbColonnes; j++)
                    t[j, i] = valeurs[i, j];
            return new Matrix(t);
        }

        public static Matrix operator *(Matrix a, Matrix b)
        {
            if (a.NbColonnes != b.NbLignes)
                throw new ArgumentException("Matrix sizes do not match for the product.");
            double[,] p = new double[a.NbLignes, b.NbColonnes];
            for (int i = 0; i < a.NbLignes; i++)
                for (int j = 0; j < b.NbColonnes; j++)
                {
                    double somme = 0;
                    for (int k = 0; k < a.NbColonnes; k++) somme += a.valeurs[i, k] * b.valeurs[k, j];
                    p[i, j] = somme;
                }
            return new Matrix(p);
        }

        /// <summary>
        /// Returns X such that this * X = b (this square, b with as many rows), by Gaussian
        /// elimination with partial pivoting. Throws SingularMatrixException when a pivot is
        /// zero at the precision of its row.
        /// </summary>
        public Matrix SolveFor(Matrix b)
        {
            int n = NbLignes;
            if (NbColonnes != n || b.NbLignes != n)
                throw new ArgumentException("SolveFor needs a square matrix and a right-hand side with as many rows.");
            int m = b.NbColonnes;
            double[,] a = (double[,])valeurs.Clone();
            double[,] x = (double[,])b.valeurs.Clone();

            // Largest magnitude of each row: a pivot is compared with the scale of its own row,
            // so a system whose unknowns have very different scales is not taken for singular.
            double[] echelle = new double[n];
            for (int i = 0; i < n; i++)
                for (int j = 0; j < n; j++) echelle[i] = Math.Max(echelle[i], Math.Abs(a[i, j]));

            for (int c = 0; c < n; c++)
            {
                int pivot = c;
                for (int i = c + 1; i < n; i++)
                    if (Math.Abs(a[i, c]) > Math.Abs(a[pivot, c])) pivot = i;
                if (Math.Abs(a[pivot, c]) <= 1e-12 * echelle[pivot])
                    throw new SingularMatrixException();
                if (pivot != c)
                {
                    for (int j = 0; j < n; j++) { double t = a[c, j]; a[c, j] = a[pivot, j]; a[pivot, j] = t; }
                    for (int j = 0; j < m; j++) { double t = x[c, j]; x[c, j] = x[pivot, j]; x[pivot, j] = t; }
                    double e = echelle[c]; echelle[c] = echelle[pivot]; echelle[pivot] = e;
                }
                for (int i = c + 1; i < n; i++)
                {
                    double f = a[i, c] / a[c, c];
                    if (f == 0) continue;
                    for (int j = c; j < n; j++) a[i, j] -= f * a[c, j];
                    for (int j = 0; j < m; j++) x[i, j] -= f * x[c, j];
                }
            }
            for (int c = n - 1; c >= 0; c--)
                for (int j = 0; j < m; j++)
                {
                    double somme = x[c, j];
                    for (int k = c + 1; k < n; k++) somme -= a[c, k] * x[k, j];
                    x[c, j] = somme / a[c, c];
                }
            return new Matrix(x);
        }
    }
}
