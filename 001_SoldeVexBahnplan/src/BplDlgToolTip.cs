using System;
using System.Drawing;
using System.Windows.Forms;

namespace SoldeVex.Bahnplan
{
  /// <summary>
  /// Modeless hint window of the track modes (connect, insert, replace). The message is given through Text
  /// and shown in the label, since the window has no caption; dragging the label moves the window. The
  /// control closes it with Hide and Dispose.
  /// </summary>
  public partial class BplDlgToolTip : Form
  {
    private BplGleis[] m_bplGleisreihenfolge;
    private Point m_ptMouseDown;

    /// <summary>
    /// Raised by the swap button with the swapped pair: [0] the kept (marked) track, [1] the other.
    /// </summary>
    public event BplEventHandler BplOnEvent;

    public BplDlgToolTip()
    {
      InitializeComponent();
    }

    public BplGleis[] BplGleisreihenfolge
    {
      get { return m_bplGleisreihenfolge; }
      set { m_bplGleisreihenfolge = value; }
    }

    /// <summary>
    /// Removes the swap button, for modes without a track pair.
    /// </summary>
    public void BplRemoveButton()
    {
      flowLayoutPanel.Controls.Remove(buttonTauschen);
      buttonTauschen.Dispose();
    }

    private void BplDlgToolTip_TextChanged(object sender, EventArgs e)
    {
      labelText.Text = Text;
    }

    private void LabelText_MouseDown(object sender, MouseEventArgs e)
    {
      m_ptMouseDown = e.Location;
    }

    private void LabelText_MouseMove(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Left)
        Location = new Point(Left + e.X - m_ptMouseDown.X, Top + e.Y - m_ptMouseDown.Y);
    }

    private void ButtonTauschen_Click(object sender, EventArgs e)
    {
      m_bplGleisreihenfolge = new BplGleis[] { m_bplGleisreihenfolge[1], m_bplGleisreihenfolge[0] };
      BplOnEvent?.Invoke(this, new BplEventArgs("Gleisreihenfolge", m_bplGleisreihenfolge));
    }
  }
}
