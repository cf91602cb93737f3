/*
 * A Koordinaten that also carries a Polarkoordinaten value P. Every constructor chains down to the
 * three-argument one, which copies the base coordinates and builds P.
 */
using System.Drawing;

namespace SoldeVex.Bahnplan
{
  public class Hybridkoordinaten : Koordinaten
  {
    public Polarkoordinaten P;

    public Hybridkoordinaten(double x, double y) : base(x, y)
    {
    }

    /// <summary>
    /// The PointF float components are widened to double.
    /// </summary>
    public Hybridkoordinaten(PointF pointF, double h) : this(pointF.X, pointF.Y, h)
    {

    }

    public Hybridkoordinaten(double x, double y, double h) : this(new Koordinaten(x, y, h))
    {
    }

    // ReSharper disable once MemberCanBePrivate.Global
    public Hybridkoordinaten(Koordinaten koordinaten) : this(koordinaten, 0, 0)
    {
    }

    public Hybridkoordinaten(Koordinaten koordinaten, double t, double s) : base(koordinaten)
    {
      P = new Polarkoordinaten(t, s);
    }
  }
}
