namespace SoldeVex.Bahnplan
{
  /// <summary>
  /// Position of the track number label; it can be dragged away from the centroid.
  /// </summary>
  public class BplTextmittelpunkt : BplPunkt
  {
    private readonly BplGleis m_bplGleis;

    public BplTextmittelpunkt(BplGleis bplGleis, double x, double y, double h)
      : base(x, y, h)
    {
      m_bplGleis = bplGleis;
    }

    public BplTextmittelpunkt(BplTextmittelpunkt bplTextmittelpunkt)
      : this(bplTextmittelpunkt.m_bplGleis, bplTextmittelpunkt.X, bplTextmittelpunkt.Y, bplTextmittelpunkt.H)
    {
    }

    public BplGleis BplGleis
    {
      get { return m_bplGleis; }
    }
  }
}
