/*
 * UTM locked to the zone given at construction and named "UTM" plus that number. Forward calls
 * skip the zone derivation, and the inverse strips that zone's prefix from y.
 */
namespace SoldeVex.Mathematics
{
	public class UTMfixedZone : UTM
	{
		public UTMfixedZone(string ellipsoidName, int fixedZone) : base(ellipsoidName)
		{
			m_crsName = "UTM" + fixedZone.ToString();
			zone = fixedZone;
		}

		public override void Transform(double l, double b)
		{ Transform(zone, l, b); }

		public override void Transform(string lon, string lat)
		{ Transform(zone, Converts.ToDouble(lon), Converts.ToDouble(lat)); }

		public override void Transform(double y, double x, out double l, out double b)
		{ base.Transform(zone, y, x, out l, out b); }
	}
}
