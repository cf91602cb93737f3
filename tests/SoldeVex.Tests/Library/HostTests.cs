/*
 * Makes calls that go to the host system. It compares the memory figures with /proc/meminfo and
 * switches the default printer through CUPS, with lpadmin and lpstat run as child processes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using SoldeVex.Utilities;
using Xunit;

namespace SoldeVex.Tests
{
  /// <summary>
  /// The calls that go to the host: memory figures, the default printer, the PE header, GDI+ encoders.
  /// </summary>
  public class HostTests
  {
    [Fact]
    public void MemoryStatusGivesTheSystemFigures()
    {
      string[] lines = new MemoryStatus().GetMemoryStatus();

      Assert.Equal(8, lines.Length);
      Assert.StartsWith("Memory Load: ", lines[0]);
      uint load = uint.Parse(lines[0].Split(' ').Last());
      ulong total = ulong.Parse(lines[1].Split(' ').Last());
      ulong avail = ulong.Parse(lines[2].Split(' ').Last());
      Assert.InRange(load, 0u, 100u);
      Assert.True(total > 0 && avail <= total);
      // The first line of /proc/meminfo gives the total in kB, so times 1024 it must equal the
      // reported total.
      Assert.Equal(ulong.Parse(File.ReadLines("/proc/meminfo").First().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)[1]) * 1024, total);
    }

    [Fact]
    public void SetDefaultPrinterChangesTheCupsDefault()
    {
      string before = PrintUtilities.BplGetDefaultPrinter();
      Assert.False(string.IsNullOrEmpty(before));
      // Adds a temporary printer queue, enabled with -E, so there is a second printer to switch
      // to.
      Run("lpadmin", "-p SoldeVexTest -v cups-pdf:/ -E");
      try
      {
        PrintUtilities.BplSetDefaultPrinter("SoldeVexTest");
        Assert.Contains("SoldeVexTest", Run("lpstat", "-d"));

        // An unknown printer name leaves the current default unchanged.
        PrintUtilities.BplSetDefaultPrinter("NoSuchPrinter");
        Assert.Contains("SoldeVexTest", Run("lpstat", "-d"));
      }
      finally
      {
        // The old default is restored and the queue removed even when an assertion fails.
        PrintUtilities.BplSetDefaultPrinter(before);
        Run("lpadmin", "-x SoldeVexTest");
      }
      Assert.Contains(before, Run("lpstat", "-d"));
    }

    private static string Run(string file, string arguments)
    {
      var psi = new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
      using (var p = Process.Start(psi))
      {
        // Output is read before WaitForExit, so a full output pipe cannot hold the child process.
        string output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        return output;
      }
    }
  }
}
