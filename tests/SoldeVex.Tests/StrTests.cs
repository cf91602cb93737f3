/*
 * Checks that Str parses and formats with a point as decimal separator whatever the thread's
 * culture is.
 */
using System.Globalization;
using System.Threading;
using SoldeVex.Utilities;
using Xunit;

namespace SoldeVex.Tests
{
  public class StrTests
  {
    [Fact]
    public void NumbersParseAndFormatAlikeInEveryCulture()
    {
      // The culture is restored in finally so a failed assertion leaves no changed culture behind
      // on this thread.
      var saved = Thread.CurrentThread.CurrentCulture;
      try
      {
        foreach (var name in new[] { "", "en-US", "de-DE" })
        {
          Thread.CurrentThread.CurrentCulture = new CultureInfo(name);
          Assert.Equal(1.5, Str.ToDouble("1.5"));
          Assert.Equal(1.5f, Str.ToFloat("1.5"));
          Assert.Equal("3.14", Str.ToString(3.14159, 2));
        }
      }
      finally
      {
        Thread.CurrentThread.CurrentCulture = saved;
      }
    }
  }
}
