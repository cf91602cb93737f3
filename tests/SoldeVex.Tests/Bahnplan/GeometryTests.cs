/*
 * Checks the plan-to-screen transform and the spatial point index of the track plan. The transform
 * test converts a plan point to screen pixels and back at several scales, with and without the
 * rotation preview, and then checks which way that rotation turns. The index test fills the cells
 * with points of two tracks, searches near a point with and without an excluded track, and
 * searches again after one track is deleted.
 */
using System;
using System.Collections;
using System.Drawing;
using SoldeVex.Bahnplan;
using Xunit;

namespace SoldeVex.Tests
{
  public class GeometryTests
  {
    [Fact]
    public void ScaledToScreenAndBackReturnsThePlanPoint()
    {
      // The plan centre (100,100) is pinned to window pixel (400,300), so every conversion below
      // is measured against these two points.
      var transform = new BplGraphTransform(Bpl.ScreenResolution)
      {
        Center = new Koordinaten(100, 100),
        WindowCenter = new PointF(400, 300)
      };
      var drehung = new Hybridkoordinaten(new Koordinaten(101, 99), 30, 0);
      foreach (double scaleNumber in new[] { 1.0, 10.0, 87.0 })
        foreach (Hybridkoordinaten parameter in new[] { null, drehung })
        {
          // Scale and ScaleNumber are tied: setting Scale to ScreenResolution/n must read back as
          // n, so at 1:87 Scale is ScreenResolution/87.
          transform.Scale = Bpl.ScreenResolution / scaleNumber;
          Assert.Equal(scaleNumber, transform.ScaleNumber, 9);
          transform.SetGleisbildDrehenParameter(parameter);
          PointF screen = transform.Scaled(100.3, 99.8);
          // Rounding to whole pixels loses up to half a pixel on each axis, so the check below
          // allows one pixel, 1/Scale in plan units.
          Koordinaten plan = transform.Scaled((int)Math.Round(screen.X), (int)Math.Round(screen.Y));
          Assert.True(Math.Abs(plan.X - 100.3) < 1 / transform.Scale && Math.Abs(plan.Y - 99.8) < 1 / transform.Scale,
            $"1:{scaleNumber} rotated {parameter != null}: {plan.X} {plan.Y}");
        }

      // Plan Y grows upward, screen Y downward; the preview turns clockwise like BplGleis.Drehen.
      transform.SetGleisbildDrehenParameter(new Hybridkoordinaten(new Koordinaten(100, 100), 90, 0));
      // Rotated 90 degrees about (100,100), a point one unit north lands right of the window
      // centre at the same height, which is a clockwise turn on screen.
      PointF nord = transform.Scaled(100.0, 101.0);
      Assert.True(nord.X > 400 && Math.Abs(nord.Y - 300) < 0.01);
      transform.SetGleisbildDrehenParameter(null);
      // Without rotation the same northern point lies above the centre, because screen Y runs
      // downward.
      Assert.True(transform.Scaled(100.0, 101.0).Y < 300);
    }

    [Fact]
    public void IndexFindsNearestSkipsExcludedTrackAndForgetsDeletedTrack()
    {
      var gleisA = new BplGleis(new BplUndoManager());
      var gleisB = new BplGleis(new BplUndoManager());
      var punkte = new ArrayList();
      // Twenty points of B make the index divide its cells.
      for (int i = 0; i < 20; i++)
        punkte.Add(new BplGleispunkt(gleisB, i % 2, 100 + i * 0.05, 100, 0, 90));
      // punktA at 100.515 sits between B's points 10 (x 100.50) and 11 (x 100.55).
      var punktA = new BplGleispunkt(gleisA, 1, 100.515, 100, 0, 90);
      punkte.Add(punktA);
      var index = new BplGrafischerIndex(punkte, 0.2, 10, 2);
      // The index covers the square 100..101 by 99.5..100.5, which holds all the points.
      index.NewIndex(100, 99.5, 101, 100.5);

      // From x 100.51, punktA is 0.005 away and punkte[10] is 0.01 away, while punkte[11] is 0.04
      // away and outside 0.03; the hits come back nearest first.
      Assert.Equal(new BplPunkt[] { punktA, (BplPunkt)punkte[10] }, index.SucheNaechstenPunkt(100.51, 100, 0.03));
      // Passing gleisA as the last argument leaves out that track's points.
      Assert.Equal(new BplPunkt[] { (BplPunkt)punkte[10] }, index.SucheNaechstenPunkt(100.51, 100, 0.03, gleisA));

      // Delete removes every point of gleisB from the index.
      index.Delete(gleisB);
      Assert.Equal(new BplPunkt[] { punktA }, index.SucheNaechstenPunkt(100.51, 100, 0.03));
      // Where nothing lies in range the result is null, not an empty array.
      Assert.Null(index.SucheNaechstenPunkt(100, 100, 0.03));
    }
  }
}
