/*
 * Spherical Mercator. It maps degrees to the inherited y (east) and x (north) fields and back, and
 * it offers static slippy-map tile helpers. The zone argument t is ignored, and the ellipsoid is
 * used only for its semi-major axis a. ScaleFromZoom combines both parts: it inverts a point,
 * finds its tile and reprojects the tile edges.
 */
using System;

namespace SoldeVex.Mathematics
{
	public class Epsg3857 : Projection
	{
		private double m_originShift;

		public Epsg3857(string ellipsoidName) : base("EPSG:3857", ellipsoidName)
		{
			// Longitude 180 maps to exactly this easting, because both axes are scaled by it over
			// 180 degrees.
			m_originShift = 2.0037508342789244E7;
		}

		public override bool IsMetricCrs { get { return false; } }

		public override void Transform(string lon, string lat)
		{
			Transform(Converts.ToDouble(lon), Converts.ToDouble(lat));
		}

		public override void Transform(double l, double b)
		{
			Transform(0, l, b);
		}

		public override void Transform(int t, double l, double b)
		{
			y = l * m_originShift / 180;
			// RHO is degrees per radian, so the tangent argument is 45 degrees plus half the
			// latitude, in radians. The equator gives tan(π/4) = 1 and x = 0.
			x = System.Math.Log(System.Math.Tan((90 + b) / (2 * Transformation.RHO))) * Transformation.RHO;
			x = x * m_originShift / 180;
		}

		public override void Transform(double y, double x, out double l, out double b)
		{
			Transform(0, y, x, out l, out b);
		}

		public override void Transform(int t, double y, double x, out double l, out double b)
		{
			l = y / m_originShift * 180;
			b = x / m_originShift * 180;
			// Reverses the forward log-tan step. b starts in the same scaled degree units, and
			// 2·atan(exp) − π/2 turns it back into a latitude.
			b = Transformation.RHO * (2 * System.Math.Atan(System.Math.Exp(b / Transformation.RHO)) - Math.PI / 2);
		}

		public override double Distance(double y1, double x1, double y2, double x2)
		{
			double dx = x2 - x1;
			double dy = y2 - y1;
			double quad = dy * dy + dx * dx;
			// cosh(x/a) is the local scale, 1 at x = 0, so the grid distance is reduced by the
			// scale at the mean northing of both points.
			double cosh = System.Math.Cosh((x1 + x2) / (2 * Ellipsoid.a));
			return quad == 0 ? 0 : System.Math.Sqrt(quad) / cosh;
		}

		public override double Distance3D(double y1, double x1, double y2, double x2, double deltaH)
		{
			double dis2d = Distance(y1, x1, y2, x2);
			return dis2d == 0 && deltaH == 0 ? 0 : System.Math.Sqrt(dis2d * dis2d + deltaH * deltaH);
		}

		public override double ScaleAt(Coordinates coordinates)
		{
			return coordinates == null ? 1 : ScaleAt(coordinates.Y, coordinates.X);
		}

		public override double ScaleAt(double y, double x)
		{
			return System.Math.Cosh(x / Ellipsoid.a);
		}

		public static int[] GetTileNumber(double lat, double lon, int zoom)
		{
			int[] tile = new int[2];
			tile[0] = (int)Math.Floor((lon + 180) / 360 * (1 << zoom));
			// Rows count from the north: at zoom 1, latitude 0 and longitude 0 give tile (1, 1).
			tile[1] = (int)Math.Floor((1 - Math.Log(Math.Tan(lat / Transformation.RHO) + 1 / Math.Cos(lat / Transformation.RHO)) / System.Math.PI) / 2 * (1 << zoom));
			return tile;
		}

		public static double Tile2Lon(int x, int z)
		{
			return x / System.Math.Pow(2.0, z) * 360.0 - 180;
		}

		public static double Tile2Lat(int y, int zoom)
		{
			double n = System.Math.PI - 2.0 * System.Math.PI * y / (1 << zoom);
			return Transformation.RHO * System.Math.Atan(0.5 * (System.Math.Exp(n) - System.Math.Exp(-n)));
		}

		public static double[] Tile2BoundingBox(int x, int y, int zoom)
		{
			// The order is north latitude, south latitude, west longitude, east longitude, because
			// row y+1 lies south of row y.
			double[] bb = new double[4];
			bb[0] = Tile2Lat(y, zoom);
			bb[1] = Tile2Lat(y + 1, zoom);
			bb[2] = Tile2Lon(x, zoom);
			bb[3] = Tile2Lon(x + 1, zoom);
			return bb;
		}

		public static double ScaleFromZoom(int zoomstufe, double utmEast, double utmNorth)
		{
			double lat, lon;
			Projection projection = new Epsg3857("WGS 84");
			projection.Transform(utmEast, utmNorth, out lon, out lat);
			int[] tile = Epsg3857.GetTileNumber(lat, lon, zoomstufe);
			double[] bounds = Epsg3857.Tile2BoundingBox(tile[0], tile[1], zoomstufe);
			// Only the longitude affects Y, so these two calls give the projected west and east
			// edges, and the result is 256 over the tile's projected width.
			projection.Transform(bounds[2], lat);
			double yStart = projection.Y;
			projection.Transform(bounds[3], lat);
			double yEnd = projection.Y;
			return 256 / (yEnd - yStart);
		}
	}
}
