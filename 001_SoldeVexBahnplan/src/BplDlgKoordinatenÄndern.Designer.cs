namespace SoldeVex.Bahnplan
{
  partial class BplDlgKoordinatenÄndern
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
      this.buttonPrevious = new System.Windows.Forms.Button();
      this.buttonNext = new System.Windows.Forms.Button();
      this.buttonZielpunkt = new System.Windows.Forms.Button();
      this.buttonOk = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownX)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownY)).BeginInit();
      this.SuspendLayout();
      // 
      // labelX
      // 
      this.labelX.AutoSize = true;
      this.labelX.Location = new System.Drawing.Point(12, 15);
      this.labelX.Name = "labelX";
      this.labelX.Text = "X [m]:";
      // 
      // numericUpDownX
      // 
      this.numericUpDownX.DecimalPlaces = 3;
      this.numericUpDownX.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
      this.numericUpDownX.Location = new System.Drawing.Point(60, 12);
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
      this.labelY.Text = "Y [m]:";
      // 
      // numericUpDownY
      // 
      this.numericUpDownY.DecimalPlaces = 3;
      this.numericUpDownY.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
      this.numericUpDownY.Location = new System.Drawing.Point(60, 38);
      this.numericUpDownY.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
      this.numericUpDownY.Minimum = new decimal(new int[] { 100000, 0, 0, -2147483648 });
      this.numericUpDownY.Name = "numericUpDownY";
      this.numericUpDownY.Size = new System.Drawing.Size(100, 20);
      this.numericUpDownY.TabIndex = 1;
      this.numericUpDownY.ValueChanged += new System.EventHandler(this.NumericUpDown_ValueChanged);
      // 
      // buttonPrevious
      // 
      this.buttonPrevious.Location = new System.Drawing.Point(176, 10);
      this.buttonPrevious.Name = "buttonPrevious";
      this.buttonPrevious.Size = new System.Drawing.Size(40, 23);
      this.buttonPrevious.TabIndex = 2;
      this.buttonPrevious.Text = "<";
      this.buttonPrevious.UseVisualStyleBackColor = true;
      this.buttonPrevious.Click += new System.EventHandler(this.ButtonBlättern_Click);
      // 
      // buttonNext
      // 
      this.buttonNext.Location = new System.Drawing.Point(222, 10);
      this.buttonNext.Name = "buttonNext";
      this.buttonNext.Size = new System.Drawing.Size(40, 23);
      this.buttonNext.TabIndex = 3;
      this.buttonNext.Text = ">";
      this.buttonNext.UseVisualStyleBackColor = true;
      this.buttonNext.Click += new System.EventHandler(this.ButtonBlättern_Click);
      // 
      // buttonZielpunkt
      // 
      this.buttonZielpunkt.Location = new System.Drawing.Point(176, 36);
      this.buttonZielpunkt.Name = "buttonZielpunkt";
      this.buttonZielpunkt.Size = new System.Drawing.Size(86, 23);
      this.buttonZielpunkt.TabIndex = 4;
      this.buttonZielpunkt.Text = "Zielpunkt";
      this.buttonZielpunkt.UseVisualStyleBackColor = true;
      this.buttonZielpunkt.Click += new System.EventHandler(this.ButtonZielpunkt_Click);
      // 
      // buttonOk
      // 
      this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonOk.Location = new System.Drawing.Point(12, 72);
      this.buttonOk.Name = "buttonOk";
      this.buttonOk.Size = new System.Drawing.Size(90, 23);
      this.buttonOk.TabIndex = 5;
      this.buttonOk.Text = "OK";
      this.buttonOk.UseVisualStyleBackColor = true;
      // 
      // buttonCancel
      // 
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Location = new System.Drawing.Point(108, 72);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(90, 23);
      this.buttonCancel.TabIndex = 6;
      this.buttonCancel.Text = "Abbrechen";
      this.buttonCancel.UseVisualStyleBackColor = true;
      // 
      // BplDlgKoordinatenÄndern
      // 
      this.AcceptButton = this.buttonOk;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new System.Drawing.Size(274, 107);
      this.Controls.Add(this.labelX);
      this.Controls.Add(this.numericUpDownX);
      this.Controls.Add(this.labelY);
      this.Controls.Add(this.numericUpDownY);
      this.Controls.Add(this.buttonPrevious);
      this.Controls.Add(this.buttonNext);
      this.Controls.Add(this.buttonZielpunkt);
      this.Controls.Add(this.buttonOk);
      this.Controls.Add(this.buttonCancel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Name = "BplDlgKoordinatenÄndern";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Koordinaten ändern";
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BplDlgKoordinatenÄndern_FormClosed);
      this.Load += new System.EventHandler(this.BplDlgKoordinatenÄndern_Load);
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
    private System.Windows.Forms.Button buttonPrevious;
    private System.Windows.Forms.Button buttonNext;
    private System.Windows.Forms.Button buttonZielpunkt;
    private System.Windows.Forms.Button buttonOk;
    private System.Windows.Forms.Button buttonCancel;
  }
}
