namespace SoldeVex.Bahnplan
{
  /// <summary>
  /// How an object point is connected to its predecessor. Values alternates attribute name and
  /// value, as written to the "verbindung" element after "typ".
  /// </summary>
  public class BplVerbindung
  {
    private readonly BplVerbindungstyp m_bplVerbindungstyp;
    private readonly object[] m_values;

    public BplVerbindung(BplVerbindungstyp bplVerbindungstyp, object[] values)
    {
      m_bplVerbindungstyp = bplVerbindungstyp;
      m_values = values;
    }

    public BplVerbindungstyp BplVerbindungstyp
    {
      get { return m_bplVerbindungstyp; }
    }

    public object[] Values
    {
      get { return m_values; }
    }
  }
}
