namespace SoldeVex.Mathematics
{
	/// <summary>
	/// Ellipsoid - eine Datenquelle für Bessel und Wgs84 und ...
	/// </summary>
	public class Ellipsoid
	{
		/// <summary>
		/// Name des Ellipsoiden
		/// </summary>
		private readonly string m_name;

		/// <summary>
		/// Halbachse des Ellipsoiden, hat bei Bessel und Wgs84 verschiedene Werte
		/// </summary>
		private readonly string m_halbachse;

		/// <summary>
		/// Abplattung 1/299.15281 für Bessel und 1/298.257223563
		/// </summary>
		private readonly string m_abplattung;

		/// <summary>
		/// jordansche Koeffizienten
		/// </summary>
		private readonly double[] m_jordanKoeffizienten;

		public readonly double alpha;
		public readonly double a, b, c, d, e, e1, e2;

		/// <summary>
		/// Konstruktor für Ellipsoide
		/// </summary>
		/// <param name="name">Name des Ellipsoiden, der im Dialog angezeigt wird</param>
		/// <param name="halbachse">Halbachse des Ellipsoiden</param>
		/// <param name="abplattung">Abplattung 1/299.15281 für Bessel und 1/298.257223563 für Wgs84 (GRS 80)</param>
		public Ellipsoid(string name, string halbachse, string abplattung)
		{
			m_name = name;
			m_halbachse = halbachse;
			m_abplattung = abplattung;

			// alpha is the flattening, the reciprocal of the given inverse flattening string.
			alpha = 1 / Converts.ToDouble(m_abplattung); // 3.35281066447707e-003 für das WGS84-Ellipsoid
			a = Converts.ToDouble(m_halbachse); // grosse Halbachse

			b = a * (1 - alpha); // kleine Halbachse
			// c is the polar radius of curvature a²/b and d is b²/a; UTM uses c for the normal
			// radius and meridian arc.
			c = a * a / b;
			d = b * b / a;
			e = System.Math.Sqrt(a * a - b * b); // lineare Exzentrizitaet
			e1 = e / a; // Numerische Exzentrizitaet
			e2 = e / b; // 2. numerische Exzentrizitaet

			m_jordanKoeffizienten = new double[4];

			// The Jordan series coefficients depend on the square of the second eccentricity; the
			// powers are computed once here per ellipsoid.
			double E2 = e2 * e2;
			double E4 = E2 * E2;
			double E6 = E4 * E2;
			double E8 = E6 * E2;
			m_jordanKoeffizienten[0] = 1 - (3 / 4.0) * E2 + (45 / 64.0) * E4 - (175 / 256.0) * E6 + (11025 / 16384.0) * E8;
			m_jordanKoeffizienten[1] = ((3 / 4.0) * E2 - (15 / 16.0) * E4 + (525 / 512.0) * E6) / 2;
			m_jordanKoeffizienten[2] = ((15 / 64.0) * E4 - (105 / 256.0) * E6) / 4;
			// Coefficient k is divided by 2k to match the sin(2kB) terms used in the meridian arc
			// formula.
			m_jordanKoeffizienten[3] = ((35 / 512.0) * E6) / 6;
		}

		public double[] JordanKoeffizienten { get { return m_jordanKoeffizienten; } }

		public string Name { get { return m_name; } }
	}
}
