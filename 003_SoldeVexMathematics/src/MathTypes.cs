/*
 * Holds the plain coordinate types and the angle-text helpers. Coordinates is the point type that
 * the intersection, regression and projection code works on; its azimuth is measured in radians
 * from the X axis toward the Y axis and lies in 0 to 2π. GeoCoordinates keeps L, B and H and
 * provides static helpers that format degree values as decimal or degree-minute-second text and
 * parse that text back. RichtungswinkelUndEntfernung bundles the azimuth in radians, degrees and
 * gon with the distance.
 */
using System;
using System.Globalization;

namespace SoldeVex.Mathematics
{
    public class MathTypes
    {
    }

    public class GeoCoordinates
    {
        public double L = 0.0;
        public double B = 0.0;
        public double H = 0.0;

        /// <summary>
        /// H stays at 0.
        /// </summary>
        public GeoCoordinates(double l, double b)
        {
            this.L = l; 
            this.B = b;
        }

        public GeoCoordinates(double l, double b, double h)
        {
            this.L = l; 
            this.B = b;
            this.H = h;
        }

        /// <summary>
        /// Copies the three values, so later changes to either object leave the other unchanged.
        /// </summary>
        public GeoCoordinates(GeoCoordinates geoCoordinates)
        {
            this.L = geoCoordinates.L;
            this.B = geoCoordinates.B;
            this.H = geoCoordinates.H;
        }

        public static string GradToDezimal(double value, int precision)
        {
            return GradToDezimal(value, precision, false);
        }

        public static string GradToDezimal(double value, int precision, bool fAlwaysPositiv)
        {
            // Adds 360 to a negative value once, so values from −360 upward come out
            // non-negative; a positive value stays as it is.
            if (fAlwaysPositiv && value < 0) value += 360;
            // Uses the current culture's decimal separator, unlike the seconds in GradToGMS, which
            // use the invariant culture.
            return String.Format("{0:F" + precision.ToString() + "}", value);
        }

        public static string GradToGMS(double value, int precision)
        {
            return GradToGMS(value, precision, false);
        }

        public static string GradToGMS(double value, int precision, bool fAlwaysPositiv)
        {
            return GradToGMS(value, precision, fAlwaysPositiv, false);
        }

        public static string GradToGMS(double value, int precision, bool fAlwaysPositiv, bool fLeadingZeros)
        {
            if( fAlwaysPositiv && value < 0 ) value += 360;
            // The sign is written in front and the magnitude is split, so −0.5 gives "-0°30'"
            // and a carry into the degrees (−12.9999999 to −13°) keeps the sign.
            string sign = value < 0 ? "-" : "";
            value = Math.Abs(value);
            // Example with precision 1: 12.5125 gives deg 12, sec = round(0.5125·3600) = 1845.0,
            // min = 30 and sec % 60 = 45.0, so the text is 12°30'45.0".
            int deg = (int)value;
            double dmin = value - deg;
            double sec = Math.Round((dmin * 3600), precision);
            int min = (int)(sec / 60.0);
            // min reaches 60 only when rounding lifts sec to 3600. For example, 12.99999 with
            // precision 0 becomes 13°0'0"; a degree value of 360 then wraps to 0.
            if( min == 60 )
            {
                min = 0;
                deg++;
                if( deg > 359 ) deg -= 360;
            }

            string strGMS = sign + deg.ToString() + "°";
            string s = min.ToString() + "'";
            // Leading zeros pad single digits only: 5 minutes becomes 05' and 7.3 seconds becomes
            // 07.3.
            if( fLeadingZeros && min < 10 ) s = "0" + s;
            strGMS += s;
            sec = sec % 60.0;

            s = String.Format(CultureInfo.InvariantCulture ,"{0:F" + precision.ToString() + "}", sec);
            if( fLeadingZeros && sec < 10 ) s = "0" + s;
            strGMS += s + "\"";
            return strGMS;
        }

        public static bool GMSToGrad(string value, out double result)
        {
            result = 0;
            try
            {
                string s = value.Replace(',', '.');
                string[] sa = s.Split(new char[] { '°', '\'', '"' }, StringSplitOptions.RemoveEmptyEntries);
                if( sa.Length > 0 )
                {
                    // Degrees and minutes must be whole numbers; "12.5°" makes Convert.ToInt32
                    // throw, and the method returns false.
                    result = System.Convert.ToInt32(sa[0]);
                    // The sign of the text is applied to minutes and seconds. Example:
                    // "-12°30'" gives −12.5, and "-0°30'" gives −0.5.
                    int sign = sa[0].TrimStart().StartsWith("-") ? -1 : 1;
                    if( sa.Length > 1 )
                    {
                        result += sign * System.Convert.ToInt32(sa[1]) / 60.0;
                        if( sa.Length > 2 )
                            result += sign * Converts.ToDouble(sa[2]) / 3600.0;
                    }
                }
                return true;
            }
            catch
            {
            }

            // A failure in the minutes leaves result holding the degrees already parsed.
            return false;
        }
    }

    public class Coordinates
    {
        public double Y = 0.0;
        public double X = 0.0;
        public double H = 0.0;

        public Coordinates(double y, double x)
        {
            this.Y = y;
            this.X = x;
        }

        public Coordinates(double y, double x, double h)
        {
            this.Y = y;
            this.X = x;
            this.H = h;
        }

        public Coordinates(Coordinates coordinates)
        {
            this.Y = coordinates.Y;
            this.X = coordinates.X;
            this.H = coordinates.H;
        }

        public double HorizontalDistance(Coordinates coordinates)
        {
            double dbDY = coordinates.Y - this.Y;
            double dbDX = coordinates.X - this.X;

            double quad = dbDX * dbDX + dbDY * dbDY;
            return quad == 0.0 ? 0.0 : Math.Sqrt(quad);
        }

        public double Distance(Coordinates coordinates)
        {
            double dbDY = coordinates.Y - this.Y;
            double dbDX = coordinates.X - this.X;
            double dbDH = coordinates.H - this.H;

            double quad = dbDX * dbDX + dbDY * dbDY + dbDH * dbDH;
            return quad == 0.0 ? 0.0 : Math.Sqrt(quad);
        }

        public double Azimut(Coordinates coordinates)
        {
            double dbDY = coordinates.Y - this.Y;
            double dbDX = coordinates.X - this.X;

            // Atan2(ΔY, ΔX) counts from the X axis toward Y. ΔY = 1, ΔX = 0 gives π/2, and ΔY =
            // −1, ΔX = 0 gives −π/2, which the next step lifts to 3π/2.
            double Azimut = Math.Atan2(dbDY, dbDX);

            if( Azimut < 0.0 ) 
                Azimut = Azimut + 2.0 * Math.PI;

            return Azimut;
        }

        public void RichtungswinkelUndEntfernung(Coordinates coordinates, out double dbAzimut, out double dbStrecke)
        {
            double dbDY = coordinates.Y - this.Y;
            double dbDX = coordinates.X - this.X;
            double dbDH = coordinates.H - this.H;

            // With no horizontal offset the azimuth is undefined, so it is set to 0 and Strecke is
            // the signed height difference, for example −2 for a point 2 lower. Otherwise Strecke
            // is the non-negative slope distance.
            if( dbDY == 0.0 && dbDX == 0.0 )
            {
                dbAzimut = 0.0;
                dbStrecke = dbDH;
            }
            else
            {
                dbAzimut = Math.Atan2(dbDY, dbDX);
                if( dbAzimut < 0.0 ) 
                    dbAzimut = dbAzimut + 2.0 * Math.PI;

                dbStrecke = Math.Sqrt(dbDX * dbDX + dbDY * dbDY + dbDH * dbDH);
            }
        }


        public RUEResult RichtungswinkelUndEntfernung(Coordinates coordinates)
        {
            RUEResult result = new RUEResult();

            double dbAzimut = 0.0, dbStrecke = 0.0;

            RichtungswinkelUndEntfernung(coordinates, out dbAzimut, out dbStrecke);
            result.Radiant = dbAzimut;
            // Example: π/2 gives 90 degrees and 100 gon.
            result.Grad = dbAzimut * 180.0 / Math.PI;
            result.Gon = dbAzimut * 200.0 / Math.PI;
            result.Strecke = dbStrecke;
            return result;
        }

        public class RUEResult
        {
            public double Radiant = 0.0;
            public double Grad = 0.0;
            public double Gon = 0.0;
            public double Strecke = 0.0;
        }
    }
}
