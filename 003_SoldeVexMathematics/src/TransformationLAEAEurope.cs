/*
 * Fixes the Lambert equal-area projection to the GRS 80 ellipsoid, centred at longitude 10 and
 * latitude 52, with offsets 4321000 and 3210000.
 */
namespace SoldeVex.Mathematics
{
	/// <summary>
	/// [Https://en.wikipedia.org/wiki/Lambert_azimuthal_equal-area_projection]
	/// </summary>
	public class TransformationLAEAEurope : TransformLambertAzimuthalEqualArea
	{
		public TransformationLAEAEurope() : base("LAEA-Europe", "GRS 80", 10, 52, 4321000, 3210000)
		{ }
	}
}
