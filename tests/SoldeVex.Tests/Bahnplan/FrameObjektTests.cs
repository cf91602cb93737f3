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
    private const BindingFlags Privat = BindingFlags.NonPublic | BindingFlags.Instance;
    // The corners of the house, in pixels of the plan.
    private static readonly Point[] s_ecken = { new Point(100, 100), new Point(300, 100), new Point(300, 250) };

    private static object Feld(object o, string name)
    {
      return o.GetType().GetField(name, Privat).GetValue(o);
    }

    private static UserControlBahnplan Uc(FormMain f)
    {
      return f.ActiveBahnplan.UserControlBahnplan;
    }

    private static List<BplObjekt> Objekte(FormMain f)
    {
      return (List<BplObjekt>)Feld(Uc(f), "m_bplObjektListe");
    }

    private static T Ctl<T>(Control form, string name) where T : Control
    {
      return (T)form.Controls.Find(name, true)[0];
    }

    private static Point Pixel(FormMain f, BplPunkt punkt)
    {
      return Point.Round(((BplGraphTransform)Feld(Uc(f), "m_bplGraphTransform")).Scaled(punkt.X, punkt.Y));
    }

    /// <summary>
    /// A left click on the plan at a pixel.
    /// </summary>
    private static void Klick(FormMain f, Point p)
    {
      var e = new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0);
      foreach (string handler in new[] { "PictureBoxDraw_MouseDown", "PictureBoxDraw_MouseUp" })
        typeof(UserControlBahnplan).GetMethod(handler, Privat).Invoke(Uc(f), new[] { Feld(Uc(f), "pictureBoxDraw"), e });
      Application.DoEvents();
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
      foreach (Point ecke in ecken.Length == 0 ? s_ecken : ecken)
        Klick(f, ecke);
      Ctl<Button>(Application.OpenForms.OfType<BplDlgToolTipOkCancel>().Single(), "buttonOk").PerformClick();
      Application.DoEvents();
      return Objekte(f).Last();
    }

    private static void Schließen(FormMain f)
    {
      f.ActiveBahnplan.UserControlBahnplan.BplIgnoreChanges();
      f.Close();
      Application.DoEvents();
    }

    [Fact]
    public void ObjektNeuTakesTheClickedCorners()
    {
      FormMain f = Frame.Start("SoldeVexTestsFrameObjekt");
      BplObjekt haus = Haus(f);
      Assert.Equal("Haus", haus.Objektname.Text);
      Assert.Equal(BplObjektart.Hauswand, haus.Objektart);
      Assert.Equal(s_ecken, haus.Objektteile.Single().Objektpunkte.Select(p => Pixel(f, p)));
      Assert.NotNull(haus.Objektname.Objektpunkt);
      Assert.Empty(Application.OpenForms.OfType<BplDlgToolTipOkCancel>());
      Schließen(f);
    }
  }
}
