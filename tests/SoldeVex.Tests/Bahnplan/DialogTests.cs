/*
 * Drives the plan program's dialogs from outside, as a user would, and checks what they give back.
 * Drive shows a dialog modally and feeds it steps on a WinForms timer. Ctl and Alle find controls
 * by name or type, and Click presses buttons. Events records every BplOnEvent notification so that
 * KennungenUndWerte can compare them as a flat list. Dialogs that read or write settings get the
 * test entry s_registry, and each test compares sent events and result properties with the entered
 * values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;
using System.Windows.Forms;
using SoldeVex.Bahnplan;
using SoldeVex.Utilities;
using SoldeVex.Windows.Utilities;
using Xunit;

namespace SoldeVex.Tests
{
  /// <summary>
  /// Each dialog is shown and answered by a timer, as a person would: values set, OK or Abbrechen clicked.
  /// </summary>
  public class DialogTests
  {
    private static readonly RegistryEntry s_registry = new RegistryEntry("SoldeVexTestsDialoge");

    /// <summary>
    /// Searches all descendants and takes the first match; a name that is not found throws and
    /// fails the test.
    /// </summary>
    private static T Ctl<T>(Control form, string name) where T : Control
    {
      return (T)form.Controls.Find(name, true)[0];
    }

    /// <summary>
    /// All descendants depth first, each control before its children; used where a control is found
    /// by type rather than by name.
    /// </summary>
    private static IEnumerable<Control> Alle(Control control)
    {
      return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Alle(c)));
    }

    /// <summary>
    /// Returns true so that a step can end with it.
    /// </summary>
    private static bool Click(Control form, string name)
    {
      Ctl<Button>(form, name).PerformClick();
      return true;
    }

    /// <summary>
    /// Shows the dialog modally; each step runs on a timer tick until it returns true. A failing or stuck
    /// step closes the dialog.
    /// </summary>
    private static DialogResult Drive(Form dlg, params Func<bool>[] steps)
    {
      // The steps run on the UI thread inside the modal loop of ShowDialog. Each tick runs the
      // current step and advances when it returns true. The timer stops when all steps are done, a
      // step throws, or 100 ticks (about 10 s at 100 ms) have passed; the dialog is closed only if
      // steps remain. The last step must close the dialog itself, or ShowDialog would not return.
      int step = 0, ticks = 0;
      Exception fault = null;
      using (var timer = new Timer { Interval = 100 })
      {
        timer.Tick += (s, e) =>
        {
          try { if (steps[step]()) step++; }
          catch (Exception ex) { fault = ex; }
          if (step == steps.Length || fault != null || ++ticks > 100)
          {
            timer.Stop();
            if (step < steps.Length) dlg.Close();
          }
        };
        timer.Start();
        DialogResult result = dlg.ShowDialog();
        // A step's exception is thrown again after the dialog is gone, with its original stack
        // trace kept.
        if (fault != null) ExceptionDispatchInfo.Capture(fault).Throw();
        return result;
      }
    }

    private static List<BplEventArgs> Events(Form dlg)
    {
      var events = new List<BplEventArgs>();
      // Found by name through reflection, so any dialog with a BplOnEvent event works; the handler
      // keeps the args objects themselves, in the order they are raised.
      var onEvent = dlg.GetType().GetEvent("BplOnEvent");
      onEvent.AddEventHandler(dlg, new BplEventHandler((s, e) => events.Add(e)));
      return events;
    }

    private static object[] KennungenUndWerte(List<BplEventArgs> events)
    {
      // Flattens the events as Kennung, Value, Kennung, Value; two events X = 250 and Y = -50 give
      // { "X", 250m, "Y", -50m }.
      return events.SelectMany(e => new[] { e.Kennung, e.Value }).ToArray();
    }

    private static BplObjekt Objekt()
    {
      // An object named Haus with the points (1, 2) and (3, 4), the second with X = 3 as the
      // KoordinatenÄndern test expects.
      var objekt = new BplObjekt(null);
      objekt.Objektname.Text = "Haus";
      objekt.AddPoint(1, 2, 0);
      objekt.AddPoint(3, 4, 0);
      return objekt;
    }

    [Fact]
    public void ResourcesGiveTheIconsAndBitmapsTheFormsLoad()
    {
      foreach (var type in new[] { typeof(BplDlgOptionen), typeof(BplDlgPrintSeiteEinrichten), typeof(BplDlgObjekteigenschaften), typeof(BplDlgAuswaehlbareObjektarten), typeof(BplDlgBildtypEditor) })
        Assert.IsType<Icon>(new ComponentResourceManager(type).GetObject("$this.Icon"));
      Assert.IsType<Bitmap>(new ComponentResourceManager(typeof(BplDlgPrintSeiteEinrichten)).GetObject("buttonPreview.Image"));
      var bitmaps = typeof(BplDlgOptionen).Assembly.GetType("SoldeVex.Bahnplan.Properties.Resources")
        .GetProperties(BindingFlags.Static | BindingFlags.NonPublic).Where(p => p.PropertyType == typeof(Bitmap)).ToArray();
      // The exact number of Bitmap properties in Resources; adding or removing an image there
      // means changing this number.
      Assert.Equal(17, bitmaps.Length);
      Assert.All(bitmaps, p => Assert.NotNull(p.GetValue(null)));
    }

    [Fact]
    public void OptionenFolderButtonPutsTheChosenFolderIntoThePathAndOnOkIntoTheRegistry()
    {
      // The chooser of Mono finds folders below the home folder.
      string basis = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SoldeVexTestsDialoge");
      string start = Path.Combine(basis, "Gleise");
      Directory.CreateDirectory(start);
      // The static entry is swapped for the test entry and put back in finally, even when an
      // assertion fails.
      RegistryEntry saved = Bahnplan.Bahnplan.RegistryEntry;
      try
      {
        Bahnplan.Bahnplan.RegistryEntry = s_registry;
        // The chooser is expected to open at this path, which the second step checks through its
        // selected node Gleise.
        BplOptionen.SetBahnplanConfigPath(s_registry, start);
        using (var dlg = new BplDlgOptionen("Screen") { BplOptionen = new BplOptionen("Screen") })
        {
          Form chooser = null;
          string imFeld = null;
          // The first step clicks through BeginInvoke, so it returns true and the timer moves on
          // before the chooser's modal loop starts; the later steps run on ticks inside that loop.
          Assert.Equal(DialogResult.OK, Drive(dlg,
            () => { dlg.BeginInvoke((Action)(() => Click(dlg, "buttonOpen"))); return true; },
            () =>
            {
              // Waits until another open form shows a tree with a selected node, which is taken as
              // the folder chooser.
              chooser = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != dlg && Alle(f).OfType<TreeView>().Any(t => t.SelectedNode != null));
              if (chooser == null) return false;
              TreeView tree = Alle(chooser).OfType<TreeView>().First();
              Assert.Equal("Gleise", tree.SelectedNode.Text);
              // Choosing the parent of Gleise should put basis into the path field.
              tree.SelectedNode = tree.SelectedNode.Parent;
              ((Button)chooser.AcceptButton).PerformClick();
              return true;
            },
            () =>
            {
              // The field is read only after the chooser has closed.
              if (chooser.Visible) return false;
              imFeld = Ctl<TextBox>(dlg, "textBoxBahnplanConfigPath").Text;
              return Click(dlg, "buttonOk");
            }));
          Assert.Equal(basis, imFeld);
          Assert.Equal(basis, BplOptionen.GetBahnplanConfigPath(s_registry));
        }
      }
      finally
      {
        Bahnplan.Bahnplan.RegistryEntry = saved;
        // Removes basis with everything below it.
        Directory.Delete(basis, true);
      }
    }

    [Fact]
    public void ToolTipsShowTheirTextSwapTheTracksAndReportOkOrCancel()
    {
      // GetUninitializedObject creates tracks without running a constructor; the test only needs
      // two distinct references.
      var gleise = new[] { (BplGleis)FormatterServices.GetUninitializedObject(typeof(BplGleis)), (BplGleis)FormatterServices.GetUninitializedObject(typeof(BplGleis)) };
      using (var tooltip = new BplDlgToolTip { BplGleisreihenfolge = gleise, Text = "Modus" })
      {
        var events = Events(tooltip);
        // The tooltips are shown modeless with Show, so their buttons are pressed directly,
        // without Drive.
        tooltip.Show();
        Assert.Equal("Modus", Ctl<Label>(tooltip, "labelText").Text);
        Click(tooltip, "buttonTauschen");
        // One click gives one event whose value is the swapped order, and the dialog's own
        // BplGleisreihenfolge is swapped too.
        Assert.Equal(new[] { gleise[1], gleise[0] }, (BplGleis[])events.Single().Value);
        Assert.Same(gleise[0], tooltip.BplGleisreihenfolge[1]);
        tooltip.BplRemoveButton();
        Assert.Empty(tooltip.Controls.Find("buttonTauschen", true));
      }
      using (var okCancel = new BplDlgToolTipOkCancel { Text = "Erfassen" })
      {
        var events = Events(okCancel);
        okCancel.Show();
        okCancel.PerformOK();
        Click(okCancel, "buttonCancel");
        // OK and cancel each send Result, with "OK" and "CANCEL" as the values, in the order
        // pressed.
        Assert.Equal(new object[] { "Result", "OK", "Result", "CANCEL" }, KennungenUndWerte(events));
      }
    }

    [Fact]
    public void ObjektNeuGivesBackWhatWasEntered()
    {
      using (var dlg = new BplDlgObjektNeu(new[] { "Hauswand", "Fenster" }) { RegistryEntry = s_registry, BplObjektname = "Haus", BplObjektartname = "Fenster" })
      {
        dlg.SetObjektReadOnly();
        Assert.Equal(DialogResult.OK, Drive(dlg, () =>
        {
          Ctl<TextBox>(dlg, "textBoxObjektteilname").Text = "Dach";
          Ctl<RadioButton>(dlg, "radioButtonKreis").Checked = true;
          // The decimal 1.25 in the box comes back as the double 1.25 in BplRadius.
          Ctl<NumericUpDown>(dlg, "numericUpDownRadius").Value = 1.25m;
          return Click(dlg, "buttonOk");
        }));
        Assert.True(Ctl<TextBox>(dlg, "textBoxObjektname").ReadOnly);
        Assert.Equal(new[] { "Haus", "Dach", "Fenster", "Kreis" }, new[] { dlg.BplObjektname, dlg.BplObjektteilname, dlg.BplObjektartname, dlg.BplGeometrietyp });
        Assert.Equal(1.25, dlg.BplRadius);
      }
    }

    [Fact]
    public void ObjektVerschiebenSendsTheOffsetsInCentimetres()
    {
      BplObjekt objekt = Objekt();
      var userdata = new object[] { new[] { objekt }, new[] { new BplObjektkoordinaten(objekt) }, null };
      using (var dlg = new BplDlgObjektVerschieben((BplObjektkoordinaten[])userdata[1]))
      {
        var events = Events(dlg);
        ((IExtendedChild)dlg).RegistryEntry = s_registry;
        dlg.BplSetUserData(userdata);
        Assert.Equal(DialogResult.Cancel, Drive(dlg, () =>
        {
          Ctl<NumericUpDown>(dlg, "numericUpDownX").Value = 250;
          Ctl<NumericUpDown>(dlg, "numericUpDownY").Value = -12.5m;
          return Click(dlg, "buttonCancel");
        }));
        // Both events are present although the dialog ends with Abbrechen, so they are not held
        // back until OK.
        Assert.Equal(new object[] { "X", 250m, "Y", -12.5m }, KennungenUndWerte(events));
        // Every event carries the same userdata array that was passed to BplSetUserData.
        Assert.All(events, e => Assert.Same(userdata, e.Userdata));
      }
    }

    [Fact]
    public void ObjektDrehenStartsAtTheSnapshotsAzimuthAndSendsTheNewOne()
    {
      // From (0, 0) towards (1, 0) the azimuth is 90°.
      var koordinaten = new BplObjektkoordinaten(Objekt(), new Koordinaten(0, 0), new Koordinaten(1, 0));
      var userdata = new object[] { null, null, 90.0, koordinaten, null };
      using (var dlg = new BplDlgObjektDrehen(koordinaten))
      {
        var events = Events(dlg);
        ((IExtendedChild)dlg).RegistryEntry = s_registry;
        dlg.BplSetUserData(userdata);
        // The azimuth box already shows 90 before the dialog is shown.
        Assert.Equal(90m, Ctl<NumericUpDown>(dlg, "numericUpDownAzimut").Value);
        Assert.Equal(DialogResult.OK, Drive(dlg, () =>
        {
          Ctl<NumericUpDown>(dlg, "numericUpDownAzimut").Value = 120;
          return Click(dlg, "buttonOk");
        }));
        Assert.Equal(new object[] { "Azimut", 120m }, KennungenUndWerte(events));
        Assert.Same(userdata, events[0].Userdata);
      }
    }

    [Fact]
    public void KoordinatenÄndernShowsTheAnsweredPointAndSendsTheTargetsCoordinates()
    {
      BplObjekt objekt = Objekt();
      BplObjektpunkt[] punkte = objekt.Objektteile[0].Objektpunkte.ToArray();
      var userdata = new object[] { objekt, null, punkte, 0 };
      using (var dlg = new BplDlgKoordinatenÄndern(punkte, new BplObjektkoordinaten(objekt), new BplObjektpunkt(7, 8, 0, null)))
      {
        // Events is attached first, so it records the Next args before the answering handler runs;
        // because it keeps the object, the recorded Value is the 1 set afterwards.
        var events = Events(dlg);
        // As the control does without a neighbour: the new index comes back in Value.
        dlg.BplOnEvent += (s, e) => { if (e.Kennung == "Next") e.Value = 1; };
        ((IExtendedChild)dlg).RegistryEntry = s_registry;
        dlg.BplSetUserData(userdata);
        decimal angezeigt = 0;
        Assert.Equal(DialogResult.OK, Drive(dlg, () =>
        {
          // After Next the dialog shows point index 1, the second point, so X reads 3.
          Click(dlg, "buttonNext");
          angezeigt = Ctl<NumericUpDown>(dlg, "numericUpDownX").Value;
          // buttonZielpunkt takes over the target point (7, 8), which is sent as X and Y.
          Click(dlg, "buttonZielpunkt");
          return Click(dlg, "buttonOk");
        }));
        Assert.Equal(3m, angezeigt);
        Assert.Equal(new object[] { "Next", 1, "X", 7m, "Y", 8m }, KennungenUndWerte(events));
        Assert.All(events, e => Assert.Same(userdata, e.Userdata));
      }
    }

    [Fact]
    public void GleisbildVerschiebenPreviewsInCentimetresAndGivesTheOffsetInMetres()
    {
      using (var dlg = new BplDlgGleisbildVerschieben())
      {
        var events = Events(dlg);
        ((IExtendedChild)dlg).RegistryEntry = s_registry;
        Assert.Equal(DialogResult.OK, Drive(dlg, () =>
        {
          Ctl<NumericUpDown>(dlg, "numericUpDownX").Value = 250;
          Ctl<NumericUpDown>(dlg, "numericUpDownY").Value = -50;
          Ctl<NumericUpDown>(dlg, "numericUpDownH").Value = 10;
          return Click(dlg, "buttonOk");
        }));
        Assert.Equal(new object[] { "X", 250m, "Y", -50m }, KennungenUndWerte(events));
        // Centimetres become metres by dividing by 100: 250 gives 2.5, -50 gives -0.5 and H 10
        // gives 0.1; H sends no event.
        Assert.Equal(new[] { 2.5, -0.5, 0.1 }, new[] { dlg.BplResult.X, dlg.BplResult.Y, dlg.BplResult.H });
      }
    }

    [Fact]
    public void GleisbildDrehenSendsAndGivesTheAngleInDegrees()
    {
      using (var dlg = new BplDlgGleisbildDrehen())
      {
        var events = Events(dlg);
        ((IExtendedChild)dlg).RegistryEntry = s_registry;
        Assert.Equal(DialogResult.OK, Drive(dlg, () =>
        {
          Ctl<NumericUpDown>(dlg, "numericUpDownDrehwinkel").Value = -45;
          return Click(dlg, "buttonOk");
        }));
        Assert.Equal(new object[] { "Drehwinkel", -45m }, KennungenUndWerte(events));
        // The entered -45 comes back unchanged as a double.
        Assert.Equal(-45.0, dlg.BplResult);
      }
    }

    [Fact]
    public void NameAndBeschriftungGiveBackTheEnteredText()
    {
      using (var dlg = new BplDlgName())
      {
        Assert.Equal(DialogResult.OK, Drive(dlg, () => { Ctl<TextBox>(dlg, "textBoxName").Text = "Steigung"; return Click(dlg, "buttonOk"); }));
        Assert.Equal("Steigung", dlg.BplName);
      }
      using (var dlg = new BplDlgBeschriftung { RegistryEntry = s_registry })
      {
        Assert.Equal(DialogResult.OK, Drive(dlg, () => { Ctl<TextBox>(dlg, "textBoxText").Text = "Bahnhof"; return Click(dlg, "buttonOk"); }));
        Assert.Equal("Bahnhof", dlg.BplBeschriftung.Text);
      }
    }

    [Fact]
    public void MessungenAndBeschriftungenGiveBackTheRemainingItemsWithTheirChanges()
    {
      var messungen = new[] { new BplMessung(null, "A"), new BplMessung(null, "B") };
      messungen[0].Visible = true;
      using (var dlg = new BplDlgMessungen { RegistryEntry = s_registry, BplMessungen = messungen })
      {
        Assert.Equal(DialogResult.OK, Drive(dlg, () =>
        {
          ListView list = Ctl<ListView>(dlg, "listViewMessungen");
          // Unchecking the first entry sets its Visible to false; deleting the selected second
          // entry leaves only A in BplResult.
          list.Items[0].Checked = false;
          list.Items[1].Selected = true;
          Click(dlg, "buttonLöschen");
          return Click(dlg, "buttonOk");
        }));
        Assert.Equal(new[] { messungen[0] }, dlg.BplResult);
        Assert.False(messungen[0].Visible);
      }
      var beschriftungen = new[] { new BplBeschriftung(1, 2) { Text = "Alt" }, new BplBeschriftung(3, 4) { Text = "Weg" } };
      using (var dlg = new BplDlgBeschriftungen { RegistryEntry = s_registry, BplBeschriftungen = beschriftungen })
      {
        Assert.Equal(DialogResult.OK, Drive(dlg, () =>
        {
          ListView list = Ctl<ListView>(dlg, "listViewBeschriftungen");
          // Editing the item text renames the Beschriftung itself; the second one is deleted.
          list.Items[0].Text = "Neu";
          list.Items[1].Selected = true;
          Click(dlg, "buttonLöschen");
          return Click(dlg, "buttonOk");
        }));
        Assert.Equal(new[] { beschriftungen[0] }, dlg.BplBeschriftungen);
        Assert.Equal("Neu", beschriftungen[0].Text);
      }
    }
  }
}
