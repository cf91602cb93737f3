/*
 * Checks the Str string helpers: number conversion for the database and the UI in any culture,
 * integer parsing with defaults, the rules that treat blanks as null, list parsing and joining,
 * small text edits and JSON escapes. InCultures runs one check under each named culture, where the
 * empty name is the invariant culture, and puts the thread's culture back afterwards.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Threading;
using SoldeVex.Utilities;
using Xunit;

namespace SoldeVex.Tests
{
  public class StrJobTests
  {
    /// <summary>
    /// Internal so that UtilityJobTests can run its holiday check through it.
    /// </summary>
    internal static void InCultures(Action check, params string[] names)
    {
      var saved = Thread.CurrentThread.CurrentCulture;
      try
      {
        foreach (var name in names)
        {
          Thread.CurrentThread.CurrentCulture = new CultureInfo(name);
          check();
        }
      }
      finally
      {
        // Restored in finally, so a failed check does not leave a foreign culture on the thread
        // for later tests.
        Thread.CurrentThread.CurrentCulture = saved;
      }
    }

    [Fact]
    public void NumbersGoToTheDatabaseWithAPointInEveryCulture()
    {
      InCultures(() =>
      {
        Assert.Equal("1.5", Str.DoubleToDatabase(1.5));
        // The second argument fixes the number of decimals: 1.5 with 2 gives "1.50".
        Assert.Equal("1.50", Str.DoubleToDatabase(1.5, 2));
        // 2.25.ToString() gives "2,25" under de-DE, yet the database form always uses a point.
        Assert.Equal("2.25", Str.DecimalToDatabase(2.25.ToString()));
        Assert.Equal("1.50", Str.DecimalToCell("1,5", 2));
        Assert.Null(Str.DecimalToCell(null, 2));
        Assert.Equal(1.5f, Str.ToFloat((object)"1.5"));
        Assert.Equal(1.5, Str.ToDouble((object)"1,5"));
        Assert.Null(Str.ToFloat((object)1.5));
        Assert.Equal("1" + Str.DecimalToUISeparator + "5", Str.DecimalToUI("1.5"));
      }, "", "en-US", "de-DE");
    }

    [Fact]
    public void DecimalIsValidNeedsExactlyOneSeparatorAndDropsGrouping()
    {
      InCultures(() =>
      {
        // Under de-DE the point is grouping and is dropped, while the comma is the decimal
        // separator: "1.234,5" becomes "1234,5", with pos 5.
        string s = "1.234,5";
        Assert.True(Str.DecimalIsValid(ref s, out int pos));
        Assert.Equal("1234,5", s);
        Assert.Equal(5, pos);
        string twice = "1,2,3";
        // Two separators make the text invalid.
        Assert.False(Str.DecimalIsValid(ref twice, out pos));
        // A whole number without a separator passes through unchanged.
        Assert.Equal("12", Str.DecimalToDatabase("12"));
      }, "de-DE");
    }

    [Fact]
    public void IntegersParseWithADefault()
    {
      Assert.Equal(12, Str.ToInt32("12", 7));
      Assert.Equal(-3, Str.ToInt32((object)"-3"));
      // The default comes back for a decimal, an inner minus sign, and a value beyond the int
      // range.
      Assert.Equal(7, Str.ToInt32("1.5", 7));
      Assert.Equal(7, Str.ToInt32("1-2", 7));
      Assert.Equal(7, Str.ToInt32("99999999999", 7));
      // The object overload gives 0 for a lone minus sign and for null.
      Assert.Equal(0, Str.ToInt32((object)"-"));
      Assert.Equal(0, Str.ToInt32((object)null));
      Assert.False(Str.IsInt(" "));
    }

    [Fact]
    public void BlankStringsCountAsNull()
    {
      // Blank text and DBNull count as invalid, while any other non-string object counts as valid.
      Assert.False(Str.IsValid("  "));
      Assert.False(Str.IsValid((object)DBNull.Value));
      Assert.True(Str.IsValid((object)5));
      Assert.Null(Str.ToNull(" "));
      // The suffix is added only when there is a value.
      Assert.Equal("5 mm", Str.ToNull("5", " mm"));
      Assert.Null(Str.ToNull(new string[0]));
      Assert.Null(Str.Trim(" \t"));
      Assert.Equal("a", Str.Trim(" a "));
      Assert.Equal(0, Str.Length(null));
      Assert.False(Str.IsValidEqual(" ", " "));
      Assert.True(Str.IsValidEqual("a", "a"));
      // The text "null" becomes null; a number becomes its string.
      Assert.Null(Str.ToDatabaseNull("null"));
      Assert.Equal("3", Str.ToDatabaseNull(3));
      // ElementNull gives the first element, or null for a null array.
      Assert.Equal("a", Str.ElementNull(new[] { "a", "b" }));
      Assert.Null(Str.ElementNull(null));
    }

    [Fact]
    public void ListsParseJoinAndCompare()
    {
      // Entries that do not parse are skipped; when none is left, the result is null rather than
      // empty.
      Assert.Equal(new[] { 1, 3 }, Str.ToIntArray("1,x,3", ','));
      Assert.Null(Str.ToIntArray("x", ','));
      Assert.Equal("1;2", Str.FromIntArray(new[] { 1, 2 }, ";"));
      Assert.Equal(new[] { 1.5f, 2f }, Str.ToFloatArray("1.5 2", ' '));
      Assert.Equal(new[] { 0.25, 3 }, Str.ToDoubleArray("0.25;3", ';'));
      Assert.Equal(new[] { 4, 5 }, Str.ToPointFArray("4 5", ' '));
      Assert.Equal(new[] { "a", "b" }, Str.ToArray(new ArrayList { "a", "b" }));
      // With true the result is sorted.
      Assert.Equal(new[] { "a", "b" }, Str.ToArray(new[] { "b", "a" }, true));
      Assert.Equal("a" + Environment.NewLine + "b", Str.FromArrayList(new ArrayList { "a", "b" }));
      Assert.Equal("a|b", Str.FromArrayList(new[] { "a", "b" }, "|"));
      // Order does not matter, but counts do, so ["a","a"] differs from ["a","b"]; null never
      // equals an empty array.
      Assert.True(Str.StringArraysEqual(new[] { "a", "b" }, new[] { "b", "a" }));
      Assert.False(Str.StringArraysEqual(new[] { "a", "a" }, new[] { "a", "b" }));
      Assert.False(Str.StringArraysEqual(null, new string[0]));
      Assert.Equal(1, Str.IndexOf(new[] { "a", "b" }, "b"));
      // A blank entry is never found, even when searched for.
      Assert.Equal(-1, Str.IndexOf(new[] { "a", " " }, " "));
      // The first argument is matched against the rest; a null list matches nothing.
      Assert.True(Str.IsOneOf("M", "C", "M", "K"));
      Assert.False(Str.IsOneOf("X", null));
      Assert.True(IntUtilities.IsOneOf(3, 1, 3));
      Assert.False(IntUtilities.IsOneOf(3, null));
    }

    [Fact]
    public void SmallTextOperations()
    {
      // Non-overlapping occurrences are counted.
      Assert.Equal(2, Str.CountOf("abab", "ab"));
      Assert.Equal("a b", Str.RemoveDuplicateBlanks("a     b"));
      Assert.Equal("x-y", Str.RemoveDuplicates("x----y", '-'));
      Assert.Equal("Gleis", Str.RemoveAtEnd("Gleis.bpl", ".bpl"));
      // Only the first occurrence is replaced: "a-a-a" becomes "b-a-a".
      Assert.Equal("b-a-a", Str.Replace("a-a-a", "a", "b", out bool replaced));
      Assert.True(replaced);
      // A length past the end is cut off; a start at the end gives null.
      Assert.Equal("cd", Str.Substring("abcd", 2, 10));
      Assert.Null(Str.Substring("abcd", 4, 1));
      // Both slash kinds count as separators.
      Assert.Equal("plan.bpl", Str.FileFromFilename(@"C:\plaene/plan.bpl"));
      Assert.Equal(@"C:\plaene", Str.PathFromFilename(@"C:\plaene\plan.bpl"));
      // A bare file name has no path, so the result is null.
      Assert.Null(Str.PathFromFilename("plan.bpl"));
    }

    [Fact]
    public void JSonEscapesBecomeCharacters()
    {
      Assert.Equal("sagt \"hallo\"", Str.JSonToAnsi("sagt \\u0022hallo\\u0022", Encoding.UTF8));
      Assert.Equal("5 \u20ac f\u00fcr \\uZZ12", Str.JSonToAnsi("5 \\u20ac f\\u00fcr \\uZZ12", Encoding.UTF8));
    }
  }
}
