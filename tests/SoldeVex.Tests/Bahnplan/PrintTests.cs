using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using SoldeVex.Bahnplan;
using SoldeVex.Windows.Utilities;
using Xunit;
using BahnplanKatalog = SoldeVex.Bahnplan.Bahnplan;

namespace SoldeVex.Tests
{
  /// <summary>
  /// Printing through the editor's menu requests, on CUPS with the cups-pdf printer "PDF" as the
  /// default printer and a second one, "PDF2" (.ci/run sets them up). Modal dialogs are answered
  /// by a timer.
  /// </summary>
  public class PrintTests
  {
    // Two C tracks 24188 (188.3 mm) from (100, 100) eastwards, the default centre of a page setup.
    private const string Plan = "<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?><Bahnplan><Gleisbild><Gleise>" +
      "<Gleis typ=\"24188\" selected=\"0\"><Gleisschwerpunkt x=\"100.09415\" y=\"100\" h=\"0\"/>" +
      "<Gleispunkt punktnummer=\"0\"><Koordinaten x=\"100\" y=\"100\" h=\"0\" t=\"90\"/></Gleispunkt>" +
      "<Gleispunkt punktnummer=\"1\"><Koordinaten x=\"100.1883\" y=\"100\" h=\"0\" t=\"90\"/>" +
      "<Hilfspunkte>100/100,100.1883/100</Hilfspunkte></Gleispunkt></Gleis>" +
      "<Gleis typ=\"24188\" selected=\"0\"><Gleisschwerpunkt x=\"100.28245\" y=\"100\" h=\"0\"/>" +
      "<Gleispunkt punktnummer=\"0\"><Koordinaten x=\"100.1883\" y=\"100\" h=\"0\" t=\"90\"/></Gleispunkt>" +
      "<Gleispunkt punktnummer=\"1\"><Koordinaten x=\"100.3766\" y=\"100\" h=\"0\" t=\"90\"/>" +
      "<Hilfspunkte>100.1883/100,100.3766/100</Hilfspunkte></Gleispunkt></Gleis>" +
      "</Gleise></Gleisbild></Bahnplan>";

    /// <summary>
    /// The plan in a child of an MDI window, as the program has it: the editor hands out its MDI
    /// parent as the owner of its dialogs.
    /// </summary>
    private static FormBahnplan OpenPlan(Form main)
    {
      BahnplanKatalog.RegistryEntry = new RegistryEntry("SoldeVex.Tests.Print");
      BahnplanKatalog.LoadGleisgruppen(BplOptionen.GetBahnplanConfigPath(BahnplanKatalog.RegistryEntry));
      string path = Path.Combine(Path.GetTempPath(), "PrintTests.bpl");
      File.WriteAllText(path, Plan, Encoding.GetEncoding("ISO-8859-1"));
      var form = new FormBahnplan(main);
      form.UserControlBahnplan.BplMenuRequest("File/Open", path);
      return form;
    }

    private static Control Find(Form form, string name)
    {
      return form.Controls.Find(name, true).Single();
    }

    private static void PageSetupOk(FormBahnplan form)
    {
      Frame.Answer(() => form.UserControlBahnplan.BplMenuRequest("Datei/Druckerparameter", null), dlg => dlg.DialogResult = DialogResult.OK);
    }

    /// <summary>
    /// The page that the preview dialog shows, from its own preview; none fails the test.
    /// </summary>
    private static Bitmap PreviewPage(FormBahnplan form)
    {
      Bitmap page = null;
      Frame.Answer(() => form.UserControlBahnplan.BplMenuRequest("Datei/Druckvorschau", null), dlg =>
      {
        PrintPreviewControl control = ((PrintPreviewDialog)dlg).PrintPreviewControl;
        control.Refresh();
        page = new Bitmap(((PreviewPageInfo[])Frame.Feld(control, "page_infos")).Single().Image);
        dlg.Close();
      });
      return page;
    }

    /// <summary>
    /// The tracks run 0.38 m east of the page's centre: at 1:10 that is 148 hundredths of an inch.
    /// Black on their side, nothing on the other.
    /// </summary>
    private static void AssertTracksRightOfCentre(Bitmap page)
    {
      Func<int, bool> dark = dx => Enumerable.Range(-4, 9).Any(dy =>
      {
        Color c = page.GetPixel(page.Width / 2 + dx, page.Height / 2 + dy);
        return c.R + c.G + c.B < 200;
      });
      Assert.True(dark(70));
      Assert.False(dark(-70));
    }

    /// <summary>
    /// Waits for the PDF that cups-pdf writes for a job sent after "before" was taken.
    /// </summary>
    private static string WaitForPdf(string[] before)
    {
      for (int i = 0; i < 100; i++)
      {
        string pdf = PdfFiles().Except(before).FirstOrDefault();
        if (pdf != null && File.ReadAllText(pdf, Encoding.ASCII).TrimEnd().EndsWith("%%EOF"))
          return pdf;
        Thread.Sleep(300);
      }
      throw new Exception("cups-pdf wrote no PDF");
    }

    private static string[] PdfFiles()
    {
      string home = Environment.GetEnvironmentVariable("HOME");
      var folders = File.ReadAllLines("/etc/cups/cups-pdf.conf").Where(l => l.StartsWith("Out ")).Select(l => l.Substring(4).Trim().Replace("${HOME}", home))
        .Concat(new[] { "/var/spool/cups-pdf/ANONYMOUS" });
      return folders.Where(Directory.Exists).SelectMany(d => Directory.GetFiles(d, "*.pdf")).ToArray();
    }

    private static int Pages(string pdf)
    {
      return Regex.Matches(File.ReadAllText(pdf, Encoding.ASCII), @"/Type\s*/Page(?![a-z])").Count;
    }

    [Fact]
    public void PageSetupOpensWithThePrintersAndPapersAndPreviewsThePlanSection()
    {
      using (var main = new Form { IsMdiContainer = true })
      {
        FormBahnplan form = OpenPlan(main);
        object[] printers = null;
        int papers = 0;
        string paper = null;
        Bitmap preview = null;
        string alert = null;
        Frame.Answer(() => form.UserControlBahnplan.BplMenuRequest("Datei/Druckerparameter", null), dlg =>
        {
          printers = ((ComboBox)Find(dlg, "comboBoxPrinter")).Items.Cast<object>().ToArray();
          papers = ((ComboBox)Find(dlg, "comboBoxPaperSize")).Items.Count;
          paper = ((ComboBox)Find(dlg, "comboBoxPaperSize")).Text;
          preview = new Bitmap((Bitmap)Find(dlg, "panelPreview").Tag);
          // OK with a scale of 0 is refused with an alert; in the dialog left open another
          // printer can be chosen and taken.
          ((TextBox)Find(dlg, "textBoxScaleNumber")).Text = "0";
          using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
          {
            timer.Tick += (s, e) =>
            {
              Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != dlg && f.Modal);
              if (box == null)
                return;
              alert = (string)Frame.Feld(box, "msgbox_text");
              box.Close();
            };
            timer.Start();
            ((Button)Find(dlg, "buttonOk")).PerformClick();
          }
          Assert.True(dlg.Visible);
          ((TextBox)Find(dlg, "textBoxScaleNumber")).Text = "10";
          ((ComboBox)Find(dlg, "comboBoxPrinter")).SelectedItem = "PDF2";
          dlg.DialogResult = DialogResult.OK;
        });
        Assert.NotNull(alert);
        Assert.Equal("PDF2", ((BplPrintManager)Frame.Feld(form.UserControlBahnplan, "m_bplPrintManager")).BplPrint.PrinterName);
        Assert.Contains("PDF", printers);
        Assert.True(papers > 10);
        Assert.Equal("A4 H=297 B=210", paper);
        AssertTracksRightOfCentre(preview);
      }
    }

    [Fact]
    public void PrintPreviewRendersThePage()
    {
      using (var main = new Form { IsMdiContainer = true })
      {
        FormBahnplan form = OpenPlan(main);
        PageSetupOk(form);
        AssertTracksRightOfCentre(PreviewPage(form));
        // A print after the preview gives a PDF; a preview after the print has the page, so its
        // job went to the screen and none to the printer.
        string[] before = PdfFiles();
        Frame.Answer(() => form.UserControlBahnplan.BplMenuRequest("Datei/Drucken", null), dlg => ((Button)dlg.AcceptButton).PerformClick());
        Assert.Equal(1, Pages(WaitForPdf(before)));
        AssertTracksRightOfCentre(PreviewPage(form));

        // Mono's landscape page is portrait, the plan turned on it by a quarter to the left.
        Frame.Answer(() => form.UserControlBahnplan.BplMenuRequest("Datei/Druckerparameter", null), dlg =>
        {
          ((RadioButton)Find(dlg, "radioButtonLandscape")).Checked = true;
          dlg.DialogResult = DialogResult.OK;
        });
        Bitmap page = PreviewPage(form);
        page.RotateFlip(RotateFlipType.Rotate90FlipNone);
        AssertTracksRightOfCentre(page);
      }
    }

    [Fact]
    public void PrintingAPlanWithTwoTracksWritesAPdf()
    {
      using (var main = new Form { IsMdiContainer = true })
      {
        FormBahnplan form = OpenPlan(main);
        string[] before = PdfFiles();
        Frame.Answer(() => form.UserControlBahnplan.BplMenuRequest("Datei/Drucken", null), dlg => dlg.DialogResult = DialogResult.OK);
        Assert.Equal(1, Pages(WaitForPdf(before)));
      }
    }

    [Fact]
    public void PartsListOfAPlanPrints()
    {
      using (var main = new Form { IsMdiContainer = true })
      {
        FormBahnplan form = OpenPlan(main);
        BplPrintManager.Teileliste teileliste = form.BplTeileliste();
        Assert.Equal(new[] { "24188", "", "Gerades Gleis 188,3 mm", "2" }, teileliste.Zeilen.Single());
        string[] before = PdfFiles();
        Frame.Answer(() => form.UserControlBahnplan.BplMenuRequest("Teileliste/Drucken", teileliste), dlg => dlg.DialogResult = DialogResult.OK);
        Assert.Equal(1, Pages(WaitForPdf(before)));
      }
    }

    [Fact]
    public void LongPartsListContinuesOnFurtherPages()
    {
      using (var main = new Form { IsMdiContainer = true })
      {
        FormBahnplan form = OpenPlan(main);
        var zeilen = Enumerable.Range(0, 100).Select(i => new[] { (24000 + i).ToString(), "", "Gleis " + i, "1" }).ToArray();
        string[] before = PdfFiles();
        Frame.Answer(() => form.UserControlBahnplan.BplMenuRequest("Teileliste/Drucken", new BplPrintManager.Teileliste(new[] { "Teileliste" }, zeilen)),
          dlg => dlg.DialogResult = DialogResult.OK);
        Assert.InRange(Pages(WaitForPdf(before)), 2, 4);
      }
    }
  }
}
