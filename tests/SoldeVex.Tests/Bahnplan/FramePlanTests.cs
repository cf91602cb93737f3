using System;
using System.Collections;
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
    private const string Registry = "SoldeVex.Tests.FramePlan";

    private static UserControlBahnplan Plan(FormMain formMain)
    {
      return formMain.ActiveBahnplan.UserControlBahnplan;
    }

    private static T Field<T>(object o, string name)
    {
      return (T)typeof(UserControlBahnplan).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    private static void Raise(Control control, string on, EventArgs e)
    {
      typeof(Control).GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
      Application.DoEvents();
    }

    /// <summary>
    /// A double-click on the palette picture of a track type.
    /// </summary>
    private static void Lay(UserControlBahnplan uc, string nummer)
    {
      var tabControl = (TabControl)uc.Controls.Find("tabControlGleise", true).Single();
      Control panel = tabControl.TabPages.Cast<TabPage>().SelectMany(p => p.Controls[0].Controls.Cast<Control>())
        .Single(c => ((BplGleisTyp)((Hashtable)c.Tag)["GleisTyp"]).Nummer == nummer);
      Raise(panel, "OnDoubleClick", EventArgs.Empty);
    }

    /// <summary>
    /// A left click on the plan at a plan position.
    /// </summary>
    private static void Click(UserControlBahnplan uc, BplPunkt bplPunkt)
    {
      var pictureBox = (PictureBox)uc.Controls.Find("pictureBoxDraw", true).Single();
      var pt = Field<BplGraphTransform>(uc, "m_bplGraphTransform").Scaled(bplPunkt.X, bplPunkt.Y);
      var e = new MouseEventArgs(MouseButtons.Left, 1, (int)Math.Round(pt.X), (int)Math.Round(pt.Y), 0);
      Raise(pictureBox, "OnMouseDown", e);
      Raise(pictureBox, "OnMouseUp", e);
    }

    /// <summary>
    /// A new window with count straight C tracks laid one after the other from the start point.
    /// </summary>
    private static FormMain Start(int count)
    {
      FormMain formMain = Frame.Start(Registry);
      UserControlBahnplan uc = Plan(formMain);
      for (int i = 0; i < count; i++)
      {
        Lay(uc, "24188");
        if (i == 0)
          Click(uc, uc.BplGleisliste[0].BplGleispunkte[1]);
      }
      return formMain;
    }

    private static void Close(FormMain formMain)
    {
      Plan(formMain).BplIgnoreChanges();
      formMain.Close();
      formMain.Dispose();
    }

    private static bool Joined(BplGleis a, int pa, BplGleis b, int pb)
    {
      return a.BplGleispunkte[pa].BplAnschlussgleispunkt == b.BplGleispunkte[pb] && b.BplGleispunkte[pb].BplAnschlussgleispunkt == a.BplGleispunkte[pa];
    }

    private static string MessageOf(Form messageBox)
    {
      return (string)messageBox.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(messageBox);
    }

    /// <summary>
    /// Answers Mono's file dialog with a path.
    /// </summary>
    private static void ChooseFile(Form dlg, string path)
    {
      dlg.Controls.Find("fileNameComboBox", true).Length.ToString();
      var comboBox = dlg.Controls.OfType<ComboBox>().Concat(dlg.Controls.Cast<Control>().SelectMany(c => c.Controls.OfType<ComboBox>())).Last();
      comboBox.Text = path;
      dlg.AcceptButton.PerformClick();
    }

    [Fact]
    public void StartShowsThePaletteOfTheCatalogue()
    {
      FormMain formMain = Frame.Start(Registry);
      var tabControl = (TabControl)Plan(formMain).Controls.Find("tabControlGleise", true).Single();
      Assert.Equal(BahnplanKatalog.Gleisgruppen.Select(g => g.Titel), tabControl.TabPages.Cast<TabPage>().Select(p => p.Text));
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
      Assert.Equal(100.5649, gleise[2].BplGleispunkte[1].X, 3);
      Close(formMain);
    }

    [Fact]
    public void TrackMenuMarksClearsAndDeletes()
    {
      FormMain formMain = Start(2);
      UserControlBahnplan uc = Plan(formMain);
      BplGleis[] gleise = uc.BplGleisliste;
      Click(uc, gleise[1].BplGleisschwerpunkt);
      Assert.True(gleise[1].Selected);
      Frame.Click(formMain, "markierenToolStripMenuItem");
      Assert.True(gleise[1].Markiert);
      Frame.Click(formMain, "alleMarkierungenLoeschenToolStripMenuItem");
      Assert.False(gleise[1].Markiert);
      Click(uc, gleise[1].BplGleisschwerpunkt);
      Frame.Click(formMain, "loeschenToolStripMenuItem");
      Assert.Equal(new[] { gleise[0] }, uc.BplGleisliste);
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
      Frame.Click(formMain, "einfuegenToolStripMenuItem");
      Lay(uc, "5106");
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
      Assert.True(Joined(gleise[0], 1, ersatz, 0) || Joined(gleise[0], 1, ersatz, 1));
      // Swap: two joined straights in the middle of the chain change places.
      foreach (BplGleis g in uc.BplGleisliste)
        g.Selected = false;
      gleise[1].Selected = gleise[2].Selected = true; // Ctrl+click
      Frame.Click(formMain, "austauschenToolStripMenuItem");
      Assert.True(gleise[2].BplGleispunkte.Any(p => p.BplAnschlussgleispunkt?.BplGleis == ersatz));
      Close(formMain);
    }

    [Fact]
    public void TrackMenuConnectsATrackToAFreePoint()
    {
      FormMain formMain = Frame.Start(Registry);
      string path = Path.Combine(Path.GetTempPath(), "FramePlanTests.Lose.bpl");
      File.WriteAllText(path, Lose, Encoding.GetEncoding("ISO-8859-1"));
      UserControlBahnplan uc = formMain.Öffnen(path).UserControlBahnplan;
      BplGleis[] gleise = uc.BplGleisliste;
      Click(uc, gleise[1].BplGleisschwerpunkt);
      Frame.Click(formMain, "anschliessenToolStripMenuItem");
      Click(uc, gleise[0].BplGleispunkte[1]);
      Click(uc, gleise[1].BplGleispunkte[0]);
      Assert.True(Joined(gleise[0], 1, gleise[1], 0));
      Assert.Equal(100.1883, gleise[1].BplGleispunkte[0].X, 3);
      Close(formMain);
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
  }
}
