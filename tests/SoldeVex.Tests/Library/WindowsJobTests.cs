/*
 * Exercises the Windows-side helpers: RegistryEntry values under a per-name key of the current
 * user, message boxes and dialogs, control-tree searches, radio buttons, combo boxes, window
 * placement, splitters and the Colors string form. It also covers sorting a list by column type,
 * PropertyTable as a grid source, and file search with Search and ScanForFiles. A modal box blocks
 * the test thread, so Answer arms a timer before each call, and that timer closes the box from
 * inside its message loop.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using SoldeVex.Windows.File;
using SoldeVex.Windows.Utilities;
using Xunit;

namespace SoldeVex.Tests
{
  /// <summary>
  /// Registry, forms, controls and file search; the WinForms cases run one after the other in this class.
  /// </summary>
  public class WindowsJobTests
  {
    [Fact]
    public void RegistryKeepsValuesUnderItsOwnKey()
    {
      // Values go under a key of their own; finally removes the whole tree.
      var entry = new RegistryEntry("SoldeVex.Tests.Library");
      try
      {
        entry.SetValue("Raster", true);
        entry.SetValue("Anzahl", 3);
        entry.SetValue("Name", "Plan");
        // A backslash in the name puts the value into the subkey Grid.
        entry.SetValue("Grid\\Width", 12);
        entry.SetValue("Grid\\Height", 8);
        entry.SetValue("Zahl", "keine");

        // GetValue returns the type of its default; missing values give the default, and so does
        // the text "keine" read as a number.
        Assert.True(entry.GetValue("Raster", false));
        Assert.Equal(3, entry.GetValue("Anzahl", 0));
        Assert.Equal("Plan", entry.GetValue("Name", "x"));
        Assert.Equal(12, entry.GetValue("Grid\\Width", 0));
        Assert.Equal(5, entry.GetValue("Fehlt", 5));
        Assert.Equal(2.5, entry.GetValue("Fehlt", 2.5));
        Assert.Equal(7, entry.GetValue("Zahl", 7));
        // Names are lowercased before comparing because their case may differ.
        Assert.Equal(new[] { "height", "width" }, entry.GetSubValueList("Grid", null).Select(s => s.ToLowerInvariant()).OrderBy(s => s));
        // An empty path lists the subkeys of the entry's own key.
        Assert.Equal(new[] { "grid" }, entry.GetSubKeyList("", null).Select(s => s.ToLowerInvariant()));

        // DeleteValue removes one value, DeleteSubkey and Delete(name) a subkey, and Delete() the
        // whole key, while values beside a deleted subkey stay.
        entry.DeleteValue("Anzahl");
        Assert.Equal(0, entry.GetValue("Anzahl", 0));
        entry.DeleteSubkey("Grid");
        Assert.Equal(0, entry.GetValue("Grid\\Width", 0));
        entry.SetValue("Leer\\Wert", 1);
        entry.Delete("Leer");
        Assert.Equal(0, entry.GetValue("Leer\\Wert", 0));
        Assert.Equal("Plan", entry.GetValue("Name", "x"));
        entry.Delete();
        Assert.Equal("x", entry.GetValue("Name", "x"));
      }
      finally
      {
        // The path is relative to the current user's key; false means no error when it is already
        // gone.
        Registry.CurrentUser.DeleteSubKeyTree(entry.m_registryPath, false);
      }
    }

    [Fact]
    public void MessageBoxesReturnTheAnswer()
    {
      using (var form = new Form { Text = "Bahnplan" })
      {
        // The form is shown so it has a window to own the boxes.
        form.Show();
        // Each Answer is armed before the call it is meant for, because the box blocks until it is
        // answered.
        Answer(DialogResult.OK);
        Assert.True(FormUtilities.OKCancel(form, "Weiter?"));
        Answer(DialogResult.Cancel);
        Assert.False(FormUtilities.OKCancel(form, new Exception("Fehler")));
        Answer(DialogResult.Yes);
        Assert.True(FormUtilities.Ask(form, "Speichern?"));
        Answer(DialogResult.No);
        Assert.False(FormUtilities.Ask(form, "Speichern?", false));
        Answer(DialogResult.No);
        Assert.Equal(DialogResult.No, FormUtilities.YesNoCancel(form, "Speichern?"));
        Answer(DialogResult.OK);
        FormUtilities.Alert(null, "ohne Besitzer");
        // GetWin32Text reads the window caption through the handle; for null it gives an empty
        // string.
        Assert.Equal("Bahnplan", FormUtilities.GetWin32Text(new TemporaryOwner(form.Handle.ToInt32())));
        Assert.Equal("", FormUtilities.GetWin32Text(null));
      }
    }

    [Fact]
    public void DateTimeDialogGivesTheChosenValueOnOK()
    {
      var start = new DateTime(2024, 5, 17, 14, 30, 0);
      Answer(DialogResult.OK);
      // OK returns the start value unchanged; Cancel returns null.
      Assert.Equal(start, FormUtilities.DateTimeDialog(null, start, "Wann?"));
      Answer(DialogResult.Cancel);
      Assert.Null(FormUtilities.DateTimeDialog(null, start, "Wann?"));
    }

    [Fact]
    public void ControlTreeAndRadioButtons()
    {
      var panel = new Panel { Name = "panel" };
      var inner = new GroupBox { Name = "inner" };
      var label = new Label { Name = "label" };
      var a = new RadioButton { Tag = "M" };
      var b = new RadioButton { Tag = "C" };
      inner.Controls.Add(label);
      panel.Controls.AddRange(new Control[] { inner, a, b });

      // ParentFromName walks up the parents until a name matches, and gives null if none does.
      Assert.Same(panel, FormUtilities.ParentFromName(label, "panel"));
      Assert.Null(FormUtilities.ParentFromName(label, "fehlt"));
      // A container's children come before the container itself: label, then inner. Excluding
      // GroupBox drops inner but keeps its children.
      Assert.Equal(new Control[] { label, inner, a, b }, FormUtilities.ControlsFromParent(panel));
      Assert.Equal(new Control[] { label, a, b }, FormUtilities.ControlsFromParent(panel, new[] { typeof(GroupBox) }));

      // With no button checked there is no tag; RadioButtonFromTag checks the button with a
      // matching tag and returns false when none matches.
      Assert.Null(FormUtilities.RadioButtonToTag(panel));
      Assert.True(FormUtilities.RadioButtonFromTag(panel, "C"));
      Assert.False(FormUtilities.RadioButtonFromTag(panel, "K"));
      Assert.Same(b, FormUtilities.RadioButtonChecked(panel));
      Assert.Equal("C", FormUtilities.RadioButtonToTag(panel));
    }

    [Fact]
    public void ComboBoxKeepsIntegersSorted()
    {
      var combo = new ComboBox();
      // The return value is the insert position: 3 goes to 0, 9 to 1, 5 to 1 and 1 to 0. With
      // false, a second 5 is not added and its existing position 2 comes back.
      Assert.Equal(0, FormUtilities.ComboBoxSortedInsertInt32(combo, 3));
      Assert.Equal(1, FormUtilities.ComboBoxSortedInsertInt32(combo, 9));
      Assert.Equal(1, FormUtilities.ComboBoxSortedInsertInt32(combo, 5));
      Assert.Equal(0, FormUtilities.ComboBoxSortedInsertInt32(combo, 1));
      Assert.Equal(2, FormUtilities.ComboBoxSortedInsertInt32(combo, 5, false));
      Assert.Equal(new[] { "1", "3", "5", "9" }, combo.Items.Cast<string>());

      combo.Items.Add("viele");
      // Once an item is not a number, the insert is refused with -1.
      Assert.Equal(-1, FormUtilities.ComboBoxSortedInsertInt32(combo, 20));
    }

    [Fact]
    public void WindowPlacementCursorAndSplitter()
    {
      using (var form = new Form())
      {
        Rectangle screen = Screen.PrimaryScreen.Bounds;
        // Too far right, above the screen and too wide: width is cut to the screen and the window
        // ends 50 pixels inside the right edge at the top.
        FormUtilities.AdjustPositionAndSize(form, screen.Right + 500, -300, screen.Width + 1000, 200);
        Assert.Equal(screen.Width, form.Width);
        Assert.Equal(new Point(screen.Right - 50, screen.Top), form.Location);

        form.ClientSize = new Size(400, 300);
        var split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Vertical };
        form.Controls.Add(split);
        form.Show();
        // A numeric string sets the distance; the values 10 and "x" leave it at 150.
        FormUtilities.SetSplitterDistance(split, "150");
        Assert.Equal(150, split.SplitterDistance);
        FormUtilities.SetSplitterDistance(split, 10);
        FormUtilities.SetSplitterDistance(split, "x");
        Assert.Equal(150, split.SplitterDistance);

        FormUtilities.CenterCursor(split.Panel1);
        // The cursor lands on the panel's centre, converted to screen coordinates.
        Assert.Equal(split.Panel1.PointToScreen(new Point(split.Panel1.Width / 2, split.Panel1.Height / 2)), Cursor.Position);
      }
    }

    [Fact]
    public void ColorsRoundTripInTheirOwnOrder()
    {
      // For red the string is "ff0000ff"; reading "80102030" gives alpha 0x80, red 0x30, green
      // 0x10 and blue 0x20.
      Assert.Equal("ff0000ff", Colors.ToString(Color.Red));
      Assert.Equal("80102030", Colors.ToString(0x80, 0x10, 0x20, 0x30));
      Color c = Colors.ToColor("80102030");
      Assert.Equal(Color.FromArgb(0x80, 0x30, 0x10, 0x20).ToArgb(), c.ToArgb());
      // A colour's own ToString text is also read back; text that cannot be read gives white, and
      // null gives the passed fallback.
      Assert.Equal(Color.Red, Colors.ToColor(Color.Red.ToString()));
      Assert.Equal(Color.White, Colors.ToColor("abc"));
      Assert.Equal(Color.Black, Colors.ToColor(null, Color.Black));
    }

    [Fact]
    public void ListsShowLabelsAndSortColumnsByType()
    {
      var combo = new ComboBox();
      combo.Items.Add(new ListBoxObject("Gleis", 42));
      // A ListBoxObject shows its label and carries its object.
      Assert.Equal("Gleis", combo.GetItemText(combo.Items[0]));
      Assert.Equal(42, ((ListBoxObject)combo.Items[0]).ItemObject);

      using (var form = new Form())
      {
        var list = new ListView { View = View.Details, Dock = DockStyle.Fill };
        // Each column's Tag names how its texts are compared.
        list.Columns.Add(new ColumnHeader { Text = "Nr", Tag = "int" });
        list.Columns.Add(new ColumnHeader { Text = "Datum", Tag = "datetime" });
        list.Columns.Add(new ColumnHeader { Text = "Wert", Tag = "double" });
        list.Columns.Add(new ColumnHeader { Text = "Name", Tag = "string" });
        list.Items.Add(new ListViewItem(new[] { "10", "2024-03-01", "0.5", "b" }));
        list.Items.Add(new ListViewItem(new[] { "9", "2024-01-01", "2", "c" }));
        list.Items.Add(new ListViewItem(new[] { "100", "2024-02-01", "1.25", "a" }));
        form.Controls.Add(list);
        form.Show();
        var sort = new ListViewColumnSort(list);
        Func<int, string[]> column = i => list.Items.Cast<ListViewItem>().Select(item => item.SubItems[i].Text).ToArray();

        // A first click sorts ascending and a second click on the same column reverses; a new
        // column starts ascending again.
        sort.ListViewColumnClick(list, new ColumnClickEventArgs(1));
        Assert.Equal(new[] { "2024-01-01", "2024-02-01", "2024-03-01" }, column(1));
        sort.ListViewColumnClick(list, new ColumnClickEventArgs(1));
        Assert.Equal(new[] { "2024-03-01", "2024-02-01", "2024-01-01" }, column(1));
        sort.ListViewColumnClick(list, new ColumnClickEventArgs(0));
        // The int column sorts by value, 9, 10, 100, not by text.
        Assert.Equal(new[] { "9", "10", "100" }, column(0));
        // An explicit sort order overrides the toggling.
        sort.ListViewColumnClick(list, new ColumnClickEventArgs(2), SortOrder.Descending);
        Assert.Equal(new[] { "2", "1.25", "0.5" }, column(2));
        sort.ListViewColumnClick(list, new ColumnClickEventArgs(3));
        Assert.Equal(new[] { "a", "b", "c" }, column(3));

        // One selected item is returned; with two selected the result is null.
        list.Items[1].Selected = true;
        Assert.Same(list.Items[1], FormUtilities.SelectedListViewItem(list));
        list.Items[0].Selected = true;
        Assert.Null(FormUtilities.SelectedListViewItem(list));
      }
    }

    [Fact]
    public void PropertyTableServesTheGrid()
    {
      // The table exposes its PropertySpec entries as properties through TypeDescriptor, backed by
      // the indexer's values.
      var table = new PropertyTable();
      table.Properties.Add(new PropertySpec("Breite", typeof(int)));
      table["Breite"] = 5;
      PropertyDescriptor property = TypeDescriptor.GetProperties(table)["Breite"];
      Assert.Equal(5, property.GetValue(table));
      property.SetValue(table, 7);
      Assert.Equal(7, table["Breite"]);
    }

    [Fact]
    public void FilesAreFoundByPattern()
    {
      // A unique folder name keeps runs apart.
      string dir = Path.Combine(Path.GetTempPath(), "soldevex-search-" + Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(Path.Combine(dir, "sub"));
      File.WriteAllText(Path.Combine(dir, "a.txt"), "");
      File.WriteAllText(Path.Combine(dir, "c.log"), "");
      File.WriteAllText(Path.Combine(dir, "sub", "b.txt"), "");
      try
      {
        // The search is recursive by default and lists the file in the subdirectory first; false
        // stays flat. A null pattern list finds all three files, and a missing folder finds none.
        Assert.Equal(new[] { "sub/b.txt", "a.txt" }, Relative(dir, new Search(dir, new[] { "*.txt" }).Filenames));
        Assert.Equal(new[] { "a.txt" }, Relative(dir, new Search(dir, new[] { "*.txt" }, false).Filenames));
        Assert.Equal(3, new Search(dir, (ArrayList)null).Filenames.Count);
        Assert.Empty(new Search(Path.Combine(dir, "fehlt"), (string[])null).Filenames);

        // Extensions may be given with or without a dot.
        var scan = new ScanForFiles(dir, new ArrayList { "log", ".txt" });
        Assert.Equal(dir, scan.Pathname);
        Assert.Equal(new[] { "sub/b.txt", "c.log", "a.txt" }, Relative(dir, scan.Filenames));
        Assert.Single(new ScanForFiles(dir, new ArrayList { "txt" }, ScanForFiles.Depth.Flat).Filenames);
        // Every form is turned into a "*.ext" pattern.
        Assert.Equal(new[] { "*.txt", "*.txt", "*.txt" }, Search.MakeExtensionsList(new ArrayList { "txt", ".txt", "*.txt" }));

        // The nearest existing ancestor is returned; null gives null.
        Assert.Equal(dir, ScanForFiles.GetLastValidDirectory(Path.Combine(dir, "x", "y")));
        Assert.Null(ScanForFiles.GetLastValidDirectory(null));
      }
      finally
      {
        Directory.Delete(dir, true);
      }
    }

    private static string[] Relative(string dir, ArrayList files)
    {
      // Strips the folder and one separator; the expected names use "/", the separator of the
      // host.
      return files.Cast<string>().Select(f => f.Substring(dir.Length + 1)).ToArray();
    }

    /// <summary>
    /// Answers the next modal box or dialog of this thread with the given result.
    /// </summary>
    private static void Answer(DialogResult result)
    {
      // A WinForms timer ticks on this thread, so it runs inside the modal box's message loop and
      // polls every 50 ms until a modal form is open.
      var timer = new Timer { Interval = 50 };
      timer.Tick += (s, e) =>
      {
        Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
        if (box != null)
        {
          // The timer is disposed on the first hit, so it answers exactly one box.
          timer.Dispose();
          // Setting DialogResult on a modal form closes it, and the blocked call returns that
          // result.
          box.DialogResult = result;
        }
      };
      timer.Start();
    }
  }
}
