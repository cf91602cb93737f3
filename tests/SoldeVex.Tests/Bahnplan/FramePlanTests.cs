/*
 * Drives the main window's plan through its real controls in xUnit tests. Each test opens a window
 * with Frame.Start under one shared settings name, then lays, clicks or loads tracks and invokes
 * menu items by name. It then checks the plan's track list, joins, coordinates, status bar or
 * private fields read by reflection. Lay, Click and Start reproduce palette double-clicks and plan
 * clicks, so a chain of straight 24188 tracks takes only a few lines. Steps that open a modal
 * dialog go to Frame.Answer together with a handler for that dialog, and every test ends by
 * discarding pending changes before closing so that no save prompt blocks it.
 */
using System;
using System.Collections;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using SoldeVex.Bahnplan;
using Xunit;
using BahnplanKatalog = SoldeVex.Bahnplan.Bahnplan;

namespace SoldeVex.Tests
{
  /// <summary>
  /// The plan's jobs in the main window: the palette, laying tracks, the track menu, files, the
  /// clipboard, the view, recomputing, printing the parts list and closing.
  /// </summary>
  public class FramePlanTests
  {
    /// <summary>
    /// Settings name given to every Frame.Start here, so the registry-kept view switches that one
    /// test turns over are shared by all tests in this class.
    /// </summary>
    private const string Registry = "SoldeVex.Tests.FramePlan";

    /// <summary>
    /// The plan control of whichever child window is active, so after an open or a window switch it
    /// follows the new active plan.
    /// </summary>
    private static UserControlBahnplan Plan(FormMain formMain)
    {
      return formMain.ActiveBahnplan.UserControlBahnplan;
    }

    private static void Raise(Control control, string on, EventArgs e)
    {
      // Calls the protected On... handler by name through reflection, which runs the control's own
      // handling and raises the event; DoEvents then lets the repaints and posted messages that
      // the handler caused run before the caller asserts.
      typeof(Control).GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
      Application.DoEvents();
    }

    // A double-click on the palette picture of a track type.
    private static void Lay(UserControlBahnplan uc, string nummer)
    {
      // Single throws unless exactly one control in the whole tree has this name, so a renamed or
      // duplicated palette fails loudly here.
      var tabControl = (TabControl)uc.Controls.Find("tabControlGleise", true).Single();
      // Each tab page's first child holds one panel per track type, and each panel's Tag is a
      // Hashtable whose "GleisTyp" entry is the type; Single fails if no panel or two panels carry
      // the number.
      Control panel = tabControl.TabPages.Cast<TabPage>().SelectMany(p => p.Controls[0].Controls.Cast<Control>())
        .Single(c => ((BplGleisTyp)((Hashtable)c.Tag)["GleisTyp"]).Nummer == nummer);
      Raise(panel, "OnDoubleClick", EventArgs.Empty);
    }

    // A left click on the plan at a plan position.
    private static void Click(UserControlBahnplan uc, BplPunkt bplPunkt)
    {
      Frame.Maus(uc, Frame.Pixel(uc, bplPunkt.X, bplPunkt.Y), "Down", "Up");
    }

    // A new window with count straight C tracks laid one after the other from the start point.
    private static FormMain Start(int count)
    {
      FormMain formMain = Frame.Start(Registry);
      UserControlBahnplan uc = Plan(formMain);
      for (int i = 0; i < count; i++)
      {
        Lay(uc, "24188");
        // Only the first track needs its free end clicked; the tests' join assertions show that
        // each later double-click continues the chain from the newest end.
        if (i == 0)
          Click(uc, uc.BplGleisliste[0].BplGleispunkte[1]);
      }
      return formMain;
    }

    private static void Close(FormMain formMain)
    {
      // Dropping the pending changes first keeps the save question, which the closing test shows
      // appears otherwise, from stopping the close.
      Plan(formMain).BplIgnoreChanges();
      formMain.Close();
      formMain.Dispose();
    }

    private static bool Joined(BplGleis a, int pa, BplGleis b, int pb)
    {
      // A join counts only when both points name each other, so a one-sided link left behind by a
      // delete or swap fails the check.
      return a.BplGleispunkte[pa].BplAnschlussgleispunkt == b.BplGleispunkte[pb] && b.BplGleispunkte[pb].BplAnschlussgleispunkt == a.BplGleispunkte[pa];
    }

    // Answers Mono's file dialog with a path.
    private static void ChooseFile(Form dlg, string path)
    {
      // The exact type test skips ComboBox subclasses, leaving the dialog's one editable path box;
      // the accept button then confirms the typed path.
      All(dlg).OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
      dlg.AcceptButton.PerformClick();
    }

    private static System.Collections.Generic.IEnumerable<Control> All(Control c)
    {
      // Pre-order walk over all descendants, each control before its children; c itself is not
      // included.
      return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
    }

    // The track count, the scale box and the scale in the status bar.
    private static string[] Status(FormMain formMain)
    {
      // Frame.Feld fetches each named field of the form; the order is track count, scale box text,
      // scale label text.
      return new[] { "statusLabelAnzahl", "toolStripComboBoxMaßstab", "statusLabelMaßstab" }.Select(n => ((ToolStripItem)Frame.Feld(formMain, n)).Text).ToArray();
    }

    // Counts the paints of the plan's whole picture box from now on; a closing menu repaints only the part it covered.
    private static Func<int> Paints(UserControlBahnplan uc)
    {
      int paints = 0;
      Control pictureBox = uc.Controls.Find("pictureBoxDraw", true).Single();
      // Only paints whose clip covers the whole client area are counted, so a partial repaint, for
      // example where a closed menu was, does not count as a redraw of the plan.
      pictureBox.Paint += (s, e) => paints += e.ClipRectangle.Contains(pictureBox.ClientRectangle) ? 1 : 0;
      // The counter lives in the closure, so the returned function reads the running total at each
      // call.
      return () => paints;
    }

    [Fact]
    public void StartShowsThePaletteOfTheCatalogue()
    {
      FormMain formMain = Frame.Start(Registry);
      var tabControl = (TabControl)Plan(formMain).Controls.Find("tabControlGleise", true).Single();
      // One tab per catalogue group in catalogue order, titled with the group's title.
      Assert.Equal(BahnplanKatalog.Gleisgruppen.Select(g => g.Titel), tabControl.TabPages.Cast<TabPage>().Select(p => p.Text));
      // Each tab's panel holds exactly as many pictures as its group has track types.
      Assert.Equal(BahnplanKatalog.Gleisgruppen.Select(g => g.BplGleisTypen.Length), tabControl.TabPages.Cast<TabPage>().Select(p => p.Controls[0].Controls.Count));
      Close(formMain);
    }

    [Fact]
    public void TracksFromThePaletteAreLaidJoinedAndDrawnAtOnce()
    {
      FormMain formMain = Frame.Start(Registry);
      UserControlBahnplan uc = Plan(formMain);
      var pictureBox = (PictureBox)uc.Controls.Find("pictureBoxDraw", true).Single();
      int paints = 0;
      // Here every paint counts, whatever its clip, because only the first drawing of the first
      // track matters.
      pictureBox.Paint += (s, e) => paints++;
      Lay(uc, "24188");
      Assert.Single(uc.BplGleisliste);
      Assert.True(paints > 0, "the first track is not drawn");
      Click(uc, uc.BplGleisliste[0].BplGleispunkte[1]);
      Lay(uc, "24188");
      Lay(uc, "24188");
      BplGleis[] gleise = uc.BplGleisliste;
      Assert.Equal(3, gleise.Length);
      Assert.True(Joined(gleise[0], 1, gleise[1], 0) && Joined(gleise[1], 1, gleise[2], 0));
      // Three straights of 0.1883 m laid eastwards from x = 100 end at 100 + 3 × 0.1883 =
      // 100.5649.
      Assert.Equal(100.5649, gleise[2].BplGleispunkte[1].X, 3);
      Close(formMain);
    }

    [Fact]
    public void TrackMenuMarksClearsAndDeletes()
    {
      FormMain formMain = Start(2);
      UserControlBahnplan uc = Plan(formMain);
      BplGleis[] gleise = uc.BplGleisliste;
      // A click on a track's centre point selects that track.
      Click(uc, gleise[1].BplGleisschwerpunkt);
      Assert.True(gleise[1].Selected);
      Frame.Click(formMain, "markierenToolStripMenuItem");
      Assert.True(gleise[1].Markiert);
      Frame.Click(formMain, "alleMarkierungenLoeschenToolStripMenuItem");
      Assert.False(gleise[1].Markiert);
      Click(uc, gleise[1].BplGleisschwerpunkt);
      Frame.Click(formMain, "loeschenToolStripMenuItem");
      Assert.Equal(new[] { gleise[0] }, uc.BplGleisliste);
      // Deleting the second track also clears the link on the first track's end, so no point
      // refers to a removed track.
      Assert.Null(gleise[0].BplGleispunkte[1].BplAnschlussgleispunkt);
      Close(formMain);
    }

    [Fact]
    public void TrackMenuInsertsReplacesAndSwaps()
    {
      FormMain formMain = Start(4);
      UserControlBahnplan uc = Plan(formMain);
      BplGleis[] gleise = uc.BplGleisliste;
      // Insert: a straight M track between the first two.
      gleise[0].Selected = gleise[1].Selected = true; // Ctrl+click
      // The insert command waits for a track type; the next palette double-click supplies it.
      Frame.Click(formMain, "einfuegenToolStripMenuItem");
      Lay(uc, "5106");
      // The inserted track is appended, so it is the last in the list rather than next to its
      // neighbours.
      BplGleis eingefügt = uc.BplGleisliste.Last();
      Assert.True(Joined(gleise[0], 1, eingefügt, 0) && Joined(eingefügt, 1, gleise[1], 0));
      // Replace: the inserted track by a C track.
      foreach (BplGleis g in uc.BplGleisliste)
        g.Selected = false;
      Click(uc, eingefügt.BplGleisschwerpunkt);
      Frame.Click(formMain, "ersetzenToolStripMenuItem");
      Lay(uc, "24188");
      Assert.DoesNotContain(eingefügt, uc.BplGleisliste);
      BplGleis ersatz = uc.BplGleisliste.Last();
      // The replacement may face either way, so either of its ends may meet the first track.
      Assert.True(Joined(gleise[0], 1, ersatz, 0) || Joined(gleise[0], 1, ersatz, 1));
      // Swap: two joined straights in the middle of the chain change places.
      foreach (BplGleis g in uc.BplGleisliste)
        g.Selected = false;
      gleise[1].Selected = gleise[2].Selected = true; // Ctrl+click
      Frame.Click(formMain, "austauschenToolStripMenuItem");
      // After the swap the former third track sits next to the replacement, where the second one
      // was.
      Assert.True(gleise[2].BplGleispunkte.Any(p => p.BplAnschlussgleispunkt?.BplGleis == ersatz));
      // Swap at the end of the line, where the last track has no further neighbour.
      gleise[2].Selected = false;
      gleise[3].Selected = true; // Ctrl+click
      // Here the swap pairs the second track with the fourth, the last in the line.
      Frame.Click(formMain, "austauschenToolStripMenuItem");
      Assert.Contains(gleise[3].BplGleispunkte, p => p.BplAnschlussgleispunkt?.BplGleis == gleise[2]);
      Assert.Contains(gleise[1].BplGleispunkte, p => p.BplAnschlussgleispunkt?.BplGleis == gleise[3]);
      // The line now has five straights of 0.1883 m from x = 100, so the second track reaching 100
      // + 5 × 0.1883 = 100.9415 means it moved to the far end.
      Assert.Equal(100 + 5 * 0.1883, gleise[1].BplGleispunkte.Max(p => p.X), 3);
      Close(formMain);
    }

    [Fact]
    public void TrackMenuConnectsATrackToAFreePoint()
    {
      FormMain formMain = Frame.Start(Registry);
      string path = Path.Combine(Path.GetTempPath(), "FramePlanTests.Lose.bpl");
      // Latin-1, as declared in the XML header of the test plan.
      File.WriteAllText(path, Lose, Encoding.GetEncoding("ISO-8859-1"));
      UserControlBahnplan uc = formMain.Öffnen(path).UserControlBahnplan;
      BplGleis[] gleise = uc.BplGleisliste;
      Click(uc, gleise[1].BplGleisschwerpunkt);
      // The connect command takes two clicks after the menu item: first the free point to connect
      // to, then the point of the selected track that moves there.
      Frame.Click(formMain, "anschliessenToolStripMenuItem");
      Click(uc, gleise[0].BplGleispunkte[1]);
      Click(uc, gleise[1].BplGleispunkte[0]);
      Assert.True(Joined(gleise[0], 1, gleise[1], 0));
      // The second track's start moved from 100.2883 back by the 0.1 m gap to meet the first
      // track's end at 100.1883.
      Assert.Equal(100.1883, gleise[1].BplGleispunkte[0].X, 3);
      Close(formMain);
    }

    [Fact]
    public void OpenFromTheMenuLoadsThePlanAndRefusesAFileThatIsNotAPlan()
    {
      FormMain formMain = Start(1);
      FormBahnplan erster = formMain.ActiveBahnplan;
      var maßstab = (ToolStripComboBox)formMain.MainMenuStrip.Items["toolStripComboBoxMaßstab"];
      // The first plan keeps scale 10 so that the later switches can show whose value the status
      // bar reports.
      maßstab.Text = "10";
      string path = Path.Combine(Path.GetTempPath(), "FramePlanTests.Lose.bpl");
      File.WriteAllText(path, Lose, Encoding.GetEncoding("ISO-8859-1"));
      Frame.Answer(() => Frame.Click(formMain, "öffnenToolStripMenuItem"), dlg => ChooseFile(dlg, path));
      Assert.Equal(2, Plan(formMain).BplGleisliste.Length);
      Assert.Equal("FramePlanTests.Lose.bpl", formMain.ActiveBahnplan.Text);
      // The status bar and the scale box follow the active plan: switched to with Ctrl+Tab (Mono's MDI
      // client takes it), and left after a close, of an empty new plan with the menu strip's close button
      // while the box has the focus, and of the other plan.
      maßstab.Text = "3";
      // Ctrl+Tab goes through the child form's command key processing, as a key press would; the
      // scale 3 typed just before belongs to the second plan.
      typeof(Form).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(formMain.ActiveBahnplan, new object[] { new Message(), Keys.Control | Keys.Tab });
      Application.DoEvents();
      Assert.Same(erster, formMain.ActiveBahnplan);
      // Status reads track count, scale box and scale label of the first plan, restored on
      // activation.
      Assert.Equal(new[] { "Gleise 1", "10", "1:10" }, Status(formMain));
      Frame.Click(formMain, "neuToolStripMenuItem");
      maßstab.Focus();
      maßstab.Text = "9";
      // Closes the new empty plan with the close button that Mono's MDI puts on the menu strip,
      // found by its item type name and its "type" field.
      formMain.MainMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.GetType().Name == "ControlBoxMenuItem" && Frame.Feld(i, "type").ToString() == "Close").PerformClick();
      Application.DoEvents();
      // The 9 typed into the closed plan's box does not stay: the box and status go back to the
      // first plan's values.
      Assert.Equal(new[] { "Gleise 1", "10", "1:10" }, Status(formMain));
      erster.UserControlBahnplan.BplIgnoreChanges();
      erster.Close();
      Application.DoEvents();
      // With the first plan gone, the loaded plan's two tracks and its scale 3 come back.
      Assert.Equal(new[] { "Gleise 2", "3", "1:3" }, Status(formMain));
      // An open that loads nothing leaves no window behind.
      Frame.Answer(() => Frame.Click(formMain, "öffnenToolStripMenuItem"), dlg => ((Button)dlg.CancelButton).PerformClick());
      Assert.Single(formMain.MdiChildren);
      string keinPlan = Path.Combine(Path.GetTempPath(), "FramePlanTests.KeinPlan.bpl");
      // The root element is right but there is no track picture, which the open refuses.
      File.WriteAllText(keinPlan, "<Bahnplan><Objekte/></Bahnplan>");
      string message = null;
      Frame.Answer(() => formMain.Öffnen(keinPlan), dlg =>
      {
        // The message text is read from a private field of Mono's message box form, then the box
        // is closed so the open returns.
        message = (string)dlg.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg);
        dlg.Close();
      });
      Assert.Contains("keine gültige Bahnplan-Datei", message);
      Assert.Single(formMain.MdiChildren);
      // Print settings of the first layout (a Faktor node, Optionen without Beschriftung) are the printer's options.
      string alt = Path.Combine(Path.GetTempPath(), "FramePlanTests.Alt.bpl");
      // The print section uses an older layout with a Faktor node and Optionen without
      // Beschriftung; the track font size 17 is the marker to follow.
      File.WriteAllText(alt, Lose.Replace("</Bahnplan>", "<Drucken><Drucker name=\"PDF\"><Seite landscape=\"0\" x=\"100\" y=\"100\" scale=\"10\"/>" +
        "<Rand left=\"10\" right=\"10\" top=\"10\" bottom=\"10\"/><Resolution art=\"High\" x=\"600\" y=\"600\"/><PaperSize name=\"A4\" w=\"827\" h=\"1169\"/>" +
        "<Faktor linie=\"1\" schrift=\"1\"/></Drucker><Optionen><schriftSerifen gleis=\"1\" objekt=\"1\"/><schriftSize gleis=\"17\" objekt=\"16\" objektteil=\"15\"/>" +
        "<anzeigenVon bilder=\"1\" objektnamen=\"2\" objektteilnamen=\"3\" objektpunkte=\"4\"/></Optionen></Drucken></Bahnplan>"), Encoding.GetEncoding("ISO-8859-1"));
      UserControlBahnplan uc = formMain.Öffnen(alt).UserControlBahnplan;
      // The printer's options take the file's track font size of 17, while the plan's own display
      // options are left with another value.
      Assert.Equal(17, ((BplPrintManager)Frame.Feld(uc, "m_bplPrintManager")).Optionen.GleiseSchriftSize);
      Assert.NotEqual(17, ((BplOptionen)Frame.Feld(uc, "m_bplOptionen")).GleiseSchriftSize);
      Close(formMain);
    }

    [Fact]
    public void SaveAsAndSaveWriteThePlanInLatin1AndItOpensAgainUnchanged()
    {
      FormMain formMain = Start(2);
      // The parts list is shown before saving, so its visibility is written to the file and shows
      // again after reopening.
      Frame.Click(formMain, "teilelisteToolStripMenuItem");
      string path = Path.Combine(Path.GetTempPath(), "FramePlanTests.Gespeichert.bpl");
      // Deleting first makes the save-as write a new file, independent of earlier runs.
      File.Delete(path);
      Frame.Answer(() => Frame.Click(formMain, "speichernUnterToolStripMenuItem"), dlg => ChooseFile(dlg, path));
      Assert.False(Plan(formMain).BplPendingChanges);
      byte[] gespeichert = File.ReadAllBytes(path);
      // Decoding as Latin-1 finds the ß only if it was written as one Latin-1 byte.
      Assert.Contains("<showMaßstab wert=", Encoding.GetEncoding("ISO-8859-1").GetString(gespeichert));
      UserControlBahnplan uc = formMain.Öffnen(path).UserControlBahnplan;
      Assert.Equal(2, uc.BplGleisliste.Length);
      Assert.True(formMain.ActiveBahnplan.Teileliste.Visible);
      Frame.Click(formMain, "speichernToolStripMenuItem");
      // A plain save of the reopened plan writes byte-for-byte the same file, so load and save
      // lose nothing.
      Assert.Equal(gespeichert, File.ReadAllBytes(path));
      Close(formMain);
    }

    [Fact]
    public void CutCopyPasteAndSelectAll()
    {
      FormMain formMain = Start(2);
      UserControlBahnplan uc = Plan(formMain);
      Frame.Click(formMain, "allesAuswählenToolStripMenuItem");
      Assert.All(uc.BplGleisliste, g => Assert.True(g.Selected));
      Frame.Click(formMain, "kopierenToolStripMenuItem");
      // The counter starts after the copy, so only redraws caused by the cut count.
      Func<int> paints = Paints(uc);
      Frame.Click(formMain, "ausschneidenToolStripMenuItem");
      Assert.Empty(uc.BplGleisliste);
      Assert.True(paints() > 0, "the cut tracks stay drawn");
      Frame.Click(formMain, "einfügenToolStripMenuItem");
      Assert.Equal(new[] { "24188", "24188" }, uc.BplGleisliste.Select(g => g.BplGleisTyp.Nummer));
      Assert.Equal("Gleise 2", Status(formMain)[0]);
      // Both pasted tracks share one parts list row: the type number in the first column and the
      // count 2 in the fourth.
      Assert.Equal("24188 2", formMain.ActiveBahnplan.Teileliste.Items.Cast<ListViewItem>().Single().Text + " " + formMain.ActiveBahnplan.Teileliste.Items[0].SubItems[3].Text);
      // Pasted tracks are joined when everything is recomputed.
      Frame.Click(formMain, "allesNeuBerechnenToolStripMenuItem");
      // Pasted tracks are placed but left unjoined until the recompute runs.
      Assert.True(Joined(uc.BplGleisliste[0], 1, uc.BplGleisliste[1], 0));
      Close(formMain);
    }

    [Fact]
    public void RecomputingTrackLengthsCountsFromTheStart()
    {
      FormMain formMain = Start(3);
      UserControlBahnplan uc = Plan(formMain);
      foreach (BplGleispunkt p in uc.BplGleisliste.SelectMany(g => g.BplGleispunkte))
        p.Gleislaenge = 0;
      Func<int> paints = Paints(uc);
      Frame.Click(formMain, "gleislängenToolStripMenuItem");
      // The third track's far end lies three straights from the start: 3 × 188.3 = 564.9.
      Assert.Equal(3 * 188.3, uc.BplGleisliste[2].BplGleispunkte[1].Gleislaenge, 1);
      Assert.True(paints() > 0, "the lengths are not drawn");
      Close(formMain);
    }

    [Fact]
    public void ViewSwitchesReachThePlan()
    {
      FormMain formMain = Start(1);
      UserControlBahnplan uc = Plan(formMain);
      Frame.Click(formMain, "fadenkreuzToolStripMenuItem");
      Assert.True((bool)Frame.Feld(uc, "m_fDrawFadenkreuz"));
      Frame.Click(formMain, "gitternetz500ToolStripMenuItem");
      Assert.Equal(500, (int)Frame.Feld(uc, "m_gitternetzAbstand"));
      Frame.Click(formMain, "gitternetzAusToolStripMenuItem");
      Assert.Equal(0, (int)Frame.Feld(uc, "m_gitternetzAbstand"));
      Frame.Click(formMain, "grafischerIndexToolStripMenuItem");
      Assert.True((bool)Frame.Feld(uc, "m_fDrawGraphIndex"));
      Func<int> paints = Paints(uc);
      Frame.Click(formMain, "gleislängenAbStartToolStripMenuItem");
      Assert.True(uc.BplDrawGleislaengen);
      Assert.True(paints() > 0, "the lengths are not drawn");
      // These two are kept in the registry: each click turns them over.
      bool fBilder = uc.BplDrawGleiseAlsBilder, fMaßstab = uc.BplMaßstabszahlAnzeigen;
      Frame.Click(formMain, "gleiseAlsBilderDarstellenToolStripMenuItem");
      Frame.Click(formMain, "maßstabszahlToolStripMenuItem");
      Assert.Equal(new[] { !fBilder, !fMaßstab }, new[] { uc.BplDrawGleiseAlsBilder, uc.BplMaßstabszahlAnzeigen });
      Frame.Click(formMain, "maßstabszahlToolStripMenuItem");
      Assert.Equal(fMaßstab, uc.BplMaßstabszahlAnzeigen);
      // The scale box, and the mouse wheel stepping it.
      var maßstab = (ToolStripComboBox)formMain.MainMenuStrip.Items["toolStripComboBoxMaßstab"];
      maßstab.Text = "10";
      // The transform's scale is inversely proportional to the scale number: 3770 / 10 = 377.
      Assert.Equal(3770 / 10.0, ((BplGraphTransform)Frame.Feld(uc, "m_bplGraphTransform")).Scale, 6);
      // A wheel delta of -120 is one notch towards the user, which steps the scale box from 10 to
      // the next value, 15.
      Raise(uc.Controls.Find("pictureBoxDraw", true).Single(), "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 100, 100, -120));
      Assert.Equal("15", maßstab.Text);
      Assert.Equal(3770 / 15.0, ((BplGraphTransform)Frame.Feld(uc, "m_bplGraphTransform")).Scale, 6);
      Close(formMain);
    }

    [Fact]
    public void PartsListShowsTheTypesAndSelectsBothWays()
    {
      FormMain formMain = Start(2);
      UserControlBahnplan uc = Plan(formMain);
      Lay(uc, "5106");
      Frame.Click(formMain, "teilelisteToolStripMenuItem");
      ListView liste = formMain.ActiveBahnplan.Teileliste;
      Assert.True(liste.Visible && uc.BplShowTeileliste);
      Assert.Equal(new[] { "24188 2", "5106 1" }, liste.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[3].Text));
      // Row 1 is type 5106; selecting it selects just the third track, the only one of that type.
      liste.Items[1].Selected = true;
      Assert.Equal(new[] { false, false, true }, uc.BplGleisliste.Select(g => g.Selected));
      Click(uc, uc.BplGleisliste[0].BplGleisschwerpunkt);
      // Selection also runs from plan to list: clicking the first C track selects only the 24188
      // row.
      Assert.Equal(new[] { true, false }, liste.Items.Cast<ListViewItem>().Select(i => i.Selected));
      Close(formMain);
    }

    [Fact]
    public void TheStatusBarShowsTheLengthOfTheSelectedTracks()
    {
      FormMain formMain = Frame.Start(Registry);
      string path = Path.Combine(Path.GetTempPath(), "FramePlanTests.Weichen.bpl");
      File.WriteAllText(path, Weichen, Encoding.GetEncoding("ISO-8859-1"));
      formMain.Öffnen(path);
      // Each of the two switches counts its straight branch, which leads to the other.
      Assert.Equal(string.Format("2x24611 - Gesamtlänge {0:F4} m", 2 * 0.1883), ((ToolStripItem)Frame.Feld(formMain, "statusLabelAuswahl")).Text);
      Close(formMain);
    }

    [Fact]
    public void PrintingThePartsListFromTheMenuPrintsTheWindowsList()
    {
      FormMain formMain = Start(2);
      BplPrintManager.Teileliste teileliste = null;
      Frame.Answer(() => Frame.Click(formMain, "teilelisteDruckenToolStripMenuItem"), dlg =>
      {
        // The list the document prints: Mono's dialog form -> PrintDialog -> PrintDocument -> the page handler.
        const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
        // Mono's dialog form keeps its PrintDialog in the private field owner of the nested type
        // DialogForm.
        var printDialog = (PrintDialog)typeof(CommonDialog).GetNestedType("DialogForm", flags | BindingFlags.NonPublic).GetField("owner", flags).GetValue(dlg);
        // The PrintPage event's backing field holds the page handler delegate.
        var printPage = (Delegate)typeof(PrintDocument).GetField("PrintPage", flags).GetValue(printDialog.Document);
        // The handler's target object carries the list to print in its field teileliste.
        teileliste = (BplPrintManager.Teileliste)printPage.Target.GetType().GetField("teileliste").GetValue(printPage.Target);
        // Cancelling closes the dialog without printing anything.
        dlg.DialogResult = DialogResult.Cancel;
      });
      // One row: type number, an empty second column, the catalogue description and the count 2.
      Assert.Equal(new[] { "24188", "", "Gerades Gleis 188,3 mm", "2" }, teileliste.Zeilen.Single());
      Close(formMain);
    }

    [Fact]
    public void ClosingWithPendingChangesAsksToSave()
    {
      FormMain formMain = Start(1);
      // Cancel in the save question stops the close, so the window stays visible.
      Frame.Answer(() => formMain.Close(), dlg => dlg.DialogResult = DialogResult.Cancel);
      Assert.True(formMain.Visible);
      // No closes without saving.
      Frame.Answer(() => formMain.Close(), dlg => dlg.DialogResult = DialogResult.No);
      Assert.False(formMain.Visible);
      // Close(FormMain) is not used here because the form is already closed; only the dispose
      // remains.
      formMain.Dispose();
    }

    // Two C tracks 24188 eastwards from (100, 100), with a gap of 0.1 m between them.
    private const string Lose = "<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?><Bahnplan><Gleisbild><Gleise>" +
      "<Gleis typ=\"24188\" selected=\"0\"><Gleisschwerpunkt x=\"100.09415\" y=\"100\" h=\"0\"/>" +
      "<Gleispunkt punktnummer=\"0\"><Koordinaten x=\"100\" y=\"100\" h=\"0\" t=\"90\"/></Gleispunkt>" +
      "<Gleispunkt punktnummer=\"1\"><Koordinaten x=\"100.1883\" y=\"100\" h=\"0\" t=\"90\"/>" +
      "<Hilfspunkte>100/100,100.1883/100</Hilfspunkte></Gleispunkt></Gleis>" +
      "<Gleis typ=\"24188\" selected=\"0\"><Gleisschwerpunkt x=\"100.38245\" y=\"100\" h=\"0\"/>" +
      "<Gleispunkt punktnummer=\"0\"><Koordinaten x=\"100.2883\" y=\"100\" h=\"0\" t=\"90\"/></Gleispunkt>" +
      "<Gleispunkt punktnummer=\"1\"><Koordinaten x=\"100.4766\" y=\"100\" h=\"0\" t=\"90\"/>" +
      "<Hilfspunkte>100.2883/100,100.4766/100</Hilfspunkte></Gleispunkt></Gleis>" +
      "</Gleise></Gleisbild></Bahnplan>";

    // Two selected switches 24611 whose straight branches meet at (100.1883, 100).
    private const string Weichen = "<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?><Bahnplan><Gleisbild><Gleise>" +
      "<Gleis typ=\"24611\" selected=\"1\"><Gleisschwerpunkt x=\"100.09\" y=\"100.01\" h=\"0\"/>" +
      "<Gleispunkt punktnummer=\"0\"><Koordinaten x=\"100\" y=\"100\" h=\"0\" t=\"90\"/></Gleispunkt>" +
      "<Gleispunkt punktnummer=\"1\"><Koordinaten x=\"100.1883\" y=\"100\" h=\"0\" t=\"90\"/></Gleispunkt>" +
      "<Gleispunkt punktnummer=\"2\"><Koordinaten x=\"100.18\" y=\"100.0386\" h=\"0\" t=\"65.7\"/></Gleispunkt></Gleis>" +
      "<Gleis typ=\"24611\" selected=\"1\"><Gleisschwerpunkt x=\"100.2866\" y=\"99.99\" h=\"0\"/>" +
      "<Gleispunkt punktnummer=\"0\"><Koordinaten x=\"100.3766\" y=\"100\" h=\"0\" t=\"270\"/></Gleispunkt>" +
      "<Gleispunkt punktnummer=\"1\"><Koordinaten x=\"100.1883\" y=\"100\" h=\"0\" t=\"270\"/></Gleispunkt>" +
      "<Gleispunkt punktnummer=\"2\"><Koordinaten x=\"100.1966\" y=\"99.9614\" h=\"0\" t=\"245.7\"/></Gleispunkt></Gleis>" +
      "</Gleise></Gleisbild></Bahnplan>";
  }
}
