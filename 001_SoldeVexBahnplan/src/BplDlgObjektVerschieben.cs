using System;
using System.Drawing;
using System.Windows.Forms;
using SoldeVex.Utilities;
using SoldeVex.Windows.Utilities;

namespace SoldeVex.Bahnplan
{
  /// <summary>
  /// Moves objects or parts live: every change of an offset raises "X" or "Y" with the offset in cm as
  /// a boxed decimal, and the control applies it to its snapshots. OK keeps, Abbrechen restores.
  /// </summary>
  public partial class BplDlgObjektVerschieben : Form, IExtendedChild
  {
    private const string c_regPosition = @"ObjektVerschieben\Position";

    private RegistryEntry m_registryEntry = null;
    private object[] m_userdata;

    public event BplEventHandler BplOnEvent;

    /// <summary>
    /// The snapshots are only shown: name, centre and size of each.
    /// </summary>
    public BplDlgObjektVerschieben(BplObjektkoordinaten[] bplObjektkoordinaten)
    {
      InitializeComponent();
      foreach (BplObjektkoordinaten koord in bplObjektkoordinaten)
        labelObjekte.Text += String.Format("{0}: Mitte {1:F3} / {2:F3} m, {3:F3} x {4:F3} m{5}", koord.Objektname,
          koord.KoordinatenCenter.X, koord.KoordinatenCenter.Y, koord.Width, koord.Height, Environment.NewLine);
    }

    public RegistryEntry RegistryEntry
    {
      set { m_registryEntry = value; }
    }

    /// <summary>
    /// Handed back as Userdata of every event.
    /// </summary>
    public void BplSetUserData(object[] userdata)
    {
      m_userdata = userdata;
    }

    private void BplDlgObjektVerschieben_Load(object sender, EventArgs e)
    {
      Bahnplan.LoadPosition(this, m_registryEntry, c_regPosition);
    }

    private void BplDlgObjektVerschieben_FormClosed(object sender, FormClosedEventArgs e)
    {
      Bahnplan.SavePosition(this, m_registryEntry, c_regPosition);
    }

    private void NumericUpDown_ValueChanged(object sender, EventArgs e)
    {
      BplOnEvent?.Invoke(this, new BplEventArgs(sender == numericUpDownX ? "X" : "Y", ((NumericUpDown)sender).Value, m_userdata));
    }
  }
}
