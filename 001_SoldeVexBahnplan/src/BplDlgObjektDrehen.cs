using System;
using System.Drawing;
using System.Windows.Forms;
using SoldeVex.Utilities;
using SoldeVex.Windows.Utilities;

namespace SoldeVex.Bahnplan
{
  /// <summary>
  /// Rotates an object or a part live: the field holds the absolute azimuth in degrees, starting at the
  /// snapshot's, and every change raises "Azimut" with it as a boxed decimal. OK keeps, Abbrechen restores.
  /// </summary>
  public partial class BplDlgObjektDrehen : Form, IExtendedChild
  {
    private const string c_regPosition = @"ObjektDrehen\Position";

    private RegistryEntry m_registryEntry = null;
    private object[] m_userdata;

    public event BplEventHandler BplOnEvent;

    public BplDlgObjektDrehen(BplObjektkoordinaten bplObjektkoordinaten)
    {
      InitializeComponent();
      labelObjekt.Text = bplObjektkoordinaten.Objektname;
      numericUpDownAzimut.Value = Math.Round((decimal)bplObjektkoordinaten.Azimut, numericUpDownAzimut.DecimalPlaces);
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

    private void BplDlgObjektDrehen_Load(object sender, EventArgs e)
    {
      // Stored as "Left,Top" on closing; without it the start position stays.
      string[] v = m_registryEntry?.GetValue(c_regPosition, "").Split(',');
      if (v?.Length == 2)
        Location = new Point(Str.ToInt32(v[0], Left), Str.ToInt32(v[1], Top));
    }

    private void BplDlgObjektDrehen_FormClosed(object sender, FormClosedEventArgs e)
    {
      m_registryEntry?.SetValue(c_regPosition, Left + "," + Top);
    }

    private void NumericUpDownAzimut_ValueChanged(object sender, EventArgs e)
    {
      BplOnEvent?.Invoke(this, new BplEventArgs("Azimut", numericUpDownAzimut.Value, m_userdata));
    }
  }
}
