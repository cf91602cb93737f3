/*
 * Streams XML to a TextWriter: the constructor writes the declaration, and each call writes one
 * line formatted by XmlUtilities. m_tagList is the stack of open tags, and its count sets the
 * indentation. CloseTag pops the latest tag, so calls must nest, and the writer is flushed when
 * the last tag closes. The namespace prefix is added to every element name except plain InnerXml
 * content.
 */
namespace SoldeVex.Utilities
{
  using System;
  using System.IO;
  using System.Collections;
  using System.Drawing;

  public class XmlWriter
  {
    public static readonly string XmlVersion = "1.0";

    private TextWriter m_tw;
    private ArrayList m_tagList = new ArrayList();
    private string m_nameSpace = null;
    private XmlUtilities.ErrorCallback m_errorCallback = null;


    /// <summary>
    /// The encoding only labels the declaration; the characters are encoded by the TextWriter
    /// itself.
    /// </summary>
    public XmlWriter(TextWriter tw) : this(tw, "ISO-8859-1") { }

    public XmlWriter(TextWriter tw, string encoding)
    {
      m_tw = tw;
      m_tw.WriteLine("<?xml version=\"{0}\" encoding=\"{1}\"?>", XmlVersion, encoding);
    }

    public XmlUtilities.ErrorCallback OnError { set { m_errorCallback = value; }}

    public string NameSpace
    {
      get {return m_nameSpace;}
      // Normalises to a single trailing colon: " a:b " becomes "ab:"; a blank value clears the
      // prefix.
      set {m_nameSpace = !Str.IsValid(value) ? null : value.Trim().Replace(":","") + ":";}
    }

    public void OpenTag(string name, params object[] objects)
    {
      string s = m_nameSpace + name;
      // The tag is pushed before formatting, so Count-1 is its own depth. It stays on the stack
      // even when formatting fails.
      m_tagList.Add(new XmlTag(s));
      string outputString = XmlUtilities.XmlTOpenString("OpenTag", m_errorCallback, m_tagList.Count - 1, s, objects);
      if (outputString != null) m_tw.WriteLine(outputString);
    }

    public void CloseTag()
    {
      string outputString = XmlUtilities.XmlTCloseString(m_tagList);
      m_tw.WriteLine(outputString);
      if (m_tagList.Count == 0)
        m_tw.Flush();
    }

    public void InlineTag(string name, object value)
    {
      string outputString = XmlUtilities.XmlValueString("InlineTag", m_errorCallback, m_tagList.Count, m_nameSpace + name, value);
      if (outputString != null) m_tw.WriteLine(outputString);
    }

		public void InnerXmlTag(string name, string xmlString)
    {
      string outputString = XmlUtilities.XmlInnerString("InnerXmlTag", m_errorCallback, m_tagList.Count, m_nameSpace + name, xmlString);
			if (outputString != null) m_tw.WriteLine(outputString);
		}
    
    public void InnerXml(string xmlString)
    {
      string outputString = XmlUtilities.XmlInnerString("InnerXmlTag", m_errorCallback, m_tagList.Count, null, xmlString);
			if (outputString != null) m_tw.WriteLine(outputString);
		}

    public void Output(string name, params object[] objects)
    {
      string outputString = XmlUtilities.XmlOutputString("Output", m_errorCallback, m_tagList.Count, m_nameSpace + name, objects);
      if (outputString != null) m_tw.WriteLine(outputString);
    }

    public void WriteLine(string text)
    {
      // Free text sits one tab deeper than the innermost open tag and is escaped with Mask.
      for (int i = 0; i < m_tagList.Count + 1; ++i) m_tw.Write("\t"); 
      m_tw.WriteLine(XmlUtilities.Mask(text));
    }

    public void SerializeFont(Font font)
    {
      // Size is formatted with the current culture, and style as the enum's name list, e.g. "Bold,
      // Italic". FontFromFamilyName and FontStyleFromName read both back.
      Output("Font", "family", font.FontFamily.Name, "size", font.Size, "style", font.Style);
    }

  } // end of class XmlWriter
}
