/*
 * Fits the straight line X = a + b·Y to points by least squares, optionally weighting each point
 * by P. Execute builds the 2×2 normal equations with Matrizen, inverts them in place by Cholesky,
 * and reads the coefficients, fitted X values and residual sum from the inverse. It then computes
 * the Pearson correlation of the raw data. The properties hold meaningful values only after
 * Execute returns true.
 */
using System;
using System.Collections.Generic;
using SoldeVex.Utilities;

namespace SoldeVex.Mathematics
{
    public class LineareRegression
    {
        private readonly Coordinates[] m_coordinates;

        public LineareRegression(Coordinates[] coordinates)
            : this(coordinates, null)
        {
        }

        /// <summary>
        /// Optional per-point weights; when given, the array needs at least one entry per point.
        /// </summary>
        private readonly double[] m_P = null;
        private double[] m_results = null;
        private double m_korrelationskoeffizient = 0.0;
        private double m_summeVerbesserungsquadrate = 0.0;
        private double m_kovarianzkoeffizient = 0.0;
        private double[] m_koeffizienten = null;

        public LineareRegression(Coordinates[] coordinates, double[] P)
        {
            m_coordinates = coordinates;
            m_P = P;
        }

        public double[] Results
        {
            get { return m_results; }
        }

        public double[] Koeffizienten
        {
            get { return m_koeffizienten; }
        }

        public double Korrelationskoeffizient
        {
            get { return m_korrelationskoeffizient; }
        }

        public double SummeVerbesserungsquadrate
        {
            get { return m_summeVerbesserungsquadrate; }
        }

        public double Kovarianzkoeffizient
        {
            get { return m_kovarianzkoeffizient; }
        }

        public bool Execute()
        {
            // Null or fewer than two points return false and leave every result untouched.
            if (m_coordinates != null && m_coordinates.Length > 1)
            {
                if (m_coordinates.Length == 2)
                {
                }

                int anz = m_coordinates.Length;

                // The array is allocated before the solve, so Results is non-null and all zeros if
                // the inversion fails. Koeffizienten then keeps its previous value, which is null
                // on a first call.
                m_results = new double[anz];

                // Each row of A is [1, Y], so the unknowns are the intercept and the slope, and h
                // holds the observed X values.
                double[,] A = new double[anz, 2];
                double[] h = new double[anz];

                for (int i = 0; i < anz; ++i)
                {
                    Coordinates coordinate = m_coordinates[i];
                    A[i,0] = 1;
                    A[i,1] = coordinate.Y;
                    h[i] = coordinate.X;
                }

                // Q = AᵀA (or AᵀPA) and q = Aᵀh (or AᵀPh) form the normal equations.
                double[,] Q = m_P == null ? Matrizen.BildeATA(A, anz, 2) : Matrizen.BildeATA(A, m_P, anz, 2);
                double[] q = m_P == null ? Matrizen.Multiply(A, h, 2, anz) : Matrizen.Multiply(A, m_P, h, 2, anz);

                if (Matrizen.CholeskyInverse(Q, 2))
                {
                    // After CholeskyInverse, Q holds the symmetric inverse, so the transposed
                    // product that this Multiply overload forms equals Q⁻¹·q. For Test's seven
                    // points (k,k) this gives a = 0 and b = 1.
                    double[] x = m_koeffizienten = Matrizen.Multiply(Q, q, 2, 2);

                    double summeVerbesserungsquadrate = 0.0;

                    for (int i = 0; i < anz; ++i)
                    {
                        double y_ = m_results[i] = x[0] + x[1] * m_coordinates[i].Y;
                        // Residuals are unweighted even when P is given.
                        double v = y_ - m_coordinates[i].X;
                        summeVerbesserungsquadrate += v * v;
                    }

                    // This is the correlation of the two estimated parameters, read from the
                    // inverse. For Test's points the inverse is [[140, −28], [−28, 7]]/196, which
                    // gives −28/√980 ≈ −0.894.
                    m_kovarianzkoeffizient = Q[0, 1] / Math.Sqrt(Q[0, 0] * Q[1, 1]);
                    m_summeVerbesserungsquadrate = summeVerbesserungsquadrate;
                }

                double mittelY = 0.0;
                double mittelX = 0.0;

                foreach (Coordinates coordinate in m_coordinates)
                {
                    mittelY += coordinate.Y;
                    mittelX += coordinate.X;
                }

                mittelY /= anz;
                mittelX /= anz;

                double summeXY = 0.0;
                double summeXX = 0.0;
                double summeYY = 0.0;

                foreach (Coordinates coordinate in m_coordinates)
                {
                    double dy = coordinate.Y - mittelY;
                    double dx = coordinate.X - mittelX;
                    summeYY += dy * dy;
                    summeXX += dx * dx;
                    summeXY += dx * dy;
                }

                // Pearson correlation of Y and X, unweighted even when P is given. If all Y or all
                // X values are equal, summeXX·summeYY is 0 and the result is NaN or infinity.
                m_korrelationskoeffizient = summeXY / Math.Sqrt(summeXX * summeYY);

                return true;
            }
            else
                return false;
        }

        public bool Test()
        {
            List<Coordinates> coordinates = new List<Coordinates>()
                { 
                    new Coordinates(1, 1), 
                    new Coordinates(2, 2), 
                    new Coordinates(3, 3), 
                    new Coordinates(4, 4), 
                    new Coordinates(5, 5), 
                    new Coordinates(6, 6), 
                    new Coordinates(7, 7) 
                };

            LineareRegression lr = new LineareRegression(coordinates.ToArray());
            lr.Execute();

            double[] erg = lr.Results;
            if (erg != null)
            {
                return true;
            }

            return false;
        }
    }
}
