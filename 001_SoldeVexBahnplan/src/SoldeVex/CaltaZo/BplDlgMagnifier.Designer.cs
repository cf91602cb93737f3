namespace SoldeVex.CaltaZo
{
    partial class BplDlgMagnifier
    {
        System.Drawing.Point m_position;
        System.Drawing.Size  m_bplDimension;
        System.Drawing.Bitmap m_bitmap = null;
        float m_delta = 2;

        public System.Drawing.Bitmap BplBitmap
        {
            set { m_bitmap = value; }
        }

        public System.Drawing.Point BplPosition 
        {
            set { m_position = value; Invalidate(); }
        }

        public System.Drawing.Size BplDimension
        {
            set {  m_bplDimension = value; }
        }

        public int BplPercentage
        {
            set { if (value > 2) m_delta = 3.7f / value; }
        }

 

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
            this.SuspendLayout();
            // 
            // BplDlgMagnifier
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(270, 270);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BplDlgMagnifier";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.BplDlgMagnifier_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(BplDlgMagnifier_Paint);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
