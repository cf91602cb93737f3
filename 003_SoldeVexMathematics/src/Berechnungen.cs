/*
 * Projects P onto the line from A toward B: First is the distance from A to P times the sine of
 * the azimuth difference, and Second the same distance times its cosine. For example, with points
 * given as (Y, X), A(0,0), B(0,10) and P(3,4) give 3 and 4.
 */
using System;
using SoldeVex.Utilities;

namespace SoldeVex.Mathematics
{
    public class Berechnungen
    {
        public static Pair<double, double> HoeheHoehenfusspunkt(Coordinates coordA, Coordinates coordB, Coordinates coordP)
        {
            double hd1 = coordA.HorizontalDistance(coordP);
            double azimut1 = coordA.Azimut(coordB);
            double azimut2 = coordA.Azimut(coordP);
            double delta = azimut2 - azimut1;

            double quer = hd1 * Math.Sin(delta);
            double lang = hd1 * Math.Cos(delta);

            return new Pair<double, double>(quer, lang);
        }
    }
}
