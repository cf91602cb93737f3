namespace SoldeVex.Bahnplan
{
  /// <summary>
  /// The current scale number of the view, shown as "1:n" at its point (by default to the upper
  /// right of the plan centre). The control sets Text to the number before each drawing.
  /// </summary>
  public class BplMaßstabstext : BplText
  {
    public BplMaßstabstext(double x, double y, int schriftgroesse)
      : base(x, y, schriftgroesse)
    {
    }

    protected override string Anzeigetext
    {
      get { return string.IsNullOrEmpty(Text) ? null : "1:" + Text; }
    }

    /// <summary>
    /// Shown at every scale: the control draws it only when the scale number is switched on.
    /// </summary>
    public override void Draw(BplGleisgrafik bplGleisgrafik, BplGraphTransform bplGraphTransform, bool fVisible)
    {
      base.Draw(bplGleisgrafik, bplGraphTransform, true);
    }
  }
}
