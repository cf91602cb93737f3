/*
 * Holds a point as X, Y and height H and offers distance, bearing and triangle calculations
 * between points. Distance and Azimut work in the X-Y plane, while Distance3D and the static
 * Distance also use H. The RichtungswinkelUndEntfernung overloads copy both points into
 * SoldeVex.Mathematics Coordinates and pass on that class's result.
 */
using SoldeVex.Mathematics;
using System;
using System.Drawing;

namespace SoldeVex.Bahnplan
{
    public class Koordinaten
    {
        public double X = 0d;
        public double Y = 0d;
        public double H = 0d;

        public Koordinaten(double x, double y)
        {
            X = x;
            Y = y;
        }

        public Koordinaten(PointF pointF, double h) : this(pointF.X, pointF.Y, h) { }

        public Koordinaten(double x, double y, double h)
        {
            X = x;
            Y = y;
            H = h;
        }

        public Koordinaten(Koordinaten koordinaten)
        {
            X = koordinaten.X;
            Y = koordinaten.Y;
            H = koordinaten.H;
        }

        public double Distance(Koordinaten koordinaten)
        {
            double dx = koordinaten.X - X;
            double dy = koordinaten.Y - Y;
            double r2 = dx * dx + dy * dy;
            // A zero squared distance returns 0 directly instead of calling Math.Sqrt.
            return r2 == 0d ? 0d : Math.Sqrt(r2);
        }

        public double Distance3D(Koordinaten koordinaten)
        {
            double dx = koordinaten.X - X;
            double dy = koordinaten.Y - Y;
            double dh = koordinaten.H - H;
            double r2 = dx * dx + dy * dy + dh * dh;
            return r2 == 0d ? 0d : Math.Sqrt(r2);
        }

        public double Azimut(Koordinaten koordinaten)
        {
            double dx = koordinaten.X - X;
            double dy = koordinaten.Y - Y;
            // Atan2(dx, dy) measures from the +Y axis towards +X, and negative results get 2π
            // added, so the result lies in [0, 2π): a target at +X gives π/2, and one at -X gives
            // -π/2 + 2π = 3π/2.
            double azimut = Math.Atan2(dx, dy);
            if (azimut < 0.0)
                azimut += 2.0 * Math.PI;
            return azimut;
        }

        public void RichtungswinkelUndEntfernung(Koordinaten koordinaten, out double dbAzimut, out double dbStrecke)
        {
            Coordinates coords = new Coordinates(X, Y, H);
            coords.RichtungswinkelUndEntfernung(new Coordinates(koordinaten.X, koordinaten.Y, koordinaten.H), out dbAzimut, out dbStrecke);
        }

        public Coordinates.RUEResult RichtungswinkelUndEntfernung(Koordinaten koordinaten)
        {
            Coordinates coords = new Coordinates(X, Y, H);
            return coords.RichtungswinkelUndEntfernung(new Coordinates(koordinaten.X, koordinaten.Y, koordinaten.H));
        }

        /// <summary>
        /// Unlike the instance Distance, this one includes the height difference.
        /// </summary>
        public static double Distance(Koordinaten von, Koordinaten nach)
        {
            double dx = nach.X - von.X;
            double dy = nach.Y - von.Y;
            double dz = nach.H - von.H;
            try { return Math.Sqrt(dx * dx + dy * dy + dz * dz); }
            catch { return 0.0; }
        }

        /// <summary>
        /// Gibt die Höhe und den Höhenfußpunkt auf der Strecke von Koordinate[0] nach Koordinate[1] aus Sicht der Koordinate[2]
        /// als Double-Array zurück
        /// </summary>
        /// <param name="koordinaten"></param>
        /// <returns></returns>
        public static double[] HoeheUndHoehenfusspunkt(Koordinaten[] koordinaten)
        {
            // Needs exactly three points; any other input gives null.
            if (koordinaten == null || koordinaten.Length != 3) return null;
            int anfang = 0;     // Lok
            int ende = 1;       // Zug
            int spitze = 2;
            double entfernung = Distance(koordinaten[ende], koordinaten[anfang]);       // r
            double hypAnfang = Distance(koordinaten[spitze], koordinaten[ende]);        // c
            double hypEnde = Distance(koordinaten[spitze], koordinaten[anfang]);        // b
            // Law of cosines: with r between points 0 and 1, b from point 2 to point 0 and c from
            // point 2 to point 1, (b² - c² + r²) / 2r is the foot of the perpendicular from point
            // 2, measured from point 0 along the line to point 1. For (0,0,0), (4,0,0) and
            // (1,3,0): r is 4, b² is 10 and c² is 18, so the foot is (10 - 18 + 16) / 8 = 1 and
            // the height √(10 - 1) = 3.
            double xFusspunkt = (hypEnde * hypEnde - hypAnfang * hypAnfang + entfernung * entfernung) / (2 * entfernung);
            // Height falls back to 0 when b does not exceed the foot distance, so Math.Sqrt never
            // gets a negative or zero argument.
            double hoehe = hypEnde > xFusspunkt ? Math.Sqrt(hypEnde * hypEnde - xFusspunkt * xFusspunkt) : 0.0;
            // Result order: the distance r, the foot distance, then the height.
            return new double[] { entfernung, xFusspunkt, hoehe };
        }
    }
}
