namespace SoldeVex.Bahnplan
{
  partial class BplDlgMessungen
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
      this.listViewMessungen = new System.Windows.Forms.ListView();
      this.buttonLöschen = new System.Windows.Forms.Button();
      this.buttonOk = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // listViewMessungen
      // 
      this.listViewMessungen.CheckBoxes = true;
      this.listViewMessungen.HideSelection = false;
      this.listViewMessungen.Location = new System.Drawing.Point(12, 12);
      this.listViewMessungen.Name = "listViewMessungen";
      this.listViewMessungen.Size = new System.Drawing.Size(282, 200);
      this.listViewMessungen.TabIndex = 0;
      this.listViewMessungen.UseCompatibleStateImageBehavior = false;
      this.listViewMessungen.View = System.Windows.Forms.View.List;
      // 
      // buttonLöschen
      // 
      this.buttonLöschen.Location = new System.Drawing.Point(12, 220);
      this.buttonLöschen.Name = "buttonLöschen";
      this.buttonLöschen.Size = new System.Drawing.Size(90, 23);
      this.buttonLöschen.TabIndex = 1;
      this.buttonLöschen.Text = "Löschen";
      this.buttonLöschen.UseVisualStyleBackColor = true;
      this.buttonLöschen.Click += new System.EventHandler(this.ButtonLöschen_Click);
      // 
      // buttonOk
      // 
      this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonOk.Location = new System.Drawing.Point(108, 220);
      this.buttonOk.Name = "buttonOk";
      this.buttonOk.Size = new System.Drawing.Size(90, 23);
      this.buttonOk.TabIndex = 2;
      this.buttonOk.Text = "OK";
      this.buttonOk.UseVisualStyleBackColor = true;
      // 
      // buttonCancel
      // 
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Location = new System.Drawing.Point(204, 220);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(90, 23);
      this.buttonCancel.TabIndex = 3;
      this.buttonCancel.Text = "Abbrechen";
      this.buttonCancel.UseVisualStyleBackColor = true;
      // 
      // BplDlgMessungen
      // 
      this.AcceptButton = this.buttonOk;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new System.Drawing.Size(306, 255);
      this.Controls.Add(this.listViewMessungen);
      this.Controls.Add(this.buttonLöschen);
      this.Controls.Add(this.buttonOk);
      this.Controls.Add(this.buttonCancel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Name = "BplDlgMessungen";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Messungen verwalten";
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BplDlgMessungen_FormClosed);
      this.Load += new System.EventHandler(this.BplDlgMessungen_Load);
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.ListView listViewMessungen;
    private System.Windows.Forms.Button buttonLöschen;
    private System.Windows.Forms.Button buttonOk;
    private System.Windows.Forms.Button buttonCancel;
  }
}
