namespace SoldeVex.Bahnplan {
    partial class BplDlgBildtypEditor {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region MV-Events

        /// <summary>
        /// Bildpunkte wurden geändert
        /// </summary>
        public event BplEventHandler BplOnEvent = null;

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing ) {
            if ( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BplDlgBildtypEditor));
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.splitContainerBildtyp = new System.Windows.Forms.SplitContainer();
            this.labelBildTyp = new System.Windows.Forms.Label();
            this.labelBildTypLabel = new System.Windows.Forms.Label();
            this.splitContainerBild = new System.Windows.Forms.SplitContainer();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.panelBildpunkte = new System.Windows.Forms.Panel();
            this.numericUpDownX0 = new System.Windows.Forms.NumericUpDown();
            this.labelPunkt4 = new System.Windows.Forms.Label();
            this.numericUpDownY0 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownY4 = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.numericUpDownX4 = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.labelPunkt3 = new System.Windows.Forms.Label();
            this.labelPunkt0 = new System.Windows.Forms.Label();
            this.numericUpDownY3 = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.numericUpDownX3 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownX1 = new System.Windows.Forms.NumericUpDown();
            this.labelPunkt2 = new System.Windows.Forms.Label();
            this.numericUpDownY1 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownY2 = new System.Windows.Forms.NumericUpDown();
            this.labelPunkt1 = new System.Windows.Forms.Label();
            this.numericUpDownX2 = new System.Windows.Forms.NumericUpDown();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).BeginInit();
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.Panel2.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerBildtyp)).BeginInit();
            this.splitContainerBildtyp.Panel1.SuspendLayout();
            this.splitContainerBildtyp.Panel2.SuspendLayout();
            this.splitContainerBildtyp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerBild)).BeginInit();
            this.splitContainerBild.Panel1.SuspendLayout();
            this.splitContainerBild.Panel2.SuspendLayout();
            this.splitContainerBild.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.panelBildpunkte.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownX0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownY0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownY4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownX4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownY3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownX3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownX1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownY1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownY2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownX2)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerMain
            // 
            this.splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainerMain.IsSplitterFixed = true;
            this.splitContainerMain.Location = new System.Drawing.Point(0, 0);
            this.splitContainerMain.Name = "splitContainerMain";
            this.splitContainerMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerMain.Panel1
            // 
            this.splitContainerMain.Panel1.Controls.Add(this.splitContainerBildtyp);
            // 
            // splitContainerMain.Panel2
            // 
            this.splitContainerMain.Panel2.Controls.Add(this.buttonOk);
            this.splitContainerMain.Panel2.Controls.Add(this.buttonCancel);
            this.splitContainerMain.Size = new System.Drawing.Size(406, 253);
            this.splitContainerMain.SplitterDistance = 215;
            this.splitContainerMain.TabIndex = 0;
            // 
            // splitContainerBildtyp
            // 
            this.splitContainerBildtyp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerBildtyp.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerBildtyp.IsSplitterFixed = true;
            this.splitContainerBildtyp.Location = new System.Drawing.Point(0, 0);
            this.splitContainerBildtyp.Name = "splitContainerBildtyp";
            this.splitContainerBildtyp.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerBildtyp.Panel1
            // 
            this.splitContainerBildtyp.Panel1.Controls.Add(this.labelBildTyp);
            this.splitContainerBildtyp.Panel1.Controls.Add(this.labelBildTypLabel);
            this.splitContainerBildtyp.Panel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // splitContainerBildtyp.Panel2
            // 
            this.splitContainerBildtyp.Panel2.Controls.Add(this.splitContainerBild);
            this.splitContainerBildtyp.Size = new System.Drawing.Size(406, 215);
            this.splitContainerBildtyp.SplitterDistance = 35;
            this.splitContainerBildtyp.TabIndex = 0;
            // 
            // labelBildTyp
            // 
            this.labelBildTyp.AutoSize = true;
            this.labelBildTyp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelBildTyp.Location = new System.Drawing.Point(147, 9);
            this.labelBildTyp.Name = "labelBildTyp";
            this.labelBildTyp.Size = new System.Drawing.Size(82, 15);
            this.labelBildTyp.TabIndex = 1;
            this.labelBildTyp.Text = "24242 DKW";
            // 
            // labelBildTypLabel
            // 
            this.labelBildTypLabel.AutoSize = true;
            this.labelBildTypLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelBildTypLabel.Location = new System.Drawing.Point(12, 11);
            this.labelBildTypLabel.Name = "labelBildTypLabel";
            this.labelBildTypLabel.Size = new System.Drawing.Size(129, 13);
            this.labelBildTypLabel.TabIndex = 0;
            this.labelBildTypLabel.Text = "Bildpunkte ändern für Typ";
            // 
            // splitContainerBild
            // 
            this.splitContainerBild.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerBild.Location = new System.Drawing.Point(0, 0);
            this.splitContainerBild.Margin = new System.Windows.Forms.Padding(10);
            this.splitContainerBild.Name = "splitContainerBild";
            // 
            // splitContainerBild.Panel1
            // 
            this.splitContainerBild.Panel1.Controls.Add(this.pictureBox);
            this.splitContainerBild.Panel1.Padding = new System.Windows.Forms.Padding(5);
            // 
            // splitContainerBild.Panel2
            // 
            this.splitContainerBild.Panel2.Controls.Add(this.panelBildpunkte);
            this.splitContainerBild.Size = new System.Drawing.Size(406, 176);
            this.splitContainerBild.SplitterDistance = 161;
            this.splitContainerBild.TabIndex = 0;
            // 
            // pictureBox
            // 
            this.pictureBox.BackColor = System.Drawing.SystemColors.Control;
            this.pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox.InitialImage = null;
            this.pictureBox.Location = new System.Drawing.Point(5, 5);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(151, 166);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox.TabIndex = 0;
            this.pictureBox.TabStop = false;
            // 
            // panelBildpunkte
            // 
            this.panelBildpunkte.Controls.Add(this.numericUpDownX0);
            this.panelBildpunkte.Controls.Add(this.labelPunkt4);
            this.panelBildpunkte.Controls.Add(this.numericUpDownY0);
            this.panelBildpunkte.Controls.Add(this.numericUpDownY4);
            this.panelBildpunkte.Controls.Add(this.label1);
            this.panelBildpunkte.Controls.Add(this.numericUpDownX4);
            this.panelBildpunkte.Controls.Add(this.label2);
            this.panelBildpunkte.Controls.Add(this.labelPunkt3);
            this.panelBildpunkte.Controls.Add(this.labelPunkt0);
            this.panelBildpunkte.Controls.Add(this.numericUpDownY3);
            this.panelBildpunkte.Controls.Add(this.label4);
            this.panelBildpunkte.Controls.Add(this.numericUpDownX3);
            this.panelBildpunkte.Controls.Add(this.numericUpDownX1);
            this.panelBildpunkte.Controls.Add(this.labelPunkt2);
            this.panelBildpunkte.Controls.Add(this.numericUpDownY1);
            this.panelBildpunkte.Controls.Add(this.numericUpDownY2);
            this.panelBildpunkte.Controls.Add(this.labelPunkt1);
            this.panelBildpunkte.Controls.Add(this.numericUpDownX2);
            this.panelBildpunkte.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBildpunkte.Location = new System.Drawing.Point(0, 0);
            this.panelBildpunkte.Name = "panelBildpunkte";
            this.panelBildpunkte.Size = new System.Drawing.Size(241, 176);
            this.panelBildpunkte.TabIndex = 0;
            // 
            // numericUpDownX0
            // 
            this.numericUpDownX0.DecimalPlaces = 1;
            this.numericUpDownX0.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numericUpDownX0.Location = new System.Drawing.Point(93, 38);
            this.numericUpDownX0.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numericUpDownX0.Name = "numericUpDownX0";
            this.numericUpDownX0.Size = new System.Drawing.Size(65, 20);
            this.numericUpDownX0.TabIndex = 4;
            this.numericUpDownX0.ValueChanged += new System.EventHandler(this.NumericUpDown_ValueChanged);
            // 
            // labelPunkt4
            // 
            this.labelPunkt4.AutoSize = true;
            this.labelPunkt4.Location = new System.Drawing.Point(9, 144);
            this.labelPunkt4.Name = "labelPunkt4";
            this.labelPunkt4.Size = new System.Drawing.Size(14, 13);
            this.labelPunkt4.TabIndex = 15;
            this.labelPunkt4.Text = "X";
            // 
            // numericUpDownY0
            // 
            this.numericUpDownY0.DecimalPlaces = 1;
            this.numericUpDownY0.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numericUpDownY0.Location = new System.Drawing.Point(164, 38);
            this.numericUpDownY0.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numericUpDownY0.Name = "numericUpDownY0";
            this.numericUpDownY0.Size = new System.Drawing.Size(65, 20);
            this.numericUpDownY0.TabIndex = 5;
            this.numericUpDownY0.ValueChanged += new System.EventHandler(this.NumericUpDown_ValueChanged);
            // 
            // numericUpDownY4
            // 
            this.numericUpDownY4.DecimalPlaces = 1;
            this.numericUpDownY4.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numericUpDownY4.Location = new System.Drawing.Point(164, 142);
            this.numericUpDownY4.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numericUpDownY4.Name = "numericUpDownY4";
            this.numericUpDownY4.Size = new System.Drawing.Size(65, 20);
            this.numericUpDownY4.TabIndex = 17;
            this.numericUpDownY4.ValueChanged += new System.EventHandler(this.NumericUpDown_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(100, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(34, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "X [px]";
            // 
            // numericUpDownX4
            // 
            this.numericUpDownX4.DecimalPlaces = 1;
            this.numericUpDownX4.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numericUpDownX4.Location = new System.Drawing.Point(93, 142);
            this.numericUpDownX4.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numericUpDownX4.Name = "numericUpDownX4";
            this.numericUpDownX4.Size = new System.Drawing.Size(65, 20);
            this.numericUpDownX4.TabIndex = 16;
            this.numericUpDownX4.ValueChanged += new System.EventHandler(this.NumericUpDown_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(176, 14);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Y [px]";
            // 
            // labelPunkt3
            // 
            this.labelPunkt3.AutoSize = true;
            this.labelPunkt3.Location = new System.Drawing.Point(9, 118);
            this.labelPunkt3.Name = "labelPunkt3";
            this.labelPunkt3.Size = new System.Drawing.Size(14, 13);
            this.labelPunkt3.TabIndex = 12;
            this.labelPunkt3.Text = "X";
            // 
            // labelPunkt0
            // 
            this.labelPunkt0.AutoSize = true;
            this.labelPunkt0.Location = new System.Drawing.Point(9, 40);
            this.labelPunkt0.Name = "labelPunkt0";
            this.labelPunkt0.Size = new System.Drawing.Size(14, 13);
            this.labelPunkt0.TabIndex = 3;
            this.labelPunkt0.Text = "X";
            // 
            // numericUpDownY3
            // 
            this.numericUpDownY3.DecimalPlaces = 1;
            this.numericUpDownY3.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numericUpDownY3.Location = new System.Drawing.Point(164, 116);
            this.numericUpDownY3.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numericUpDownY3.Name = "numericUpDownY3";
            this.numericUpDownY3.Size = new System.Drawing.Size(65, 20);
            this.numericUpDownY3.TabIndex = 14;
            this.numericUpDownY3.ValueChanged += new System.EventHandler(this.NumericUpDown_ValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(9, 14);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(47, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Punktart";
            // 
            // numericUpDownX3
            // 
            this.numericUpDownX3.DecimalPlaces = 1;
            this.numericUpDownX3.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numericUpDownX3.Location = new System.Drawing.Point(93, 116);
            this.numericUpDownX3.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numericUpDownX3.Name = "numericUpDownX3";
            this.numericUpDownX3.Size = new System.Drawing.Size(65, 20);
            this.numericUpDownX3.TabIndex = 13;
            this.numericUpDownX3.ValueChanged += new System.EventHandler(this.NumericUpDown_ValueChanged);
            // 
            // numericUpDownX1
            // 
            this.numericUpDownX1.DecimalPlaces = 1;
            this.numericUpDownX1.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numericUpDownX1.Location = new System.Drawing.Point(93, 64);
            this.numericUpDownX1.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numericUpDownX1.Name = "numericUpDownX1";
            this.numericUpDownX1.Size = new System.Drawing.Size(65, 20);
            this.numericUpDownX1.TabIndex = 7;
            this.numericUpDownX1.ValueChanged += new System.EventHandler(this.NumericUpDown_ValueChanged);
            // 
            // labelPunkt2
            // 
            this.labelPunkt2.AutoSize = true;
            this.labelPunkt2.Location = new System.Drawing.Point(9, 92);
            this.labelPunkt2.Name = "labelPunkt2";
            this.labelPunkt2.Size = new System.Drawing.Size(14, 13);
            this.labelPunkt2.TabIndex = 9;
            this.labelPunkt2.Text = "X";
            // 
            // numericUpDownY1
            // 
            this.numericUpDownY1.DecimalPlaces = 1;
            this.numericUpDownY1.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numericUpDownY1.Location = new System.Drawing.Point(164, 64);
            this.numericUpDownY1.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numericUpDownY1.Name = "numericUpDownY1";
            this.numericUpDownY1.Size = new System.Drawing.Size(65, 20);
            this.numericUpDownY1.TabIndex = 8;
            this.numericUpDownY1.ValueChanged += new System.EventHandler(this.NumericUpDown_ValueChanged);
            // 
            // numericUpDownY2
            // 
            this.numericUpDownY2.DecimalPlaces = 1;
            this.numericUpDownY2.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numericUpDownY2.Location = new System.Drawing.Point(164, 90);
            this.numericUpDownY2.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numericUpDownY2.Name = "numericUpDownY2";
            this.numericUpDownY2.Size = new System.Drawing.Size(65, 20);
            this.numericUpDownY2.TabIndex = 11;
            this.numericUpDownY2.ValueChanged += new System.EventHandler(this.NumericUpDown_ValueChanged);
            // 
            // labelPunkt1
            // 
            this.labelPunkt1.AutoSize = true;
            this.labelPunkt1.Location = new System.Drawing.Point(9, 66);
            this.labelPunkt1.Name = "labelPunkt1";
            this.labelPunkt1.Size = new System.Drawing.Size(14, 13);
            this.labelPunkt1.TabIndex = 6;
            this.labelPunkt1.Text = "X";
            // 
            // numericUpDownX2
            // 
            this.numericUpDownX2.DecimalPlaces = 1;
            this.numericUpDownX2.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numericUpDownX2.Location = new System.Drawing.Point(93, 90);
            this.numericUpDownX2.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numericUpDownX2.Name = "numericUpDownX2";
            this.numericUpDownX2.Size = new System.Drawing.Size(65, 20);
            this.numericUpDownX2.TabIndex = 10;
            this.numericUpDownX2.ValueChanged += new System.EventHandler(this.NumericUpDown_ValueChanged);
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonOk.Location = new System.Drawing.Point(110, 6);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(90, 23);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonCancel.Location = new System.Drawing.Point(206, 6);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Abbrechen";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // BplDlgBildtypEditor
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(406, 253);
            this.Controls.Add(this.splitContainerMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BplDlgBildtypEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Bildpunkte des zugehörigen Bildes ändern";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BplDlgBildtypEditor_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BplDlgBildtypEditor_FormClosed);
            this.Load += new System.EventHandler(this.BplDlgBildtypEditor_Load);
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).EndInit();
            this.splitContainerMain.ResumeLayout(false);
            this.splitContainerBildtyp.Panel1.ResumeLayout(false);
            this.splitContainerBildtyp.Panel1.PerformLayout();
            this.splitContainerBildtyp.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerBildtyp)).EndInit();
            this.splitContainerBildtyp.ResumeLayout(false);
            this.splitContainerBild.Panel1.ResumeLayout(false);
            this.splitContainerBild.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerBild)).EndInit();
            this.splitContainerBild.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.panelBildpunkte.ResumeLayout(false);
            this.panelBildpunkte.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownX0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownY0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownY4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownX4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownY3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownX3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownX1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownY1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownY2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownX2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.SplitContainer splitContainerMain;
        private System.Windows.Forms.SplitContainer splitContainerBildtyp;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.SplitContainer splitContainerBild;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labelPunkt0;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numericUpDownY0;
        private System.Windows.Forms.NumericUpDown numericUpDownX0;
        private System.Windows.Forms.Label labelPunkt1;
        private System.Windows.Forms.NumericUpDown numericUpDownY1;
        private System.Windows.Forms.NumericUpDown numericUpDownX1;
        private System.Windows.Forms.Label labelPunkt4;
        private System.Windows.Forms.NumericUpDown numericUpDownY4;
        private System.Windows.Forms.NumericUpDown numericUpDownX4;
        private System.Windows.Forms.Label labelPunkt3;
        private System.Windows.Forms.NumericUpDown numericUpDownY3;
        private System.Windows.Forms.NumericUpDown numericUpDownX3;
        private System.Windows.Forms.Label labelPunkt2;
        private System.Windows.Forms.NumericUpDown numericUpDownY2;
        private System.Windows.Forms.NumericUpDown numericUpDownX2;
        private System.Windows.Forms.Panel panelBildpunkte;
        private System.Windows.Forms.PictureBox pictureBox;
        private System.Windows.Forms.Label labelBildTypLabel;
        private System.Windows.Forms.Label labelBildTyp;
    }
}
