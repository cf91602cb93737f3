/*
 * Checks the map projections against the reference coordinates given below. It covers ellipsoid
 * constants, how Projection.Create maps names to projection objects, and plane distance and
 * direction. Forward and inverse transforms are checked for UTM, EPSG:3857 with its map tiles, and
 * Lambert azimuthal equal-area. Transform(l, b) takes longitude first and fills Y and X; the
 * overload with out parameters goes back from Y and X.
 */
using System.Linq;
using SoldeVex.Mathematics;
using Xunit;

namespace SoldeVex.Tests
{
  // Reference coordinates: PROJ 9.1 (cs2cs), EPSG:326xx, EPSG:3857 and EPSG:3035.
  public class ProjektionTests
  {
    [Fact]
    public void EllipsoidWgs84HasThePublishedConstants()
    {
      Ellipsoid wgs84 = Transformation.GetEllipsoid("WGS 84");
      Assert.Equal(6356752.314245, wgs84.b, 1e-6);
      Assert.Equal(0.00669437999014, wgs84.e1 * wgs84.e1, 1e-14);
      Assert.Equal(0.00673949674228, wgs84.e2 * wgs84.e2, 1e-14);
      Assert.Equal(6377397.155, Transformation.GetEllipsoid("Bessel").a);
      // Twelve ellipsoids are known, and an unknown name gives null instead of throwing.
      Assert.Equal(12, Transformation.EllipsoidNames.Length);
      Assert.Null(Transformation.GetEllipsoid("Mars"));
    }

    [Fact]
    public void CreateKnowsTheNamesAndMeasuresDirection()
    {
      Assert.IsType<UTM>(Projection.Create("UTM"));
      // The zone number can follow UTM directly or after the word zone; 61 lies outside the 60
      // zones and gives null.
      Assert.Equal(32, ((UTM)Projection.Create("UTM32")).Zone);
      Assert.Equal(33, ((UTM)Projection.Create("UTM zone 33")).Zone);
      Assert.Null(Projection.Create("UTM61"));
      Assert.IsType<Epsg3857>(Projection.Create("EPSG:3857"));
      Projection p = Projection.Create("LAEA-Europe");
      Assert.IsType<TransformationLAEAEurope>(p);
      // Offsets 3 and 4 give distance 5; direction is atan(3 / 4) = 36.87 degrees from the second
      // axis, so −1 along that axis is 180, and two equal points have no direction, so the call
      // returns false.
      Assert.Equal(5, p.Distance(0, 0, 3, 4), 1e-12);
      Assert.Equal(36.869897646, p.Direction(0, 0, 3, 4), 1e-8);
      Assert.Equal(180, p.Direction(0, 0, 0, -1), 1e-12);
      Assert.False(p.DistanceAndDirection(1, 1, 1, 1, out double distance, out double direction));
    }

    [Fact]
    public void UtmForwardAndInverse()
    {
      var utm = new UTM("WGS 84");
      utm.Transform(11.575, 48.137);
      // Y carries the zone number in front of the easting, 32 then 691567.3264, and the inverse
      // expects it the same way.
      Assert.Equal(32, utm.Zone);
      // The truncated series stays within 1 cm of the reference.
      Assert.Equal(32691567.3264, utm.Y, 0.01);
      Assert.Equal(5334734.3305, utm.X, 0.01);
      Assert.Equal("32 U 691567 UTM 5334734", utm.Positionsangabe);
      utm.Transform(32691567.3264, 5334734.3305, out double l, out double b);
      Assert.Equal(11.575, l, 1e-8);
      Assert.Equal(48.137, b, 1e-8);
      // The fixed zone keeps zone 32 where Transform(l, b) would choose 33.
      Projection utm32 = Projection.Create("UTM32");
      utm32.Transform(12, 50);
      Assert.Equal(32714984.2367, utm32.Y, 0.01);
      Assert.Equal(5542944.0186, utm32.X, 0.01);
    }

    [Theory]
    [InlineData(0, 50, 31, 31285015.7633, 5542944.0186)]
    [InlineData(12, 50, 33, 33285015.7633, 5542944.0186)]
    [InlineData(-180, 10, 1, 1171071.2639, 1106908.8542)]
    [InlineData(180, 5, 60, 60832713.7987, 553423.9869)]
    public void UtmChoosesTheZoneByLongitude(double l, double b, int zone, double y, double x)
    {
      var utm = new UTM("WGS 84");
      utm.Transform(l, b);
      Assert.Equal(zone, utm.Zone);
      Assert.Equal(y, utm.Y, 0.01);
      Assert.Equal(x, utm.X, 0.01);
    }

    [Fact]
    public void UtmPositionTextAndLatitudeBand()
    {
      var utm = new UTM("WGS 84");
      // −153° is the central meridian of zone 5, so the easting is exactly 500000.
      utm.Transform(-153, 60);
      Assert.Equal("5 V 500000 UTM 6651411", utm.Positionsangabe);
      // Band X reaches to 84° inclusive and anything above is Z; below −80° is A, and −80° itself
      // opens band C.
      Assert.Equal('X', utm.Breitenkennung(82));
      Assert.Equal('X', utm.Breitenkennung(84));
      Assert.Equal('Z', utm.Breitenkennung(84.5));
      Assert.Equal('A', utm.Breitenkennung(-80.5));
      Assert.Equal('C', utm.Breitenkennung(-80));
      Assert.Equal('H', utm.Breitenkennung(-33.9));
    }

    [Fact]
    public void Epsg3857AndTiles()
    {
      Projection p = Projection.Create("EPSG:3857");
      p.Transform(10, 50);
      Assert.Equal(1113194.9079, p.Y, 1e-4);
      Assert.Equal(6446275.8410, p.X, 1e-4);
      p.Transform(1113194.9079, 6446275.8410, out double l, out double b);
      Assert.Equal(10, l, 1e-9);
      Assert.Equal(50, b, 1e-9);
      // Zoom 10 tile of 52.52° N, 13.405° E: (13.405 + 180) / 360 · 1024 gives column 550; row 0
      // begins at the Web Mercator limit 85.0511°.
      Assert.Equal(new[] { 550, 335 }, Epsg3857.GetTileNumber(52.52, 13.405, 10));
      Assert.Equal(85.0511287798, Epsg3857.Tile2Lat(0, 0), 1e-10);
      double[] bb = Epsg3857.Tile2BoundingBox(1, 1, 1);
      Assert.Equal(new[] { 0.0, -85.0511287798, 0, 180 }, new[] { bb[0], bb[1], bb[2], bb[3] }.Select(v => System.Math.Round(v, 10)));
    }

    [Fact]
    public void LaeaEuropeForwardAndInverse()
    {
      Projection p = new TransformationLAEAEurope();
      p.Transform(5, 50);
      Assert.Equal(3962799.4510, p.Y, 1e-4);
      Assert.Equal(2999718.8532, p.X, 1e-4);
      p.Transform(3962799.4510, 2999718.8532, out double l, out double b);
      Assert.Equal(5, l, 1e-7);
      Assert.Equal(50, b, 1e-7);
    }

    [Theory]
    [InlineData(10, 52, 4321000, 3210000, 4321000, -3333786.3147, 10, -10)]
    [InlineData(0, 0, 0, 0, 2189747.3308, -1121357.3240, 20, -10)]
    [InlineData(0, 0, 0, 0, 381911.7161, 5571098.5619, 5, 52)]
    public void LaeaInverseKeepsTheHemisphere(double lO, double bO, double fe, double fn, double y, double x, double l, double b)
    {
      var p = new TransformLambertAzimuthalEqualArea("x", "GRS 80", lO, bO, fe, fn);
      p.Transform(y, x, out double lInv, out double bInv);
      Assert.Equal(l, lInv, 1e-7);
      Assert.Equal(b, bInv, 1e-7);
    }
  }
}
