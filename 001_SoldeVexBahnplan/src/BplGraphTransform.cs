using System;
using System.Drawing;

namespace SoldeVex.Bahnplan
{
  /// <summary>
  /// Maps plan coordinates (metres, Y up) to screen or printer units (Y down) and back. The
  /// resolution is the number of device units per metre at scale 1:1 (3770 on screen); Scale is
  /// device units per plan metre, so Scale = resolution / ScaleNumber. Center is the plan point
  /// shown at WindowCenter.
  /// </summary>
  public class BplGraphTransform
  {
    private readonly double m_resolution;

    // Preview rotation of the track picture (BplDlgGleisbildDrehen): pivot and angle in degrees,
    // turning clockwise like BplGleis.Drehen.
    private double m_drehpunktX = 0.0;
    private double m_drehpunktY = 0.0;
    private double m_drehwinkel = 0.0;

    public BplGraphTransform(double resolution)
    {
      m_resolution = resolution;
      Center = new Koordinaten(0.0, 0.0);
    }

    public Koordinaten Center { get; set; }

    /// <summary>
    /// Scale denominator; smaller values mean a closer zoom.
    /// </summary>
    public double ScaleNumber { get; set; } = 1.0;

    /// <summary>
    /// Device units per plan metre.
    /// </summary>
    public double Scale
    {
      get { return m_resolution / ScaleNumber; }
      set { ScaleNumber = m_resolution / value; }
    }

    public double Drehwinkel
    {
      get { return m_drehwinkel; }
    }

    public double BplCurrentResolution
    {
      get { return m_resolution; }
    }

    /// <summary>
    /// Device point at which Center is drawn.
    /// </summary>
    public PointF WindowCenter { get; set; }

    public Rectangle WindowExtent { get; private set; }

    public void SetWindowBounds(int x, int y, int width, int height)
    {
      WindowExtent = new Rectangle(x, y, width, height);
    }

    public void MoveCenter(double dx, double dy)
    {
      Center = new Koordinaten(Center.X + dx, Center.Y + dy);
    }

    /// <summary>
    /// Pivot X/Y and angle P.T of the rotation preview; null ends the preview.
    /// </summary>
    public void SetGleisbildDrehenParameter(Hybridkoordinaten parameter)
    {
      if (parameter == null)
      {
        m_drehwinkel = 0.0;
        return;
      }
      m_drehpunktX = parameter.X;
      m_drehpunktY = parameter.Y;
      m_drehwinkel = parameter.P.T;
    }

    /// <summary>
    /// Plan to device.
    /// </summary>
    public PointF Scaled(double x, double y)
    {
      if (m_drehwinkel != 0.0)
      {
        double w = m_drehwinkel / Bpl.RHO;
        double xx = x - m_drehpunktX;
        double yy = y - m_drehpunktY;
        x = m_drehpunktX + Math.Sin(w) * yy + Math.Cos(w) * xx;
        y = m_drehpunktY + Math.Cos(w) * yy - Math.Sin(w) * xx;
      }
      double scale = Scale;
      return new PointF((float)(WindowCenter.X + (x - Center.X) * scale),
        (float)(WindowCenter.Y - (y - Center.Y) * scale));
    }

    /// <summary>
    /// Device to plan.
    /// </summary>
    public Koordinaten Scaled(int x, int y)
    {
      double scale = Scale;
      double px = Center.X + (x - WindowCenter.X) / scale;
      double py = Center.Y - (y - WindowCenter.Y) / scale;
      if (m_drehwinkel != 0.0)
      {
        double w = m_drehwinkel / Bpl.RHO;
        double xx = px - m_drehpunktX;
        double yy = py - m_drehpunktY;
        px = m_drehpunktX - Math.Sin(w) * yy + Math.Cos(w) * xx;
        py = m_drehpunktY + Math.Cos(w) * yy + Math.Sin(w) * xx;
      }
      return new Koordinaten(px, py);
    }

    /// <summary>
    /// Device to plan, rounded to the given number of decimals (Bpl.Decimals).
    /// </summary>
    public Koordinaten Scaled(int x, int y, int decimals)
    {
      Koordinaten koordinaten = Scaled(x, y);
      return new Koordinaten(Math.Round(koordinaten.X, decimals), Math.Round(koordinaten.Y, decimals));
    }

    public Koordinaten Scaled(Point point)
    {
      return Scaled(point.X, point.Y);
    }

    public Koordinaten Scaled(Point point, int decimals)
    {
      return Scaled(point.X, point.Y, decimals);
    }
  }
}
