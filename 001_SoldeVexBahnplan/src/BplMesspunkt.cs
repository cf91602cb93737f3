namespace SoldeVex.Bahnplan
{
  /// <summary>
  /// One point of a measurement, in metres.
  /// </summary>
  public class BplMesspunkt : BplPunkt
  {
    private readonly BplMessung m_bplMessung;

    public BplMesspunkt(BplMessung bplMessung, Koordinaten koordinaten)
      : base(koordinaten.X, koordinaten.Y, koordinaten.H)
    {
      m_bplMessung = bplMessung;
    }

    public BplMessung BplMessung
    {
      get { return m_bplMessung; }
    }
  }
}
