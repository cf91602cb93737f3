/*
 * Drives the main window through its menus, dialogs and mouse events, then checks the open plan's
 * data: whole-plan moves and turns, dragging track numbers, the gap search, measurements, labels,
 * stored options and the track image editor. Each test writes a two-track plan to a temp file with
 * Plan and Open, inside a window that Mit starts and always closes. Modal dialogs are answered
 * through Frame.Answer while the menu click is still running. Private fields are read with
 * Frame.Feld. Mouse and Punkte let positions be stated and compared in plan units rather than
 * pixels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using SoldeVex.Bahnplan;
using SoldeVex.Windows.Utilities;
using Xunit;

namespace SoldeVex.Tests
{
  /// <summary>
  /// The whole plan (rotate, move, track numbers, gaps), measurements, labels, the options and the
  /// track image editor, each reached from the main window's menus or the mouse.
  /// </summary>
  public class FrameExtrasTests
  {
    /// <summary>
    /// Every test here passes this name to Frame.Start; OptionenPersistForTheNextWindow depends on
    /// its two windows using the same name, so that the second sees what the first stored.
    /// </summary>
    private const string Registry = "SoldeVexTestsFrameExtras";

    /// <summary>
    /// Two C tracks 24188 from (100, 100) eastwards; gap moves the second one on by that many metres.
    /// </summary>
    private static string Plan(double gap)
    {
      // Invariant culture makes the decimal separator a point on every machine, which the XML
      // attributes need.
      Func<double, string> f = v => v.ToString(System.Globalization.CultureInfo.InvariantCulture);
      // In this template {0} is the start X, {1} the centre X and {2} the end X; both points face
      // t=90, and Hilfspunkte repeats start and end.
      string gleis = "<Gleis typ=\"24188\" selected=\"0\"><Gleisschwerpunkt x=\"{1}\" y=\"100\" h=\"0\"/>" +
        "<Gleispunkt punktnummer=\"0\"><Koordinaten x=\"{0}\" y=\"100\" h=\"0\" t=\"90\"/></Gleispunkt>" +
        "<Gleispunkt punktnummer=\"1\"><Koordinaten x=\"{2}\" y=\"100\" h=\"0\" t=\"90\"/>" +
        "<Hilfspunkte>{0}/100,{2}/100</Hilfspunkte></Gleispunkt></Gleis>";
      // Worked: g(100) puts the start at 100, the centre at 100.09415 (half of 0.1883 on) and the
      // end at 100.1883.
      Func<double, string> g = x => string.Format(gleis, f(x), f(x + 0.09415), f(x + 0.1883));
      // The second track starts at 100.1883 + gap, so gap 0 puts its start on the first track's
      // end and 0.001 leaves a 1 mm gap between them.
      return "<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?><Bahnplan><Gleisbild><Gleise>" +
        g(100) + g(100.1883 + gap) + "</Gleise></Gleisbild></Bahnplan>";
    }

    private static UserControlBahnplan Open(FormMain formMain, double gap = 0)
    {
      // Every call writes to the same temp file, overwriting it; a plan already open stays open as
      // it was loaded.
      string path = Path.Combine(Path.GetTempPath(), "FrameExtrasTests.bpl");
      // Written in ISO-8859-1 to match the encoding the XML header declares.
      File.WriteAllText(path, Plan(gap), Encoding.GetEncoding("ISO-8859-1"));
      return formMain.Öffnen(path).UserControlBahnplan;
    }

    /// <summary>
    /// The main window for job, closed after it with its changes ignored.
    /// </summary>
    private static void Mit(string registry, Action<FormMain> job)
    {
      // The finally block closes the window even when an assertion in job throws, so a failing
      // test leaves no window behind.
      FormMain formMain = Frame.Start(registry);
      try
      {
        job(formMain);
      }
      finally
      {
        foreach (FormBahnplan child in formMain.MdiChildren)
          child.UserControlBahnplan.BplIgnoreChanges();
        formMain.Close();
      }
    }

    private static T Ctl<T>(Control form, string name) where T : Control
    {
      // Single throws when no control or more than one has the name, so a renamed or doubled
      // control fails here and not at a later step.
      return (T)form.Controls.Find(name, true).Single();
    }

    /// <summary>
    /// The mouse on the plan at plan position (x, y): "Down", "Move" or "Up" of the picture box.
    /// </summary>
    private static void Mouse(UserControlBahnplan uc, string what, double x, double y)
    {
      // Frame.Pixel turns the plan position into a pixel of the picture box, so tests give
      // positions in plan units.
      Frame.Maus(uc, Frame.Pixel(uc, x, y), what);
    }

    /// <summary>
    /// The floating OK/Abbrechen window of a capture mode.
    /// </summary>
    private static void ToolTipOk()
    {
      Frame.ToolTip("buttonOk");
    }

    private static double[] Punkte(UserControlBahnplan uc)
    {
      // All points of all tracks, in list order, as flat x,y pairs rounded to 4 places so float
      // noise does not break array comparisons; the gap-0 plan gives 100,100, 100.1883,100,
      // 100.1883,100, 100.3766,100.
      return uc.BplGleisliste.SelectMany(g => g.BplGleispunkte).SelectMany(p => new[] { Math.Round(p.X, 4), Math.Round(p.Y, 4) }).ToArray();
    }

    [Fact]
    public void GleisbildVerschiebenShowsTheOffsetLiveAndOnlyOkMovesThePlan()
    {
      Mit(Registry, formMain =>
      {
        UserControlBahnplan uc = Open(formMain);
        double[] vorher = Punkte(uc);
        object vorschau = null;
        Frame.Answer(() => Frame.Click(formMain, "gleisbildVerschiebenToolStripMenuItem"), dlg =>
        {
          Ctl<NumericUpDown>(dlg, "numericUpDownX").Value = 100;
          // The preview field is read while the dialog is still open, because it shows the offset
          // live before OK or Cancel.
          vorschau = Frame.Feld(uc, "m_koordGleisbildCenter");
          dlg.DialogResult = DialogResult.Cancel;
        });
        // A 100 typed in the box becomes 1.0 in the preview, so the box counts hundredths of a
        // plan unit.
        Assert.Equal(1.0, ((Koordinaten)vorschau).X);
        Assert.Equal(vorher, Punkte(uc));
        Frame.Answer(() => Frame.Click(formMain, "gleisbildVerschiebenToolStripMenuItem"), dlg =>
        {
          Ctl<NumericUpDown>(dlg, "numericUpDownX").Value = 100;
          Ctl<NumericUpDown>(dlg, "numericUpDownY").Value = -50;
          Ctl<Button>(dlg, "buttonOk").PerformClick();
        });
        // Even indices are X and get +1, odd ones are Y and get -0.5; the first point goes from
        // 100,100 to 101,99.5.
        Assert.Equal(vorher.Select((v, i) => Math.Round(v + (i % 2 == 0 ? 1 : -0.5), 4)), Punkte(uc));
      });
    }

    /// <summary>
    /// Both tracks selected: they turn about the point they share.
    /// </summary>
    [Fact]
    public void GleisbildDrehenTurnsAboutTheSharedPointOfTwoSelectedTracks()
    {
      Mit(Registry, formMain =>
      {
        UserControlBahnplan uc = Open(formMain);
        // Selecting every track gives the turn a pivot; the test below shows what happens without
        // one.
        Frame.Click(formMain, "allesAuswählenToolStripMenuItem");
        double[] vorher = Punkte(uc);
        Frame.Answer(() => Frame.Click(formMain, "gleisbildDrehenToolStripMenuItem"), dlg =>
        {
          Ctl<NumericUpDown>(dlg, "numericUpDownDrehwinkel").Value = 90;
          // The live parameter already holds the 90 degrees while the dialog is open.
          Assert.Equal(90.0, ((Hybridkoordinaten)Frame.Feld(uc, "m_gleisbildDrehenParameter")).P.T);
          dlg.DialogResult = DialogResult.Cancel;
        });
        Assert.Equal(vorher, Punkte(uc));
        Frame.Answer(() => Frame.Click(formMain, "gleisbildDrehenToolStripMenuItem"), dlg =>
        {
          Ctl<NumericUpDown>(dlg, "numericUpDownDrehwinkel").Value = 90;
          Ctl<Button>(dlg, "buttonOk").PerformClick();
        });
        // Pivot is the shared point 100.1883,100, which stays. The first track's start 100,100
        // moves to 100.1883,100.1883. The second track's end 100.3766,100 moves to
        // 100.1883,99.8117.
        Assert.Equal(new[] { 100.1883, 100.1883, 100.1883, 100, 100.1883, 100, 100.1883, 99.8117 }, Punkte(uc));
      });
    }

    /// <summary>
    /// Nothing selected: the centre of the view is offered, and declining it leaves the plan.
    /// </summary>
    [Fact]
    public void GleisbildDrehenWithoutPivotAsksAndCancelLeavesThePlan()
    {
      Mit(Registry, formMain =>
      {
        UserControlBahnplan uc = Open(formMain);
        double[] vorher = Punkte(uc);
        // The dialog answered here is the question offering the view's centre as the pivot, and
        // Cancel declines it.
        Frame.Answer(() => Frame.Click(formMain, "gleisbildDrehenToolStripMenuItem"), dlg => dlg.DialogResult = DialogResult.Cancel);
        Assert.Equal(vorher, Punkte(uc));
        // The parameter stays null, so no turn was started.
        Assert.Null(Frame.Feld(uc, "m_gleisbildDrehenParameter"));
      });
    }

    [Fact]
    public void GleisnummernVerschiebenDragsTheNumberOfATrack()
    {
      Mit(Registry, formMain =>
      {
        UserControlBahnplan uc = Open(formMain);
        BplGleis gleis = uc.BplGleisliste[0];
        BplTextmittelpunkt nummer = gleis.BplTextmittelpunkt;
        // The item toggles a mode; while it is on, a drag on a number moves that number and not
        // the track.
        Frame.Click(formMain, "gleisnummernVerschiebenToolStripMenuItem");
        Assert.True(uc.BplGleisnummernVerschieben);
        // Pressing at the number's current position is what grabs it.
        Mouse(uc, "Down", nummer.X, nummer.Y);
        Mouse(uc, "Move", 100.05, 100.2);
        Mouse(uc, "Up", 100.05, 100.2);
        // Two places, because the mouse position has passed through whole pixels.
        Assert.Equal(100.05, gleis.BplTextmittelpunkt.X, 2);
        Assert.Equal(100.2, gleis.BplTextmittelpunkt.Y, 2);
        // A second click on the item ends the mode: the mouse moves no number then.
        Frame.Click(formMain, "gleisnummernVerschiebenToolStripMenuItem");
        Assert.False(uc.BplGleisnummernVerschieben);
        Mouse(uc, "Down", 100.05, 100.2);
        Mouse(uc, "Move", 100.05, 100.3);
        Mouse(uc, "Up", 100.05, 100.3);
        Assert.Equal(100.2, gleis.BplTextmittelpunkt.Y, 2);
      });
    }

    [Fact]
    public void GleispunktlückenFindsAOneMillimetreGapAndReportsNoneWhereTracksJoin()
    {
      Mit(Registry, formMain =>
      {
        // Gap 0.001 leaves the second track 1 mm short of the first.
        UserControlBahnplan uc = Open(formMain, 0.001);
        Frame.Click(formMain, "zeigeGleispunktlückenToolStripMenuItem");
        Assert.True(uc.BplZeigeGleispunktluecken);
        var lücken = uc.BahnplanData.Gleispunktluecken;
        // The one gap gives two entries in the result.
        Assert.Equal(2, lücken.Length);
        Assert.Equal(0.001, lücken[0].Second[1].Value, 6);
        Assert.Null(lücken[0].Second[0]);
        // A second click turns the display off again without clearing the stored result.
        Frame.Click(formMain, "zeigeGleispunktlückenToolStripMenuItem");
        Assert.False(uc.BplZeigeGleispunktluecken);
        // The second track laid anew onto the first from the palette: the next search finds no gap,
        // and none of the earlier one is left to draw.
        Mouse(uc, "Down", uc.BplGleisliste[1].BplGleisschwerpunkt.X, 100);
        Mouse(uc, "Up", uc.BplGleisliste[1].BplGleisschwerpunkt.X, 100);
        Frame.Click(formMain, "loeschenToolStripMenuItem");
        // A click at the first track's free end, where the new track is to join.
        Mouse(uc, "Down", 100.1883, 100);
        Mouse(uc, "Up", 100.1883, 100);
        // OnDoubleClick is protected, so it is called by reflection on the palette panel whose tag
        // holds type 24188. Alle is needed because the panels sit inside the tab pages.
        typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(uc.Controls.Find("tabControlGleise", true)
          .SelectMany(Alle).OfType<Panel>().Single(p => (p.Tag as Hashtable)?["GleisTyp"] is BplGleisTyp t && t.Nummer == "24188"), new object[] { EventArgs.Empty });
        // Two tracks again, the new one laid onto the first.
        Assert.Equal(2, uc.BplGleisliste.Length);
        // With nothing to report, the menu opens a box, which the answer closes.
        Frame.Answer(() => Frame.Click(formMain, "zeigeGleispunktlückenToolStripMenuItem"), dlg => dlg.Close());
        Assert.Empty(uc.BahnplanData.Gleispunktluecken);

        // A second plan, freshly opened from the gap-0 file, where the tracks join.
        UserControlBahnplan ohne = Open(formMain);
        string meldung = null;
        Frame.Answer(() => Frame.Click(formMain, "zeigeGleispunktlückenToolStripMenuItem"), dlg =>
        {
          // Mono's message box keeps its text in a field of its own.
          meldung = string.Join(" ", dlg.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Select(f => f.GetValue(dlg) as string));
          dlg.Close();
        });
        // The message text was collected from the box's string fields.
        Assert.Contains("keine Lücken", meldung);
      });
    }

    [Fact]
    public void MessungenAreTakenByClicksManagedAndDeleted()
    {
      Mit(Registry, formMain =>
      {
        UserControlBahnplan uc = Open(formMain);
        Frame.Answer(() => Frame.Click(formMain, "messungNeuToolStripMenuItem"), dlg =>
        {
          // The name given here is the one the measurement keeps.
          Ctl<TextBox>(dlg, "textBoxName").Text = "Strecke";
          Ctl<Button>(dlg, "buttonOk").PerformClick();
        });
        // Two clicks give the two points; the tooltip's OK below ends the capture.
        Mouse(uc, "Down", 100, 100);
        Mouse(uc, "Up", 100, 100);
        Mouse(uc, "Down", 100.3, 100.4);
        Mouse(uc, "Up", 100.3, 100.4);
        ToolTipOk();
        // The private list is read once and kept, and the later checks use this same reference.
        var messungen = (List<BplMessung>)Frame.Feld(uc, "m_bplMessungen");
        BplMessung messung = messungen.Single();
        Assert.Equal("Strecke", messung.Name);
        // A pixel is 1.3 mm at 1:5.
        Assert.Equal(new[] { 100, 100, 100.3, 100.4 }, messung.Points.SelectMany(p => new[] { Math.Round(p.X, 2), Math.Round(p.Y, 2) }));

        Frame.Answer(() => Frame.Click(formMain, "messungenVerwaltenToolStripMenuItem"), dlg =>
        {
          // Unchecking the row only hides the measurement; it stays in the list.
          Ctl<ListView>(dlg, "listViewMessungen").Items[0].Checked = false;
          Ctl<Button>(dlg, "buttonOk").PerformClick();
        });
        Assert.False(messungen.Single().Visible);

        Frame.Answer(() => Frame.Click(formMain, "messungenLöschenToolStripMenuItem"), dlg => dlg.DialogResult = DialogResult.Yes);
        // The list read at the start is now empty, so the delete clears the list in place and does
        // not swap it for a new one.
        Assert.Empty(messungen);
      });
    }

    [Fact]
    public void MessungCancelledInTheToolTipIsDropped()
    {
      Mit(Registry, formMain =>
      {
        UserControlBahnplan uc = Open(formMain);
        Frame.Answer(() => Frame.Click(formMain, "messungNeuToolStripMenuItem"), dlg => Ctl<Button>(dlg, "buttonOk").PerformClick());
        // A single click is enough to open the floating OK/Abbrechen window.
        Mouse(uc, "Down", 100, 100);
        var toolTip = Application.OpenForms.OfType<BplDlgToolTipOkCancel>().Single();
        // Cancel drops the measurement already begun.
        Ctl<Button>(toolTip, "buttonCancel").PerformClick();
        Assert.Empty((List<BplMessung>)Frame.Feld(uc, "m_bplMessungen"));
      });
    }

    [Fact]
    public void BeschriftungIsPlacedByAClickAndManaged()
    {
      Mit(Registry, formMain =>
      {
        UserControlBahnplan uc = Open(formMain);
        Frame.Answer(() => Frame.Click(formMain, "beschriftungNeuToolStripMenuItem"), dlg =>
        {
          Ctl<TextBox>(dlg, "textBoxText").Text = "Bahnhof";
          Ctl<Button>(dlg, "buttonOk").PerformClick();
        });
        Mouse(uc, "Down", 100.2, 100.3);
        // One click places the label, and the tooltip's OK confirms it.
        Mouse(uc, "Up", 100.2, 100.3);
        ToolTipOk();
        BplBeschriftung beschriftung = ((List<BplBeschriftung>)Frame.Feld(uc, "m_bplBeschriftungen")).Single();
        Assert.Equal("Bahnhof", beschriftung.Text);
        Assert.Equal(100.2, beschriftung.X, 2);
        Assert.Equal(100.3, beschriftung.Y, 2);

        // Pending changes are cleared first, so the check at the end shows that the delete in the
        // manager alone set them again.
        uc.BplIgnoreChanges();
        Frame.Answer(() => Frame.Click(formMain, "beschriftungenVerwaltenToolStripMenuItem"), dlg =>
        {
          Ctl<ListView>(dlg, "listViewBeschriftungen").Items[0].Selected = true;
          Ctl<Button>(dlg, "buttonLöschen").PerformClick();
          Ctl<Button>(dlg, "buttonOk").PerformClick();
        });
        Assert.Empty((List<BplBeschriftung>)Frame.Feld(uc, "m_bplBeschriftungen"));
        Assert.True(uc.BplPendingChanges);
      });
    }

    [Fact]
    public void OptionenPersistForTheNextWindow()
    {
      // Declared outside both windows so the second one can compare against it.
      int wert = 0;
      Mit(Registry, formMain =>
      {
        // A value the registry did not hold before.
        wert = new BplOptionen("Screen").GleisnummernAnzeigenAb == 33 ? 34 : 33;
        Frame.Answer(() => Frame.Click(formMain, "optionenToolStripMenuItem"), dlg =>
        {
          Ctl<NumericUpDown>(dlg, "numericUpDownGleisnummernAnzeigenAb").Value = wert;
          Ctl<Button>(dlg, "buttonOk").PerformClick();
        });
      });
      // A new window with the same registry name must read back the value the first one stored.
      Mit(Registry, formMain =>
      {
        decimal gelesen = 0;
        Frame.Answer(() => Frame.Click(formMain, "optionenToolStripMenuItem"), dlg =>
        {
          gelesen = Ctl<NumericUpDown>(dlg, "numericUpDownGleisnummernAnzeigenAb").Value;
          // This 20 is cancelled; the check below shows it was never stored.
          Ctl<NumericUpDown>(dlg, "numericUpDownGleisnummernAnzeigenAb").Value = 20;
          dlg.DialogResult = DialogResult.Cancel;
        });
        Assert.Equal(wert, gelesen);
        Assert.Equal(wert, new BplOptionen("Screen").GleisnummernAnzeigenAb);
      });
    }

    /// <summary>
    /// On a copy of the shipped configuration: OK writes the edited Bildpunkt into that file only.
    /// </summary>
    [Fact]
    public void BildtypEditorFromThePaletteWritesTheBildpunkteBack()
    {
      // The configuration folder as found for the test registry name; its files are only read
      // here, never written.
      string shipped = BplOptionen.GetBahnplanConfigPath(new RegistryEntry(Registry));
      string kopie = Path.Combine(Path.GetTempPath(), "FrameExtrasTests-Konfiguration");
      // The Gleisgruppe files are copied into a temp folder, overwriting any copy from an earlier
      // run.
      Directory.CreateDirectory(kopie);
      foreach (string datei in Directory.GetFiles(shipped, "Gleisgruppe*.xml"))
        File.Copy(datei, Path.Combine(kopie, Path.GetFileName(datei)), true);
      string original = File.ReadAllText(Path.Combine(shipped, "Gleisgruppe2-C.xml"));
      // The copy holds a second group after the one the palette shows.
      string zweiGruppen = original.Replace("  </Gleise>", "    <Gleisgruppe Marke=\"Märklin\" Name=\"K\" />\n  </Gleise>");
      File.WriteAllText(Path.Combine(kopie, "Gleisgruppe2-C.xml"), zweiGruppen);
      // A second registry name points at the copy, and the window below is started with that name,
      // so the editor writes only into the copy.
      BplOptionen.SetBahnplanConfigPath(new RegistryEntry(Registry + "Bild"), kopie);
      Mit(Registry + "Bild", formMain =>
      {
        // The palette panel for type 24188 of group C, found by its tag because the panels have no
        // usable name.
        Panel panel = formMain.ActiveBahnplan.UserControlBahnplan.Controls.Find("tabControlGleise", true).SelectMany(Alle).OfType<Panel>()
          .Single(p => (p.Tag as Hashtable)?["GleisTyp"] is BplGleisTyp t && t.Nummer == "24188" && t.BplGleisgruppe.Name == "C");
        // The same BplBildTyp object the editor changes, so its points can be checked live.
        BplBildTyp bildTyp = ((BplGleisTyp)((Hashtable)panel.Tag)["GleisTyp"]).BplBildTyp;
        // OnClick is protected and gets a right-button MouseEventArgs, which makes the panel open
        // the editor; button then chooses how the editor is closed.
        Action<string> rechtsklick = button => Frame.Answer(() => typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
          .Invoke(panel, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 10, 10, 0) }), dlg =>
        {
          // Every point row of the type lies inside the panel, none cut off by the shrinking in Load.
          Assert.All(Enumerable.Range(0, bildTyp.Bildpunkte.Length), n =>
            Assert.InRange(Ctl<NumericUpDown>(dlg, "numericUpDownY" + n).Bottom, 0, Ctl<Panel>(dlg, "panelBildpunkte").Height));
          // Typed in; it takes effect when the click on the button takes the focus.
          var x0 = Ctl<NumericUpDown>(dlg, "numericUpDownX0");
          x0.Select();
          // The text goes into the NumericUpDown's inner TextBox, as typing would; Value is not
          // set directly.
          x0.Controls.OfType<TextBox>().Single().Text = "7.5";
          Ctl<Button>(dlg, button).Select();
          // DoEvents lets the focus change run, which is what applies the typed text.
          Application.DoEvents();
          Assert.Equal(7.5f, bildTyp.Bildpunkte[0].X);
          Ctl<Button>(dlg, button).PerformClick();
        });
        // Abbrechen takes the live change back.
        rechtsklick("buttonCancel");
        // 5.8 is the value held before the edit; the file on disk also still has the two-group
        // text.
        Assert.Equal(5.8f, bildTyp.Bildpunkte[0].X);
        Assert.Equal(zweiGruppen, File.ReadAllText(Path.Combine(kopie, "Gleisgruppe2-C.xml")));
        rechtsklick("buttonOk");
        // OK writes the point in the file's own padded format.
        Assert.Contains("<Bildpunkt>  7.5,  20.0</Bildpunkt>", File.ReadAllText(Path.Combine(kopie, "Gleisgruppe2-C.xml")));
        // The configuration folder found for the test registry name is still unchanged.
        Assert.Equal(original, File.ReadAllText(Path.Combine(shipped, "Gleisgruppe2-C.xml")));
      });
    }

    private static IEnumerable<Control> Alle(Control control)
    {
      // Depth first, each control before its children, so controls nested in tab pages and panels
      // are reached as well.
      return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Alle(c)));
    }
  }
}
