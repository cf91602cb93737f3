using System;
using System.Drawing;
using System.Windows.Forms;
using SoldeVex.Utilities;
using SoldeVex.Windows.Utilities;

namespace SoldeVex.Bahnplan
{
  /// <summary>
  /// Edits the coordinates of selected object points live: a change raises "X" or "Y" with the absolute
  /// coordinate in m as a boxed decimal. "Previous" and "Next" ask the control for the point to show,
  /// answered in Response (a neighbour) or Value (an index into the points). OK keeps, Abbrechen restores.
  /// </summary>
  public partial class BplDlgKoordinatenÄndern : Form, IExtendedChild
  {
    private const string c_regPosition = @"KoordinatenÄndern\Position";

    private RegistryEntry m_registryEntry = null;
    private object[] m_userdata;
    private BplObjektpunkt[] m_objektpunkte;
    private readonly BplObjektpunkt m_zielpunkt;
    /// <summary>
    /// Set while a point's own values are shown, so that they raise no event.
    /// </summary>
    private bool m_fAnzeige;

    public event BplEventHandler BplOnEvent;

    /// <summary>
    /// Shows the first point; the target point, if any, can be taken over with a click.
    /// </summary>
    public BplDlgKoordinatenÄndern(BplObjektpunkt[] objektpunkte, BplObjektkoordinaten bplObjektkoordinaten, BplObjektpunkt zielpunkt)
    {
      InitializeComponent();
      m_objektpunkte = objektpunkte;
      m_zielpunkt = zielpunkt;
      Text += " - " + bplObjektkoordinaten.Objektname;
      buttonZielpunkt.Enabled = zielpunkt != null;
      ShowPunkt(objektpunkte[0]);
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

    private void ShowPunkt(BplObjektpunkt punkt)
    {
      m_fAnzeige = true;
      numericUpDownX.Value = (decimal)Math.Round(punkt.X, 3);
      numericUpDownY.Value = (decimal)Math.Round(punkt.Y, 3);
      m_fAnzeige = false;
    }

    private void BplDlgKoordinatenÄndern_Load(object sender, EventArgs e)
    {
      Bahnplan.LoadPosition(this, m_registryEntry, c_regPosition);
    }

    private void BplDlgKoordinatenÄndern_FormClosed(object sender, FormClosedEventArgs e)
    {
      Bahnplan.SavePosition(this, m_registryEntry, c_regPosition);
    }

    private void NumericUpDown_ValueChanged(object sender, EventArgs e)
    {
      if (!m_fAnzeige)
        BplOnEvent?.Invoke(this, new BplEventArgs(sender == numericUpDownX ? "X" : "Y", ((NumericUpDown)sender).Value, m_userdata));
    }

    private void ButtonBlättern_Click(object sender, EventArgs e)
    {
      BplEventArgs args = new BplEventArgs(sender == buttonNext ? "Next" : "Previous", null, m_userdata);
      BplOnEvent?.Invoke(this, args);
      if (args.Response is BplObjektpunkt punkt)
      {
        // The neighbour shown becomes the only point (user data [2], index [3]) X and Y apply to.
        m_objektpunkte = new BplObjektpunkt[] { punkt };
        m_userdata[2] = m_objektpunkte;
        m_userdata[3] = 0;
      }
      ShowPunkt(args.Response as BplObjektpunkt ?? m_objektpunkte[(int)args.Value]);
    }

    private void ButtonZielpunkt_Click(object sender, EventArgs e)
    {
      numericUpDownX.Value = (decimal)Math.Round(m_zielpunkt.X, 3);
      numericUpDownY.Value = (decimal)Math.Round(m_zielpunkt.Y, 3);
    }
  }
}
