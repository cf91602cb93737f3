/*
 * Builds indented XML text one line at a time for XmlWriter, and reads fonts back from XML nodes.
 * Attributes are passed as alternating name and value arguments; pairs with a null value are
 * dropped, and values are escaped with Mask. The open, value, output and inner builders all go
 * through XmlFormattedString. It tabs by depth, and instead of throwing it reports errors to an
 * optional callback and returns null. XmlTCloseString keeps the caller's list of open tags in step
 * by removing the last one.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Drawing;
using System.Drawing.Text;
using System.Collections;

namespace SoldeVex.Utilities
{
  public class XmlUtilities
  {
    /// <summary>
    /// Selects the form XmlFormattedString writes: an open tag, a tag with escaped text, an empty
    /// tag with attributes, or a tag with unescaped inner XML.
    /// </summary>
    private enum Type { TOpen, Value, Inner, Output }

    public delegate void ErrorCallback(string errorString);

    /// <summary>
    /// &amp; goes first so the entities added afterwards are not escaped again: "a&lt;b" gives
    /// "a&amp;lt;b". Apostrophes stay as they are.
    /// </summary>
    public static string Mask(string s)
    {
      s = s.Replace("&", "&amp;");
      s = s.Replace("<", "&lt;");
      s = s.Replace(">", "&gt;");
      s = s.Replace("\"", "&quot;");
      return s;
    }
 
    /// <summary>
    /// Non-strings pass through unchanged and are formatted by their ToString later.
    /// </summary>
    public static object Mask(object s)
    {
      return s is string ? Mask(s as string) : s;
    }  

    public static string Unmask(string s)
    {
      s = s.Replace("&lt;", "<");
      s = s.Replace("&gt;", ">");
      // &amp; is undone last, so "&amp;lt;" becomes "&lt;" rather than "<"; the apostrophe entity
      // is not handled.
      s = s.Replace("&quot;", "\"");
      s = s.Replace("&amp;", "&");
      return s;
    }

    public static string XmlTOpenString(int depth, string name, params object[] objects)
    {
      return XmlFormattedString(Type.TOpen, null, null, depth, name, objects);
    }

    public static string XmlTOpenString(string errorName, ErrorCallback errorCallback, int depth, string name, params object[] objects)
    {
      return XmlFormattedString(Type.TOpen, errorName, errorCallback, depth, name, objects);
    }

    /// <summary>
    /// Pops the last open tag and indents its closing tag by the remaining count, which is the
    /// depth its opening tag was written at.
    /// </summary>
    public static string XmlTCloseString(ArrayList tagList)
    {
      int n = tagList.Count - 1;
      XmlTag xmlTag = tagList[n] as XmlTag;
      string name = xmlTag.Name;
      string s = null;
      for (int i = 0; i < n; ++i) s += "\t";
      s += string.Format("</{0}>", name);
      tagList.RemoveAt(n);
      return s;
    }

    public static string XmlValueString(int depth, string name, params object[] objects)
    {
      return XmlFormattedString(Type.Value, null, null, depth, name, objects);
    }

    public static string XmlValueString(string errorName, ErrorCallback errorCallback, int depth, string name, params object[] objects)
    {
      return XmlFormattedString(Type.Value, errorName, errorCallback, depth, name, objects);
    }

    public static string XmlOutputString(int depth, string name, params object[] objects)
    {
      return XmlFormattedString(Type.Output, null, null, depth, name, objects);
    }

    public static string XmlOutputString(string errorName, ErrorCallback errorCallback, int depth, string name, params object[] objects)
    {
      return XmlFormattedString(Type.Output, errorName, errorCallback, depth, name, objects);
    }

    public static string XmlInnerString(string errorName, ErrorCallback errorCallback, int depth, string name, string xmlString)
    {
      return XmlFormattedString(Type.Inner, errorName, errorCallback, depth, name, xmlString);
    }

    /// <summary>
    /// For TOpen at depth 1 with name "a" and objects ("x", 1, "y", null), y is dropped, giving a
    /// tab then &lt;a x="1"&gt;. Output writes &lt;a x="1"/&gt;, but returns null when no attribute
    /// survives, so nothing is emitted.
    /// </summary>
    private static string XmlFormattedString(Type type, string errorName, ErrorCallback errorCallback, int depth, string name, params object[] objects)
    {
      string s = null;
      try
      {
        List<object> l = new List<object>();
        l.Add(name);

        if (objects != null)
        {
          if (type == Type.TOpen || type == Type.Output)
          {
            // Attribute-only forms need complete name/value pairs; an odd count throws into the
            // catch below, so the result is null.
            if (objects.Length % 2 != 0)
              throw new Exception("Fehler in " + errorName + ": Anzahl der übergebenen Attributparameter ist ungerade!");

            for (int i = 0; i < objects.Length; i += 2)
              if (objects[i + 1] != null)
              {
                l.Add(objects[i]);
                l.Add(XmlUtilities.Mask(objects[i + 1]));
              }

            if (l.Count > 1 || type == Type.TOpen)
            {
              for (int i = 0; i < depth; ++i) s += "\t";
              s += "<" + l[0];
              for (int i = 1; i < l.Count; i+=2) s += string.Format(" {0}=\"{1}\"", l[i], l[i+1]);
              s += type == Type.TOpen ? ">" : "/>";
            }
          }
          else
            if (type == Type.Value || type == Type.Inner)
            {
              // Value and Inner need pairs plus one trailing value, hence an odd count. ("k", "1",
              // "text") with name "n" gives <n k="1">text</n>, and a null value yields <n></n>.
              if (objects.Length % 2 != 1)
                throw new Exception("Fehler in " + errorName + ": Anzahl der übergebenen Parameter ist gerade!");

              if (objects.Length > 1)// wenn zusätzl. Daten (Anzahl Elemente > 1)
                for (int i = 0; i < objects.Length - 1; i += 2)
                  if (objects[i + 1] != null)
                  {
                    l.Add(objects[i]);
                    l.Add(XmlUtilities.Mask(objects[i + 1]));
                  }

              // der (letzte) Wert, der im Wert-Kindtag steht
              if (type == Type.Inner)
                l.Add(objects[objects.Length - 1]);
              else
                l.Add(XmlUtilities.Mask(objects[objects.Length - 1]));

              // A null name, as InnerXml passes, writes only the indented value, with no element
              // around it.
              for (int i = 0; i < depth; ++i) s += "\t";
              if (l[0] != null)
              {
                s += "<" + l[0];
                if (l.Count > 2)
                {
                  for (int i = 1; i < l.Count - 1; i += 2) s += string.Format(" {0}=\"{1}\"", l[i], l[i + 1]);
                }
                s += string.Format(">{0}</{1}>", l[l.Count - 1], l[0]);
              }
              else
                s += string.Format("{0}", l[l.Count - 1]);
            }
        }
        else if (type == Type.Value)
          throw new Exception("Fehler in " + errorName + ": Anzahl der übergebenen Parameter reicht nicht für die Ausgabe eines Values!");
      }
      catch (Exception ex)
      {
        // When objects is null, only Value is an error and the other types return null. Without a
        // callback the message is dropped and the caller just sees null.
        if (errorCallback != null)
          errorCallback("Fehler in " + errorName + ": " + ex.Message);
      }
      return s;
    }

    public static Font FontFromFamilyName(XmlNode node)
    {
      if (node == null)
        return null;

      string s = node.Attributes["family"].Value;
      float sz = (float)Str.ToDouble(node.Attributes["size"].Value);
      FontStyle style = FontStyleFromName(node.Attributes["style"]?.Value);
      return new Font(s, sz, style);
    }

    /// <summary>
    /// Same as FontFromFamilyName, but takes the family from the name attribute.
    /// </summary>
    public static Font FontFromName(XmlNode node)
    {
      if (node == null)
        return null;

      string s = node.Attributes["name"].Value;
      float sz = (float)Str.ToDouble(node.Attributes["size"].Value);
      FontStyle style = FontStyleFromName(node.Attributes["style"]?.Value);
      return new Font(s, sz, style);
    }

    public static FontStyle FontStyleFromName(string sfontStyle)
    {
      var style = FontStyle.Regular;
      // A combined value such as "Bold, Italic", as SerializeFont writes it, is parsed as flags;
      // anything unknown gives Regular.
      switch (sfontStyle)
      {
        case "Bold": style = FontStyle.Bold; break;
        case "Italic": style = FontStyle.Italic; break;
        case "Underline": style = FontStyle.Underline; break;
        case "Strikeout": style = FontStyle.Strikeout; break;
        default: Enum.TryParse(sfontStyle, out style); break;
      }
      return style;
    }

  } // End of class XmlUtilities
}
