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
      // Stored as "Left,Top" on closing; without it the start position stays.
      string[] v = m_registryEntry?.GetValue(c_regPosition, "").Split(',');
      if (v?.Length == 2)
        Location = new Point(Str.ToInt32(v[0], Left), Str.ToInt32(v[1], Top));
    }

    private void BplDlgGleisbildVerschieben_FormClosed(object sender, FormClosedEventArgs e)
    {
      m_registryEntry?.SetValue(c_regPosition, Left + "," + Top);
    }

    private void NumericUpDown_ValueChanged(object sender, EventArgs e)
    {
      BplOnEvent?.Invoke(this, new BplEventArgs(sender == numericUpDownX ? "X" : "Y", ((NumericUpDown)sender).Value));
    }
  }
}
