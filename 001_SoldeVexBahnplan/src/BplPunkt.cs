using System;
using SoldeVex.Mathematics;

namespace SoldeVex.Bahnplan
{
  /// <summary>
  /// A plan point in metres with height. The kinds of points (Gleispunkt, Objektpunkt, texts ...)
  /// derive from it; Selected and Tag come from BplBaseItem.
  /// </summary>
  public class BplPunkt : BplBaseItem
  {
    public BplPunkt(double x, double y, double h)
    {
      X = x;
      Y = y;
      H = h;
    }

    public double X { get; set; }
    public double Y { get; set; }
    public double H { get; set; }

    /// <summary>
    /// Distance in the plane; the height is left out.
    /// </summary>
    public static double Distance(BplPunkt p1, BplPunkt p2)
    {
      double dx = p2.X - p1.X;
      double dy = p2.Y - p1.Y;
      return Math.Sqrt(dx * dx + dy * dy);
    }

    /// <summary>
    /// Bearing and distance from this point to the other one.
    /// </summary>
    public Coordinates.RUEResult RichtungswinkelUndEntfernung(BplPunkt bplPunkt)
    {
      return new Koordinaten(X, Y, H).RichtungswinkelUndEntfernung(new Koordinaten(bplPunkt.X, bplPunkt.Y, bplPunkt.H));
    }
  }
}
