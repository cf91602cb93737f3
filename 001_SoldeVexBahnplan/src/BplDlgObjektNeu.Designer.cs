namespace SoldeVex.Bahnplan
{
  partial class BplDlgObjektNeu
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
      this.labelObjektname = new System.Windows.Forms.Label();
      this.textBoxObjektname = new System.Windows.Forms.TextBox();
      this.labelObjektteilname = new System.Windows.Forms.Label();
      this.textBoxObjektteilname = new System.Windows.Forms.TextBox();
      this.labelObjektart = new System.Windows.Forms.Label();
      this.comboBoxObjektart = new System.Windows.Forms.ComboBox();
      this.radioButtonLinienzug = new System.Windows.Forms.RadioButton();
      this.radioButtonKreis = new System.Windows.Forms.RadioButton();
      this.labelRadius = new System.Windows.Forms.Label();
      this.numericUpDownRadius = new System.Windows.Forms.NumericUpDown();
      this.buttonOk = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRadius)).BeginInit();
      this.SuspendLayout();
      // 
      // labelObjektname
      // 
      this.labelObjektname.AutoSize = true;
      this.labelObjektname.Location = new System.Drawing.Point(12, 15);
      this.labelObjektname.Name = "labelObjektname";
      this.labelObjektname.Text = "Objektname:";
      // 
      // textBoxObjektname
      // 
      this.textBoxObjektname.Location = new System.Drawing.Point(110, 12);
      this.textBoxObjektname.Name = "textBoxObjektname";
      this.textBoxObjektname.Size = new System.Drawing.Size(200, 20);
      this.textBoxObjektname.TabIndex = 0;
      // 
      // labelObjektteilname
      // 
      this.labelObjektteilname.AutoSize = true;
      this.labelObjektteilname.Location = new System.Drawing.Point(12, 41);
      this.labelObjektteilname.Name = "labelObjektteilname";
      this.labelObjektteilname.Text = "Objektteilname:";
      // 
      // textBoxObjektteilname
      // 
      this.textBoxObjektteilname.Location = new System.Drawing.Point(110, 38);
      this.textBoxObjektteilname.Name = "textBoxObjektteilname";
      this.textBoxObjektteilname.Size = new System.Drawing.Size(200, 20);
      this.textBoxObjektteilname.TabIndex = 1;
      // 
      // labelObjektart
      // 
      this.labelObjektart.AutoSize = true;
      this.labelObjektart.Location = new System.Drawing.Point(12, 67);
      this.labelObjektart.Name = "labelObjektart";
      this.labelObjektart.Text = "Objektart:";
      // 
      // comboBoxObjektart
      // 
      this.comboBoxObjektart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxObjektart.Location = new System.Drawing.Point(110, 64);
      this.comboBoxObjektart.Name = "comboBoxObjektart";
      this.comboBoxObjektart.Size = new System.Drawing.Size(200, 21);
      this.comboBoxObjektart.TabIndex = 2;
      // 
      // radioButtonLinienzug
      // 
      this.radioButtonLinienzug.AutoSize = true;
      this.radioButtonLinienzug.Checked = true;
      this.radioButtonLinienzug.Location = new System.Drawing.Point(110, 91);
      this.radioButtonLinienzug.Name = "radioButtonLinienzug";
      this.radioButtonLinienzug.TabIndex = 3;
      this.radioButtonLinienzug.TabStop = true;
      this.radioButtonLinienzug.Text = "Linienzug";
      // 
      // radioButtonKreis
      // 
      this.radioButtonKreis.AutoSize = true;
      this.radioButtonKreis.Location = new System.Drawing.Point(210, 91);
      this.radioButtonKreis.Name = "radioButtonKreis";
      this.radioButtonKreis.TabIndex = 4;
      this.radioButtonKreis.Text = "Kreis";
      this.radioButtonKreis.CheckedChanged += new System.EventHandler(this.RadioButtonKreis_CheckedChanged);
      // 
      // labelRadius
      // 
      this.labelRadius.AutoSize = true;
      this.labelRadius.Location = new System.Drawing.Point(12, 119);
      this.labelRadius.Name = "labelRadius";
      this.labelRadius.Text = "Radius [m]:";
      // 
      // numericUpDownRadius
      // 
      this.numericUpDownRadius.DecimalPlaces = 3;
      this.numericUpDownRadius.Enabled = false;
      this.numericUpDownRadius.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
      this.numericUpDownRadius.Location = new System.Drawing.Point(110, 117);
      this.numericUpDownRadius.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
      this.numericUpDownRadius.Minimum = new decimal(new int[] { 1, 0, 0, 196608 });
      this.numericUpDownRadius.Name = "numericUpDownRadius";
      this.numericUpDownRadius.Size = new System.Drawing.Size(100, 20);
      this.numericUpDownRadius.TabIndex = 5;
      this.numericUpDownRadius.Value = new decimal(new int[] { 5, 0, 0, 65536 });
      // 
      // buttonOk
      // 
      this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonOk.Location = new System.Drawing.Point(110, 152);
      this.buttonOk.Name = "buttonOk";
      this.buttonOk.Size = new System.Drawing.Size(90, 23);
      this.buttonOk.TabIndex = 6;
      this.buttonOk.Text = "OK";
      this.buttonOk.UseVisualStyleBackColor = true;
      // 
      // buttonCancel
      // 
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Location = new System.Drawing.Point(210, 152);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(90, 23);
      this.buttonCancel.TabIndex = 7;
      this.buttonCancel.Text = "Abbrechen";
      this.buttonCancel.UseVisualStyleBackColor = true;
      // 
      // BplDlgObjektNeu
      // 
      this.AcceptButton = this.buttonOk;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new System.Drawing.Size(322, 187);
      this.Controls.Add(this.labelObjektname);
      this.Controls.Add(this.textBoxObjektname);
      this.Controls.Add(this.labelObjektteilname);
      this.Controls.Add(this.textBoxObjektteilname);
      this.Controls.Add(this.labelObjektart);
      this.Controls.Add(this.comboBoxObjektart);
      this.Controls.Add(this.radioButtonLinienzug);
      this.Controls.Add(this.radioButtonKreis);
      this.Controls.Add(this.labelRadius);
      this.Controls.Add(this.numericUpDownRadius);
      this.Controls.Add(this.buttonOk);
      this.Controls.Add(this.buttonCancel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Name = "BplDlgObjektNeu";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Neues Objekt";
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BplDlgObjektNeu_FormClosed);
      this.Load += new System.EventHandler(this.BplDlgObjektNeu_Load);
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRadius)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Label labelObjektname;
    private System.Windows.Forms.TextBox textBoxObjektname;
    private System.Windows.Forms.Label labelObjektteilname;
    private System.Windows.Forms.TextBox textBoxObjektteilname;
    private System.Windows.Forms.Label labelObjektart;
    private System.Windows.Forms.ComboBox comboBoxObjektart;
    private System.Windows.Forms.RadioButton radioButtonLinienzug;
    private System.Windows.Forms.RadioButton radioButtonKreis;
    private System.Windows.Forms.Label labelRadius;
    private System.Windows.Forms.NumericUpDown numericUpDownRadius;
    private System.Windows.Forms.Button buttonOk;
    private System.Windows.Forms.Button buttonCancel;
  }
}
