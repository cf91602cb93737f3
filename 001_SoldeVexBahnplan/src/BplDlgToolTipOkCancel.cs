using System;
using System.Drawing;
using System.Windows.Forms;

namespace SoldeVex.Bahnplan
{
  /// <summary>
  /// Modeless hint window that ends a capture mode (new object, measurement, label). The message is given
  /// through Text and shown in the label, since the window has no caption; dragging the label moves the
  /// window. OK and Abbrechen only raise "Result" with "OK" or "CANCEL": the handler closes the window.
  /// </summary>
  public partial class BplDlgToolTipOkCancel : Form
  {
    private Point m_ptMouseDown;

    public event BplEventHandler BplOnEvent;

    public BplDlgToolTipOkCancel()
    {
      InitializeComponent();
    }

    /// <summary>
    /// OK from code, e.g. after the single click that places a circle.
    /// </summary>
    public void PerformOK()
    {
      BplOnEvent?.Invoke(this, new BplEventArgs("Result", "OK"));
    }

    private void BplDlgToolTipOkCancel_TextChanged(object sender, EventArgs e)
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

    private void ButtonOk_Click(object sender, EventArgs e)
    {
      PerformOK();
    }

    private void ButtonCancel_Click(object sender, EventArgs e)
    {
      BplOnEvent?.Invoke(this, new BplEventArgs("Result", "CANCEL"));
    }
  }
}
