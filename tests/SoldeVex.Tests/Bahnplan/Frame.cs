using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SoldeVex.Bahnplan;
using SoldeVex.Windows.Utilities;
using Xunit;
using BahnplanKatalog = SoldeVex.Bahnplan.Bahnplan;

namespace SoldeVex.Tests
{
  /// <summary>
  /// The program as Main joins it, for the tests: a registry entry of the tests' own, the shipped
  /// catalogue, the main window with a new plan; and modal dialogs answered by the test.
  /// </summary>
  public static class Frame
  {
    public static FormMain Start(string registryName)
    {
      BahnplanKatalog.RegistryEntry = new RegistryEntry(registryName);
      BahnplanKatalog.LoadGleisgruppen(BplOptionen.GetBahnplanConfigPath(BahnplanKatalog.RegistryEntry));
      var formMain = new FormMain();
      formMain.Show();
      Application.DoEvents();
      return formMain;
    }

    /// <summary>
    /// Clicks a menu item as a person would: its menu opens first (the control sets the items'
    /// state then), and a disabled item fails the test.
    /// </summary>
    public static void Click(FormMain formMain, string itemName)
    {
      // Mono's Find does not search the drop-down items.
      var item = (ToolStripMenuItem)Items(formMain.MainMenuStrip.Items).Single(i => i.Name == itemName);
      var menu = (ToolStripMenuItem)item.OwnerItem;
      menu.ShowDropDown();
      Assert.True(item.Enabled, itemName + " is disabled");
      menu.HideDropDown();
      item.PerformClick();
      Application.DoEvents();
    }

    private static IEnumerable<ToolStripItem> Items(ToolStripItemCollection items)
    {
      return items.Cast<ToolStripItem>().SelectMany(i => new[] { i }.Concat(i is ToolStripMenuItem m ? Items(m.DropDownItems) : Enumerable.Empty<ToolStripItem>()));
    }

    /// <summary>
    /// Runs the request; the first modal form it opens goes to answer, which must close it. Any
    /// further form is closed and fails the test, as does an exception in answer.
    /// </summary>
    public static void Answer(Action request, Action<Form> answer)
    {
      Form answered = null;
      Exception error = null;
      var others = new List<string>();
      using (var timer = new System.Windows.Forms.Timer { Interval = 300 })
      {
        timer.Tick += (s, e) =>
        {
          foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !f.InvokeRequired).ToArray())
          {
            if (answered != null)
            {
              others.Add(form.GetType().Name + " \"" + form.Text + "\"");
              form.Close();
              continue;
            }
            answered = form;
            try
            {
              answer(form);
            }
            catch (Exception ex)
            {
              error = ex;
              form.Close();
            }
          }
        };
        timer.Start();
        request();
      }
      Assert.NotNull(answered);
      if (error != null)
        throw new Exception("Answering " + answered.GetType().Name + " \"" + answered.Text + "\" failed", error);
      Assert.Empty(others);
    }

    /// <summary>
    /// A private field, as the tests read the editor's state and Mono's dialogs.
    /// </summary>
    public static object Feld(object o, string name)
    {
      return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    /// <summary>
    /// The pixel of the plan position (x, y) in the editor's picture box.
    /// </summary>
    public static Point Pixel(UserControlBahnplan uc, double x, double y)
    {
      return Point.Round(((BplGraphTransform)Feld(uc, "m_bplGraphTransform")).Scaled(x, y));
    }

    /// <summary>
    /// The left mouse button on the plan at a pixel: each of what ("Down", "Move", "Up") in turn, so
    /// a click is "Down", "Up".
    /// </summary>
    public static void Maus(UserControlBahnplan uc, Point pixel, params string[] what)
    {
      var e = new MouseEventArgs(MouseButtons.Left, 1, pixel.X, pixel.Y, 0);
      foreach (string w in what)
        typeof(UserControlBahnplan).GetMethod("PictureBoxDraw_Mouse" + w, BindingFlags.NonPublic | BindingFlags.Instance)
          .Invoke(uc, new[] { Feld(uc, "pictureBoxDraw"), e });
      Application.DoEvents();
    }

    /// <summary>
    /// Clicks a button of the floating OK/Abbrechen window of a capture mode.
    /// </summary>
    public static void ToolTip(string button)
    {
      ((Button)Application.OpenForms.OfType<BplDlgToolTipOkCancel>().Single().Controls.Find(button, true).Single()).PerformClick();
      Application.DoEvents();
    }
  }
}
