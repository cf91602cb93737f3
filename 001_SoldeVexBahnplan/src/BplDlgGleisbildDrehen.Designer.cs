namespace SoldeVex.Bahnplan
{
  partial class BplDlgGleisbildDrehen
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.labelDrehwinkel = new System.Windows.Forms.Label();
      this.numericUpDownDrehwinkel = new System.Windows.Forms.NumericUpDown();
      this.buttonOk = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDrehwinkel)).BeginInit();
      this.SuspendLayout();
      // 
      // labelDrehwinkel
      // 
      this.labelDrehwinkel.AutoSize = true;
      this.labelDrehwinkel.Location = new System.Drawing.Point(12, 15);
      this.labelDrehwinkel.Name = "labelDrehwinkel";
      this.labelDrehwinkel.Text = "Winkel [°]:";
      // 
      // numericUpDownDrehwinkel
      // 
      this.numericUpDownDrehwinkel.DecimalPlaces = 1;
      this.numericUpDownDrehwinkel.Location = new System.Drawing.Point(80, 12);
      this.numericUpDownDrehwinkel.Maximum = new decimal(new int[] { 180, 0, 0, 0 });
      this.numericUpDownDrehwinkel.Minimum = new decimal(new int[] { 180, 0, 0, -2147483648 });
      this.numericUpDownDrehwinkel.Name = "numericUpDownDrehwinkel";
      this.numericUpDownDrehwinkel.Size = new System.Drawing.Size(100, 20);
      this.numericUpDownDrehwinkel.TabIndex = 0;
      this.numericUpDownDrehwinkel.ValueChanged += new System.EventHandler(this.NumericUpDownDrehwinkel_ValueChanged);
      // 
      // buttonOk
      // 
      this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonOk.Location = new System.Drawing.Point(12, 44);
      this.buttonOk.Name = "buttonOk";
      this.buttonOk.Size = new System.Drawing.Size(90, 23);
      this.buttonOk.TabIndex = 1;
      this.buttonOk.Text = "OK";
      this.buttonOk.UseVisualStyleBackColor = true;
      // 
      // buttonCancel
      // 
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Location = new System.Drawing.Point(108, 44);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(90, 23);
      this.buttonCancel.TabIndex = 2;
      this.buttonCancel.Text = "Abbrechen";
      this.buttonCancel.UseVisualStyleBackColor = true;
      // 
      // BplDlgGleisbildDrehen
      // 
      this.AcceptButton = this.buttonOk;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new System.Drawing.Size(212, 79);
      this.Controls.Add(this.labelDrehwinkel);
      this.Controls.Add(this.numericUpDownDrehwinkel);
      this.Controls.Add(this.buttonOk);
      this.Controls.Add(this.buttonCancel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Name = "BplDlgGleisbildDrehen";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Gleisbild drehen";
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BplDlgGleisbildDrehen_FormClosed);
      this.Load += new System.EventHandler(this.BplDlgGleisbildDrehen_Load);
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDrehwinkel)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Label labelDrehwinkel;
    private System.Windows.Forms.NumericUpDown numericUpDownDrehwinkel;
    private System.Windows.Forms.Button buttonOk;
    private System.Windows.Forms.Button buttonCancel;
  }
}
