using System;

namespace SoldeVex.Mathematics
{
	/// <summary>
	/// Projection is an abstract base class.
	/// Actual implementations are
	/// - UTM          - creates a UTM projection
	/// - Epsg3857     - creates a Google mercator projection
	/// - TransformLambertAzimuthalEqualArea
	/// - TransformationLAEAEurope
	/// </summary>
	public abstract class Projection
	{
		/// <summary>
		/// Coordinate differences below this value in both axes count as the same point in
		/// Direction and DistanceAndDirection.
		/// </summary>
		public const double DifferenceLimit = 0.000_01;
		protected string m_crsName;
		protected Ellipsoid m_ellipsoid;

		/// <summary>
		/// the UTM zone
		/// </summary>
		protected int zone;
		/// <summary>
		/// the UTM mapping value (Rechtswert)
		/// </summary>
		protected double y;
		/// <summary>
		/// the UTM mapping value (Hochwert)
		/// </summary>
		protected double x;

		public abstract void Transform(double l, double b);

		public abstract void Transform(string lon, string lat);
		public abstract void Transform(int t, double l, double b);

		public abstract void Transform(double y, double x, out double l, out double b);

		public abstract void Transform(int t, double y, double x, out double l, out double b);


		public double Y { get { return y; } }

		public double X { get { return x; } }

		public Ellipsoid Ellipsoid { get { return m_ellipsoid; } }

		public string CrsName { get { return m_crsName; } }

		public virtual bool IsMetricCrs { get { return true; } }

		public Projection(string crsName, string ellipsoidName)
		{
			m_crsName = crsName;
			// The ellipsoid is null when the name matches no entry, and every transform then fails
			// on first access.
			m_ellipsoid = Transformation.GetEllipsoid(ellipsoidName);
		}

		public virtual double Distance(double y1, double x1, double y2, double x2)
		{
			double dx = x2 - x1;
			double dy = y2 - y1;
			double quad = dy * dy + dx * dx;
			return quad == 0 ? 0 : System.Math.Sqrt(quad);
		}

		public virtual double Distance3D(double y1, double x1, double y2, double x2, double deltaH)
		{
			double dx = x2 - x1;
			double dy = y2 - y1;
			double quad = dy * dy + dx * dx;
			return quad == 0 && deltaH == 0 ? 0 : System.Math.Sqrt(quad + deltaH * deltaH);
		}

		public virtual double Direction(double y1, double x1, double y2, double x2)
		{
			double dy = y2 - y1;
			double dx = x2 - x1;
			if (System.Math.Abs(dx) < DifferenceLimit && System.Math.Abs(dy) < DifferenceLimit)
				return 0;

			// Atan2(east, north) measures the bearing clockwise from north; negative results are
			// moved into 0 to 360 degrees.
			double direction = System.Math.Atan2(dy, dx) * Transformation.RHO;
			if (direction < 0)
				direction += 360;
			return direction;
		}

		/// <summary>
		/// berechnet für Ziel-Quellepoint den Weg (horizontal, als 2d) und die Richtung
		/// </summary>
		/// <returns>false, wenn Abstand und Richtung bestimmungslos (0/0)</returns>
		public virtual bool DistanceAndDirection(double y1, double x1, double y2, double x2, out double distance, out double direction)
		{
			double dy = y2 - y1;
			double dx = x2 - x1;
			if (System.Math.Abs(dx) < DifferenceLimit && System.Math.Abs(dy) < DifferenceLimit)
			{
				distance = direction = 0;
				return false;
			}

			direction = System.Math.Atan2(dy, dx) * Transformation.RHO;

			if (direction < 0)
				direction = direction + 360;
			distance = System.Math.Sqrt(dy * dy + dx * dx);
			return true;
		}

		/// <summary>
		/// Planar projections default to scale 1; subclasses with a varying scale override this.
		/// </summary>
		public virtual double ScaleAt(Coordinates coordinates) { return 1; }

		public virtual double ScaleAt(double y, double x) { return 1; }

		/// <summary>
		/// Convenience method to create a Projection on the WGS 84 ellipsoid.
		/// </summary>
		/// <param name="crsName">ex. LAEA-Europe, EPSG:3857, UTM, UTM32</param>
		/// <returns>a new Projection instance</returns>
		public static Projection Create(string crsName)
		{
			return Create(crsName, "WGS 84");
		}

		/// <summary>
		/// Convenience method to create a Projection.
		/// </summary>
		/// <param name="crsName">ex. LAEA-Europe, EPSG:3857, UTM, UTM32</param>
		/// <param name="ellipsoidName">from Transformation</param>
		/// <returns>a new Projection instance</returns>
		public static Projection Create(string crsName, string ellipsoidName)
		{
			// Exact names are checked first, so "UTM" alone gives the zone-selecting projection
			// rather than a fixed zone.
			switch (crsName)
			{
				case "LAEA-Europe":
					return new TransformationLAEAEurope();

				case "EPSG:3857":
					return new Epsg3857(ellipsoidName);

				case "UTM":
					return new UTM(ellipsoidName);
			}

			// Accepts "UTM32" or a three-part name whose last part is the zone, such as "UTM zone
			// 32"; zones outside 1 to 60 give null.
			if (crsName?.StartsWith("UTM") == true)
			{
				string[] parts = crsName.Split(' ');
				int z;
				if (parts.Length == 1 && int.TryParse(parts[0].Substring(3), out z) && 1 <= z && z <= 60)
					return new UTMfixedZone(ellipsoidName, z);
				if (parts.Length == 3 && int.TryParse(parts[2], out z) && 1 <= z && z <= 60)
					return new UTMfixedZone(ellipsoidName, z);
			}

			return null;
		}
	}
}
