using System;
using System.Reflection;
using log4net;
using System.Runtime.InteropServices;
using System.Printing;

namespace SoldeVex.Utilities
{
  public class PrintUtilities
  {
    private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    
    [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
    public static extern bool SetDefaultPrinter(string Name);

    /// <summary>
    /// Returns null and logs when the print server cannot be queried.
    /// </summary>
    public static string BplGetDefaultPrinter()
    {
      try
      {
        return LocalPrintServer.GetDefaultPrintQueue().FullName;
      }
      catch (Exception error)
      { 
        log.Error(error);
      }

      return null;
    }

    public static bool BplSetDefaultPrinter(string printerName)
    {
      try
      {
        // Failure is shown by the false return and the Win32 last error, not by an exception, so
        // the catch sees only marshalling problems; both give false.
        return SetDefaultPrinter(printerName);
      }
      catch (Exception error)
      {
        log.Error(error);
      }
      return false;
    }

  } // End of class PrintUtilities
}
