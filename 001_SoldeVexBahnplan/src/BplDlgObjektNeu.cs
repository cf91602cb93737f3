using System;
using System.Drawing;
using System.Windows.Forms;
using SoldeVex.Utilities;
using SoldeVex.Windows.Utilities;

namespace SoldeVex.Bahnplan
{
  /// <summary>
  /// Asks for the base data of a new object or of a new part of an existing object: names, object type
  /// and whether its geometry is a circle (with radius in m) or a polyline. The caller reads the
  /// properties after OK.
  /// </summary>
  public partial class BplDlgObjektNeu : Form, IExtendedChild
  {
    private const string c_regPosition = @"ObjektNeu\Position";

    private RegistryEntry m_registryEntry = null;

    /// <summary>
    /// The names fill the object type list in the given order.
    /// </summary>
    public BplDlgObjektNeu(string[] objektartnamen)
    {
      InitializeComponent();
      comboBoxObjektart.Items.AddRange(objektartnamen);
    }

    public RegistryEntry RegistryEntry
    {
      set { m_registryEntry = value; }
    }

    public string BplObjektname
    {
      get { return textBoxObjektname.Text; }
      set { textBoxObjektname.Text = value; }
    }

    public string BplObjektteilname
    {
      get { return textBoxObjektteilname.Text; }
    }

    /// <summary>
    /// A name that is not in the list selects nothing; then the result is "".
    /// </summary>
    public string BplObjektartname
    {
      get { return comboBoxObjektart.Text; }
      set { comboBoxObjektart.SelectedItem = value; }
    }

    /// <summary>
    /// "Kreis" or "Linienzug".
    /// </summary>
    public string BplGeometrietyp
    {
      get { return radioButtonKreis.Checked ? "Kreis" : "Linienzug"; }
    }

    public double BplRadius
    {
      get { return (double)numericUpDownRadius.Value; }
    }

    /// <summary>
    /// For a new part the object name is given and cannot be changed.
    /// </summary>
    public void SetObjektReadOnly()
    {
      textBoxObjektname.ReadOnly = true;
    }

    private void BplDlgObjektNeu_Load(object sender, EventArgs e)
    {
      Bahnplan.LoadPosition(this, m_registryEntry, c_regPosition);
    }

    private void BplDlgObjektNeu_FormClosed(object sender, FormClosedEventArgs e)
    {
      Bahnplan.SavePosition(this, m_registryEntry, c_regPosition);
    }

    private void RadioButtonKreis_CheckedChanged(object sender, EventArgs e)
    {
      numericUpDownRadius.Enabled = radioButtonKreis.Checked;
    }
  }
}
