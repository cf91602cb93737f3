/*
 * Ellipsoidal Lambert azimuthal equal-area projection around a fixed centre, writing the easting
 * to y and the northing to x. Forward and inverse both rebuild the authalic quantities q, qPole
 * and Rq from the ellipsoid and the centre on every call. The inverse turns the authalic latitude
 * back into geodetic latitude with a series, and the overloads taking t ignore it.
 */
using System;

namespace SoldeVex.Mathematics
{
	public class TransformLambertAzimuthalEqualArea : Projection
	{
		protected double m_lO;
		protected double m_bO;
		protected double m_falseEasting;
		protected double m_falseNorthing;

		/// <summary>
		/// lO and bO are the centre longitude and latitude in degrees, and the false easting and
		/// northing are added to y and x.
		/// </summary>
		public TransformLambertAzimuthalEqualArea(string crsName, string ellipsoidName, double lO, double bO, double falseEasting, double falseNorthing)
			: base(crsName, ellipsoidName)
		{
			m_lO = lO;
			m_bO = bO;
			m_falseEasting = falseEasting;
			m_falseNorthing = falseNorthing;
		}
		/// <summary>
		/// [ETRS-89 Hocheffiziente Koordinatenumgrechnung</a>
		/// </summary>
		public override void Transform(double l, double b)
		{
			double a = m_ellipsoid.a;
			double e = m_ellipsoid.e1;
			double ee = e * e;
			double Bb = b / Transformation.RHO;
			double Ll = l / Transformation.RHO;
			double B0 = m_bO / Transformation.RHO;
			double L0 = m_lO / Transformation.RHO;
			double sinB = Math.Sin(Bb);
			double sinB0 = Math.Sin(B0);
			double sinBsq = sinB * sinB;
			double sinB0sq = sinB0 * sinB0;
			// q for one latitude; with sin B = 1 it reduces to qPole, so Bq = asin(qB / qPole) is
			// the authalic latitude, 90 degrees at the pole.
			double qB = (1 - ee) * ((sinB / (1 - ee * sinBsq)) - (1 / (2 * e)) * Math.Log((1 - e * sinB) / (1 + e * sinB)));
			double qB0 = (1 - ee) * ((sinB0 / (1 - ee * sinB0sq)) - (1 / (2 * e)) * Math.Log((1 - e * sinB0) / (1 + e * sinB0)));
			double qPole = (1 - ee) * ((1 / (1 - ee)) - (1 / (2 * e)) * Math.Log((1 - e) / (1 + e)));
			double Bq = Math.Asin(qB / qPole);
			double B0q = Math.Asin(qB0 / qPole);

			// Rq is the radius of the sphere with the same area as the ellipsoid.
			double Rq = a * Math.Pow(0.5 * qPole, 0.5);
			double sinBq = Math.Sin(Bq);
			double sinB0q = Math.Sin(B0q);
			double cosBq = Math.Cos(Bq);
			double cosB0q = Math.Cos(B0q);
			double D = Rq * Math.Pow(2 / (1 + sinB0q * sinBq + cosB0q * cosBq * Math.Cos(Ll - L0)), 0.5);
			// D equals Rq at the centre, and m stretches y and shrinks x by the same factor.
			double m = (a * Math.Cos(B0) / Math.Pow(1 - ee * sinB0sq, 0.5)) / (Rq * cosB0q);

			this.y = m_falseEasting + ((D * m) * (cosBq * Math.Sin(Ll - L0)));
			this.x = m_falseNorthing + ((D / m) * ((cosB0q * sinBq) - (sinB0q * cosBq * Math.Cos(Ll - L0))));
		}

		public override void Transform(string lon, string lat)
		{
			Transform(Converts.ToDouble(lon), Converts.ToDouble(lat));
		}

		public override void Transform(int t, double l, double b)
		{
			Transform(l, b);
		}

		public override void Transform(double y, double x, out double l, out double b)
		{
			double a = m_ellipsoid.a;
			double e = m_ellipsoid.e1;
			double ee = e * e;
			double e4 = ee * ee;
			double e6 = ee * e4;
			double B0 = m_bO / Transformation.RHO;
			double L0 = m_lO / Transformation.RHO;
			double sinB0 = System.Math.Sin(B0);
			double sinB0sq = sinB0 * sinB0;
			double qB0 = (1 - ee) * ((sinB0 / (1 - ee * sinB0sq)) - (1 / (2 * e)) * System.Math.Log((1 - e * sinB0) / (1 + e * sinB0)));
			double qPole = (1 - ee) * ((1 / (1 - ee)) - (1 / (2 * e)) * System.Math.Log((1 - e) / (1 + e)));
			double B0q = System.Math.Asin(qB0 / qPole);
			double sinB0q = System.Math.Sin(B0q);
			double cosB0q = System.Math.Cos(B0q);
			double Rq = a * System.Math.Pow(qPole / 2, 0.5);
			// xU is the east offset and yU the north offset from the false origin, mirroring the
			// forward y and x.
			double xU = y - m_falseEasting;
			double yU = x - m_falseNorthing;
			double m = (a * Math.Cos(B0) / System.Math.Pow(1 - ee * sinB0sq, 0.5)) / (Rq * cosB0q);
			double pRho = System.Math.Pow(System.Math.Pow(xU / m, 2) + System.Math.Pow(yU * m, 2), 0.5);
			// C is the angular distance from the centre on the authalic sphere; a pRho larger than
			// 2·Rq makes Asin return NaN.
			double C = 2 * System.Math.Asin(pRho / (2 * Rq));
			double sinC = System.Math.Sin(C);
			double cosC = System.Math.Cos(C);

			l = L0 + System.Math.Atan2(xU * sinC, (m * pRho) * cosB0q * cosC - (m * m) * yU * sinB0q * sinC);
			l = l * Transformation.RHO;
			// At the projection centre pRho and sin C are zero and the latitude is the origin's.
			double B1 = System.Math.Asin(System.Math.Cos(C) * sinB0q + (pRho == 0 ? 0 : m * yU * System.Math.Sin(C) * cosB0q / pRho));
			double sin2B1 = System.Math.Sin(2 * B1);
			double sin4B1 = System.Math.Sin(4 * B1);
			double sin6B1 = System.Math.Sin(6 * B1);
			// A series in powers of e squared converts the authalic latitude B1, in radians, to
			// geodetic latitude, which is then turned into degrees.
			b = B1 + ((ee / 3) + (31 * e4 / 180) + (517 * e6 / 5040)) * sin2B1 +
						 ((23 * e4 / 360) + (251 * e6 / 3780)) * sin4B1 +
						 ((761 * e6 / 45360) * sin6B1);
			b = b * Transformation.RHO;
		}

		public override void Transform(int t, double y, double x, out double l, out double b)
		{
			Transform(y, x, out l, out b);
		}
	}
}
