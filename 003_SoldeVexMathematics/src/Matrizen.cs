/*
 * Provides dense, packed and banded matrix routines for normal equations such as
 * LineareRegression's. The dense path is CholeskyInverse(double[,], n): Cholesky writes the lower
 * factor L into A and zeroes the upper part, UdmInverse turns L into L⁻¹ in place, and UdmBildeAAT
 * forms (L⁻¹)ᵀL⁻¹, which is the inverse of the input, and mirrors it into both triangles. The
 * Multiply and BildeATA overloads build normal equations. The packed and banded routines index
 * from 1 and store only triangle or band elements.
 */
using System;

namespace SoldeVex.Mathematics
{
    public class Matrizen
    {
        /// <summary>
        /// Computes A·B, with A of size m×n and B of size n×k, so the result is m×k.
        /// </summary>
        public static double[,] Multiply(double[,] A, double[,] B, int m, int n, int k)
        {
            double[,] C = new double[m, k];

            for (int i = 0; i < m; ++i)
                for (int j = 0; j < k; ++j)
                    for (int l = 0; l < n; ++l)
                        C[i, j] += A[i, l] * B[l, j];

            return C;
        }

        public static double[,] Multiply(double[,] A, double[,] B, int n)
        {
            return Multiply(A, B, n, n, n);
        }


        /// <summary>
        /// Although A is m×n, the method returns AᵀY of length n by reading A column by column.
        /// LineareRegression relies on this for Aᵀh and, with a symmetric matrix, for Q·q.
        /// </summary>
        public static double[] Multiply(double[,] A, double[] Y, int n, int m)
        {
            double[] ATY = new double[n];

            for (int i = 0; i < n; ++i)
            {
                double sum = 0.0;
                for (int j = 0; j < m; ++j)
                    sum += A[j, i] * Y[j];

                ATY[i] = sum;
            }

            return ATY;
        }

        /// <summary>
        /// Weighted form AᵀPY, with P as the diagonal of a weight matrix and one weight per row of
        /// A.
        /// </summary>
        public static double[] Multiply(double[,] A, double[] P, double[] Y, int n, int m)
        {
            double[] ATY = new double[n];

            for (int i = 0; i < n; ++i)
            {
                double sum = 0.0;
                for (int j = 0; j < m; ++j)
                    sum += A[j, i] * P[j] * Y[j];

                ATY[i] = sum;
            }

            return ATY;
        }

        /// <summary>
        /// Returns the n×n product AᵀA for an m×n A. Only entries with k ≥ i are summed, and each
        /// is mirrored because the product is symmetric.
        /// </summary>
        public static double[,] BildeATA(double[,] A, int m, int n)
        {
            double[,] Q = new double[n, n];

            for (int i = 0; i < n; ++i)
            {
                for (int k = i; k < n; ++k)
                {
                    double sum = 0.0;
                    for (int j = 0; j < m; ++j)
                        sum += A[j, i] * A[j, k];

                    Q[i, k] = Q[k, i] = sum;
                }
            }

            return Q;
        }

        public static double[,] BildeATA(double[,] A, double[] P, int m, int n)
        {
            double[,] Q = new double[n, n];

            for (int i = 0; i < n; ++i)
            {
                for (int k = i; k < n; ++k)
                {
                    double sum = 0.0;
                    for (int j = 0; j < m; ++j)
                        sum += A[j, i] * P[j] * A[j, k];

                    Q[i, k] = Q[k, i] = sum;
                }
            }

            return Q;
        }

        /// <summary>
        /// Replaces a lower triangular L in A by L·Lᵀ: entry (i,k) with k ≥ i sums A[i,j]·A[k,j]
        /// over j ≤ i, and the upper triangle is then mirrored down.
        /// </summary>
        public static void UdmBildeATA(double[,] A, int n)
        {
            for (int i = 0; i < n; ++i)
            {
                double d_chol;

                // k runs downward so that A[i,i], which every product in row i reads, is
                // overwritten last. Counting upward would feed the new diagonal into the remaining
                // entries of the row.
                for (int k = n - 1; k >= i; --k)
                {
                    d_chol = 0.0;
                    for (int j = 0; j <= i; ++j)
                        d_chol += A[i, j] * A[k, j];

                    A[i, k] = d_chol;
                }
            }

            for (int i = 0; i < n; ++i)
            {
                for (int k = i + 1; k < n; ++k)
                {
                    A[k, i] = A[i, k];
                }
            }
        }


        /// <summary>
        /// Replaces a lower triangular M in A by MᵀM: entry (i,k) with k ≥ i sums A[j,i]·A[j,k]
        /// over rows j ≥ k, where both factors are non-zero. Reads stay on or below the diagonal
        /// and writes stay on or above it, and each diagonal entry is read before it is written, so
        /// working in place gives consistent results.
        /// </summary>
        public static void UdmBildeAAT(double[,] A, int n)
        {
            for (int i = 0; i < n; ++i)
            {
                double d_chol;

                for (int k = n - 1; k >= i; --k)
                {
                    d_chol = 0.0;
                    for (int j = k; j < n; ++j)
                        d_chol += A[j, i] * A[j, k];

                    A[i, k] = d_chol;
                }
            }

            for (int i = 0; i < n; ++i)
            {
                for (int k = i + 1; k < n; ++k)
                {
                    A[k, i] = A[i, k];
                }
            }
        }

        /// <summary>
        /// Turns a symmetric positive definite A into its inverse in place, reading only the lower
        /// triangle of the input. When it returns false, A holds a partial factor, not the input.
        /// </summary>
        public static bool CholeskyInverse(double[,] A, int n)
        {
            if (Cholesky(A, n))
            {
                UdmInverse(A, n);
                UdmBildeAAT(A, n);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Maps a 1-based row i ≥ column j to a 0-based index in a lower triangle packed row by
        /// row: IN(1,1) = 0, IN(2,1) = 1, IN(2,2) = 2, IN(3,1) = 3.
        /// </summary>
        private static int IN(int i, int j)
        {
            return i * (i - 1) / 2 + j - 1;
        }

        /// <summary>
        /// Works in place on a packed matrix addressed through IN, taking n pivot steps while rows
        /// run up to ng. It returns false as soon as a pivot's magnitude is below 1e-10, leaving
        /// mat partly transformed.
        /// </summary>
        public static bool UdmInverse(double[] mat, int n, int ng)
        {
            //------------------------------------------------------------------
            // 1.	Invertierung der Cholesky-Faktoren nach Banachietche
            //		    M(n) --> M(n)-1  mit  n´ = N*(N+1)/2
            //------------------------------------------------------------------

            for (int k = 1; k <= n; k++)
            {
                int j = IN(k, k);
                double pkt = mat[j];
                if (Math.Abs(pkt) < 1.0E-10)
                    return false;

                // Setting the pivot slot to 1 before the column division leaves 1/pivot there;
                // later steps read that value as mat[j].
                mat[j] = 1.0;

                for (int i = k; i <= ng; i++)
                {
                    mat[IN(i, k)] /= pkt;
                }

                for (int l = 1; l <= ng; l++)
                {
                    if (l != k)
                    {
                        if (l < k)
                            pkt = mat[IN(k, l)];
                        else
                            pkt = mat[IN(l, k)] / mat[j];

                        for (int i = l; i <= ng; i++)
                        {
                            if (k < i)
                            {
                                mat[IN(i, l)] = mat[IN(i, l)] - pkt * mat[IN(i, k)];
                            }
                            else if (k == i)
                            {
                                mat[IN(i, l)] = -pkt * mat[j];
                            }
                            else
                            {
                                mat[IN(i, l)] = mat[IN(i, l)] + pkt * mat[IN(k, i)] * mat[j];
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Banded variant with indices starting at 1. mat holds the upper band of a symmetric
        /// matrix row after row and is overwritten by its factor: iu is the order, full rows hold
        /// ib elements with the diagonal first, and each of the last ib − 1 rows is one element
        /// shorter. modus selects the steps: 1 factor only, 2 factor and solve abv, 3 factor, solve
        /// and build Qxx, 4 factor and Qxx, 5 Qxx from an existing factor, 6 solve and Qxx from an
        /// existing factor.
        /// </summary>
        public static bool CholeskyInverse(double[] mat, double[] abv, double[] hv, int ib, int iu, int modus)
        {
            if (modus < 1 || modus > 6)
                return false;

            int ib1 = ib - 1;
            // k3 is the 1-based index of the last element, the final diagonal: iu − ib + 1 full
            // rows of ib elements plus the shorter rows holding ib·(ib − 1)/2. Example: iu = 4 and
            // ib = 2 give 3·2 + 1 = 7.
            int k3 = ((iu - ib1) * ib) + (ib1 * ib / 2);
            int d, n;

            if (modus != 5)
            {
                if (modus != 6)
                {
                    // A diagonal that is not positive means the matrix is not positive definite;
                    // the factorisation stops with false and leaves mat partly overwritten.
                    if (mat[1] <= 0.0)
                        return false;

                    mat[1] = Math.Sqrt(mat[1]);
                    double d1 = 1.0 / mat[1];

                    for (int i = 2; i <= ib; i++)
                        mat[i] = mat[i] * d1;

                    for (int i = 2; i <= iu - ib1; i++)
                    {
                        // Full row i starts at (i − 1)·ib + 1. Earlier rows that reach into it are
                        // subtracted before its diagonal is rooted and the rest of the row is
                        // scaled.
                        d = ((i - 1) * ib) + 1;

                        for (int l = 1; l <= Math.Min(i, ib) - 1; l++)
                        {
                            int m = d - (l * ib1);
                            int k4 = d;
                            int k5 = m;

                            for (int j = 1; j <= ib - l; j++, k4++, k5++)
                                mat[k4] -= mat[m] * mat[k5];
                        }

                        if (mat[d] <= 0.0)
                            return false;

                        mat[d] = Math.Sqrt(mat[d]);
                        d1 = 1.0 / mat[d];

                        for (int j = d + 1; j <= d + ib1; j++)
                            mat[j] = mat[j] * d1;
                    }

                    // The last ib − 1 rows are shorter, so d advances by a shrinking row length
                    // instead of ib.
                    d = ((iu - ib1) * ib) + 1;
                    int e = d - (ib1 * ib1);

                    for (int i = 1; i <= ib1; i++)
                    {
                        int k5 = e;

                        for (int j = 1; j <= ib1; j++)
                        {
                            int k2 = d;
                            // A band wider than half the order reaches back before the first
                            // row (k5 below 1); such rows contribute nothing.
                            double f1 = k5 > 0 ? mat[k5] : 0.0;

                            for (int l = 1; l <= Math.Min(j, ib - i); l++, k2++, k5++)
                                if (k5 > 0) mat[k2] -= f1 * mat[k5];

                            k5 += ib1 - j;
                        }

                        if (mat[d] <= 0.0)
                            return false;

                        mat[d] = Math.Sqrt(mat[d]);
                        d1 = 1.0 / mat[d];

                        for (int l = d + 1; l <= d + ib1 - i; l++)
                            mat[l] = mat[l] * d1;

                        e = e + ib;
                        d = d + ib1 - i + 1;
                    }

                    if (modus == 1)
                        return true;
                }

                if (modus != 4)
                {
                    d = 0;

                    // Forward substitution with the transposed factor: each abv[k] is divided by
                    // its diagonal and then removed from the following entries within its band.
                    for (int k = 1; k <= iu - ib; k++)
                    {
                        d = d + 1;

                        int k1 = k;

                        abv[k] = abv[k] / mat[d];

                        double f1 = abv[k];

                        for (int l = 1; l <= ib - 1; l++)
                        {
                            d = d + 1;
                            k1 = k1 + 1;

                            abv[k1] = abv[k1] - f1 * mat[d];
                        }
                    }

                    for (int k = iu - ib + 1; k <= iu - 1; k++)
                    {
                        d = d + 1;

                        abv[k] = abv[k] / mat[d];

                        double f1 = abv[k];

                        for (int l = k + 1; l <= iu; l++)
                        {
                            d = d + 1;

                            abv[l] = abv[l] - f1 * mat[d];
                        }
                    }

                    d = d + 1;

                    // The last unknown is divided twice because its forward step ends, and its
                    // backward step begins, with the same diagonal, with nothing in between.
                    abv[iu] = abv[iu] / mat[d];
                    abv[iu] = abv[iu] / mat[d];

                    // Back substitution walks d backward through the same storage, so it must
                    // start exactly where the forward pass ended.
                    for (int k = 1; k <= ib - 1; k++)
                    {
                        int k_1 = iu - k;

                        for (int k2 = iu; k2 >= iu - k + 1; k2--)
                        {
                            d = d - 1;

                            abv[k_1] = abv[k_1] - mat[d] * abv[k2];
                        }

                        d = d - 1;

                        abv[k_1] = abv[k_1] / mat[d];
                    }

                    int jm = iu - ib;
                    int jb = iu - ib + 1;

                    for (int j = jm; j >= 1; j--)
                    {
                        jb = jb - 1;

                        for (int k5 = j + ib - 1; k5 >= j + 1; k5--)
                        {
                            d = d - 1;
                            abv[jb] = abv[jb] - mat[d] * abv[k5];
                        }

                        d = d - 1;
                        abv[jb] = abv[jb] / mat[d];
                    }

                    if (modus == 2)
                        return true;
                }
            }

            // Aufbau Qxx

            mat[k3] = 1.0 / (mat[k3] * mat[k3]);

            for (int i = 2; i <= ib; ++i)
            {
                n = i - 1;
                int l = n;
                k3 = k3 - i;

                // hv holds the current row's off-diagonal factor entries divided by its diagonal,
                // and it must provide indices 1 to ib − 1.
                for (int j = 1; j <= n; ++j)
                    hv[j] = mat[k3 + j] / mat[k3];

                // Each new off-diagonal entry is minus the dot product of hv with the already
                // built part of Qxx below. k5 moves along a stored row while m ≥ j and otherwise
                // jumps down one row.
                for (int j = 1; j <= n; ++j)
                {
                    int k4 = k3 + j;
                    int k5 = k4 + n;

                    mat[k4] = 0.0;

                    for (int m = 1; m <= n; ++m)
                    {
                        mat[k4] -= hv[m] * mat[k5];

                        if (m >= j)
                            ++k5;
                        else
                            k5 += l - m;
                    }
                }

                // The diagonal is 1/r² minus hv times the entries just computed.
                mat[k3] = 1.0 / (mat[k3] * mat[k3]);
                for (int m = 1; m <= n; ++m)
                    mat[k3] -= hv[m] * mat[k3 + m];
            }

            for (int i = ib + 1; i <= iu; ++i)
            {
                n = ib1;
                k3 -= ib;

                for (int j = 1; j <= ib1; ++j)
                    hv[j] = mat[k3 + j] / mat[k3];

                for (int j = 1; j <= ib1; ++j)
                {
                    int k4 = k3 + j;
                    int k5 = k4 + n;

                    mat[k4] = 0.0;

                    for (int m = 1; m <= ib1; ++m)
                    {
                        mat[k4] -= hv[m] * mat[k5];

                        // Row i - m from the bottom holds min(ib, i - m) elements.
                        if (m >= j)
                            ++k5;
                        else
                            k5 += Math.Min(ib1, i - 1 - m);
                    }
                }

                mat[k3] = 1.0 / (mat[k3] * mat[k3]);

                for (int p = 1; p <= n; ++p)
                    mat[k3] -= hv[p] * mat[k3 + p];
            }

            return true;
        }
     
        /// <summary>
        /// Inverts a lower triangular L in place, column by column from the left and top down
        /// within each column: entry (j,i) = −(1/L[j,j])·Σ L[j,k]·M[k,i] over i ≤ k &lt; j. Because
        /// of this order, the M entries used are already inverted, while L[j,k] and A[j,j] still
        /// hold their original values.
        /// </summary>
        public static void UdmInverse(double[,] A, int n)
        {
            for (int i = 0; i < n; ++i)
            {
                A[i, i] = 1.0 / A[i, i];
                int j = i + 1;
                while (j < n)
                {
                    double pkt = 0.0;
                    for (int k = i; k < j; ++k)
                        pkt -= A[j, k] / A[j, j] * A[k, i];

                    A[j, i] = pkt;

                    j = j + 1;
                }
            }
        }

        /// <summary>
        /// Writes the lower factor L with L·Lᵀ = A into the lower triangle and zeroes the upper
        /// one, returning false at the first pivot that is not positive. For Test's matrix the
        /// first column becomes 3, 1, −2, 4 and the diagonal becomes 3, 5, 2, 2.
        /// </summary>
        public static bool Cholesky(double[,] A, int n)
        {
            for (int i = 0; i < n; ++i)
            {
                for (int j = 0; j < i; ++j)
                    A[i, i] = A[i, i] - A[i, j] * A[i, j];

                if (A[i, i] <= 0.0)
                    return false;

                A[i, i] = Math.Sqrt(A[i, i]);

                int k = i + 1;
                while (k < n)
                {
                    for (int j = 0; j < i; ++j)
                        A[k, i] = A[k, i] - A[k, j] * A[i, j];

                    A[k, i] = A[k, i] / A[i, i];
                    // The upper entry is zeroed so that A afterwards equals L as a full matrix.
                    A[i, k] = 0.0;
                    k = k + 1;
                }
            }
            return true;
        }

        /// <summary>
        /// Rounds each entry to round decimals and compares the result with the identity; the
        /// overload below uses 6 decimals.
        /// </summary>
        public static bool IsEinheitsmatrix(double[,] A, int n, int round)
        {
            for (int i = 0; i < n; ++i)
            {
                for (int j = 0; j < n; ++j)
                {
                    if (i == j)
                    {
                        if (Math.Round(A[i, j], round) != 1.0)
                            return false;
                    }
                    else
                    {
                        if (Math.Round(A[i, j], round) != 0.0)
                            return false;
                    }
                }
            }

            return true;
        }

        public static bool IsEinheitsmatrix(double[,] A, int n)
        {
            return IsEinheitsmatrix(A, n, 6);
        }

        public static void Test(string what)
        {
            if (what == "Cholesky")
            {
                double[,] Q = new double[4, 4];
                double[,] A = new double[4, 4];
                double[,] I = new double[4, 4];

                Q[0, 0] = A[0, 0] = 9.0;
                Q[0, 1] = A[0, 1] = 3.0;
                Q[0, 2] = A[0, 2] = -6.0;
                Q[0, 3] = A[0, 3] = 12.0;

                Q[1, 0] = A[1, 0] = 3.0;
                Q[1, 1] = A[1, 1] = 26.0;
                Q[1, 2] = A[1, 2] = -7.0;
                Q[1, 3] = A[1, 3] = -11.0;

                Q[2, 0] = A[2, 0] = -6.0;
                Q[2, 1] = A[2, 1] = -7.0;
                Q[2, 2] = A[2, 2] = 9.0;
                Q[2, 3] = A[2, 3] = 7.0;

                Q[3, 0] = A[3, 0] = 12.0;
                Q[3, 1] = A[3, 1] = -11.0;
                Q[3, 2] = A[3, 2] = 7.0;
                Q[3, 3] = A[3, 3] = 65.0;

                bool ok = Matrizen.CholeskyInverse(Q, 4);

                for (int i = 0; i < 4; ++i)
                {
                    for (int j = 0; j < 4; ++j)
                    {
                        double d = 0.0;
                        for (int k = 0; k < 4; ++k)
                            d += Q[i, k] * A[k, j];
                        I[i, j] = Math.Round(d, 6);
                    }
                }

                if (I[0, 0] == 1.0)
                {
                }
            }
            else if (what == "UdmInverse")
            {
                int n = 4;
                double[] A = new double[(n * (n + 1)) / 2];

                int m = 0;
                A[m++] = 9.0;
                A[m++] = 3.0;
                A[m++] = -6.0;
                A[m++] = 12.0;
                A[m++] = 26.0;
                A[m++] = -7.0;
                A[m++] = -11.0;
                A[m++] = 9.0;
                A[m++] = 7.0;
                A[m++] = 65.0;

                if (UdmInverse(A, n, n))
                {

                }
            }
        }
    }
}
