using System;
using System.Drawing;
using System.Windows.Forms;
using SoldeVex.Utilities;
using SoldeVex.Windows.Utilities;

namespace SoldeVex.Bahnplan
{
  /// <summary>
  /// Asks for the text of a new label; its position is set afterwards by a click in the plan.
  /// </summary>
  public partial class BplDlgBeschriftung : Form, IExtendedChild
  {
    private const string c_regPosition = @"Beschriftung\Position";

    private RegistryEntry m_registryEntry = null;

    public BplDlgBeschriftung()
    {
      InitializeComponent();
    }

    public RegistryEntry RegistryEntry
    {
      set { m_registryEntry = value; }
    }

    /// <summary>
    /// A new label with the entered text, at (0, 0) until it is placed.
    /// </summary>
    public BplBeschriftung BplBeschriftung
    {
      get { return new BplBeschriftung(0, 0) { Text = textBoxText.Text }; }
    }

    private void BplDlgBeschriftung_Load(object sender, EventArgs e)
    {
      Bahnplan.LoadPosition(this, m_registryEntry, c_regPosition);
    }

    private void BplDlgBeschriftung_FormClosed(object sender, FormClosedEventArgs e)
    {
      Bahnplan.SavePosition(this, m_registryEntry, c_regPosition);
    }
  }
}
