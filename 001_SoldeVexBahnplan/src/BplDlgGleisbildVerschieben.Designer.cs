namespace SoldeVex.Bahnplan
{
  partial class BplDlgGleisbildVerschieben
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
      this.labelH = new System.Windows.Forms.Label();
      this.numericUpDownH = new System.Windows.Forms.NumericUpDown();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownX)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownY)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownH)).BeginInit();
      this.SuspendLayout();
      // 
      // labelX
      // 
      this.labelX.AutoSize = true;
      this.labelX.Location = new System.Drawing.Point(12, 15);
      this.labelX.Name = "labelX";
      this.labelX.Text = "X [cm]:";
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
      this.labelY.Text = "Y [cm]:";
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
      this.buttonOk.TabIndex = 3;
      this.buttonOk.Text = "OK";
      this.buttonOk.UseVisualStyleBackColor = true;
      // 
      // buttonCancel
      // 
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Location = new System.Drawing.Point(200, 36);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(90, 23);
      this.buttonCancel.TabIndex = 4;
      this.buttonCancel.Text = "Abbrechen";
      this.buttonCancel.UseVisualStyleBackColor = true;
      // 
      // labelH
      // 
      this.labelH.AutoSize = true;
      this.labelH.Location = new System.Drawing.Point(12, 67);
      this.labelH.Name = "labelH";
      this.labelH.Text = "H [cm]:";
      // 
      // numericUpDownH
      // 
      this.numericUpDownH.DecimalPlaces = 1;
      this.numericUpDownH.Location = new System.Drawing.Point(80, 64);
      this.numericUpDownH.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
      this.numericUpDownH.Minimum = new decimal(new int[] { 100000, 0, 0, -2147483648 });
      this.numericUpDownH.Name = "numericUpDownH";
      this.numericUpDownH.Size = new System.Drawing.Size(100, 20);
      this.numericUpDownH.TabIndex = 2;
      // 
      // BplDlgGleisbildVerschieben
      // 
      this.AcceptButton = this.buttonOk;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new System.Drawing.Size(302, 96);
      this.Controls.Add(this.labelX);
      this.Controls.Add(this.numericUpDownX);
      this.Controls.Add(this.labelY);
      this.Controls.Add(this.numericUpDownY);
      this.Controls.Add(this.buttonOk);
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.labelH);
      this.Controls.Add(this.numericUpDownH);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Name = "BplDlgGleisbildVerschieben";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Gleisbild verschieben";
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BplDlgGleisbildVerschieben_FormClosed);
      this.Load += new System.EventHandler(this.BplDlgGleisbildVerschieben_Load);
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownX)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownY)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownH)).EndInit();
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
    private System.Windows.Forms.Label labelH;
    private System.Windows.Forms.NumericUpDown numericUpDownH;
  }
}
