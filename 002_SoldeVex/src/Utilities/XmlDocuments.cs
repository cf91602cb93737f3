/*
 * Parses a response string and records what its root element says. Init runs once from either
 * constructor and does not throw; it stores any failure in Exception and leaves IsValid false. A
 * root named ErrorResponse marks an error reply and has its alert attribute and Message text read.
 * Otherwise the root must be the given outer element or Response. GetInnerDocumentString parses
 * the stored string again to pull out one element's inner XML. MakeResponse and MakeErrorResponse
 * build the documents whose root names and alert attribute Init reads back.
 */
using System;
using System.Reflection;
using log4net;
using System.Xml;
using System.Collections;

namespace SoldeVex.Utilities
{
  public class XmlDocuments
  {
    private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private string m_xmlDocumentString = null;
    private XmlTextReader m_reader = null;
    private Exception m_exception = null;

    private bool m_fValid = false;
    private bool m_fOuterStartElement = false;
    private string m_errorMessage = null;
    private bool m_fErrorResponse = false;
    private bool m_fUserAlert = false;

    private static string s_response = "Response";
    private static string s_errorResponse = "ErrorResponse";
    private static string s_attributeAlert = "alert";
    private static string s_message = "Message";

    public XmlDocuments(string xmlDocumentString, string outerStartElement)
    {
      Init(xmlDocumentString, outerStartElement);
    }

    public XmlDocuments(string xmlDocumentString)
    {
      Init(xmlDocumentString, null);
    }

    private void Init(string xmlDocumentString, string outerStartElement)
    {
      try
      {
        m_xmlDocumentString = xmlDocumentString;
        // The Document node type makes the reader parse the string itself as XML text. Clearing
        // XmlResolver stops external resources from being resolved, and MoveToContent skips the
        // declaration to reach the root.
        m_reader = new XmlTextReader(xmlDocumentString, XmlNodeType.Document, new XmlParserContext(null, null, null, XmlSpace.Default));
        if (m_reader != null)
        {
          m_reader.XmlResolver = null;
          m_reader.MoveToContent();
          // The assignment records the error flag. Message elements are read in a loop, each later
          // one overwriting the earlier text, and IsValid still becomes true for an error reply.
          if (m_fErrorResponse = m_reader.LocalName == s_errorResponse)
          {
            m_fUserAlert = ToBool(m_reader.GetAttribute(s_attributeAlert));
            while (m_reader.Read())
              if (m_reader.LocalName == s_message)
                m_errorMessage = m_reader.ReadElementContentAs(typeof(string), null) as string;
          }
          else
            if (Str.IsValidEqual(m_reader.LocalName, outerStartElement))
              m_fOuterStartElement = true;
            else
              if (m_reader.LocalName != s_response)
                throw new Exception(string.Format("Unbekannte Antwort: {0}", m_reader.LocalName == null ? "{leer}" : Str.Substring(m_reader.LocalName, 0, 50)));

          // Reached for an error reply, the outer element or Response. An unknown root throws
          // before this with its name cut to 50 characters, and the catch keeps IsValid false.
          m_fValid = true;
        }
      }
      catch (Exception ex)
      {
        m_exception = ex;
      }
    }

    /// <summary>
    /// Returns the inner XML of the first element named tagname, in document order at any depth. An
    /// invalid document, a parse error, no match or blank content all give null.
    /// </summary>
    public string GetInnerDocumentString(string tagname)
    {
      string s = null;
      if (IsValid)
      {
        try
        {
          XmlTextReader reader = new XmlTextReader(m_xmlDocumentString, XmlNodeType.Document, new XmlParserContext(null, null, null, XmlSpace.Default));
          reader.XmlResolver = null;
          if (reader != null)
            while (reader.Read())
            {
              reader.MoveToContent();
              if (reader.LocalName == tagname)
              {
                s = reader.ReadInnerXml();
                break;
              }
            }
        }
        catch {}

        if (!Str.IsValid(s))
          s = null;

      }
      return s;
    }


    public string DocumentString { get { return m_xmlDocumentString; } }
    public bool IsValid { get { return m_fValid; } }
    public System.Exception Exception { get { return m_exception; } }
    public bool IsErrorResponse { get { return m_fErrorResponse; } }
    public bool UserWasAlerted { get { return m_fUserAlert; } }
    public bool HasOuterStartElement { get { return m_fOuterStartElement; } }
    public string ErrorMessage { get { return m_errorMessage; } }

    /// <summary>
    /// Wraps xmlDocumentString, inserted as is without escaping, in a Response element, joining the
    /// writer's pieces with newlines; null gives an empty Response.
    /// </summary>
    public static string MakeResponse(string xmlDocumentString)
    {
      XmlStringWriter xmlWriter = new XmlStringWriter();
      ArrayList list = new ArrayList();
      list.Add(xmlWriter.InitialString);
      list.Add(xmlWriter.OpenTag(s_response));
      if (xmlDocumentString != null) list.Add(xmlDocumentString);
      list.Add(xmlWriter.CloseTag());
      return Str.FromArrayList(list);
    }

    public static string MakeResponse()
    {
      return MakeResponse(null);
    }

    /// <summary>
    /// The alert attribute carries "true" or "false", which ToBool(string) reads back when parsing.
    /// </summary>
    public static string MakeErrorResponse(string text, bool fUserAlerted)
    {
      XmlStringWriter xmlWriter = new XmlStringWriter();
      ArrayList list = new ArrayList();
      list.Add(xmlWriter.InitialString);
      list.Add(xmlWriter.OpenTag(s_errorResponse, s_attributeAlert, ToBool(fUserAlerted)));
      list.Add(xmlWriter.InlineTag(s_message, text));
      list.Add(xmlWriter.CloseTag());
      return Str.FromArrayList(list);
    }

    public static string MakeErrorResponse(string text)
    {
      return MakeErrorResponse(text, false);
    }

    public static string ToBool(bool fTrue)
    {
      return fTrue ? "true" : "false";
    }
    /// <summary>
    /// Only "true" and "1" count as true; "True" or null give false.
    /// </summary>
    public static bool ToBool(string sbool)
    {
      return sbool == "true" || sbool == "1";
    }
  } // End of class XmlDocuments
}
