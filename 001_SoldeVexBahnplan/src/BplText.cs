using System.Drawing;

namespace SoldeVex.Bahnplan
{
  /// <summary>
  /// A free text in the plan: the point (metres) is the centre of the text. It is indexed and
  /// found like any other point.
  /// </summary>
  public class BplText : BplPunkt
  {
    /// <summary>
    /// Font size in points on screen; printing scales it like the other fonts.
    /// </summary>
    protected int m_iSchriftgroesse;

    public BplText(double x, double y, int schriftgroesse)
      : base(x, y, 0d)
    {
      m_iSchriftgroesse = schriftgroesse;
    }

    public string Text { get; set; }

    /// <summary>
    /// The text as it is shown.
    /// </summary>
    protected virtual string Anzeigetext
    {
      get { return Text; }
    }

    /// <summary>
    /// Draws the text centred on its point, in the family of the track-number font. Texts are
    /// label details, which show only at or below the scale number of the options (fVisible).
    /// </summary>
    public virtual void Draw(BplGleisgrafik bplGleisgrafik, BplGraphTransform bplGraphTransform, bool fVisible)
    {
      string s = Anzeigetext;
      if (!fVisible || string.IsNullOrEmpty(s))
        return;
      Graphics g = bplGleisgrafik.Graphics;
      // As for the other fonts of the plan: one pixel on screen, the printer's equivalent when
      // printing.
      float flDpiFaktor = (g.PageUnit == GraphicsUnit.Display) ? 1.0f
        : (float)(bplGraphTransform.BplCurrentResolution / Bpl.ScreenResolution);
      using (Font font = new Font(bplGleisgrafik.NummerFont.FontFamily, flDpiFaktor * m_iSchriftgroesse, FontStyle.Regular))
      {
        PointF pt = bplGraphTransform.Scaled(X, Y);
        bplGleisgrafik.DrawString(s, font, Brushes.Black, pt, BplGrafik.SfmtCenter, 1);
      }
    }
  }
}
