using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using SoldeVex.Utilities;

namespace SoldeVex.Bahnplan
{
  public partial class UserControlBahnplan : UserControl, IExtendedChild
  {
    /// <summary>
    /// Dotted ids ("Gleis.17", "Objekt.18") of the selected tracks and objects, as
    /// BplBahnplanData.SelectedItems hands them to BplClipboardData.
    /// </summary>
    private string[] BplSelectedItems()
    {
      List<string> items = new List<string>();
      foreach (BplGleis bplGleis in m_bplGleisliste)
        if (bplGleis.Selected)
          items.Add("Gleis." + bplGleis.ID);
      foreach (BplObjekt bplObjekt in m_bplObjektListe)
        if (bplObjekt.Selected)
          items.Add("Objekt." + bplObjekt.ID);
      return items.ToArray();
    }

    /// <summary>
    /// Writes the tracks and objects whose ID is in items into doc, in the clipboard layout that
    /// CopyToClipboard writes and PasteFromClipboard reads, under the root formatName.
    /// </summary>
    /// <returns>true, wenn etwas geschrieben wurde</returns>
    public bool Serialize(XmlDocument doc, string formatName, List<string> items)
    {
      List<BplGleis> gleise = m_bplGleisliste.FindAll(g => items.Contains(g.ID.ToString()));
      List<BplObjekt> objekte = m_bplObjektListe.FindAll(o => items.Contains(o.ID.ToString()));
      if (gleise.Count == 0 && objekte.Count == 0)
        return false;
      StringBuilder sb = new StringBuilder();
      using (StringWriter sw = new StringWriter(sb))
      {
        SoldeVex.Utilities.XmlWriter xmlWriter = new SoldeVex.Utilities.XmlWriter(sw, "ISO-8859-1");
        xmlWriter.OpenTag(formatName, "application", "Clipboard");
        xmlWriter.OpenTag("Gleise");
        foreach (BplGleis bplGleis in gleise)
          bplGleis.Serialize(xmlWriter);
        xmlWriter.CloseTag();
        xmlWriter.OpenTag("Objekte");
        foreach (BplObjekt bplObjekt in objekte)
          bplObjekt.Serialize(xmlWriter);
        xmlWriter.CloseTag();
        xmlWriter.CloseTag();
      }
      doc.LoadXml(sb.ToString());
      return true;
    }
  }
}
