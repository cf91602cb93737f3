/*
 * Intersects two lines, each given by two points, by writing each line as X = b + m·Y with m =
 * ΔX/ΔY and solving b1 + m1·Y = b2 + m2·Y. Execute stores the crossing in Results and reports
 * whether it found one. Results stays null until a call succeeds, and it keeps that point if a
 * later call fails.
 */
using System;
using SoldeVex.Utilities;

namespace SoldeVex.Mathematics
{
    /// <summary>
    /// Berechnet den Schnittpunkt zweier Geraden, die jeweils durch zwei Punkte gegeben sind
    /// </summary>
    public class Geradenschnitt
    {
        private readonly Coordinates[] m_line1;
        private readonly Coordinates[] m_line2;
        private Coordinates m_results = null;

        public Geradenschnitt(Coordinates[] line1, Coordinates[] line2)
        {
            m_line1 = line1;
            m_line2 = line2;
        }

        public Coordinates Results
        {
            get { return m_results; }
        }

        public bool Execute()
        {
            // Exceptions, for example from null or too-short point arrays, are swallowed and
            // reported as false.
            try
            {
                double nenner1 = m_line1[1].Y - m_line1[0].Y;
                double zaehler1 = m_line1[1].X - m_line1[0].X;
                // If a line's two points have nearly the same Y, m has no finite value in this
                // form, so the method returns false instead of dividing by almost zero.
                if (Math.Abs(nenner1) < 1.0E-8)
                {
                    return false;
                }
                double m1 = zaehler1 / nenner1;

                double nenner2 = m_line2[1].Y - m_line2[0].Y;
                double zaehler2 = m_line2[1].X - m_line2[0].X;
                if (Math.Abs(nenner2) < 1.0E-8)
                {
                    return false;
                }
                double m2 = zaehler2 / nenner2;

                double nenner = m1 - m2;
                // Equal slopes mean the lines are parallel or identical, so there is no single
                // crossing.
                if (Math.Abs(nenner) < 1.0E-8)
                {
                    return false;
                }

                double b1 = m_line1[0].X - m1 * m_line1[0].Y;
                double b2 = m_line2[1].X - m2 * m_line2[1].Y;
                double zaehler = b2 - b1;
                double y0 = zaehler / nenner;
                double x0 = b1 + m1 * y0;

                m_results = new Coordinates(y0, x0);
                return true;
            }
            catch
            {
            }

            return false;
        }

        public bool Test()
        {
            // (0,0)-(2,2) and (0,2)-(2,0) cross at (1,1).
            Geradenschnitt gs = new Geradenschnitt(new Coordinates[] { new Coordinates(0, 0), new Coordinates(2, 2) },
                new Coordinates[] { new Coordinates(0, 2), new Coordinates(2, 0) });
            // Trace: m1 = 1, b1 = 0, m2 = −1, b2 = 2, so Y = 2/2 = 1 and X = 0 + 1·1 = 1.
            return gs.Execute() && Math.Abs(gs.Results.Y - 1) < 1.0E-8 && Math.Abs(gs.Results.X - 1) < 1.0E-8;
        }
    }
}
