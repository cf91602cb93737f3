/*
 * Checks the survey geometry against values worked out by hand: bearing and distance between
 * Coordinates, the perpendicular foot on a line, the crossing of two lines, a weighted
 * straight-line fit and the Dean-Dixon outlier test.
 */
using System;
using SoldeVex.Mathematics;
using Xunit;

namespace SoldeVex.Tests
{
  public class GeometrieTests
  {
    [Fact]
    public void RichtungswinkelUndEntfernungInRadGradGon()
    {
      // From (0, 0) to (1, 1) the bearing is π / 4, that is 45 degrees or 50 gon, and the distance
      // √2.
      Coordinates.RUEResult r = new Coordinates(0, 0).RichtungswinkelUndEntfernung(new Coordinates(1, 1));
      Assert.Equal(Math.PI / 4, r.Radiant, 12);
      Assert.Equal(45, r.Grad, 12);
      Assert.Equal(50, r.Gon, 12);
      Assert.Equal(Math.Sqrt(2), r.Strecke, 12);
      // West of the start the azimuth is brought into 0..2π; the 3-D distance takes H.
      Assert.Equal(1.5 * Math.PI, new Coordinates(0, 0).Azimut(new Coordinates(-1, 0)), 12);
      // Spatial distance √(2² + 3² + 6²) = √49 = 7; the horizontal one leaves out the third value,
      // √(4 + 9) = √13.
      Assert.Equal(7, new Coordinates(0, 0, 0).Distance(new Coordinates(2, 3, 6)), 12);
      Assert.Equal(Math.Sqrt(13), new Coordinates(0, 0, 0).HorizontalDistance(new Coordinates(2, 3, 6)), 12);
    }

    [Fact]
    public void HoeheHoehenfusspunktGivesAcrossAndAlong()
    {
      // Point (3, 4) against the line from (0, 0) to (0, 10): First is the offset across the line,
      // 3, and Second the distance along it, 4.
      var r = Berechnungen.HoeheHoehenfusspunkt(new Coordinates(0, 0), new Coordinates(0, 10), new Coordinates(3, 4));
      Assert.Equal(3, r.First, 12);
      Assert.Equal(4, r.Second, 12);
    }

    [Fact]
    public void GeradenschnittFindsTheCrossing()
    {
      // The diagonals of the square from (0, 0) to (2, 2) cross at (1, 1).
      var gs = new Geradenschnitt(new[] { new Coordinates(0, 0), new Coordinates(2, 2) },
        new[] { new Coordinates(0, 2), new Coordinates(2, 0) });
      Assert.True(gs.Execute());
      Assert.Equal(1, gs.Results.Y, 12);
      Assert.Equal(1, gs.Results.X, 12);
      Assert.True(gs.Test());
      // Both lines have slope 1, so Execute fails and Results stays null.
      var parallel = new Geradenschnitt(new[] { new Coordinates(0, 0), new Coordinates(2, 2) },
        new[] { new Coordinates(0, 1), new Coordinates(2, 3) });
      Assert.False(parallel.Execute());
      Assert.Null(parallel.Results);
    }

    [Fact]
    public void LineareRegressionFitsWeightedAndUnweighted()
    {
      // Mean x 3 and mean y 6.1; Σ dx·dy 19.6 over Σ dx² 10 gives slope 1.96 and intercept 6.1 −
      // 3·1.96 = 0.22, and Results[0] is the fitted value at x = 1, 2.18.
      Coordinates[] punkte = { new Coordinates(1, 2.2), new Coordinates(2, 4.1), new Coordinates(3, 6.2), new Coordinates(4, 7.9), new Coordinates(5, 10.1) };
      var lr = new LineareRegression(punkte);
      Assert.True(lr.Execute());
      Assert.Equal(0.22, lr.Koeffizienten[0], 10);
      Assert.Equal(1.96, lr.Koeffizienten[1], 10);
      Assert.Equal(0.999428, lr.Korrelationskoeffizient, 6);
      Assert.Equal(2.18, lr.Results[0], 10);
      // Weight 10 on the last point draws the line toward it and raises the slope to 1.9825.
      var gewichtet = new LineareRegression(punkte, new double[] { 1, 1, 1, 1, 10 });
      Assert.True(gewichtet.Execute());
      Assert.Equal(0.175, gewichtet.Koeffizienten[0], 10);
      Assert.Equal(1.9825, gewichtet.Koeffizienten[1], 10);
      // A single point cannot fix a line, so Execute returns false.
      Assert.False(new LineareRegression(new[] { new Coordinates(1, 1) }).Execute());
      Assert.True(lr.Test());
    }

    [Fact]
    public void DeanDixonFindsTheOutlier()
    {
      // Minimum: (1 - 10) / (1 - 11) = 0.9 > 0.766 (N 4, 5%); maximum: (11 - 10.5) / (11 - 1) = 0.05.
      var dd = new DeanDixon(10, 1, 11, 10.5);
      Assert.Equal(1.0, dd.TestMin("5%"));
      Assert.Null(dd.TestMax("5%"));
      // 1, 5, 6: (1 - 5) / (1 - 6) = 0.8 < 0.941 (N 3, 5%).
      Assert.Null(new DeanDixon(5, 1, 6).TestMin("5%"));
      // From N 8 the far end moves in by one: (0 - 9) / (0 - 10) = 0.9 > 0.554, not 9 / 100.
      Assert.Equal(0.0, new DeanDixon(0, 9, 9.2, 9.4, 9.6, 9.8, 10, 100).TestMin("5%"));
      // Eight significance levels are known; any other, such as 3%, throws, and so does a sample
      // of two values.
      Assert.Equal(8, DeanDixon.ListeAlphaInProzent.Length);
      Assert.Throws<Exception>(() => dd.TestMin("3%"));
      Assert.Throws<Exception>(() => new DeanDixon(1, 2));
    }
  }
}
