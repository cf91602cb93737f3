namespace SoldeVex.Bahnplan
{
  /// <summary>
  /// Vertex or label point of an object part, with the connection to its predecessor.
  /// </summary>
  public class BplObjektpunkt : BplPunkt
  {
    private readonly BplObjekt.Objektteil m_bplObjektteil;
    private readonly BplVerbindung m_bplVerbindung;

    public BplObjektpunkt(double x, double y, double h, BplObjekt.Objektteil bplObjektteil)
      : this(x, y, h, bplObjektteil, null)
    {
    }

    public BplObjektpunkt(double x, double y, double h, BplObjekt.Objektteil bplObjektteil, BplVerbindung bplVerbindung)
      : base(x, y, h)
    {
      m_bplObjektteil = bplObjektteil;
      m_bplVerbindung = bplVerbindung;
    }

    public BplObjektpunkt(BplPunkt bplPunkt, BplObjekt.Objektteil bplObjektteil)
      : this(bplPunkt.X, bplPunkt.Y, bplPunkt.H, bplObjektteil, null)
    {
    }

    public BplObjektpunkt(BplPunkt bplPunkt, BplObjekt.Objektteil bplObjektteil, BplVerbindung bplVerbindung)
      : this(bplPunkt.X, bplPunkt.Y, bplPunkt.H, bplObjektteil, bplVerbindung)
    {
    }

    public BplObjekt.Objektteil BplObjektteil
    {
      get { return m_bplObjektteil; }
    }

    /// <summary>
    /// Verbindung zum vorigen Punkt, null für eine gerade Linie.
    /// </summary>
    public BplVerbindung BplVerbindung
    {
      get { return m_bplVerbindung; }
    }

    /// <summary>
    /// A copy of the position; changing it does not move the point.
    /// </summary>
    public Koordinaten Koordinaten
    {
      get { return new Koordinaten(X, Y, H); }
    }

    public void Move(double dx, double dy, double dh)
    {
      X += dx;
      Y += dy;
      H += dh;
    }
  }
}
