using System.Drawing;
using System.Drawing.Drawing2D;

namespace SoldeVex.Bahnplan
{
  /// <summary>
  /// Drawing context shared by BplGleisgrafik and BplObjektgrafik: the Graphics to draw on, the
  /// string formats for aligned text and the text output of labels.
  /// </summary>
  public class BplGrafik
  {
    private static readonly StringFormat s_sfmtCenter =
      new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
    private static readonly StringFormat s_sfmtLeft =
      new StringFormat { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Center };
    private static readonly StringFormat s_sfmtRight =
      new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center };
    /// <summary>
    /// Rotated text sits centred above its point, like a dimension above its line.
    /// </summary>
    private static readonly StringFormat s_sfmtOberhalb =
      new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Far };

    private readonly Graphics m_graphics;

    public BplGrafik(Graphics graphics)
    {
      m_graphics = graphics;
    }

    public Graphics Graphics
    {
      get { return m_graphics; }
    }

    /// <summary>
    /// Text centred on the point, horizontally and vertically.
    /// </summary>
    public static StringFormat SfmtCenter
    {
      get { return s_sfmtCenter; }
    }

    /// <summary>
    /// Text starting at the point, vertically centred.
    /// </summary>
    public static StringFormat SfmtLeft
    {
      get { return s_sfmtLeft; }
    }

    /// <summary>
    /// Text ending at the point, vertically centred.
    /// </summary>
    public static StringFormat SfmtRight
    {
      get { return s_sfmtRight; }
    }

    /// <summary>
    /// The rectangle of the given size centred on the point, widened by the margin on every side
    /// (the frame around a track number).
    /// </summary>
    public static RectangleF CenteredRectangle(PointF center, SizeF size, float margin)
    {
      return new RectangleF(center.X - size.Width / 2f - margin, center.Y - size.Height / 2f - margin,
        size.Width + 2f * margin, size.Height + 2f * margin);
    }

    /// <summary>
    /// Text turned by the angle (degrees, clockwise on screen) around the point, centred above it.
    /// The factor (the callers' line factor) is the gap in pixels between the point and the text,
    /// so a label does not lie on the line it belongs to.
    /// </summary>
    public void DrawString(string s, Font font, Brush brush, PointF point, float angle, int faktor)
    {
      GraphicsState state = m_graphics.Save();
      try
      {
        m_graphics.TranslateTransform(point.X, point.Y);
        m_graphics.RotateTransform(angle);
        m_graphics.DrawString(s, font, brush, 0f, -faktor, s_sfmtOberhalb);
      }
      finally
      {
        m_graphics.Restore(state);
      }
    }

    /// <summary>
    /// Text aligned to the point by the string format. The factor is the gap in pixels between
    /// the point and text that starts (Near) or ends (Far) there; centred text has none.
    /// </summary>
    public void DrawString(string s, Font font, Brush brush, PointF point, StringFormat format, int faktor)
    {
      float dx = format.Alignment == StringAlignment.Near ? faktor
        : format.Alignment == StringAlignment.Far ? -faktor : 0f;
      m_graphics.DrawString(s, font, brush, point.X + dx, point.Y, format);
    }
  }
}
