using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SoldeVex.Utilities;
using SoldeVex.Windows.Utilities;

namespace SoldeVex.Bahnplan
{
  /// <summary>
  /// Manages the labels: a click on a selected text edits it, Löschen removes the selected ones. After OK
  /// the caller replaces its list by BplBeschriftungen.
  /// </summary>
  public partial class BplDlgBeschriftungen : Form, IExtendedChild
  {
    private const string c_regPosition = @"Beschriftungen\Position";

    private RegistryEntry m_registryEntry = null;

    public BplDlgBeschriftungen()
    {
      InitializeComponent();
    }

    public RegistryEntry RegistryEntry
    {
      set { m_registryEntry = value; }
    }

    /// <summary>
    /// Read: the remaining labels in list order, with the edited texts.
    /// </summary>
    public BplBeschriftung[] BplBeschriftungen
    {
      get
      {
        List<BplBeschriftung> bplBeschriftungen = new List<BplBeschriftung>();
        foreach (ListViewItem item in listViewBeschriftungen.Items)
        {
          BplBeschriftung bplBeschriftung = (BplBeschriftung)item.Tag;
          bplBeschriftung.Text = item.Text;
          bplBeschriftungen.Add(bplBeschriftung);
        }
        return bplBeschriftungen.ToArray();
      }
      set
      {
        foreach (BplBeschriftung bplBeschriftung in value)
          listViewBeschriftungen.Items.Add(new ListViewItem(bplBeschriftung.Text) { Tag = bplBeschriftung });
      }
    }

    private void BplDlgBeschriftungen_Load(object sender, EventArgs e)
    {
      Bahnplan.LoadPosition(this, m_registryEntry, c_regPosition);
    }

    private void BplDlgBeschriftungen_FormClosed(object sender, FormClosedEventArgs e)
    {
      Bahnplan.SavePosition(this, m_registryEntry, c_regPosition);
    }

    private void ButtonLöschen_Click(object sender, EventArgs e)
    {
      while (listViewBeschriftungen.SelectedItems.Count > 0)
        listViewBeschriftungen.SelectedItems[0].Remove();
    }
  }
}
