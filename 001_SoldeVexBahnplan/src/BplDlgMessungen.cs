using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SoldeVex.Utilities;
using SoldeVex.Windows.Utilities;

namespace SoldeVex.Bahnplan
{
  /// <summary>
  /// Manages the measurements: the tick shows a measurement, Löschen removes the selected ones. After OK
  /// the caller replaces its list by BplResult.
  /// </summary>
  public partial class BplDlgMessungen : Form, IExtendedChild
  {
    private const string c_regPosition = @"Messungen\Position";

    private RegistryEntry m_registryEntry = null;

    public BplDlgMessungen()
    {
      InitializeComponent();
    }

    public RegistryEntry RegistryEntry
    {
      set { m_registryEntry = value; }
    }

    public BplMessung[] BplMessungen
    {
      set
      {
        foreach (BplMessung bplMessung in value)
          listViewMessungen.Items.Add(new ListViewItem(bplMessung.Name) { Checked = bplMessung.Visible, Tag = bplMessung });
      }
    }

    /// <summary>
    /// The remaining measurements in list order, their visibility taken from the ticks.
    /// </summary>
    public BplMessung[] BplResult
    {
      get
      {
        List<BplMessung> bplMessungen = new List<BplMessung>();
        foreach (ListViewItem item in listViewMessungen.Items)
        {
          BplMessung bplMessung = (BplMessung)item.Tag;
          bplMessung.Visible = item.Checked;
          bplMessungen.Add(bplMessung);
        }
        return bplMessungen.ToArray();
      }
    }

    private void BplDlgMessungen_Load(object sender, EventArgs e)
    {
      Bahnplan.LoadPosition(this, m_registryEntry, c_regPosition);
    }

    private void BplDlgMessungen_FormClosed(object sender, FormClosedEventArgs e)
    {
      Bahnplan.SavePosition(this, m_registryEntry, c_regPosition);
    }

    private void ButtonLöschen_Click(object sender, EventArgs e)
    {
      while (listViewMessungen.SelectedItems.Count > 0)
        listViewMessungen.SelectedItems[0].Remove();
    }
  }
}
