/*
 * Holds two public doubles, T and S, set by the constructor.
 */
namespace SoldeVex.Bahnplan
{
    public class Polarkoordinaten
    {
        public double T = 0d;
        public double S = 0d;

        public Polarkoordinaten(double t, double s)
        {
            T = t;
            S = s;
        }
    }
}
