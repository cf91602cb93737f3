namespace SoldeVex.Bahnplan
{
  /// <summary>
  /// Centroid of a track piece, the point by which the piece is found and selected.
  /// </summary>
  public class BplGleisschwerpunkt : BplPunkt
  {
    private readonly BplGleis m_bplGleis;

    public BplGleisschwerpunkt(BplGleis bplGleis, double x, double y, double h)
      : base(x, y, h)
    {
      m_bplGleis = bplGleis;
    }

    public BplGleisschwerpunkt(BplGleisschwerpunkt bplGleisschwerpunkt)
      : this(bplGleisschwerpunkt.m_bplGleis, bplGleisschwerpunkt.X, bplGleisschwerpunkt.Y, bplGleisschwerpunkt.H)
    {
    }

    public BplGleis BplGleis
    {
      get { return m_bplGleis; }
    }
  }
}
