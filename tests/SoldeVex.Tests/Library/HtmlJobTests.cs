/*
 * Checks HTML entity conversion in both directions and the reading of img tags from a file. By
 * default GetTags reads only images inside flexible_text blocks. It takes the href of an enclosing
 * link and reads width, height and border from attributes or from the style. With false it reads
 * every img tag in the file.
 */
using System.IO;
using SoldeVex.Utilities;
using Xunit;

namespace SoldeVex.Tests
{
  public class HtmlJobTests
  {
    [Fact]
    public void EntitiesDecodeAndEncode()
    {
      var handler = new HtmlUmlautHandler(null, null);

      // Named and numeric entities both decode, and changed reports that something was replaced.
      Assert.Equal("€ € Æ æ ´ „Zitat“ Grüße", handler.RemoveHtmlUmlaute("&euro; &#8364; &AElig; &aelig; &acute; &#8222;Zitat&#8220; Gr&uuml;&szlig;e", out bool changed));
      Assert.True(changed);
      // Forms left alone, such as &AUML;, &nbsp; and a bare &x, pass through unchanged, and
      // changed stays false.
      Assert.Equal("&AUML; &nbsp; &x", handler.RemoveHtmlUmlaute("&AUML; &nbsp; &x", out changed));
      Assert.False(changed);
      Assert.Equal("Tom & Jerry & ä", handler.RemoveHtmlUmlaute("Tom & Jerry & &auml;"));

      // Umlauts and the ligature become named entities, quotes and the euro sign numeric ones. The
      // apostrophe stays, and the existing &auml; is not encoded a second time.
      string encoded = handler.ErsetzeUmlaute("Ærø „Grüße“ 'x' € &auml;", out bool replaced);
      Assert.True(replaced);
      Assert.Equal("&AElig;r&oslash; &#8222;Gr&uuml;&szlig;e&#8220; 'x' &#8364; &auml;", encoded);
      // Decoding gives the input back except that the &auml; already in it becomes ä.
      Assert.Equal("Ærø „Grüße“ 'x' € ä", handler.RemoveHtmlUmlaute(encoded));
      Assert.Equal("abc", handler.ErsetzeUmlaute("abc", out replaced));
      Assert.False(replaced);
    }

    [Fact]
    public void ImageTagsAreReadWithTheirLink()
    {
      string file = Path.GetTempFileName();
      try
      {
        File.WriteAllLines(file, new[]
        {
          "<p><img src=\"aussen.jpg\"></p>",
          "<flexible_text>",
          "<a href=\"gross.jpg\"> <img src=\"klein.jpg\" alt=\"Br&uuml;cke\" width=\"120px\"",
          "  style=\"height: 80px; border: 2px solid\"></a>",
          "</flexible_text>",
          "<img src='unten.jpg' width=40 alt=\"Gleis\"/>",
        });
        var reader = new HtmlAttributesImg(null, null);

        // By default only the image inside flexible_text is read, even though its tag spans two
        // lines.
        HtmlAttributesImg.Tags[] tags = reader.GetTags(file);
        Assert.Single(tags);
        Assert.Equal("gross.jpg", tags[0].Href);
        Assert.Equal("klein.jpg", tags[0].Src);
        Assert.Equal("Brücke", tags[0].Alt);
        // Width comes from the attribute "120px", height and border from the style; border stays a
        // string.
        Assert.Equal(120, tags[0].Width);
        Assert.Equal(80, tags[0].Height);
        Assert.Equal("2", tags[0].Border);

        tags = reader.GetTags(file, false);
        // With false all three images are read, including the one with unquoted attributes and a
        // self-closing tag.
        Assert.Equal(3, tags.Length);
        Assert.Equal("aussen.jpg", tags[0].Src);
        Assert.Null(tags[0].Href);
        Assert.Equal("unten.jpg", tags[2].Src);
        Assert.Equal(40, tags[2].Width);
        Assert.Equal("Gleis", tags[2].Alt);
      }
      finally
      {
        File.Delete(file);
      }
      // For a file that no longer exists, the result is an empty array.
      Assert.Empty(new HtmlAttributesImg(null, null).GetTags(file));
    }
  }
}
