using System.Xml;
using SoldeVex.Utilities;

namespace SoldeVex.Bahnplan
{
  /// <summary>
  /// A label placed by the user. Saved as element Beschriftung (inside Beschriften) with its
  /// position, font size and a Text child.
  /// </summary>
  public class BplBeschriftung : BplText
  {
    public BplBeschriftung(double x, double y)
      : base(x, y, 10)
    {
    }

    public void Serialize(SoldeVex.Utilities.XmlWriter xmlWriter)
    {
      xmlWriter.OpenTag("Beschriftung", "x", Str.DoubleToDatabase(X, Bpl.Decimals), "y", Str.DoubleToDatabase(Y, Bpl.Decimals),
        "size", m_iSchriftgroesse);
      // The text is an element of its own, so that line breaks survive.
      xmlWriter.InlineTag("Text", Text ?? "");
      xmlWriter.CloseTag();
    }

    public void Deserialize(XmlNode xmlNode)
    {
      X = Str.ToDouble(xmlNode.Attributes["x"].Value);
      Y = Str.ToDouble(xmlNode.Attributes["y"].Value);
      if (xmlNode.Attributes["size"] != null)
        m_iSchriftgroesse = Str.ToInt32(xmlNode.Attributes["size"].Value);
      XmlNode textNode = xmlNode.SelectSingleNode("Text");
      Text = textNode?.InnerText;
    }
  }
}
