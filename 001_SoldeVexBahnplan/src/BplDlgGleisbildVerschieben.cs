using System;
using System.Drawing;
using System.Windows.Forms;
using SoldeVex.Utilities;
using SoldeVex.Windows.Utilities;

namespace SoldeVex.Bahnplan
{
  /// <summary>
  /// Moves the whole track plan. The fields are in cm; a change of X or Y raises "X" or "Y" with the
  /// value in cm as a boxed decimal for the preview, and after OK BplResult gives the offset in m.
  /// </summary>
  public partial class BplDlgGleisbildVerschieben : Form, IExtendedChild
  {
    private const string c_regPosition = @"GleisbildVerschieben\Position";

    private RegistryEntry m_registryEntry = null;

    public event BplEventHandler BplOnEvent;

    public BplDlgGleisbildVerschieben()
    {
      InitializeComponent();
    }

    public RegistryEntry RegistryEntry
    {
      set { m_registryEntry = value; }
    }

    /// <summary>
    /// The offset in m, like the track coordinates: 250 cm gives 2.5.
    /// </summary>
    public Koordinaten BplResult
    {
      get { return new Koordinaten((double)numericUpDownX.Value / 100, (double)numericUpDownY.Value / 100, (double)numericUpDownH.Value / 100); }
    }

    private void BplDlgGleisbildVerschieben_Load(object sender, EventArgs e)
    {
      Bahnplan.LoadPosition(this, m_registryEntry, c_regPosition);
    }

    private void BplDlgGleisbildVerschieben_FormClosed(object sender, FormClosedEventArgs e)
    {
      Bahnplan.SavePosition(this, m_registryEntry, c_regPosition);
    }

    private void NumericUpDown_ValueChanged(object sender, EventArgs e)
    {
      BplOnEvent?.Invoke(this, new BplEventArgs(sender == numericUpDownX ? "X" : "Y", ((NumericUpDown)sender).Value));
    }
  }
}
