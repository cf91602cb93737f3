/*
 * Shared constants and a fixed table of reference ellipsoids that the Projection constructors look
 * up by name.
 */
namespace SoldeVex.Mathematics
{
	public class Transformation
	{
		/// <summary>
		/// 45 / atan(1) = 180/π, the degrees per radian; multiplying radians by it gives degrees.
		/// </summary>
		public static readonly double RHO = 45 / System.Math.Atan(1);
		private static readonly Mathematics.Ellipsoid[] s_ellipsoids = new Ellipsoid[] {
			new Ellipsoid("WGS 84 (1984)",		"6378137",			"298.257223563"),
			new Ellipsoid("Bessel (1841)",		"6377397.155",		"299.15281"),
			new Ellipsoid("Hayford (1924)",		"6378388",			"297.00"),
			new Ellipsoid("Krassowsky (1940)",	"6378245",			"298.30"),
			new Ellipsoid("Clarke (1880)",		"6378249",			"293.46"),
			new Ellipsoid("Clarke (1866)",		"6378206",			"294.98"),
			new Ellipsoid("Airy (1830)",		"6377563",			"299.32"),
			new Ellipsoid("Everest (1830)",		"6377276",			"300.80"),
			new Ellipsoid("WGS 66 (1966)",		"6378145",			"298.25"),
			new Ellipsoid("GRS 67 (1967)",		"6378160",			"298.25"),
			new Ellipsoid("WGS 72 (1972)",		"6378135",			"298.26"),
			new Ellipsoid("GRS 80 (1979)",		"6378137",			"298.257222101")
			};

		/// <summary>
		/// mittlerer Erdradius für Kugel in km
		/// </summary>
		public static double MittlererErdradius
		{
			get { return 6370; }
		}

		public static Mathematics.Ellipsoid GetEllipsoid(string name)
		{
			foreach (Ellipsoid e in s_ellipsoids)
			{
				// Matches by prefix on the stored name, and the first hit wins. "WGS 84" finds
				// "WGS 84 (1984)", and "GRS" finds "GRS 67 (1967)" before "GRS 80 (1979)". No
				// match returns null.
				if (e.Name.StartsWith(name))
					return e;
			}

			return null;
		}

		public static string[] EllipsoidNames
		{
			get
			{
				// The names come out in table order.
				string[] names = new string[s_ellipsoids.Length];
				int i = 0;
				foreach (Ellipsoid e in s_ellipsoids)
					names[i++] = e.Name;

				return names;
			}
		}
	}
}
