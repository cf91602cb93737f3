/*
 * Transverse Mercator in six-degree zones. The forward transform writes to y an easting prefixed
 * by zone·1,000,000 and writes a scaled northing to x, and the inverse reads the zone back from
 * that prefix. Both directions use the central meridian 6·(t−30)−3: forward uses the Jordan
 * coefficients and the curvature radius, the inverse uses a footpoint latitude. The zone and
 * latitude from the last forward call feed Positionsangabe.
 */
using System;

namespace SoldeVex.Mathematics
{
	/// <summary>
	/// Transform(l, b) sets the zone to <code>floor((l + 180) / 6) + 1</code> from the longitude l.
	/// </summary>
	public class UTM : Projection
	{
		/// <summary>
		/// Central-meridian scale factor, applied to both forward series and divided out in the
		/// inverse; the addition is the false easting.
		/// </summary>
		protected const double m_maszstab = 0.9996;
		protected const double m_addition = 500000;
		/// <summary>
		/// latitude
		/// </summary>
		protected double B;

		/// <summary>
		/// Konstruktor vom Berechnungsobjekt
		/// </summary>
		/// <param name="ellipsoidName">Bezeichner des Referenzellipsoiden aus Transformation</param>
		public UTM(string ellipsoidName)
			: base("UTM", ellipsoidName)
		{ }

		public override void Transform(double l, double b)
		{
			// Zone 1 starts at -180 degrees, each zone is 6 degrees wide: l = 9 gives 32; 180 degrees lies in zone 60.
			zone = System.Math.Min(60, (int)System.Math.Floor((l + 180) / 6) + 1);
			Transform(zone, l, b);
		}

		public override void Transform(int t, double l, double b)
		{
			// Keeps the latitude in degrees for the band letter in Positionsangabe; only forward
			// calls set it.
			B = b;
			// Central meridian of zone t: zone 32 gives 6·2−3 = 9 degrees.
			int zm = 6 * (t - 30) - 3;
			l = Converts.ToRadiant(l - zm);
			b = Converts.ToRadiant(b);

			double cosB = System.Math.Cos(b);
			double tanB = System.Math.Tan(b);

			double vv = 1 + m_ellipsoid.e2 * m_ellipsoid.e2 * cosB * cosB;
			double v = System.Math.Sqrt(vv);
			// vv is 1 + e2²·cos²B, and N, the prime-vertical radius, is c divided by its root.
			double N = m_ellipsoid.c / v;

			double first = N * cosB * l; /* first line */
			double second = first * cosB * cosB * (vv - tanB * tanB) / 6 * l * l;
			double third = first * cosB * cosB * cosB * cosB * (5 - 18 * tanB * tanB + tanB * tanB * tanB * tanB) / 120 * l * l * l * l;
			// On the central meridian, first, second and third are all 0, so zone 32 gives y =
			// 32,500,000.
			y = t * 1000000 + m_addition + m_maszstab * (first + second + third);

			double[] Jordan = m_ellipsoid.JordanKoeffizienten;
			// S is the meridian arc from the equator, built from the ellipsoid's four Jordan
			// coefficients. No offset is added, so x is negative south of the equator.
			double S = m_ellipsoid.c * (Jordan[0] * b - Jordan[1] * System.Math.Sin(2 * b) + Jordan[2] * System.Math.Sin(4 * b) - Jordan[3] * System.Math.Sin(6 * b));

			double n1 = S; /* second line */
			double n2 = 0.5 * N * cosB * cosB * tanB * l * l;
			double n3 = 2 * n2 * cosB * cosB * (-4 + 9 * vv - tanB * tanB) / 24 * l * l;
			x = m_maszstab * (n1 + n2 + n3);
		}


		public override void Transform(string lon, string lat)
		{
			Transform(Converts.ToDouble(lon), Converts.ToDouble(lat));
		}

		public override void Transform(double y, double x, out double l, out double b)
		{
			// Truncates the millions prefix, so 32,500,000 gives zone 32.
			zone = (int)(y / 1000000);
			Transform(zone, y, x, out l, out b);
		}

		public override void Transform(int t, double y, double x, out double l, out double b)
		{
			l = 0;
			b = 0;
			y -= t * 1000000;
			double u = x / m_maszstab;
			double ex2 = m_ellipsoid.e1 * m_ellipsoid.e1;
			double k = System.Math.Sqrt(1 - ex2);
			// st is the rectifying latitude of the northing, and b1 below refines it to the
			// footpoint latitude with a series in n.
			double st = u / (m_ellipsoid.a * (1 - ex2 / 4 - 3 * ex2 * ex2 / 64 - 5 * ex2 * ex2 * ex2 / 256));
			double n = (1 - k) / (1 + k);
			double n2 = n * n;
			double b1 = st + 0.5 * n * (3 - 27 * n2 / 16) * System.Math.Sin(2 * st) + (21 * n2 / 16 - 55 * n2 * n2 / 32) * System.Math.Sin(4 * st) + 151 * n * n2 / 96 * System.Math.Sin(6 * st) + 1097 * n2 * n2 / 512 * System.Math.Sin(8 * st);
			double d2 = ex2 / (1 - ex2);
			double sinB1 = System.Math.Sin(b1), cosB1 = System.Math.Cos(b1), tanB1 = System.Math.Tan(b1);
			double u2 = d2 * cosB1 * cosB1;
			double u4 = u2 * u2;
			double u6 = u2 * u4;
			double u8 = u2 * u6;
			double v2 = tanB1 * tanB1;
			double v4 = v2 * v2;
			double v6 = v2 * v4;
			double thetak = System.Math.Sqrt(1 - ex2 * sinB1 * sinB1);
			double nk = m_ellipsoid.a / thetak;
			double mk = m_ellipsoid.a * (1 - ex2) / (thetak * thetak * thetak);
			// zk is the easting offset from the central meridian in units of the scale factor
			// times N at the footpoint; b and l below are series in its powers.
			double zk = (y - m_addition) / (nk * m_maszstab);
			double z2 = zk * zk;
			double z3 = zk * z2;
			double z4 = zk * z3;
			double z5 = zk * z4;
			double z6 = zk * z5;
			double z7 = zk * z6;
			double z8 = zk * z7;
			double extra6 = -90 * u2 * v6 - 66 * u4 * v2 + 255 * u4 * v4 + u6 * (100 + 84 * v2) + u8 * (88 - 192 * v2);
			double term8 = -(1385 + v2 * (3633 + v2 * (4095 + 1574 * v2))) * z8 / 40320;
			double extra5 = -4 * u6 + (4 * u4 + 24 * u6) * v2;
			double term7 = -(61 + v2 * (662 + v2 * (1320 + 720 * v2))) * z7 / 5040;
			b = b1 - (nk / mk) * tanB1 * (z2 / 2 - (5 + 3 * v2 + u2 * (10 - 4 * u2) - 9 * d2) * z4 / 24 + (61 + 90 * v2 + 298 * u2 + 45 * v4 - 252 * d2 - 3 * u4 + extra6) * z6 / 720 + term8);
			l = (zk - (1 + 2 * v2 + u2) * z3 / 6 + (5 - 2 * u2 + 28 * v2 - 3 * u4 + 8 * d2 + 24 * v4 + extra5) * z5 / 120 + term7) / cosB1;
			b = Converts.ToGrad(b);
			// Converts back to degrees and shifts by the zone's central meridian.
			l = Converts.ToGrad(l) + 6 * (t - 30) - 3;
		}

		public virtual int Zone { get { return zone; } }

		public virtual string Positionsangabe
		{
			get
			{
				try
				{
					// Drops the zone prefix (the millions) of the easting and pads to six digits.
					string y = Utilities.Str.ToString(this.y - Zone * 1000000, "{0:F0}");
					while (y.Length < 6)
						y = "0" + y;

					string x = Utilities.Str.ToString(this.x, "{0:F0}");
					return string.Format("{0} {1} {2} UTM {3}", Zone, Breitenkennung(B), y, x);
				}
				catch { }
				// Any exception while formatting yields null.
				return null;
			}
		}

		protected static string m_breitenkennung = "CDEFGHJKLMNPQRSTUVWX";

		/// <summary>
		/// Returns 'A' below −80 and 'Z' above 84 degrees; 48 degrees gives index 16, band 'U'.
		/// </summary>
		public virtual char Breitenkennung(double b)
		{
			if (b < -80)
				return 'A';
			if (b > 84)
				return 'Z';

			// Latitude bands are 8 degrees wide from -80; the Min keeps 80 to 84 degrees in the
			// last band X.
			int index = System.Math.Min((int)(b + 80) / 8, m_breitenkennung.Length - 1);
			return m_breitenkennung[index];
		}
	}
}
