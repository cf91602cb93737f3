namespace SoldeVex.Bahnplan
{
  partial class BplDlgObjektDrehen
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
      this.labelObjekt = new System.Windows.Forms.Label();
      this.labelAzimut = new System.Windows.Forms.Label();
      this.numericUpDownAzimut = new System.Windows.Forms.NumericUpDown();
      this.buttonOk = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAzimut)).BeginInit();
      this.SuspendLayout();
      // 
      // labelObjekt
      // 
      this.labelObjekt.AutoSize = true;
      this.labelObjekt.Location = new System.Drawing.Point(12, 9);
      this.labelObjekt.Name = "labelObjekt";
      // 
      // labelAzimut
      // 
      this.labelAzimut.AutoSize = true;
      this.labelAzimut.Location = new System.Drawing.Point(12, 37);
      this.labelAzimut.Name = "labelAzimut";
      this.labelAzimut.Text = "Azimut [°]:";
      // 
      // numericUpDownAzimut
      // 
      this.numericUpDownAzimut.DecimalPlaces = 1;
      this.numericUpDownAzimut.Location = new System.Drawing.Point(80, 35);
      this.numericUpDownAzimut.Maximum = new decimal(new int[] { 360, 0, 0, 0 });
      this.numericUpDownAzimut.Name = "numericUpDownAzimut";
      this.numericUpDownAzimut.Size = new System.Drawing.Size(100, 20);
      this.numericUpDownAzimut.TabIndex = 0;
      this.numericUpDownAzimut.ValueChanged += new System.EventHandler(this.NumericUpDownAzimut_ValueChanged);
      // 
      // buttonOk
      // 
      this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonOk.Location = new System.Drawing.Point(12, 68);
      this.buttonOk.Name = "buttonOk";
      this.buttonOk.Size = new System.Drawing.Size(90, 23);
      this.buttonOk.TabIndex = 1;
      this.buttonOk.Text = "OK";
      this.buttonOk.UseVisualStyleBackColor = true;
      // 
      // buttonCancel
      // 
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Location = new System.Drawing.Point(108, 68);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(90, 23);
      this.buttonCancel.TabIndex = 2;
      this.buttonCancel.Text = "Abbrechen";
      this.buttonCancel.UseVisualStyleBackColor = true;
      // 
      // BplDlgObjektDrehen
      // 
      this.AcceptButton = this.buttonOk;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new System.Drawing.Size(212, 103);
      this.Controls.Add(this.labelObjekt);
      this.Controls.Add(this.labelAzimut);
      this.Controls.Add(this.numericUpDownAzimut);
      this.Controls.Add(this.buttonOk);
      this.Controls.Add(this.buttonCancel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Name = "BplDlgObjektDrehen";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Objekt drehen";
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BplDlgObjektDrehen_FormClosed);
      this.Load += new System.EventHandler(this.BplDlgObjektDrehen_Load);
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAzimut)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Label labelObjekt;
    private System.Windows.Forms.Label labelAzimut;
    private System.Windows.Forms.NumericUpDown numericUpDownAzimut;
    private System.Windows.Forms.Button buttonOk;
    private System.Windows.Forms.Button buttonCancel;
  }
}
