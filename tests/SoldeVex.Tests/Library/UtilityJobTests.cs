/*
 * Checks small utility types of the library: pair copying, return codes and user exceptions,
 * sorting by timestamp, the holiday calendar, the link timestamp in the PE header, image encoder
 * lookup and file type classification. It also covers finding files beside an assembly and
 * AppHelper, which creates objects named in an XML file that lies next to the assembly.
 */
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using SoldeVex.Utilities;
using Xunit;

namespace SoldeVex.Tests
{
  public class UtilityJobTests
  {
    [Fact]
    public void PairCopyIsIndependent()
    {
      var source = new Pair<int, string>(1, "a");
      // Copy gives a new pair, so changing the copy leaves the source as it was.
      var copy = Pair<int, string>.Copy(source);
      copy.First = 2;
      Assert.Equal(1, source.First);
      Assert.Equal("a", copy.Second);
    }

    [Fact]
    public void ResultsAndUserExceptionsCarryTheirStatus()
    {
      // An exception turns into an Error code carrying its message.
      var error = new ReturnCode(new InvalidOperationException("kaputt"));
      Assert.Equal(ReturnCodes.Error, error.Code);
      Assert.Equal(new[] { "kaputt" }, error.Messages);
      Assert.Null(ReturnCode.OK.Messages);
      // OK gives a new instance on every access, so callers must compare Code, not references.
      Assert.NotSame(ReturnCode.OK, ReturnCode.OK);

      var ex = new UserResultException(0x80004005, "Zugriff");
      // The HResult given to the constructor is kept as is.
      Assert.Equal(0x80004005, ex.HResult);
      Assert.IsAssignableFrom<UserException>(ex);
      // IsNotType checks the exact type only, so this shows that UserExit is not itself a
      // UserException.
      Assert.IsNotType<UserException>(new UserExit("Ende") as Exception);
    }

    [Fact]
    public void SortByDateTimeOrdersByTimestamp()
    {
      var items = new[]
      {
        new SortByDateTime(new DateTime(2024, 3, 1), "c", 1),
        new SortByDateTime(new DateTime(2024, 1, 1), "a", 3),
        new SortByDateTime(new DateTime(2024, 2, 1), "b", 2),
      };
      // Sorting goes by timestamp alone; the numbers 3, 2, 1 would give the opposite order.
      Array.Sort(items);
      Assert.Equal(new object[] { "a", "b", "c" }, items.Select(i => i.Userdata));
    }

    [Fact]
    public void HolidaysAreTheSameInEveryCulture()
    {
      StrJobTests.InCultures(() =>
      {
        // The list holds eleven entries, each written as day.month.year followed by the name, and
        // the format must not change with the culture.
        var feiertage = new KalenderFeiertage(2023);
        Assert.Equal(2023, feiertage.Jahr);
        Assert.Equal(11, feiertage.Liste.Length);
        Assert.Contains("07.04.2023 Karfreitag", feiertage.Liste);
        Assert.Contains("18.05.2023 Christi Himmelfahrt", feiertage.Liste);
        Assert.Contains("29.05.2023 Pfingstmontag", feiertage.Liste);
        Assert.Contains("08.06.2023 Fronleichnam", feiertage.Liste);
        Assert.Equal("25.12.2023 1. Weihnachtstag", feiertage.GetFeiertag(new DateTime(2023, 12, 25)));
        // Each calendar is built for one year, so a day of another year needs its own instance.
        Assert.Equal("01.04.2024 Ostermontag", new KalenderFeiertage(2024).GetFeiertag(new DateTime(2024, 4, 1)));
        // A day that is not a holiday gives null.
        Assert.Null(feiertage.GetFeiertag(new DateTime(2023, 12, 24)));
      }, "", "en-US", "de-DE");
    }

    [Fact]
    public void BuildTimestampComesFromThePeHeader()
    {
      var assembly = typeof(Str).Assembly;
      DateTime? built = LinkerUtilities.RetrieveTimestamp(assembly);
      Assert.NotNull(built);
      // The linker timestamp must lie within a day of the assembly file's write time.
      Assert.InRange(built.Value, File.GetLastWriteTime(assembly.Location).AddDays(-1), File.GetLastWriteTime(assembly.Location).AddDays(1));
    }

    [Fact]
    public void EncoderIsFoundByMimeType()
    {
      Assert.Equal(ImageFormat.Jpeg.Guid, ImageUtilities.GetEncoderInfo("image/jpeg").FormatID);
      // The MIME type is matched case-sensitively.
      Assert.Null(ImageUtilities.GetEncoderInfo("image/JPEG"));
    }

    [Fact]
    public void FileTypesClassifyByExtension()
    {
      string file = Path.Combine(Path.GetTempPath(), "soldevex-filetypes.txt");
      string versteckt = Path.Combine(Path.GetTempPath(), ".soldevex-versteckt");
      File.WriteAllText(file, "abc");
      File.WriteAllText(versteckt, "abc");
      try
      {
        // The type comes from the extension, and Exists and Lenth come from the file itself: three
        // bytes for "abc".
        var text = new FileTypes(file);
        Assert.Equal(FileTypes.Type.TEXT, text.FileType);
        Assert.True(text.Exists);
        Assert.Equal(3, text.Lenth);
        Assert.False(text.IsBinary);
        var hidden = new FileTypes(versteckt);
        Assert.Equal(FileTypes.Type.UNIX_HIDDEN, hidden.FileType);
        Assert.True(hidden.Exists);
      }
      finally
      {
        File.Delete(file);
        File.Delete(versteckt);
      }

      // The extension is matched without regard to case, .JPEG maps to JPG, and the file need not
      // exist.
      var jpg = new FileTypes("/nirgends/Bild.JPEG");
      Assert.Equal(FileTypes.Type.JPG, jpg.FileType);
      Assert.True(jpg.IsBinary);
      Assert.False(jpg.Exists);
      // A name starting with a dot counts as hidden, with or without a directory in front.
      Assert.Equal(FileTypes.Type.UNIX_HIDDEN, new FileTypes("/home/u/.bashrc").FileType);
      Assert.Equal(FileTypes.Type.UNIX_HIDDEN, new FileTypes(".profile").FileType);
      // A dot in a directory name is not an extension.
      Assert.Equal(FileTypes.Type.NOEXTENSION, new FileTypes(@"C:\a.b\datei").FileType);
      Assert.Equal(FileTypes.Type.UNKNOWN, new FileTypes("x.abc").FileType);
    }

    [Fact]
    public void FilesAreFoundBesideAnAssembly()
    {
      var assembly = typeof(Str).Assembly;
      // TempPath ends with a separator, so callers can append a file name.
      Assert.EndsWith(Path.DirectorySeparatorChar.ToString(), FileUtilities.TempPath());
      // The full path comes back when the file exists beside the assembly, null otherwise;
      // FindAtTheSameLocation loads the assembly.
      Assert.Equal(Path.Combine(Path.GetDirectoryName(assembly.Location), "SoldeVex.dll.config"), FileUtilities.FindFileAtTheSameLocation(assembly, "SoldeVex.dll.config"));
      Assert.Null(FileUtilities.FindFileAtTheSameLocation(assembly, "fehlt.xml"));
      Assert.Equal("SoldeVex.Mathematics", FileUtilities.FindAtTheSameLocation(assembly, "SoldeVex.Mathematics.dll").GetName().Name);
    }

    [Fact]
    public void AppHelperStartsTheConfiguredType()
    {
      // Without the configuration file the helper is invalid and starts nothing.
      Assert.False(new AppHelper().IsValid);
      Assert.Null(new AppHelper().StartApplication("Schreiber"));

      string config = Path.Combine(Path.GetDirectoryName(typeof(Str).Assembly.Location), "AppHelperConfiguration.xml");
      // Each value reads type;key;assembly file. StartApplication looks up the middle field, so
      // "Schreiber" finds the entry named "Xml-Schreiber".
      File.WriteAllText(config, "<?xml version=\"1.0\"?><AppHelper><Apps>"
        + "<App name=\"Xml-Schreiber\" value=\"XmlStringWriter;Schreiber;SoldeVex.dll\"/>"
        + "<App name=\"Fehlt\" value=\"Nichts;x;fehlt.dll\"/></Apps></AppHelper>");
      try
      {
        var helper = new AppHelper();
        Assert.True(helper.IsValid);
        Assert.IsType<XmlStringWriter>(helper.StartApplication("Schreiber"));
        // An entry whose assembly is missing gives null, and so does an unknown key.
        Assert.Null(helper.StartApplication("Fehlt"));
        Assert.Null(helper.StartApplication("Unbekannt"));
      }
      finally
      {
        // The file is deleted so that the first check, which expects no configuration, holds in
        // later runs.
        File.Delete(config);
      }
    }
  }
}
