using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using System.Windows.Forms;
using log4net;

namespace SoldeVex.Bahnplan
{
  /// <summary>
  /// Holds the current page setup and the print options and renders pages: one page per plan,
  /// the section around BplPrint.X/Y at 1:ScaleNumber inside the margins. The drawing itself is
  /// answered by the owner through the "Draw" event, Value = { Graphics, BplGraphTransform,
  /// Rectangle, BplOptionen }.
  /// </summary>
  public class BplPrintManager
  {
    private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Page units per metre: hundredths of an inch (Display) and points.
    /// </summary>
    private const double Inch100thPerMetre = 100 / 0.0254;
    private const double PointPerMetre = 72 / 0.0254;

    /// <summary>
    /// libgdiplus places printer text as points whatever the page unit is, so on Mono the printer
    /// page is drawn in points. Preview pages and bitmaps are drawn in Display units.
    /// </summary>
    private static readonly bool s_fMono = Type.GetType("Mono.Runtime") != null;

    private readonly BplOptionen m_optionen = new BplOptionen("Print");

    public BplPrintManager(BplPrint bplPrint)
    {
      BplPrint = bplPrint;
    }

    /// <summary>
    /// "Draw": den Gleisplan in den Seitenbereich zeichnen.
    /// </summary>
    public event BplEventHandler BplOnEvent;

    public BplPrint BplPrint { get; set; }

    public BplOptionen Optionen { get { return m_optionen; } }

    /// <summary>
    /// Die ganze Seite als neues Bitmap, 1 Pixel = 1/100 Zoll; null für null. The caller owns and
    /// disposes it.
    /// </summary>
    public Image PrintToBitmap(BplPrint bplPrint)
    {
      if (bplPrint == null)
        return null;
      PageSettings pageSettings = bplPrint.PrintDocument.DefaultPageSettings;
      PaperSize paperSize = BplPaperSize.Copy(bplPrint.BplPaperSize) ?? pageSettings.PaperSize;
      Margins margins = BplPrinter.Copy2Margin(bplPrint.Margins) ?? pageSettings.Margins;
      int width = bplPrint.Landscape ? paperSize.Height : paperSize.Width;
      int height = bplPrint.Landscape ? paperSize.Width : paperSize.Height;

      var bitmap = new Bitmap(width, height);
      using (Graphics g = Graphics.FromImage(bitmap))
      {
        g.Clear(Color.White);
        g.PageUnit = GraphicsUnit.Display;
        var rectangle = new Rectangle(margins.Left, margins.Top, width - margins.Left - margins.Right, height - margins.Top - margins.Bottom);
        Draw(g, bplPrint, rectangle, Inch100thPerMetre);
      }
      return bitmap;
    }

    /// <summary>
    /// Druckt die Teileliste auf so vielen Seiten wie nötig, nach Auswahl des Druckers. Printer,
    /// paper and margins come from the current page setup; the list is always printed upright.
    /// </summary>
    public void PrintTeileliste(Teileliste teileliste)
    {
      if (teileliste == null)
        return;
      var printDocument = new PrintDocument { DocumentName = "Teileliste" };
      if (BplPrint?.PrinterName != null && Array.IndexOf(BplPrint.InstalledPrinterNames(), BplPrint.PrinterName) >= 0)
      {
        printDocument.PrinterSettings.PrinterName = BplPrint.PrinterName;
        if (BplPrint.Margins != null)
          printDocument.DefaultPageSettings.Margins = BplPrinter.Copy2Margin(BplPrint.Margins);
      }
      printDocument.DefaultPageSettings.Landscape = false;

      int zeile = 0;
      int seite = 0;
      printDocument.BeginPrint += (sender, e) => zeile = seite = 0;
      printDocument.PrintPage += (sender, e) =>
      {
        Graphics g = e.Graphics;
        // Points on Mono's printer surface, hundredths of an inch elsewhere.
        bool fPoint = SetPageUnit(g, printDocument);
        float unit = fPoint ? 1f : 100f / 72f;
        float f = fPoint ? 0.72f : 1f;
        var r = e.MarginBounds;
        var rect = new RectangleF(r.X * f, r.Y * f, r.Width * f, r.Height * f);
        using (var font = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular))
        using (var fontBold = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold))
        {
          float lineHeight = 15 * unit;
          float y = rect.Top;
          seite++;
          foreach (string headerline in teileliste.Headerlines)
          {
            g.DrawString(headerline, fontBold, Brushes.Black, rect.Left, y);
            y += lineHeight;
          }
          y += lineHeight / 2;
          float[] spalten = { rect.Left, rect.Left + rect.Width * 0.2f, rect.Left + rect.Width * 0.35f, rect.Right };
          DrawZeile(g, fontBold, spalten, y, new[] { "Nummer", "Zusatz", "Bezeichnung", "Anzahl" });
          y += lineHeight;
          g.DrawLine(Pens.Black, rect.Left, y, rect.Right, y);
          y += lineHeight / 4;
          // One line stays free at the bottom for the page number.
          for (; zeile < teileliste.Zeilen.Length && y + 2 * lineHeight <= rect.Bottom; zeile++, y += lineHeight)
            DrawZeile(g, font, spalten, y, teileliste.Zeilen[zeile]);
          var sfmtRight = new StringFormat { Alignment = StringAlignment.Far };
          g.DrawString("Seite " + seite, font, Brushes.Black, rect.Right, rect.Bottom - lineHeight, sfmtRight);
          e.HasMorePages = zeile < teileliste.Zeilen.Length;
        }
      };

      var printDialog = new PrintDialog { Document = printDocument, UseEXDialog = true };
      if (printDialog.ShowDialog() == DialogResult.OK)
        printDocument.Print();
    }

    /// <summary>
    /// Nummer, Zusatz und Bezeichnung links an ihrer Spalte, die Anzahl rechtsbündig.
    /// </summary>
    private static void DrawZeile(Graphics g, Font font, float[] spalten, float y, string[] zeile)
    {
      for (int i = 0; i < 3; i++)
        g.DrawString(zeile[i], font, Brushes.Black, spalten[i], y);
      g.DrawString(zeile[3], font, Brushes.Black, spalten[3], y, new StringFormat { Alignment = StringAlignment.Far });
    }

    /// <summary>
    /// Sets the page unit for a page of printDocument and tells whether it is Point.
    /// </summary>
    private static bool SetPageUnit(Graphics g, PrintDocument printDocument)
    {
      bool fPoint = s_fMono && !(printDocument.PrintController?.IsPreview ?? false);
      g.PageUnit = fPoint ? GraphicsUnit.Point : GraphicsUnit.Display;
      return fPoint;
    }

    /// <summary>
    /// Die Seite des PrintDocuments von bplPrint: der Plan im Randbereich (MarginBounds).
    /// </summary>
    internal void PrintPage(BplPrint bplPrint, PrintPageEventArgs e)
    {
      Graphics g = e.Graphics;
      Rectangle r = e.MarginBounds;
      if (SetPageUnit(g, bplPrint.PrintDocument))
        Draw(g, bplPrint, new Rectangle((int)(r.X * 0.72), (int)(r.Y * 0.72), (int)(r.Width * 0.72), (int)(r.Height * 0.72)), PointPerMetre);
      else
      {
        // A Windows printer's origin is the printable area, not the sheet's corner.
        if (!(bplPrint.PrintDocument.PrintController?.IsPreview ?? false))
          g.TranslateTransform(-e.PageSettings.HardMarginX, -e.PageSettings.HardMarginY);
        // Mono's preview page is portrait also in landscape: the page is drawn turned onto it.
        else if (e.PageSettings.Landscape && e.PageBounds.Width < e.PageBounds.Height)
        {
          g.TranslateTransform(0, e.PageBounds.Height);
          g.RotateTransform(-90);
        }
        Draw(g, bplPrint, r, Inch100thPerMetre);
      }
      e.HasMorePages = false;
    }

    private void Draw(Graphics g, BplPrint bplPrint, Rectangle rectangle, double unitsPerMetre)
    {
      var bplGraphTransform = new BplGraphTransform(unitsPerMetre)
      {
        Center = new Koordinaten(bplPrint.X, bplPrint.Y),
        ScaleNumber = bplPrint.ScaleNumber
      };
      bplGraphTransform.WindowCenter = new PointF(rectangle.X + rectangle.Width / 2f, rectangle.Y + rectangle.Height / 2f);
      bplGraphTransform.SetWindowBounds(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
      BplOnEvent?.Invoke(this, new BplEventArgs("Draw", new object[] { g, bplGraphTransform, rectangle, bplPrint.Optionen ?? m_optionen }));
    }

    /// <summary>
    /// Die Teileliste eines Plans: Kopfzeilen und Zeilen { Nummer, Zusatz, Bezeichnung, Anzahl },
    /// as the window's parts list holds them.
    /// </summary>
    public class Teileliste
    {
      public Teileliste(string[] headerlines, string[][] zeilen)
      {
        Headerlines = headerlines ?? new string[0];
        Zeilen = zeilen ?? new string[0][];
      }

      public string[] Headerlines { get; }
      public string[][] Zeilen { get; }
    }
  }
}
