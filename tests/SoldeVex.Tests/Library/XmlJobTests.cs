/*
 * Exercises the XML helpers by feeding their output back into XmlDocument. Static escaping and
 * line formatting come from XmlUtilities, and text streams through XmlWriter. XmlStringWriter
 * tracks indentation depth. Fonts are read back, and the XmlDocuments response wrapper and its
 * boolean readers are tested. Bad calls report through an error callback and are counted, not
 * thrown, and every response parse is bounded by Finish.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Xml;
using SoldeVex.Utilities;
using Xunit;

namespace SoldeVex.Tests
{
  public class XmlJobTests
  {
    [Fact]
    public void MaskAndUnmaskRoundTrip()
    {
      // The input mixes a raw quote, a bare ampersand and escaped entities; Mask escapes every
      // ampersand again, so &amp;lt; becomes &amp;amp;lt;, and Unmask undoes exactly one level.
      string text = "<a href=\"x\">&quot; & &amp;lt;</a>";
      Assert.Equal("&lt;a href=&quot;x&quot;&gt;&amp;quot; &amp; &amp;amp;lt;&lt;/a&gt;", XmlUtilities.Mask(text));
      Assert.Equal(text, XmlUtilities.Unmask(XmlUtilities.Mask(text)));
      Assert.Equal(5, XmlUtilities.Mask((object)5));
    }

    [Fact]
    public void FormattedLinesFollowTheirRules()
    {
      var errors = new List<string>();
      // Arguments after the tag are name/value pairs; the pair with a null value is dropped, a<b
      // is escaped, and depth 1 gives one leading tab.
      Assert.Equal("\t<Gleis id=\"5\" typ=\"a&lt;b\">", XmlUtilities.XmlTOpenString(1, "Gleis", "id", 5, "leer", null, "typ", "a<b"));
      Assert.Equal("<Name art=\"x\">A&amp;B</Name>", XmlUtilities.XmlValueString(0, "Name", "art", "x", "A&B"));
      // Inner markup is written unescaped inside the tag at depth 2.
      Assert.Equal("\t\t<i><b/></i>", XmlUtilities.XmlInnerString("Inner", errors.Add, 2, "i", "<b/>"));
      Assert.Null(XmlUtilities.XmlOutputString(0, "Punkt", "x", null));
      // A name without a value leaves an odd argument count; the overloads with an error callback
      // report it and return null, here and on the next line, which gives the two errors counted.
      Assert.Null(XmlUtilities.XmlOutputString("Output", errors.Add, 0, "Punkt", "x"));
      Assert.Null(XmlUtilities.XmlValueString("InlineTag", errors.Add, 0, "Name", "a", "b"));
      Assert.Equal(2, errors.Count);
      Assert.Contains("ungerade", errors[0]);
    }

    [Fact]
    public void WriterOutputParsesAndTheFontReadsBack()
    {
      // The body runs once per culture name passed after it, so the font size 10.5 must read back
      // unchanged where the decimal separator is a comma.
      StrJobTests.InCultures(() =>
      {
        var sw = new StringWriter();
        var writer = new SoldeVex.Utilities.XmlWriter(sw);
        var errors = new List<string>();
        writer.OnError = errors.Add;
        writer.OpenTag("Plan", "version", 2);
        writer.InlineTag("Name", "A<B");
        // The null-valued y is left out while Punkt is still written; the next call, whose only
        // value is null, writes no element at all.
        writer.Output("Punkt", "x", 1, "y", null);
        writer.Output("Leer", "x", null);
        writer.InnerXmlTag("Inner", "<b>fett</b>");
        writer.InnerXml("<roh/>");
        writer.WriteLine("frei & los");
        writer.SerializeFont(new Font(FontFamily.GenericSansSerif, 10.5f, FontStyle.Bold | FontStyle.Italic));
        // A lone attribute name is the single error the list collects.
        writer.Output("Fehler", "x");
        writer.CloseTag();
        Assert.Single(errors);

        var doc = new XmlDocument();
        doc.LoadXml(sw.ToString());
        Assert.StartsWith("<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?>", sw.ToString());
        Assert.Equal("2", doc.DocumentElement.GetAttribute("version"));
        Assert.Equal("A<B", doc.SelectSingleNode("/Plan/Name").InnerText);
        Assert.Equal("1", ((XmlElement)doc.SelectSingleNode("/Plan/Punkt")).GetAttribute("x"));
        Assert.Null(doc.SelectSingleNode("/Plan/Leer"));
        // InnerXmlTag and InnerXml insert markup unescaped, so it parses as real child elements.
        Assert.Equal("fett", doc.SelectSingleNode("/Plan/Inner/b").InnerText);
        Assert.NotNull(doc.SelectSingleNode("/Plan/roh"));
        Assert.Contains("frei & los", doc.DocumentElement.InnerText);

        Font font = XmlUtilities.FontFromFamilyName(doc.SelectSingleNode("/Plan/Font"));
        Assert.Equal(FontStyle.Bold | FontStyle.Italic, font.Style);
        Assert.Equal(10.5f, font.Size);
      }, "", "de-DE");
    }

    [Fact]
    public void FontStylesAndNamesAreRead()
    {
      var doc = new XmlDocument();
      // The size uses a comma and there is no style attribute; it reads as 8.5 and Regular.
      doc.LoadXml("<Font name=\"" + FontFamily.GenericSerif.Name + "\" size=\"8,5\"/>");
      Font font = XmlUtilities.FontFromName(doc.DocumentElement);
      Assert.Equal(8.5f, font.Size);
      Assert.Equal(FontStyle.Regular, font.Style);
      Assert.Null(XmlUtilities.FontFromName(null));
      // An unknown style name or null falls back to Regular.
      Assert.Equal(FontStyle.Underline, XmlUtilities.FontStyleFromName("Underline"));
      Assert.Equal(FontStyle.Regular, XmlUtilities.FontStyleFromName("Fett"));
      Assert.Equal(FontStyle.Regular, XmlUtilities.FontStyleFromName(null));
    }

    [Fact]
    public void StringWriterIndentsByDepth()
    {
      var writer = new XmlStringWriter("UTF-8");
      Assert.Equal("<?xml version=\"1.0\" encoding=\"UTF-8\"?>", writer.InitialString);
      Assert.Equal("<A n=\"1\">", writer.OpenTag("A", "n", 1));
      Assert.Equal("\t<B>", writer.OpenTag("B"));
      Assert.Equal("\t\t<C>x</C>", writer.InlineTag("C", "x"));
      Assert.Equal("\t\t<D v=\"2\"/>", writer.Output("D", "v", 2));
      Assert.Equal("\t</B>", writer.CloseTag());
      Assert.Equal("</A>", writer.CloseTag());
    }

    [Fact]
    public void ResponsesAreBuiltAndParsed()
    {
      // The angle brackets check that the message is escaped and comes back intact; the true
      // argument sets UserWasAlerted, which is false when omitted.
      var error = Finish(() => new XmlDocuments(XmlDocuments.MakeErrorResponse("Fehler <1>", true)));
      Assert.True(error.IsValid);
      Assert.True(error.IsErrorResponse);
      Assert.True(error.UserWasAlerted);
      Assert.Equal("Fehler <1>", error.ErrorMessage);
      Assert.False(Finish(() => new XmlDocuments(XmlDocuments.MakeErrorResponse("x"))).UserWasAlerted);

      // GetInnerDocumentString finds an inner element by name and gives its text, or null for a
      // missing name or an empty response.
      var response = new XmlDocuments(XmlDocuments.MakeResponse("<Daten><Wert>42</Wert></Daten>"));
      Assert.True(response.IsValid);
      Assert.False(response.IsErrorResponse);
      Assert.Equal("42", Finish(() => response.GetInnerDocumentString("Wert")));
      Assert.Null(Finish(() => response.GetInnerDocumentString("Nope")));
      Assert.Null(Finish(() => new XmlDocuments(XmlDocuments.MakeResponse()).GetInnerDocumentString("Wert")));

      // Naming Plan as the expected outer element makes the document valid; without it the
      // response is unknown and the reason is kept in Exception.
      Assert.True(new XmlDocuments("<Plan/>", "Plan").HasOuterStartElement);
      var unknown = new XmlDocuments("<Plan/>");
      Assert.False(unknown.IsValid);
      Assert.Contains("Unbekannte Antwort: Plan", unknown.Exception.Message);
      Assert.Null(unknown.GetInnerDocumentString("Plan"));
      Assert.False(new XmlDocuments("<kaputt").IsValid);
    }

    [Fact]
    public void BooleanAttributesAreRead()
    {
      var doc = new XmlDocument();
      doc.LoadXml("<a ja=\"True\" eins=\"1\"/>");
      // IsTrue accepts True and true but not 1, and a missing attribute or null is false; ToBool
      // reads the opposite way, true for 1 and false for True.
      Assert.True(SoldeVex.Utilities.XmlReader.IsTrue(doc.DocumentElement.Attributes["ja"]));
      Assert.False(SoldeVex.Utilities.XmlReader.IsTrue(doc.DocumentElement.Attributes["eins"]));
      Assert.False(SoldeVex.Utilities.XmlReader.IsTrue(doc.DocumentElement.Attributes["fehlt"]));
      Assert.True(SoldeVex.Utilities.XmlReader.IsTrue((object)"true"));
      Assert.False(SoldeVex.Utilities.XmlReader.IsTrue((object)null));
      Assert.True(XmlDocuments.ToBool("1"));
      Assert.False(XmlDocuments.ToBool("True"));
    }

    /// <summary>
    /// Runs a parse that must end; a reader loop that never ends fails the test instead of hanging it.
    /// </summary>
    private static T Finish<T>(System.Func<T> parse)
    {
      // A parse that never ends blocks only a pool thread; after five seconds Wait returns false
      // and the assertion fails, while task.Result rethrows a parse exception wrapped in an
      // AggregateException.
      var task = Task.Run(parse);
      Assert.True(task.Wait(5000), "parse did not end");
      return task.Result;
    }
  }
}
