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
      Bahnplan.LoadPosition(this, m_registryEntry, c_regPosition);
    }

    private void BplDlgObjektDrehen_FormClosed(object sender, FormClosedEventArgs e)
    {
      Bahnplan.SavePosition(this, m_registryEntry, c_regPosition);
    }

    private void NumericUpDownAzimut_ValueChanged(object sender, EventArgs e)
    {
      BplOnEvent?.Invoke(this, new BplEventArgs("Azimut", numericUpDownAzimut.Value, m_userdata));
    }
  }
}
