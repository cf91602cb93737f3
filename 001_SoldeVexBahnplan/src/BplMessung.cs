using System.Collections.Generic;
using System.Xml;
using SoldeVex.Utilities;

namespace SoldeVex.Bahnplan
{
  /// <summary>
  /// A named measurement: a line through the clicked points, each segment labelled with its length.
  /// Saved as element Messung (inside Messen) with its name, visibility and Punkt children.
  /// </summary>
  public class BplMessung
  {
    /// <summary>
    /// A click this close (metres) to a track or object point measures from that point exactly.
    /// </summary>
    private const double Fangradius = 0.01;

    private readonly BplGrafischerIndex m_bplGrafischerIndex;
    private readonly List<BplMesspunkt> m_bplMesspunkte = new List<BplMesspunkt>();
    private string m_name;
    private bool m_fVisible = true;

    /// <summary>
    /// The index is the one of the plan being measured; it may be null while the plan is empty.
    /// The name is null for a measurement that is read from a file.
    /// </summary>
    public BplMessung(BplGrafischerIndex bplGrafischerIndex, string name)
    {
      m_bplGrafischerIndex = bplGrafischerIndex;
      m_name = name;
    }

    public string Name
    {
      get { return m_name; }
    }

    /// <summary>
    /// Hidden measurements are kept but not drawn.
    /// </summary>
    public bool Visible
    {
      get { return m_fVisible; }
      set { m_fVisible = value; }
    }

    public BplMesspunkt[] Points
    {
      get { return m_bplMesspunkte.ToArray(); }
    }

    /// <summary>
    /// Appends the point; a point near a track or object point is moved onto it.
    /// </summary>
    public void AddPoint(BplMesspunkt bplMesspunkt)
    {
      BplPunkt[] bplPunkte = m_bplGrafischerIndex?.SucheNaechstenPunkt(bplMesspunkt.X, bplMesspunkt.Y, Fangradius);
      if (bplPunkte != null)
        foreach (BplPunkt bplPunkt in bplPunkte)
          if (bplPunkt is BplGleispunkt || bplPunkt is BplObjektpunkt)
          {
            bplMesspunkt.X = bplPunkt.X;
            bplMesspunkt.Y = bplPunkt.Y;
            bplMesspunkt.H = bplPunkt.H;
            break;
          }
      m_bplMesspunkte.Add(bplMesspunkt);
    }

    public void Serialize(SoldeVex.Utilities.XmlWriter xmlWriter)
    {
      xmlWriter.OpenTag("Messung", "name", m_name, "visible", m_fVisible ? "1" : "0");
      foreach (BplMesspunkt bplMesspunkt in m_bplMesspunkte)
        xmlWriter.Output("Punkt", "x", Str.DoubleToDatabase(bplMesspunkt.X, Bpl.Decimals),
          "y", Str.DoubleToDatabase(bplMesspunkt.Y, Bpl.Decimals), "h", Str.DoubleToDatabase(bplMesspunkt.H, Bpl.Decimals));
      xmlWriter.CloseTag();
    }

    /// <summary>
    /// Reads the points as they were saved, without moving them onto other points.
    /// </summary>
    public void Deserialize(XmlNode xmlNode)
    {
      if (xmlNode.Attributes["name"] != null)
        m_name = xmlNode.Attributes["name"].Value;
      if (xmlNode.Attributes["visible"] != null)
        m_fVisible = xmlNode.Attributes["visible"].Value == "1";
      foreach (XmlNode punktNode in xmlNode.SelectNodes("Punkt"))
      {
        double x = Str.ToDouble(punktNode.Attributes["x"].Value);
        double y = Str.ToDouble(punktNode.Attributes["y"].Value);
        double h = Str.ToDouble(punktNode.Attributes["h"].Value);
        m_bplMesspunkte.Add(new BplMesspunkt(this, new Koordinaten(x, y, h)));
      }
    }
  }
}
