/*
 * A modal dialog for ticking or unticking named entries. The constructor stores an array of
 * name/flag pairs, the Load handler fills a checkbox list view from it, and BplResult reads the
 * list back into a new array in display order. OK and Cancel only set DialogResult, so a caller
 * shows the dialog, checks the result and then calls BplResult. The dialog reads the passed array
 * but never writes to it.
 */
#region Using Directive

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace SoldeVex.Bahnplan
{
    #region BplDlgAuswaehlbareObjektarten

    public class BplDlgAuswaehlbareObjektarten : Form
    {

        #region Private Attributes

        /// <summary>
        /// Pairs handed in by the caller, read only in the Load handler. It must not be null by
        /// then, because Load iterates it directly.
        /// </summary>
        private SoldeVex.Utilities.Pair<string, bool>[] m_pairsOfObjektartnameAuswaehlbar = null;

        private System.Windows.Forms.SplitContainer splitContainerMain;

        private System.Windows.Forms.Button buttonOk;

        private System.Windows.Forms.Button buttonCancel;

        private System.Windows.Forms.ListView listViewMain;

        private System.ComponentModel.IContainer components = null;

        #endregion

        public BplDlgAuswaehlbareObjektarten(SoldeVex.Utilities.Pair<string, bool>[] pairsOfObjektartnameAuswaehlbar)
        {
            // InitializeComponent must run first so that listViewMain exists and the Load handler
            // is attached before the pairs are shown.
            InitializeComponent();

            m_pairsOfObjektartnameAuswaehlbar = pairsOfObjektartnameAuswaehlbar;
        }

        private void BplDlgAuswaehlbareObjektarten_Load(object sender, EventArgs e)
        {
            // Clearing first makes the list hold exactly one item per stored pair.
            listViewMain.Items.Clear();

            foreach(SoldeVex.Utilities.Pair<string, bool> pair in this.m_pairsOfObjektartnameAuswaehlbar)
            {
                ListViewItem item = new ListViewItem(pair.First);
                // The check box mirrors the pair's bool. Duplicate names become separate items.
                item.Checked = pair.Second;
                listViewMain.Items.Add(item);
            }
        }

        /// <summary>
        /// Builds new pairs from the current item texts and check states, in list order. For
        /// example, items "A" (checked) and "B" (unchecked) yield [(A,true),(B,false)]. It ignores
        /// DialogResult.
        /// </summary>
        public SoldeVex.Utilities.Pair<string, bool>[] BplResult()
        {
            List<SoldeVex.Utilities.Pair<string, bool>> pairs = new List<SoldeVex.Utilities.Pair<string, bool>>();
            foreach (ListViewItem item in this.listViewMain.Items)
                pairs.Add(new SoldeVex.Utilities.Pair<string, bool>(item.Text, item.Checked));
            return pairs.ToArray();
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BplDlgAuswaehlbareObjektarten));
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.listViewMain = new System.Windows.Forms.ListView();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).BeginInit();
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.Panel2.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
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
            this.splitContainerMain.Panel1.Controls.Add(this.listViewMain);
            // 
            // splitContainerMain.Panel2
            // 
            this.splitContainerMain.Panel2.Controls.Add(this.buttonOk);
            this.splitContainerMain.Panel2.Controls.Add(this.buttonCancel);
            this.splitContainerMain.Size = new System.Drawing.Size(283, 359);
            this.splitContainerMain.SplitterDistance = 322;
            this.splitContainerMain.TabIndex = 0;
            // 
            // listViewMain
            // 
            this.listViewMain.CheckBoxes = true;
            this.listViewMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewMain.HideSelection = false;
            this.listViewMain.Location = new System.Drawing.Point(0, 0);
            this.listViewMain.Name = "listViewMain";
            this.listViewMain.Size = new System.Drawing.Size(283, 322);
            this.listViewMain.TabIndex = 0;
            this.listViewMain.UseCompatibleStateImageBehavior = false;
            this.listViewMain.View = System.Windows.Forms.View.List;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonOk.Location = new System.Drawing.Point(12, 4);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(90, 23);
            this.buttonOk.TabIndex = 2;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonCancel.Location = new System.Drawing.Point(108, 4);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Abbrechen";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // BplDlgAuswaehlbareObjektarten
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(283, 359);
            this.Controls.Add(this.splitContainerMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BplDlgAuswaehlbareObjektarten";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Auswählbare Objektarten festlegen";
            this.Load += new System.EventHandler(this.BplDlgAuswaehlbareObjektarten_Load);
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).EndInit();
            this.splitContainerMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
    #endregion

} // namespace SoldeVex.Bahnplan
