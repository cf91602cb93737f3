namespace SoldeVex.Bahnplan
{
  partial class BplDlgObjektVerschieben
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
      this.labelX = new System.Windows.Forms.Label();
      this.numericUpDownX = new System.Windows.Forms.NumericUpDown();
      this.labelY = new System.Windows.Forms.Label();
      this.numericUpDownY = new System.Windows.Forms.NumericUpDown();
      this.buttonOk = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.labelObjekte = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownX)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownY)).BeginInit();
      this.SuspendLayout();
      // 
      // labelX
      // 
      this.labelX.AutoSize = true;
      this.labelX.Location = new System.Drawing.Point(12, 15);
      this.labelX.Name = "labelX";
      this.labelX.Text = "ΔX [cm]:";
      // 
      // numericUpDownX
      // 
      this.numericUpDownX.DecimalPlaces = 1;
      this.numericUpDownX.Location = new System.Drawing.Point(80, 12);
      this.numericUpDownX.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
      this.numericUpDownX.Minimum = new decimal(new int[] { 100000, 0, 0, -2147483648 });
      this.numericUpDownX.Name = "numericUpDownX";
      this.numericUpDownX.Size = new System.Drawing.Size(100, 20);
      this.numericUpDownX.TabIndex = 0;
      this.numericUpDownX.ValueChanged += new System.EventHandler(this.NumericUpDown_ValueChanged);
      // 
      // labelY
      // 
      this.labelY.AutoSize = true;
      this.labelY.Location = new System.Drawing.Point(12, 41);
      this.labelY.Name = "labelY";
      this.labelY.Text = "ΔY [cm]:";
      // 
      // numericUpDownY
      // 
      this.numericUpDownY.DecimalPlaces = 1;
      this.numericUpDownY.Location = new System.Drawing.Point(80, 38);
      this.numericUpDownY.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
      this.numericUpDownY.Minimum = new decimal(new int[] { 100000, 0, 0, -2147483648 });
      this.numericUpDownY.Name = "numericUpDownY";
      this.numericUpDownY.Size = new System.Drawing.Size(100, 20);
      this.numericUpDownY.TabIndex = 1;
      this.numericUpDownY.ValueChanged += new System.EventHandler(this.NumericUpDown_ValueChanged);
      // 
      // buttonOk
      // 
      this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonOk.Location = new System.Drawing.Point(200, 10);
      this.buttonOk.Name = "buttonOk";
      this.buttonOk.Size = new System.Drawing.Size(90, 23);
      this.buttonOk.TabIndex = 2;
      this.buttonOk.Text = "OK";
      this.buttonOk.UseVisualStyleBackColor = true;
      // 
      // buttonCancel
      // 
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Location = new System.Drawing.Point(200, 36);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(90, 23);
      this.buttonCancel.TabIndex = 3;
      this.buttonCancel.Text = "Abbrechen";
      this.buttonCancel.UseVisualStyleBackColor = true;
      // 
      // labelObjekte
      // 
      this.labelObjekte.AutoSize = true;
      this.labelObjekte.Location = new System.Drawing.Point(12, 70);
      this.labelObjekte.Name = "labelObjekte";
      // 
      // BplDlgObjektVerschieben
      // 
      this.AcceptButton = this.buttonOk;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoSize = true;
      this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new System.Drawing.Size(302, 90);
      this.Controls.Add(this.labelX);
      this.Controls.Add(this.numericUpDownX);
      this.Controls.Add(this.labelY);
      this.Controls.Add(this.numericUpDownY);
      this.Controls.Add(this.buttonOk);
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.labelObjekte);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Name = "BplDlgObjektVerschieben";
      this.Padding = new System.Windows.Forms.Padding(0, 0, 12, 12);
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Verschieben";
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BplDlgObjektVerschieben_FormClosed);
      this.Load += new System.EventHandler(this.BplDlgObjektVerschieben_Load);
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownX)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownY)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Label labelX;
    private System.Windows.Forms.NumericUpDown numericUpDownX;
    private System.Windows.Forms.Label labelY;
    private System.Windows.Forms.NumericUpDown numericUpDownY;
    private System.Windows.Forms.Button buttonOk;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Label labelObjekte;
  }
}
