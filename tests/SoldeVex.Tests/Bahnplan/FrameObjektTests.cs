/*
 * Drives the Objekt menu and mouse clicks of the plan editor and checks the objects, parts and
 * points that result. Each test starts its own window, builds a house with Haus (dialog, corner
 * clicks, tooltip OK), works on it with Wähle, Menü and Setze, and ends with Schließen. Positions
 * are compared in pixels through Pixel, or as rounded X values through Xe. Private fields of the
 * editor and of Mono's dialogs are reached by reflection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SoldeVex.Bahnplan;
using Xunit;

namespace SoldeVex.Tests
{
  /// <summary>
  /// The object jobs of the editor, from the Objekt menu and the mouse, as a person does them.
  /// </summary>
  public class FrameObjektTests
  {
    /// <summary>
    /// Used to read the private fields of Mono's FileDialog in Datei.
    /// </summary>
    private const BindingFlags Privat = BindingFlags.NonPublic | BindingFlags.Instance;
    // The corners of the house, in pixels of the plan.
    private static readonly Point[] s_ecken = { new Point(100, 100), new Point(300, 100), new Point(300, 250) };

    private static UserControlBahnplan Uc(FormMain f) => f.ActiveBahnplan.UserControlBahnplan;

    /// <summary>
    /// The editor's private object list; new objects are added at its end.
    /// </summary>
    private static List<BplObjekt> Objekte(FormMain f) => (List<BplObjekt>)Frame.Feld(Uc(f), "m_bplObjektListe");

    private static T Ctl<T>(Control form, string name) where T : Control
    {
      // Takes the first match and does not fail on duplicates, unlike Single.
      return (T)form.Controls.Find(name, true)[0];
    }

    private static Point Pixel(FormMain f, BplPunkt punkt)
    {
      return Frame.Pixel(Uc(f), punkt.X, punkt.Y);
    }

    /// <summary>
    /// A left click on the plan at a pixel.
    /// </summary>
    private static void Klick(FormMain f, Point p)
    {
      // One call sends both the Down and the Up event, which makes a click.
      Frame.Maus(Uc(f), p, "Down", "Up");
    }

    /// <summary>
    /// Objekt/Neu: the dialog answered, then the corners clicked and the tooltip's OK.
    /// </summary>
    private static BplObjekt Haus(FormMain f, string name = "Haus", params Point[] ecken)
    {
      Frame.Answer(() => Frame.Click(f, "objektNeuToolStripMenuItem"), dlg =>
      {
        Ctl<TextBox>(dlg, "textBoxObjektname").Text = name;
        Ctl<TextBox>(dlg, "textBoxObjektteilname").Text = "Wand";
        Ctl<ComboBox>(dlg, "comboBoxObjektart").SelectedItem = "Hauswand";
        Ctl<Button>(dlg, "buttonOk").PerformClick();
      });
      // With no corners given, the three default corners are used.
      foreach (Point ecke in ecken.Length == 0 ? s_ecken : ecken)
        Klick(f, ecke);
      Frame.ToolTip("buttonOk");
      // Haus counts on the new object being the list's last one.
      return Objekte(f).Last();
    }

    private static List<BplObjektpunkt> Punkte(BplObjekt objekt, int teil = 0) => objekt.Objektteile[teil].Objektpunkte;

    /// <summary>
    /// Selects the object by a click on one of its points.
    /// </summary>
    private static void Wähle(FormMain f, BplObjektpunkt punkt)
    {
      Klick(f, Pixel(f, punkt));
      // Goes back from the point through its part to its object, so the check fails when a point
      // was not linked to the right owner.
      Assert.True(punkt.Selected && punkt.BplObjektteil.BplObjekt.Selected);
    }

    /// <summary>
    /// The menu item, then its modal form answered.
    /// </summary>
    private static void Menü(FormMain f, string item, Action<Form> answer)
    {
      Frame.Answer(() => Frame.Click(f, item), answer);
    }

    /// <summary>
    /// Builds an answer: the value goes into the named box and then the button is clicked, OK
    /// unless given.
    /// </summary>
    private static Action<Form> Setze(string feld, decimal wert, string button = "buttonOk")
    {
      return dlg =>
      {
        Ctl<NumericUpDown>(dlg, feld).Value = wert;
        Ctl<Button>(dlg, button).PerformClick();
      };
    }

    private static void Ja(Form box) => box.DialogResult = DialogResult.Yes;

    /// <summary>
    /// Answers a file dialog of Mono with the file name.
    /// </summary>
    private static Action<Form> Datei(string dateiname)
    {
      return form =>
      {
        // The form shown is Mono's inner form; its "owner" field holds the FileDialog itself.
        var dialog = Frame.Feld(form, "owner");
        ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Privat).GetValue(dialog)).Text = dateiname;
        ((Button)typeof(FileDialog).GetField("openSaveButton", Privat).GetValue(dialog)).PerformClick();
      };
    }

    /// <summary>
    /// The X of the points, so that a move or a turn can be compared.
    /// </summary>
    private static double[] Xe(BplObjekt objekt)
    {
      // Only X, rounded to 4 places; moves along X and turns can both be checked with it.
      return objekt.Objektteile.SelectMany(t => t.Objektpunkte).Select(p => Math.Round(p.X, 4)).ToArray();
    }

    private static void Schließen(FormMain f)
    {
      Uc(f).BplIgnoreChanges();
      f.Close();
      // DoEvents runs the close messages still queued before the next test starts.
      Application.DoEvents();
    }

    [Fact]
    public void ObjektNeuTakesTheClickedCorners()
    {
      FormMain f = Frame.Start("SoldeVexTestsFrameObjekt");
      BplObjekt haus = Haus(f);
      Assert.Equal("Haus", haus.Objektname.Text);
      Assert.Equal(BplObjektart.Hauswand, haus.Objektart);
      // The stored points map back to the very pixels that were clicked.
      Assert.Equal(s_ecken, haus.Objektteile.Single().Objektpunkte.Select(p => Pixel(f, p)));
      // The object's name has been given a point to be drawn at.
      Assert.NotNull(haus.Objektname.Objektpunkt);
      // OK on the tooltip also closed it.
      Assert.Empty(Application.OpenForms.OfType<BplDlgToolTipOkCancel>());
      Schließen(f);
    }

    [Fact]
    public void NeuesObjektteilAddsAPartWithItsClickedPoints()
    {
      FormMain f = Frame.Start("SoldeVexTestsFrameObjekt");
      BplObjekt haus = Haus(f);
      Wähle(f, Punkte(haus)[0]);
      Menü(f, "objektNeuesObjektteilToolStripMenuItem", dlg =>
      {
        Ctl<TextBox>(dlg, "textBoxObjektteilname").Text = "Dach";
        Ctl<ComboBox>(dlg, "comboBoxObjektart").SelectedItem = "Fenster";
        Ctl<Button>(dlg, "buttonOk").PerformClick();
      });
      // Two clicks give the new part its two points.
      Klick(f, new Point(500, 100));
      Klick(f, new Point(500, 300));
      Frame.ToolTip("buttonOk");
      Assert.Equal("Dach", haus.Objektteile[1].Objektteilname.Text);
      Assert.Equal(BplObjektart.Fenster, haus.Objektteile[1].Objektteilart);
      Assert.Equal(new[] { new Point(500, 100), new Point(500, 300) }, Punkte(haus, 1).Select(p => Pixel(f, p)));
      Schließen(f);
    }

    [Fact]
    public void ObjektteilAlsKopiePutsTheSelectedPointOnTheLeftEdge()
    {
      FormMain f = Frame.Start("SoldeVexTestsFrameObjekt");
      BplObjekt haus = Haus(f);
      Wähle(f, Punkte(haus)[1]);
      Frame.Click(f, "objektteilAlsKopieHinzufügenToolStripMenuItem");
      // A name not ending in two digits loses its last two letters: "Wand" gives "Wa03".
      Assert.Matches("^Wa[0-9][0-9]$", haus.Objektteile[1].Objektteilname.Text);
      // The copy's second point takes the X of the original's first point.
      Assert.Equal(Punkte(haus)[0].X, Punkte(haus, 1)[1].X, 6);
      // and lies 0.005 below the selected point.
      Assert.Equal(Punkte(haus)[1].Y - 0.005, Punkte(haus, 1)[1].Y, 6);
      // The copy's points and its label point belong to the copy, so Punkt löschen finds them there.
      Assert.All(Punkte(haus, 1).Append(haus.Objektteile[1].Objektteilname.Objektpunkt), p => Assert.Same(haus.Objektteile[1], p.BplObjektteil));
      Schließen(f);
    }

    [Fact]
    public void UmringeSchließenPutsTheLastPointOnTheFirst()
    {
      FormMain f = Frame.Start("SoldeVexTestsFrameObjekt");
      BplObjekt haus = Haus(f);
      Wähle(f, Punkte(haus)[0]);
      Frame.Click(f, "objektUmringeSchließenToolStripMenuItem");
      // Compared in pixels: the third point now lies on the first.
      Assert.Equal(Pixel(f, Punkte(haus)[0]), Pixel(f, Punkte(haus)[2]));
      Schließen(f);
    }

    [Fact]
    public void TextpositionenNeuErmittelnPutsTheNameBack()
    {
      FormMain f = Frame.Start("SoldeVexTestsFrameObjekt");
      BplObjekt haus = Haus(f);
      Point name = Pixel(f, haus.Objektname.Objektpunkt);
      Wähle(f, Punkte(haus)[0]);
      // The name is pushed 1 plan unit to the east, so the menu has something to put back.
      haus.Objektname.Objektpunkt.X += 1;
      // The menu asks first; Ja answers Yes.
      Menü(f, "objektTextpositionenToolStripMenuItem", Ja);
      Assert.Equal(name, Pixel(f, haus.Objektname.Objektpunkt));
      Schließen(f);
    }

    [Fact]
    public void KoordinatenÄndernSetsThePointAndCancelRestoresIt()
    {
      FormMain f = Frame.Start("SoldeVexTestsFrameObjekt");
      BplObjekt haus = Haus(f);
      BplObjektpunkt punkt = Punkte(haus)[2];
      Wähle(f, punkt);
      // The point's X rounded to two places, plus one.
      decimal x = Math.Round((decimal)punkt.X, 2) + 1;
      Menü(f, "objektKoordinatenÄndernToolStripMenuItem", Setze("numericUpDownX", x));
      Assert.Equal((double)x, punkt.X, 6);
      // Cancel leaves the value OK set before.
      Menü(f, "objektKoordinatenÄndernToolStripMenuItem", Setze("numericUpDownX", x + 1, "buttonCancel"));
      Assert.Equal((double)x, punkt.X, 6);
      // After ">" the value typed moves the neighbour shown, not the point selected first.
      double x0 = Punkte(haus)[0].X;
      Wähle(f, Punkte(haus)[0]);
      Menü(f, "objektKoordinatenÄndernToolStripMenuItem", dlg =>
      {
        Ctl<Button>(dlg, "buttonNext").PerformClick();
        Setze("numericUpDownX", x)(dlg);
      });
      // Worked: point 0 keeps x0, and point 1, the neighbour shown after ">", takes x.
      Assert.Equal(new[] { x0, (double)x }, new[] { Punkte(haus)[0].X, Math.Round(Punkte(haus)[1].X, 6) });
      Schließen(f);
    }

    [Fact]
    public void PunktEinfügenAndPunktLöschen()
    {
      FormMain f = Frame.Start("SoldeVexTestsFrameObjekt");
      BplObjekt haus = Haus(f);
      Frame.Click(f, "objektPunktEinfügenToolStripMenuItem");
      // 150,100 lies on the edge from corner 0 at 100,100 to corner 1 at 300,100, so the new point
      // becomes index 1.
      Klick(f, new Point(150, 100));
      Assert.Equal(new Point(150, 100), Pixel(f, Punkte(haus)[1]));
      Assert.Equal(4, Punkte(haus).Count);
      Wähle(f, Punkte(haus)[1]);
      Frame.Click(f, "objektPunktLöschenToolStripMenuItem");
      // Deleting it gives back the three original corners.
      Assert.Equal(s_ecken, Punkte(haus).Select(p => Pixel(f, p)));
      Schließen(f);
    }

    [Fact]
    public void VerschiebenMovesLiveOkKeepsCancelRestores()
    {
      FormMain f = Frame.Start("SoldeVexTestsFrameObjekt");
      BplObjekt haus = Haus(f);
      double[] vorher = Xe(haus);
      Wähle(f, Punkte(haus)[0]);
      Menü(f, "objektVerschiebenToolStripMenuItem", dlg =>
      {
        // 250 in the box moves every point by 2.5, and the points move already while the dialog is
        // open.
        Ctl<NumericUpDown>(dlg, "numericUpDownX").Value = 250;
        Assert.Equal(vorher.Select(x => Math.Round(x + 2.5, 4)), Xe(haus));
        Ctl<Button>(dlg, "buttonOk").PerformClick();
      });
      Assert.Equal(vorher.Select(x => Math.Round(x + 2.5, 4)), Xe(haus));
      Point name = Pixel(f, haus.Objektname.Objektpunkt);
      // Cancel with 100 typed leaves the earlier OK move and the name's position as they were.
      Menü(f, "objektVerschiebenToolStripMenuItem", Setze("numericUpDownX", 100, "buttonCancel"));
      Assert.Equal(vorher.Select(x => Math.Round(x + 2.5, 4)), Xe(haus));
      Assert.Equal(name, Pixel(f, haus.Objektname.Objektpunkt));
      Schließen(f);
    }

    [Fact]
    public void VerschiebenOfAllObjectsCancelRestoresEachOfThem()
    {
      FormMain f = Frame.Start("SoldeVexTestsFrameObjekt");
      BplObjekt haus = Haus(f);
      BplObjekt hütte = Haus(f, "Hütte", new Point(100, 400), new Point(200, 400));
      double[] vorher = Xe(haus).Concat(Xe(hütte)).ToArray();
      // Selected as a whole, no point of them is.
      Frame.Click(f, "objektAlleSelektierenToolStripMenuItem");
      Assert.True(haus.Selected && hütte.Selected);
      // Cancel puts back every object that was moved, not only the first.
      Menü(f, "objektVerschiebenToolStripMenuItem", Setze("numericUpDownX", 100, "buttonCancel"));
      Assert.Equal(vorher, Xe(haus).Concat(Xe(hütte)));
      Schließen(f);
    }

    [Fact]
    public void DrehenTurnsAboutTheSelectedPointOkKeepsCancelRestores()
    {
      FormMain f = Frame.Start("SoldeVexTestsFrameObjekt");
      BplObjekt haus = Haus(f);
      BplObjektpunkt a = Punkte(haus)[0], b = Punkte(haus)[1];
      double länge = b.X - a.X;
      Wähle(f, a);
      // From a to b the azimuth is 90°; 180° turns b to the south of a.
      Menü(f, "objektDrehenToolStripMenuItem", dlg =>
      {
        // The dialog opens with the current azimuth from a to b.
        Assert.Equal(90m, Ctl<NumericUpDown>(dlg, "numericUpDownAzimut").Value);
        Ctl<NumericUpDown>(dlg, "numericUpDownAzimut").Value = 180;
        Ctl<Button>(dlg, "buttonOk").PerformClick();
      });
      Assert.Equal(a.X, b.X, 6);
      // b keeps its distance and lies that far below a.
      Assert.Equal(a.Y - länge, b.Y, 6);
      double[] vorher = Xe(haus);
      // Cancel after 45 typed puts the points back.
      Menü(f, "objektDrehenToolStripMenuItem", Setze("numericUpDownAzimut", 45, "buttonCancel"));
      Assert.Equal(vorher, Xe(haus));
      Schließen(f);
    }

    [Fact]
    public void ObjektteilVerschiebenAndDrehenMoveOnlyThatPart()
    {
      FormMain f = Frame.Start("SoldeVexTestsFrameObjekt");
      BplObjekt haus = Haus(f);
      Wähle(f, Punkte(haus)[1]);
      // The copy gives the house a second part to move alone.
      Frame.Click(f, "objektteilAlsKopieHinzufügenToolStripMenuItem");
      double[] vorher = Xe(haus);
      Wähle(f, Punkte(haus, 1)[0]);
      // The item name is used as it stands in the menu.
      Menü(f, "objektteliVerschiebenToolStripMenuItem", Setze("numericUpDownX", 250));
      // The first three X belong to part 0 and stay; the copy's X all move by 2.5.
      Assert.Equal(vorher.Select((x, i) => i < 3 ? x : Math.Round(x + 2.5, 4)), Xe(haus));
      BplObjektpunkt a = Punkte(haus, 1)[0], b = Punkte(haus, 1)[1];
      double länge = b.X - a.X;
      Menü(f, "objektteilDrehenToolStripMenuItem", Setze("numericUpDownAzimut", 180));
      Assert.Equal(a.Y - länge, b.Y, 6);
      // Turning the copy did not move part 0.
      Assert.Equal(vorher.Take(3), Xe(haus).Take(3));
      Schließen(f);
    }

    [Fact]
    public void LöschenAsksThenDeletesTheObject()
    {
      FormMain f = Frame.Start("SoldeVexTestsFrameObjekt");
      BplObjekt haus = Haus(f);
      Wähle(f, Punkte(haus)[0]);
      // The question is answered Yes, and the object leaves the list.
      Menü(f, "objektLöschenToolStripMenuItem", Ja);
      Assert.Empty(Objekte(f));
      Schließen(f);
    }

    [Fact]
    public void ObjektteilLöschenNamesTheObjectAndDeletesThePart()
    {
      FormMain f = Frame.Start("SoldeVexTestsFrameObjekt");
      BplObjekt haus = Haus(f);
      Wähle(f, Punkte(haus)[1]);
      Frame.Click(f, "objektteilAlsKopieHinzufügenToolStripMenuItem");
      BplObjekt.Objektteil kopie = haus.Objektteile[1];
      Wähle(f, kopie.Objektpunkte[0]);
      string frage = null;
      Menü(f, "objektObjektteilLöschenToolStripMenuItem", box =>
      {
        // Mono's message box keeps its text in msgbox_text.
        frage = (string)Frame.Feld(box, "msgbox_text");
        Ja(box);
      });
      // Parts are counted from 1 in the question, so the copy is Nr. 2.
      Assert.Contains("Nr. 2 des Objekts \"Haus\"", frage);
      Assert.DoesNotContain(kopie, haus.Objektteile);
      Schließen(f);
    }

    [Fact]
    public void EigenschaftenRenamesTheObject()
    {
      FormMain f = Frame.Start("SoldeVexTestsFrameObjekt");
      BplObjekt haus = Haus(f);
      Wähle(f, Punkte(haus)[0]);
      Menü(f, "objektEigenschaftenToolStripMenuItem", dlg =>
      {
        Ctl<TextBox>(dlg, "textBoxObjektname").Text = "Villa";
        Ctl<ComboBox>(dlg, "comboBoxObjektart").SelectedItem = "Fenster";
        Ctl<Button>(dlg, "buttonOk").PerformClick();
      });
      Assert.Equal("Villa", haus.Objektname.Text);
      Assert.Equal(BplObjektart.Fenster, haus.Objektart);
      // Renaming the object leaves the part's name alone.
      Assert.Equal("Wand", haus.Objektteile[0].Objektteilname.Text);
      Schließen(f);
    }

    [Fact]
    public void SelectedObjectsExportInLatin1AndImportAgain()
    {
      FormMain f = Frame.Start("SoldeVexTestsFrameObjekt");
      string datei = Path.Combine(Path.GetTempPath(), "SoldeVexTestsFrameObjekt.bpobj");
      // Deleted first so that the bytes read below come from this export.
      File.Delete(datei);
      BplObjekt haus = Haus(f, "Gärtnerhaus");
      // The second object is not selected, so it is not exported.
      Haus(f, "Hütte", new Point(100, 400), new Point(200, 400));
      Wähle(f, Punkte(haus)[0]);
      Menü(f, "objektSelektierteExportierenToolStripMenuItem", Datei(datei));
      byte[] bytes = File.ReadAllBytes(datei);
      // The header is plain ASCII, so it can be checked without decoding.
      Assert.Contains("encoding=\"ISO-8859-1\"", System.Text.Encoding.ASCII.GetString(bytes));
      // ä decodes only if it was written as one Latin-1 byte.
      Assert.Contains("G\u00e4rtnerhaus", System.Text.Encoding.GetEncoding("ISO-8859-1").GetString(bytes));
      Menü(f, "objektImportierenToolStripMenuItem", Datei(datei));
      // The import adds the exported house after the two existing objects.
      Assert.Equal(new[] { "Gärtnerhaus", "Hütte", "Gärtnerhaus" }, Objekte(f).Select(o => o.Objektname.Text));
      // The file holds millimetres.
      Assert.Equal(Xe(haus).Select(x => Math.Round(x, 3)), Xe(Objekte(f)[2]));
      Schließen(f);
    }

    [Fact]
    public void AuswählbareObjektartenKeepsAnUncheckedKindFromBeingSelected()
    {
      FormMain f = Frame.Start("SoldeVexTestsFrameObjekt");
      BplObjekt haus = Haus(f);
      Menü(f, "auswählbareObjektartenToolStripMenuItem", dlg =>
      {
        // Hauswand, the kind of the house, is made unselectable.
        Ctl<ListView>(dlg, "listViewMain").Items.Cast<ListViewItem>().Single(i => i.Text == "Hauswand").Checked = false;
        Ctl<Button>(dlg, "buttonOk").PerformClick();
      });
      Klick(f, Pixel(f, Punkte(haus)[0]));
      // Neither the object nor the point clicked is selected.
      Assert.False(haus.Selected || Punkte(haus)[0].Selected);
      Schließen(f);
    }

    [Fact]
    public void CancelOfTheCaptureDropsTheNewPartOrObjectAndACircleTakesOneClick()
    {
      FormMain f = Frame.Start("SoldeVexTestsFrameObjekt");
      BplObjekt haus = Haus(f);
      Wähle(f, Punkte(haus)[0]);
      Menü(f, "objektNeuesObjektteilToolStripMenuItem", dlg =>
      {
        // A circle with radius 0.5 in place of a chain of points.
        Ctl<RadioButton>(dlg, "radioButtonKreis").Checked = true;
        Ctl<NumericUpDown>(dlg, "numericUpDownRadius").Value = 0.5m;
        Ctl<Button>(dlg, "buttonOk").PerformClick();
      });
      // One click ends a circle capture: no tooltip is left open.
      Klick(f, new Point(600, 100));
      Assert.Empty(Application.OpenForms.OfType<BplDlgToolTipOkCancel>());
      Assert.Equal(0.5, haus.Objektteile[1].Radius);
      Assert.Equal(new Point(600, 100), Pixel(f, Punkte(haus, 1).Single()));
      // After a part finished with OK, a new object is still dropped by its cancel.
      Menü(f, "objektNeuToolStripMenuItem", dlg => Ctl<Button>(dlg, "buttonOk").PerformClick());
      Klick(f, new Point(700, 100));
      // Cancel after one click drops the whole new object.
      Frame.ToolTip("buttonCancel");
      Assert.Equal(new[] { haus }, Objekte(f));
      Wähle(f, Punkte(haus)[0]);
      Menü(f, "objektNeuesObjektteilToolStripMenuItem", dlg => Ctl<Button>(dlg, "buttonOk").PerformClick());
      Klick(f, new Point(700, 100));
      // Cancel of a new part leaves the house with its two parts.
      Frame.ToolTip("buttonCancel");
      Assert.Equal(2, haus.Objektteile.Count);
      Menü(f, "objektNeuToolStripMenuItem", dlg => Ctl<Button>(dlg, "buttonOk").PerformClick());
      Klick(f, new Point(700, 100));
      Frame.ToolTip("buttonCancel");
      // A new object is also dropped after a part's capture was cancelled.
      Assert.Equal(new[] { haus }, Objekte(f));
      Schließen(f);
    }
  }
}
