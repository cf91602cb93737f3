/*
 * Shows a fixed dialog with a hint, a date-time picker in the form dd.MM.yyyy HH:mm, and OK and
 * Abbrechen buttons.
 */
using System;
using System.Windows.Forms;

namespace SoldeVex.Windows.Utilities
{
  /// <summary>
  /// Asks for a date and a time, with a hint text; DateTime holds the choice after OK.
  /// </summary>
  public class DlgDateTime : Form
  {
    private DateTimePicker dateTimePicker;
    private Label labelHint;
    private Button buttonOK;
    private Button buttonCancel;

    public DlgDateTime(DateTime? dtmOnStartUp, string hintText)
    {
      InitializeComponent();
      labelHint.Text = hintText;
      if (dtmOnStartUp.HasValue)
        dateTimePicker.Value = dtmOnStartUp.Value;
    }

    public DateTime? DateTime
    {
      // Never null: the picker always holds a value, and it is read even after Abbrechen.
      get { return dateTimePicker.Value; }
    }

    private void InitializeComponent()
    {
      this.labelHint = new Label();
      this.dateTimePicker = new DateTimePicker();
      this.buttonOK = new Button();
      this.buttonCancel = new Button();
      this.SuspendLayout();
      this.labelHint.Location = new System.Drawing.Point(12, 9);
      this.labelHint.Size = new System.Drawing.Size(260, 30);
      this.dateTimePicker.Format = DateTimePickerFormat.Custom;
      this.dateTimePicker.CustomFormat = "dd.MM.yyyy HH:mm";
      this.dateTimePicker.Location = new System.Drawing.Point(12, 45);
      this.dateTimePicker.Size = new System.Drawing.Size(260, 20);
      this.buttonOK.DialogResult = DialogResult.OK;
      this.buttonOK.Location = new System.Drawing.Point(116, 80);
      this.buttonOK.Text = "OK";
      this.buttonCancel.DialogResult = DialogResult.Cancel;
      this.buttonCancel.Location = new System.Drawing.Point(197, 80);
      this.buttonCancel.Text = "Abbrechen";
      this.AcceptButton = this.buttonOK;
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new System.Drawing.Size(284, 115);
      this.Controls.AddRange(new Control[] { this.labelHint, this.dateTimePicker, this.buttonOK, this.buttonCancel });
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = "Datum und Uhrzeit";
      this.ResumeLayout(false);
    }
  }
}
