// Stand-in for WPF's System.Printing (not part of Mono): the default print queue of this machine,
// answered from the system's default printer through System.Drawing.Printing.
using System.Drawing.Printing;

namespace System.Printing
{
  public class LocalPrintServer
  {
    public static PrintQueue GetDefaultPrintQueue()
    {
      return new PrintQueue(new PrinterSettings().PrinterName);
    }
  }

  public class PrintQueue
  {
    public PrintQueue(string fullName)
    {
      FullName = fullName;
    }

    public string FullName { get; }
  }
}
