using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace SoldeVex.Utilities
{
  public static class Str
  {
    /// <summary>
    /// Decimal separator written into database strings; DecimalToDatabase substitutes it for the
    /// culture's separator.
    /// </summary>
    static readonly string s_ndsDatabase = ".";

    public static string LineFeed { get { return Environment.NewLine; } }

    public static int Length(string s) { return s == null ? 0 : s.Length; }

    public static int CountOf(string s, string pattern)
    {
      int count = 0;
      if (Str.IsValid(s))
      {
        // Counts overlapping matches, because each search resumes one character after the last
        // hit. For "aaa" with "aa", pos becomes 1, then 2, then the search fails, giving 2. A
        // blank source gives 0.
        int pos = 0;
        while ((pos = s.IndexOf(pattern, pos) + 1) != 0) count++;
      }
      return count;
    }

    /// <summary>
    /// Extension lookup by == comparison. A null array or a blank search string gives -1, so blank
    /// entries can never be found.
    /// </summary>
    public static int IndexOf(this string[] arrayToSearch, string toSearchFor)
    {
      if (arrayToSearch != null)
      {
        if (Str.IsValid(toSearchFor))
        {
          for (int i = 0; i < arrayToSearch.Length; ++i)
            if (toSearchFor == arrayToSearch[i])
              return i;
        }
      }
      return -1;
    }

    /// <summary>
    /// Uses ==, so the comparison is ordinal and case-sensitive, and a null s matches a null entry.
    /// </summary>
    public static bool IsOneOf(string s, params string[] listToSearch)
    {
      if (listToSearch != null)
      {
        foreach (string item in listToSearch)
          if (s == item) return true;

      }
      return false;
    }
      
    /// <summary>
    /// Requires exactly one current-culture decimal separator, and s must not be null. posNds gets
    /// the separator's index before group separators are removed. Group separators are stripped
    /// only on success: under a culture with "," as decimal and "." as group separator, "1.234,5"
    /// gives posNds 5 and s "1234,5".
    /// </summary>
    public static bool DecimalIsValid(ref string s, out int posNds)
    {
      if ((posNds = s.IndexOf(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)) == -1) return false;
      if (s.IndexOf(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, posNds + 1) != -1) return false;
      s = s.Replace(NumberFormatInfo.CurrentInfo.NumberGroupSeparator, "");
      return true;
    }

    /// <summary>
    /// Null gives "". With one decimal separator the result uses ".": under the culture above,
    /// "1.234,5" becomes "1234.5". With no separator or with two, s comes back unchanged, group
    /// separators included.
    /// </summary>
    public static string DecimalToDatabase(string s, out int posNds)
    {
      posNds = -1;
      if (s == null) return "";
      return Str.DecimalIsValid(ref s, out posNds) ? s.Replace(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, Str.s_ndsDatabase) : s;
    }

    public static string DecimalToDatabase(string s)
    {
      return Str.DecimalToDatabase(s, out int _);
    }

    /// <summary>
    /// Convert.ToString formats with the current culture, and DecimalToDatabase then normalises the
    /// result.
    /// </summary>
    public static string DoubleToDatabase(double dbValue)
    {
      return Str.DecimalToDatabase(Convert.ToString(dbValue),out int _);
    }

    /// <summary>
    /// Str.ToString already writes the point form with fixed digits, e.g. 2.5 with precision 2
    /// gives "2.50". The DecimalToDatabase pass leaves such text as it is, since F formatting adds
    /// no group separators.
    /// </summary>
    public static string DoubleToDatabase(double dbValue, int precision)
    {
      return Str.DecimalToDatabase(Str.ToString(dbValue, precision));
    }

    public static string DecimalToUISeparator { get { return NumberFormatInfo.CurrentInfo.NumberDecimalSeparator; } }

    /// <summary>
    /// Inverse of the database form: every "." becomes the culture separator, so "1.5" shows as
    /// "1,5" under a comma culture. Null gives "".
    /// </summary>
    public static string DecimalToUI(string s)
    {
      return s == null ? "" : s.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
    }

    public static string RemoveDuplicateBlanks(string s)
    {
      return Str.RemoveDuplicates(s, ' ');
    }

    /// <summary>
    /// Repeats Replace until the length stops shrinking, since one pass only halves a run. Four
    /// spaces become two, then one, and a pass with no change ends the loop.
    /// </summary>
    public static string RemoveDuplicates(string s, char ch)
    {
      if (s != null)
      {
        int n = s.Length;
        string single = string.Format("{0}", ch);
        string doubled = string.Format("{0}{1}", ch, ch);
        for (; ; )
        {
          s = s.Replace(doubled, single);
          if (s.Length == n) break;
          n = s.Length;
        }
      }
      return s;
    }

    /// <summary>
    /// A blank or null source comes back unchanged. Otherwise one trailing target is cut, e.g.
    /// ("a.txt.txt", ".txt") gives "a.txt".
    /// </summary>
    public static string RemoveAtEnd(string source, string target)
    {
      if (!Str.IsValid(source)) return source;
      return source.EndsWith(target) ? source.Substring(0, source.Length - target.Length) : source;
    }

    /// <summary>
    /// Replaces only the first occurrence, e.g. ("a-b-c", "-", "+") gives "a+b-c". fReplaced tells
    /// whether a change was made, and a blank source is returned untouched.
    /// </summary>
    public static string Replace(string source, string oldString, string newString, out bool fReplaced)
    {
      fReplaced = false;
      if (!Str.IsValid(source)) return source;

      int pos = source.IndexOf(oldString);
      if (pos != -1)
      {
        StringBuilder sb = new StringBuilder(source);
        sb.Remove(pos, oldString.Length).Insert(pos, newString);
        fReplaced = true;
        return sb.ToString();
      }

      return source;
    }

    /// <summary>
    /// Clamps count to the end of the string, so ("abc", 1, 10) gives "bc". A null source, or a
    /// start at or beyond the end, gives null instead of throwing.
    /// </summary>
    public static string Substring(string source, int from, int count)
    {
      if (source != null)
      {
        int n = source.Length;
        if (from < n)
        {
          if (count > n - from) count = n - from;
          return source.Substring(from, count);
        }
      }
      return null;
    }

    /// <summary>
    /// Order-insensitive comparison: both arrays are copied and sorted, so ["b","a"] equals
    /// ["a","b"], while duplicates must occur equally often. Two nulls count as equal and one null
    /// as different.
    /// </summary>
    public static bool StringArraysEqual(this string[] sl1, string[] sl2)
    {
      if (sl1 == null && sl2 == null) return true;
      if ((sl1 == null && sl2 != null) || (sl1 != null && sl2 == null) || sl1.Length != sl2.Length) return false;

      List<string> l1 = new List<string>(sl1);
      List<string> l2 = new List<string>(sl2);
      l1.Sort();
      l2.Sort();

      for (int i = 0; i < sl1.Length; i++)
        if (String.Compare(l1[i], l2[i]) != 0)
          return false;

      return true;
    }

    /// <summary>
    /// Whitespace-only input gives null rather than an empty string.
    /// </summary>
    public static string Trim(string s)
    {
      return Str.IsValid(s) ? s.Trim() : null;
    }

    public static bool IsValid(string s)
    {
      return s == null ? false : s.Trim().Length > 0;
    }

    /// <summary>
    /// DBNull counts as invalid, as null does; other values are judged by their string form.
    /// </summary>
    public static bool IsValid(object s)
    {
      return s == null || s == System.DBNull.Value ? false : Str.IsValid(Convert.ToString(s));
    }

    /// <summary>
    /// Both sides must be valid, so two nulls or two blank strings are not equal.
    /// </summary>
    public static bool IsValidEqual(string s1, string s2)
    {
      return Str.IsValid(s1) && Str.IsValid(s2) ? s1 == s2 : false;
    }

    /// <summary>
    /// Gives null for a null or empty list; every element must be a string or null for the foreach
    /// cast.
    /// </summary>
    public static string[] ToArray(ArrayList list)
    {
      string[] sl = null;
      if (list != null && list.Count > 0)
      {
        sl = new string[list.Count];
        int i = 0;
        foreach (string s in list) sl[i++] = s;
      }
      return sl;
    }

    /// <summary>
    /// Returns a copy, sorted on request; a null or empty input gives null.
    /// </summary>
    public static string[] ToArray(string[] strings, bool fSort = false)
    {
      if (strings == null || strings.Length == 0)
        return null;

      List<string> l = new List<string>(strings);
      if (fSort) l.Sort();
      return l.ToArray();
    }

    /// <summary>
    /// Tokens that do not parse are skipped, so "1,x,3" split on ',' gives [1, 3]. Parsing follows
    /// the current culture. With no separators given, Split breaks on whitespace. No parsed value
    /// gives null, not an empty array.
    /// </summary>
    public static int[] ToIntArray(string source, params char[] separators)
    {
      var intarray = new List<int>();
      if (!string.IsNullOrEmpty(source))
      {
        var spl = source.Split(separators);
        foreach (var s in spl)
        {
          int i;
          if (int.TryParse(s, out i)) intarray.Add(i);
        }
      }

      return intarray.Count == 0 ? null : intarray.ToArray();
    }

    /// <summary>
    /// Null or empty input gives null; [1, 2] gives "1,2" with the default separator.
    /// </summary>
    public static string FromIntArray(int[] ints, string separator = ",")
    {
      if (ints != null)
      {
        var strings = new List<string>();
        foreach (var i in ints)
          strings.Add(Convert.ToString(i));
        
        if (strings.Count > 0)
          return string.Join(separator, strings.ToArray());
      }

      return null;
    }

    /// <summary>
    /// Unlike ToIntArray, values are read with the invariant culture and any number style, so "."
    /// is the decimal separator whatever the UI culture.
    /// </summary>
    public static float[] ToFloatArray(string source, params char[] separators)
    {
      var re = new List<float>();
      if (!string.IsNullOrEmpty(source))
      {
        var spl = source.Split(separators);
        foreach (var s in spl)
        {
          float f;
          if (float.TryParse(s, System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out f))
            re.Add(f);
        }
      }

      return re.Count == 0 ? null : re.ToArray();
    }

    /// <summary>
    /// Same scheme as ToFloatArray, at double precision.
    /// </summary>
    public static double[] ToDoubleArray(string source, params char[] separators)
    {
      var re = new List<double>();
      if (!String.IsNullOrEmpty(source))
      {
        var spl = source.Split(separators);
        foreach (var s in spl)
        {
          double d;
          if (double.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out d)) re.Add(d);
        }
      }

      return re.Count == 0 ? null : re.ToArray();
    }

    /// <summary>
    /// Parses integers exactly as ToIntArray does.
    /// </summary>
    public static int[] ToPointFArray(string intstring, params char[] separators)
    {
      var intarray = new List<int>();
      if (!string.IsNullOrEmpty(intstring))
      {
        var spl = intstring.Split(separators);
        foreach (var s in spl)
        {
          int i;
          if (int.TryParse(s, out i)) intarray.Add(i);
        }
      }

      return intarray.Count == 0 ? null : intarray.ToArray();
    }

    /// <summary>
    /// Joins with Environment.NewLine; a null or empty list gives null.
    /// </summary>
    public static string FromArrayList(ArrayList list)
    {
      string result = null;
      if (list != null)
      {
        foreach (string s in list)
          result = result == null ? s : result + Environment.NewLine + s;
      }
      return result;
    }

    /// <summary>
    /// Same join with a caller-given delimiter: ["a","b"] with ";" gives "a;b".
    /// </summary>
    public static string FromArrayList(string[] sl, string delimiter)
    {
      string result = null;
      if (sl != null)
      {
        foreach (string s in sl)
          result = result == null ? s : result + delimiter + s;
      }
      return result;
    }

    public static bool IsInt(string s)
    {
      if (!Str.IsValid(s)) return false;
        // Only digits and signs pass the loop; TryParse then takes a single leading sign and a
        // value within int range, so "1-2", "-" and "99999999999" are no int and Convert.ToInt32
        // does not throw.
        foreach (char ch in s.ToCharArray())
          if ('0' > ch || ch > '9')
            if (ch != '-' && ch != '+')
              return false;
      int i;
      return int.TryParse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out i);
    }

    /// <summary>
    /// Any value that is not an int string, null included, gives 0.
    /// </summary>
    public static int ToInt32(object obj)
    {
      string s = obj == null ? null : obj.ToString();
      return !Str.IsInt(s) ? 0 : Convert.ToInt32(s);
    }

    public static int ToInt32(this string s, int defaultValue)
    {
      return Str.IsInt(s) ? Convert.ToInt32(s) : defaultValue;
    }

    public static string ToNull(this string s)
    {
      return Str.IsValid(s) ? s : null;
    }

    /// <summary>
    /// Appends the unit only to valid text: ("12", "mm") gives "12mm", and a blank value gives
    /// null.
    /// </summary>
    public static string ToNull(string s, string unit)
    {
      return Str.IsValid(s) ? s + unit : null;
    }

    public static string[] ToNull(string[] sl)
    {
      return sl == null || sl.Length == 0 ? null : sl;
    }

    /// <summary>
    /// Maps null and the literal string "null" to null. Other strings, empty ones included, pass
    /// unchanged, and other objects give their ToString.
    /// </summary>
    public static string ToDatabaseNull(object obj)
    {
      if (obj != null)
        if (obj is string)
        {
          if (((string)obj) != "null") return (string)obj;
        }
        else
          return obj.ToString();

      return null;
    }
    /// <summary>
    /// Turns a comma decimal into the point form, e.g. "1,5" into "1.5"; null stays null.
    /// </summary>
    public static string ToDecimal(string doubleData)
    {
      return doubleData?.Replace(',', '.');
    }

    public static string DecimalToCell(object obj, int precision)
    {
      var decval = Str.ToDatabaseNull(obj);
      return decval == null ? decval : Str.DoubleToDatabase(Str.ToDouble(decval), precision);
    }

    public static float ToFloat(string floatData)
    {
      return (float)ToDouble(floatData);
    }
   
    /// <summary>
    /// Only strings are parsed; any other object, boxed numbers included, gives null.
    /// </summary>
    public static float? ToFloat(object floatData)
    {
      return !(floatData is string) ? (float?)null : (float)ToDouble((string)floatData);
    }

    public static double ToDouble(string doubleData)
    {
      return Convert.ToDouble(ToDecimal(doubleData), CultureInfo.InvariantCulture);
    }

    public static double? ToDouble(object doubleData)
    {
      return !(doubleData is string) ? (double?)null : Convert.ToDouble(ToDecimal((string)doubleData), CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// format is a composite format string with a {0} item, and the culture separator is swapped
    /// for ".". For example, 2.5 with "{0:F2}" gives "2.50" under a comma culture too.
    /// </summary>
    public static string ToString(double db, string format)
    {
      string s = string.Format(format, db);
      return s.Replace(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, ".");
    }

    public static string ToString(double db, int precision)
    {
      return Str.ToString(db, "{0:F" + precision.ToString() + "}");
    }

    public static string ToString(double db)
    {
      return Str.ToString(db, "{0:F0}");
    }

    /// <summary>
    /// Gives the first element, or null for a null or empty array.
    /// </summary>
    public static string ElementNull(string[] sl)
    {
      return sl == null || sl.Length == 0 ? null : sl[0];
    }

    /// <summary>
    /// Returns the text after the last '\' or '/': "C:\a\b.txt" gives "b.txt". A name without a
    /// separator comes back whole, and a trailing separator gives "".
    /// </summary>
    public static string FileFromFilename(string fullFilename)
    {
      if (!Str.IsValid(fullFilename)) return null;
      int pos = fullFilename.LastIndexOfAny(new char[] { '\\', '/' }) + 1;
      return fullFilename.Substring(pos);
    }

    /// <summary>
    /// Returns the text before the last separator: "C:\a\b.txt" gives "C:\a". No separator gives
    /// null.
    /// </summary>
    public static string PathFromFilename(string fullFilename)
    {
      if (!Str.IsValid(fullFilename)) return null;
      int pos = fullFilename.LastIndexOfAny(new char[] { '\\', '/' });
      return pos == -1 ? null : fullFilename.Substring(0, pos);
    }

    public static string JSonToAnsi(string s, System.Text.Encoding encoding)
    {
      // Im Json steht z.B. "\u0022" als Unicode im Text
      // Wir suchen uns den Zeichencode (0x22) raus und setzen das Zeichen U+0022 dafür ein
      // Entspricht das unserem Umlauten, ersetzen wir den Unicode im Text mit Ansi in diesem Text
      // Visual Studio arbeited intern nur mit Unicode, darum muss man hier etwas tricksen

      System.Text.Encoding enc = System.Text.Encoding.Default;

      System.Text.RegularExpressions.MatchCollection matchCollection = Regex.Matches(s, @"\\u[0-9a-fA-F]{4}");
      Hashtable foundEntries = new Hashtable();
      foreach (Match match in matchCollection)
      {
        if (foundEntries[match.Value] == null)
        {
          s = s.Replace(match.Value, ((char)int.Parse(match.Value.Substring(2), NumberStyles.HexNumber)).ToString());
          foundEntries[match.Value] = 1;
        }
      }

      // The text is encoded with the caller's encoding and decoded again through Encoding.Default,
      // so the outcome depends on the platform's default encoding.
      byte[] buffer = encoding.GetBytes(s);
      buffer = System.Text.Encoding.Convert(encoding, enc, buffer);
      char[] chars = new char[enc.GetCharCount(buffer, 0, buffer.Length)];
      enc.GetChars(buffer, 0, buffer.Length, chars, 0);

      return new string(chars);
    }

  } // End of class Str
} // End of namespace
