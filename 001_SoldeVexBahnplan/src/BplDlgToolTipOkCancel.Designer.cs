namespace SoldeVex.Bahnplan
{
  partial class BplDlgToolTipOkCancel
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
      this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
      this.labelText = new System.Windows.Forms.Label();
      this.buttonOk = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.flowLayoutPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // flowLayoutPanel
      // 
      this.flowLayoutPanel.AutoSize = true;
      this.flowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.flowLayoutPanel.Controls.Add(this.labelText);
      this.flowLayoutPanel.Controls.Add(this.buttonOk);
      this.flowLayoutPanel.Controls.Add(this.buttonCancel);
      this.flowLayoutPanel.Location = new System.Drawing.Point(0, 0);
      this.flowLayoutPanel.Name = "flowLayoutPanel";
      this.flowLayoutPanel.Padding = new System.Windows.Forms.Padding(3);
      this.flowLayoutPanel.Size = new System.Drawing.Size(200, 60);
      this.flowLayoutPanel.TabIndex = 0;
      // 
      // labelText
      // 
      this.labelText.AutoSize = true;
      this.labelText.Cursor = System.Windows.Forms.Cursors.SizeAll;
      this.flowLayoutPanel.SetFlowBreak(this.labelText, true);
      this.labelText.Name = "labelText";
      this.labelText.TabIndex = 0;
      this.labelText.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LabelText_MouseDown);
      this.labelText.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LabelText_MouseMove);
      // 
      // buttonOk
      // 
      this.buttonOk.Name = "buttonOk";
      this.buttonOk.Size = new System.Drawing.Size(90, 23);
      this.buttonOk.TabIndex = 1;
      this.buttonOk.Text = "OK";
      this.buttonOk.UseVisualStyleBackColor = true;
      this.buttonOk.Click += new System.EventHandler(this.ButtonOk_Click);
      // 
      // buttonCancel
      // 
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(90, 23);
      this.buttonCancel.TabIndex = 2;
      this.buttonCancel.Text = "Abbrechen";
      this.buttonCancel.UseVisualStyleBackColor = true;
      this.buttonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
      // 
      // BplDlgToolTipOkCancel
      // 
      this.AcceptButton = this.buttonOk;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoSize = true;
      this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.BackColor = System.Drawing.SystemColors.Info;
      this.CancelButton = this.buttonCancel;
      this.Controls.Add(this.flowLayoutPanel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.Name = "BplDlgToolTipOkCancel";
      this.ShowInTaskbar = false;
      this.TextChanged += new System.EventHandler(this.BplDlgToolTipOkCancel_TextChanged);
      this.flowLayoutPanel.ResumeLayout(false);
      this.flowLayoutPanel.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel;
    private System.Windows.Forms.Label labelText;
    private System.Windows.Forms.Button buttonOk;
    private System.Windows.Forms.Button buttonCancel;
  }
}
