namespace SoldeVex.Bahnplan
{
  /// <summary>
  /// End point of a track piece: position, direction angle and the linked point of the neighbouring
  /// piece.
  /// </summary>
  public class BplGleispunkt : BplPunkt
  {
    private readonly BplGleis m_bplGleis;
    private readonly int m_punktnummer;

    /// <param name="bplGleis">Gleis, zu dem der Punkt gehört</param>
    /// <param name="punktnummer">Nummer des Gleispunkts (0 = Start, 1 = Ende, ...)</param>
    /// <param name="t">Richtungswinkel in Grad</param>
    public BplGleispunkt(BplGleis bplGleis, int punktnummer, double x, double y, double h, double t)
      : base(x, y, h)
    {
      m_bplGleis = bplGleis;
      m_punktnummer = punktnummer;
      Richtungswinkel = t;
    }

    /// <summary>
    /// Kopie eines Gleispunkts; sie gehört weiter zum Gleis des Originals.
    /// </summary>
    /// <param name="fAnschlusspunkte">Anschlusspunkte kopieren (etwa für Gleis-Klone)</param>
    public BplGleispunkt(BplGleispunkt bplGleispunkt, bool fAnschlusspunkte)
      : this(bplGleispunkt.m_bplGleis, bplGleispunkt.m_punktnummer, bplGleispunkt.X, bplGleispunkt.Y,
        bplGleispunkt.H, bplGleispunkt.Richtungswinkel)
    {
      Gleislaenge = bplGleispunkt.Gleislaenge;
      if (fAnschlusspunkte)
        BplAnschlussgleispunkt = bplGleispunkt.BplAnschlussgleispunkt;
    }

    public BplGleis BplGleis
    {
      get { return m_bplGleis; }
    }

    public int Punktnummer
    {
      get { return m_punktnummer; }
    }

    public double Richtungswinkel { get; set; }

    /// <summary>
    /// Gleispunkt des angeschlossenen Nachbargleises, null wenn offen.
    /// </summary>
    public BplGleispunkt BplAnschlussgleispunkt { get; set; }

    /// <summary>
    /// True when another piece can be joined here (no buffer stop), as the track type defines it.
    /// </summary>
    public bool KeinEndpunkt
    {
      get { return m_bplGleis.BplGleisTyp.BplPunktarten[m_punktnummer].KeinEndpunkt; }
    }

    /// <summary>
    /// Cumulative track length up to this point; 0 = not reached.
    /// </summary>
    public double Gleislaenge { get; set; }

    public double Entfernung(BplGleispunkt bplGleispunkt)
    {
      return Distance(this, bplGleispunkt);
    }
  }
}
