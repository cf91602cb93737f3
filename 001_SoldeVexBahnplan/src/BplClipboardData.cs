using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace SoldeVex.Bahnplan
{
  /// <summary>
  /// Für das Einfügen aus der Zwischenablage
  /// </summary>
  public class BplClipboardData
  {
    /// <summary>
    /// Clipboard format name; PasteFromClipboard reads only data stored under this same name, so
    /// both sides must agree.
    /// </summary>
    private const string FORMAT_STRING = "Bahnplan";

    public void SaveToClipboard(UserControlBahnplan bahnplan)
    {
      List<string> liste = new List<string>();
      foreach (string item in bahnplan.BahnplanData.SelectedItems)
      {
        // Selected items are dotted names; only the part after the first dot is kept. An item
        // without a dot leaves s one element long, so s[1] throws.
        string[] s = item.Split(new char[] { '.' });
        if (!string.IsNullOrEmpty(s[1]))
        {
          liste.Add(s[1]);
        }
      }

      // With nothing usable selected the clipboard stays unchanged.
      if (liste.Count >= 1)
      {
        XmlDocument xmlDocument = new XmlDocument();
        if (bahnplan.Serialize(xmlDocument, FORMAT_STRING, liste))
        {
          this.Data = new string[] { xmlDocument.OuterXml };
        }
      }
    }

    /// <summary>
    ///  Ruft die im Überschreibenden Datenelement als XML-Fragment ab oder legt sie fest
    /// </summary>
    public string[] Data
    {
      // Returns null when the clipboard holds no data in this format.
      get
      {
        return (string[])(System.Windows.Forms.Clipboard.GetData(FORMAT_STRING));
      }
      set
      {
        System.Windows.Forms.Clipboard.SetData(FORMAT_STRING, value);
      }
    }
  } // class BplClipboardData
}
