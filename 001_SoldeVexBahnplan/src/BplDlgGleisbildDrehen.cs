using System;
using System.Drawing;
using System.Windows.Forms;
using SoldeVex.Utilities;
using SoldeVex.Windows.Utilities;

namespace SoldeVex.Bahnplan
{
  /// <summary>
  /// Rotates the whole track plan about the pivot chosen by the control. A change of the angle raises
  /// "Drehwinkel" with it in degrees (-180 to +180) as a boxed decimal for the preview; after OK
  /// BplResult gives the angle in degrees.
  /// </summary>
  public partial class BplDlgGleisbildDrehen : Form, IExtendedChild
  {
    private const string c_regPosition = @"GleisbildDrehen\Position";

    private RegistryEntry m_registryEntry = null;

    public event BplEventHandler BplOnEvent;

    public BplDlgGleisbildDrehen()
    {
      InitializeComponent();
    }

    public RegistryEntry RegistryEntry
    {
      set { m_registryEntry = value; }
    }

    public double BplResult
    {
      get { return (double)numericUpDownDrehwinkel.Value; }
    }

    private void BplDlgGleisbildDrehen_Load(object sender, EventArgs e)
    {
      Bahnplan.LoadPosition(this, m_registryEntry, c_regPosition);
    }

    private void BplDlgGleisbildDrehen_FormClosed(object sender, FormClosedEventArgs e)
    {
      Bahnplan.SavePosition(this, m_registryEntry, c_regPosition);
    }

    private void NumericUpDownDrehwinkel_ValueChanged(object sender, EventArgs e)
    {
      BplOnEvent?.Invoke(this, new BplEventArgs("Drehwinkel", numericUpDownDrehwinkel.Value));
    }
  }
}
