/*
 * Converts between HTML character entity references and the characters they stand for, using two
 * parallel static arrays. The constructor builds a decode table from entity to character and an
 * encode table from a character to its entity. It also measures the shortest and longest entity,
 * so the decoder can skip spans that cannot match. RemoveHtmlUmlaute decodes entities in a string.
 * ErsetzeUmlaute encodes characters while leaving entities that are already present untouched.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using SoldeVex.Windows.Utilities;


namespace SoldeVex.Utilities
{
  public class HtmlUmlautHandler
  {
    public    static readonly string           Iso8859_1_Charset  = "charset=iso-8859-1";

    private   static char[]                    m_delimiters   = ";".ToCharArray();

    /// <summary>
    /// The nbsp and oe pairs hold the same string on both sides, so these entities map to
    /// themselves and pass through decoding unchanged.
    /// </summary>
    private   static string                    s_nbsp         = "&nbsp;";
    private   static string                    s_nbspUml      = "&nbsp;";
    private   static string                    s_oe           = "&#339;";    // LATIN SMALL LIGATURE OE
    private   static string                    s_oeUml        = "&#339;";    // LATIN SMALL LIGATURE OE
    private   static string                    s_shy          = "&shy;";     // SOFT HYPHEN
    private   static string                    s_shyUml       = "\u00AD";    // SOFT HYPHEN

    /// <summary>
    /// Parallel to m_umlaute: the constructor pairs element i of each array, so both must keep the
    /// same length and order (55 entries each).
    /// </summary>
    private   static string[] m_umlCode =
                                  {
                                    "&auml;", "&ouml;", "&uuml;", "&Auml;", "&Ouml;", "&Uuml;", "&aring;", "&Aring;", "&aelig;", "&AElig;", "&eacute;", "&aacute;",
                                    "&egrave;", "&agrave;", "&ugrave;", "&ecirc;", "&acirc;", "&ocirc;", "&ucirc;", "&icirc;", "&ccedil;", "&euml;", "&oslash;", "&Eacute;",
                                    "&Aacute;", "&Egrave;", "&Agrave;", "&Ugrave;", "&Ecirc;", "&Acirc;", "&Ocirc;", "&Ucirc;", "&Icirc;", "&Ccedil;", "&Euml;",
                                    "&Oslash;", "&laquo;", "&raquo;", "&#8222;", "&#8220;", "&copy;", "&reg;", "&deg;", "&amp;", "&acute;", "&quot;", "&frac14;",
                                    "&frac12;", "&frac34;", "&#8364;", "&euro;", "&szlig;", s_shy, s_nbsp, s_oe
                                  };

    private   static string[] m_umlaute =
                                  {
                                    "ä",      "ö",      "ü",      "Ä",      "Ö",      "Ü",      "å",      "Å",      "æ",      "Æ",      "é",      "á",
                                    "è",      "à",      "ù",      "ê",      "â",      "ô",      "û",      "î",      "ç",      "ë",      "ø",      "É",
                                    "Á",      "È",      "À",      "Ù",      "Ê",      "Â",      "Ô",      "Û",      "Î",      "Ç",      "Ë",
                                    "Ø",      "«",      "»",      "„",      "“",      "©",      "®",      "°",      "&",      "´",      "\"",      "¼",      
                                    "½",      "¾",      "€",      "€",      "ß",      s_shyUml, s_nbspUml,s_oeUml                                
                                  };

    private RegistryEntry           m_registryEntry;
    private IWin32Window            m_ownerForm;
    
    /// <summary>
    /// Keyed by entity text and looked up case-sensitively, so "&amp;AUML;" is not decoded.
    /// </summary>
    private Hashtable               m_hashtableUmlCode   = new Hashtable();
    private Hashtable               m_hashtableUmlaute   = new Hashtable();

    /// <summary>
    /// For the current table these come out as 5 (for example "&amp;amp;") and 8 (for example
    /// "&amp;eacute;").
    /// </summary>
    private int                     m_maxUmlCodeLength   = 0;
    private int                     m_minUmlCodeLength   = 0;


    public HtmlUmlautHandler(IWin32Window ownerForm, RegistryEntry registryEntry)
    {
      m_ownerForm          = ownerForm;
      m_registryEntry      = registryEntry;
      
      foreach (string s in m_umlCode)
        if (m_maxUmlCodeLength < s.Length)
          m_maxUmlCodeLength = s.Length;
      
      m_minUmlCodeLength   = m_maxUmlCodeLength;
      foreach (string s in m_umlCode)
        if (m_minUmlCodeLength > s.Length)
          m_minUmlCodeLength = s.Length;

      // Hashtable.Add throws on a duplicate key, so each entity string may appear only once in
      // m_umlCode. Two entities may still share a character, as "&#8364;" and "&euro;" both do
      // with "€".
      for (int i = 0; i < m_umlCode.Length; i++)
        m_hashtableUmlCode.Add(m_umlCode[i], m_umlaute[i]);

      // The encoding table is keyed by the first character of each target. Because "&" comes
      // before s_nbspUml and s_oeUml, '&' encodes as "&amp;".
      for (int i = 0; i < m_umlaute.Length; i++)
      {
        // Keeps only the first entity for a character, so "€" encodes as "&#8364;".
        char umlaut    = m_umlaute[i][0];
        if (m_hashtableUmlaute[umlaut] == null)
          m_hashtableUmlaute.Add(umlaut, m_umlCode[i]);
      }

      // Quotes and apostrophes stay as typed when encoding, while &quot; is still decoded.
      char[] discard = new char[]{'\'', '"'};
      for (int i = 0; i < discard.Length; i++)
        m_hashtableUmlaute.Remove(discard[i]);
    }

    public string RemoveHtmlUmlaute(string s)
    {
      bool      fChanges;

      return RemoveHtmlUmlaute(s, out fChanges);
    }

    /// <summary>
    /// Copies text up to each '&amp;' and finds the next ';'. The span from the last '&amp;' before
    /// that ';' is replaced when it is a known entity. Everything else is copied unchanged.
    /// Example: "a&amp;&amp;uuml;b" copies "a", then "&amp;", then decodes "&amp;uuml;" (length 6)
    /// to "ü" and appends "b", giving "a&amp;üb". fChanges reports whether at least one entity was
    /// replaced.
    /// </summary>
    public string RemoveHtmlUmlaute(string s, out bool fChanges)
    {
      fChanges              = false;
      
      if (s == null) return null;

      int        index = s.IndexOf('&');
      // Without any '&' the same string instance is returned.
      if (index == -1)
        return s;

      StringBuilder        sNew = new StringBuilder(s.Length);

      int       startIndex = 0;
      while (startIndex != -1)
      {
        sNew.Append(s.Substring(startIndex, index-startIndex));

        // find the delimiting semicolon
        int     end = s.IndexOf(';', index+1);

        if (end != -1)
        {
          // An '&' that is followed by another one before the semicolon is plain text; the
          // entity starts at the last '&'.
          int entity = s.LastIndexOf('&', end);
          sNew.Append(s.Substring(index, entity - index));
          index = entity;
          int     len = end - index + 1;
          string  sOld = s.Substring(index, len);
          // The length check avoids hashtable lookups for spans that cannot be entities. "&nbsp;"
          // in any letter case is deliberately kept as typed.
          if (m_minUmlCodeLength <= len && len <= m_maxUmlCodeLength
              && sOld.ToLower() != s_nbsp)
          {
            string sNewSub = m_hashtableUmlCode[sOld] as string;
            if (sNewSub != null)
            {
              sOld = sNewSub;
              fChanges = true;
            }
          }
      
          sNew.Append(sOld);

          startIndex = end + 1;
          // A ';' as the very last character ends the scan here, because IndexOf would be called
          // past the end otherwise.
          if (startIndex == s.Length)
            break;

          index      = s.IndexOf('&', startIndex);
          if (index == -1)
          {
            sNew.Append(s.Substring(startIndex));
            break;
          }
        }
        else
        {
          // An '&' with no later ';' cannot start an entity, so the rest of the string is copied
          // as is.
          sNew.Append(s.Substring(index));
          break;
        }
      }

      return sNew.ToString();
    }


    public string ErsetzeUmlaute(string line)
    {
      bool fReplaced;

      return ErsetzeUmlaute(line, out fReplaced);
    }

    /// <summary>
    /// Scans once to record each position to replace and its entity, then applies the replacements.
    /// fReplaced is true when at least one was recorded; otherwise the original line is returned
    /// unchanged.
    /// </summary>
    public string ErsetzeUmlaute(string line, out bool fReplaced)
    {
      StringBuilder           sb         = new StringBuilder(line);
      List<Pair<int, string>> listPair   = new List<Pair<int, string>>();
      
      for (int i = 0; i < sb.Length; i++)
      {
        char c      = sb[i];
        string seq  = m_hashtableUmlaute[sb[i]] as string;
        if (seq != null)
        {
          if (c == '&')
          {
            // Zeichenfolge &xxxx; nicht umwandeln
            int       e = -1;
            // An '&' with no ';' after it records nothing, so it stays a bare '&'.
            for (int j = i+1; j < sb.Length; j++)
              if (sb[j] == ';')
              {
                e = j;
                break;
              }
            if (e != -1)
            {
              // Lowercased before lookup, so "&Auml;" is also recognised and skipped, since
              // "&auml;" is in the table.
              string ss = sb.ToString().Substring(i, e-i+1).ToLower();
              if (m_hashtableUmlCode[ss] != null)
                i       = e;
              else
                listPair.Add(new Pair<int, string>(i, seq));
            }
          }
          else
            listPair.Add(new Pair<int, string>(i, seq));
        }
      }

      if (fReplaced = (listPair.Count > 0))
      {
        // Replacing from the last position backwards keeps earlier indices valid even though each
        // one-character removal inserts a longer entity. Example: in "äö", index 1 becomes
        // "&ouml;" before index 0 becomes "&auml;".
        for (int k = listPair.Count-1; k >= 0; k--)
        {
          Pair<int, string> pair = listPair[k];
          sb.Remove(pair.First, 1);
          sb.Insert(pair.First, pair.Second);
        }
        return sb.ToString();
      }
      else
        return line;
    }
  }
}
