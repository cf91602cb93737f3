using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Reflection;
using log4net;

namespace SoldeVex.Bahnplan
{
  /// <summary>
  /// One page setup: printer, orientation, paper (mm), margins (mm), resolution and the plan
  /// section (centre in metres, scale 1:ScaleNumber). It owns the PrintDocument, whose pages are
  /// drawn by the manager. Margins stay null until the page setup dialog has set them.
  /// </summary>
  public class BplPrint
  {
    private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly BplPrintManager m_bplPrintManager;
    private readonly PrintDocument m_printDocument = new PrintDocument();

    /// <summary>
    /// Meldungen ("Message", Value = Text), z.B. wenn der Drucker oder das Papier nicht gefunden wird.
    /// </summary>
    public event BplEventHandler BplOnEvent;

    /// <summary>
    /// Cheap and without exceptions when no printer is installed: the dialog builds one for every
    /// preview. The printer name is the system's default printer, or null if there is none.
    /// </summary>
    public BplPrint(BplPrintManager bplPrintManager)
    {
      m_bplPrintManager = bplPrintManager;
      m_printDocument.PrintPage += new PrintPageEventHandler(PrintDocument_PrintPage);
      try
      {
        string printerName = m_printDocument.PrinterSettings.PrinterName;
        PrinterName = string.IsNullOrEmpty(printerName) ? null : printerName;
      }
      catch (Exception ex)
      {
        log.Warn(ex);
      }
    }

    public string PrinterName { get; set; }
    public bool Landscape { get; set; }
    /// <summary>
    /// Mittelpunkt des gedruckten Ausschnitts in m.
    /// </summary>
    public double X { get; set; } = 100;
    public double Y { get; set; } = 100;
    /// <summary>
    /// Maßstab 1:ScaleNumber.
    /// </summary>
    public int ScaleNumber { get; set; } = 10;
    /// <summary>
    /// Ränder in mm; null = noch nicht eingerichtet.
    /// </summary>
    public BplMargins Margins { get; set; }
    /// <summary>
    /// The stored object itself: the dialog writes X, Y and Kind through the getter.
    /// </summary>
    public PrinterResolution PrinterResolution { get; set; }
    /// <summary>
    /// Papiergröße in mm; may be null, then the printer's default paper is used.
    /// </summary>
    public BplPaperSize BplPaperSize { get; set; }
    public PaperSource PaperSource { get; set; }
    /// <summary>
    /// The manager's print options, so that options edited in the dialog are the ones saved.
    /// </summary>
    public BplOptionen Optionen { get { return m_bplPrintManager?.Optionen; } }
    public PrintDocument PrintDocument { get { return m_printDocument; } }

    /// <summary>
    /// Namen der installierten Drucker; leer, wenn keine Drucker abgefragt werden können.
    /// </summary>
    public static string[] InstalledPrinterNames()
    {
      var names = new List<string>();
      try
      {
        foreach (string name in PrinterSettings.InstalledPrinters)
          names.Add(name);
      }
      catch (Exception ex)
      {
        log.Warn(ex);
      }
      return names.ToArray();
    }

    /// <summary>
    /// Überträgt Drucker, Ausrichtung, Papier, Papierquelle, Auflösung und Ränder in das
    /// PrintDocument. Paper, source and resolution are taken from the printer's own lists, matched
    /// by name or size; what is not found is reported by "Message" and left at the printer default.
    /// </summary>
    public void UpdatePrintDocument(string documentName)
    {
      m_printDocument.DocumentName = documentName;
      if (PrinterName == null)
        return;
      // An unknown name must not reach PrinterSettings: Mono throws a NullReferenceException.
      if (Array.IndexOf(InstalledPrinterNames(), PrinterName) < 0)
      {
        Message("Der Drucker \"" + PrinterName + "\" ist nicht installiert.");
        return;
      }
      PrinterSettings printerSettings = m_printDocument.PrinterSettings;
      printerSettings.PrinterName = PrinterName;
      PageSettings pageSettings = m_printDocument.DefaultPageSettings;
      pageSettings.Landscape = Landscape;

      if (BplPaperSize != null)
      {
        PaperSize found = null;
        foreach (PaperSize paperSize in printerSettings.PaperSizes)
          if (!string.IsNullOrEmpty(BplPaperSize.PaperName) && paperSize.PaperName == BplPaperSize.PaperName)
          {
            found = paperSize;
            break;
          }
        // Mono lists A4 as 826 x 1169 hundredths of an inch without a kind: compare in mm.
        if (found == null)
          foreach (PaperSize paperSize in printerSettings.PaperSizes)
          {
            var mm = BplPaperSize.Copy(paperSize);
            if (Math.Abs(mm.Width - BplPaperSize.Width) <= 1 && Math.Abs(mm.Height - BplPaperSize.Height) <= 1)
            {
              found = paperSize;
              break;
            }
          }
        if (found != null)
          pageSettings.PaperSize = found;
        else
          Message("Die Papiergröße \"" + BplPaperSize.PaperName + "\" wird vom Drucker \"" + PrinterName + "\" nicht angeboten.");
      }

      if (PaperSource != null)
        foreach (PaperSource paperSource in printerSettings.PaperSources)
          if (paperSource.SourceName == PaperSource.SourceName)
          {
            pageSettings.PaperSource = paperSource;
            break;
          }

      if (PrinterResolution != null)
        foreach (PrinterResolution resolution in printerSettings.PrinterResolutions)
          if (resolution.Kind == PrinterResolution.Kind &&
              (resolution.Kind != PrinterResolutionKind.Custom || (resolution.X == PrinterResolution.X && resolution.Y == PrinterResolution.Y)))
          {
            pageSettings.PrinterResolution = resolution;
            break;
          }

      if (Margins != null)
        pageSettings.Margins = BplPrinter.Copy2Margin(Margins);
    }

    private void Message(string text)
    {
      log.Info(text);
      BplOnEvent?.Invoke(this, new BplEventArgs("Message", text));
    }

    private void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
    {
      m_bplPrintManager.PrintPage(this, e);
    }
  }
}
