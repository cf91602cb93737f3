/*
 * A modal options dialog for the track plan. It copies display settings from a BplOptionen into
 * its controls on Load, and BplUpdateOptionen copies the edited control values into whatever
 * options object is passed in. The caller sets BplOptionen and RegistryEntry before the form
 * loads; without BplOptionen the controls keep their designer defaults. The configuration path and
 * the open-on-startup flag do not go through BplOptionen: they are read from
 * Bahnplan.RegistryEntry on Load and written back there on OK, but only if they changed. The last
 * selected tab is remembered through RegistryEntry, and the hidden object kinds are picked in a
 * second dialog that offers only names not yet listed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using SoldeVex.Utilities;
using SoldeVex.Windows.Utilities;

namespace SoldeVex.Bahnplan
{
	public partial class BplDlgOptionen
		: Form, IExtendedChild
	{
		#region Constants

		private const string c_regRoot = @"Optionen\Dialog\";
		/// <summary>
		/// Registry value name for the last selected tab: it is read in Load and written with the
		/// tab's Name on every close, whatever the dialog result.
		/// </summary>
		private const string c_regTab = @"Optionen\Dialog\Tab";

		#endregion

		#region Member variables

		/// <summary>
		/// Optional store for the tab selection; while it is null, the tab is neither restored nor
		/// saved.
		/// </summary>
		private RegistryEntry m_registryEntry = null;
		/// <summary>
		/// Used only to pick the title suffix in the constructor.
		/// </summary>
		private string m_destination;
		/// <summary>
		/// Source of the initial control values; the dialog never writes to it, since edited values
		/// leave only through BplUpdateOptionen.
		/// </summary>
		private BplOptionen m_bplOptionen;
		/// <summary>
		/// Snapshot of the path taken at Load, so that FormClosed writes the registry only when the
		/// text box differs from it.
		/// </summary>
		private string m_bahnplanConfigPath;
		/// <summary>
		/// Snapshot of the checkbox state taken at Load, compared in FormClosed the same way as the
		/// path.
		/// </summary>
		private bool m_fOpenFileOnStartup = false;

		#endregion


		#region Construction and Destruction

		public BplDlgOptionen(
			string			destination)
		{
			InitializeComponent();

			m_destination = destination;
			// Only the exact string "Screen" gives the screen suffix; any other value, null
			// included, gives the printer suffix.
			this.Text += (m_destination == "Screen") ? " für den Bildschirm" : " für den Drucker";
		}

		#endregion


		#region Properties

		/// <summary>
		/// Write-only; it must be set before Load, because the values are read only once, inside
		/// the Load handler.
		/// </summary>
		public BplOptionen BplOptionen
		{
			set
			{
				m_bplOptionen = value;
			}
		}

		public RegistryEntry RegistryEntry
		{
            set { m_registryEntry = value; }
        }

        #endregion

        /// <summary>
        /// Reads every setting straight from the controls, so it gives the edited state at any
        /// time, even after a cancel. The path and the startup flag are not part of it.
        /// </summary>
        public void BplUpdateOptionen(
            BplOptionen     optionen)
        {
            // The factors are parsed from the DomainUpDown Text, which holds strings such as "0.5"
            // in invariant notation, the same form that Load writes.
            optionen.Linienfaktor                   = Str.ToFloat(domainLinienfaktor.Text);
            optionen.SchriftfaktorGleisnummern      = Str.ToFloat(domainSchriftfaktorGleisnummern.Text);
            optionen.SchriftfaktorObjekte           = Str.ToFloat(domainSchriftfaktorObjekte.Text);
   
            optionen.GleiseSchriftSerifen           = radioButtonGleiseSchriftSerifen.Checked;
            optionen.GleiseSchriftSize              = (int)numericUpDownGleiseSchriftSize.Value;
            optionen.ObjekteSchriftSerifen          = radioButtonObjekteSchriftSerifen.Checked;
            optionen.ObjekteSchriftSize             = (int)numericUpDownObjekteSchriftSize.Value;
            optionen.ObjektteileSchriftSize         = (int)numericUpDownObjektteileSchriftSize.Value;

            optionen.GleisAlsBildAnzeigenAb         = (int)numericUpDownGleisAlsBildAnzeigenAb.Value;
            optionen.GleisnummernAnzeigenAb         = (int)numericUpDownGleisnummernAnzeigenAb.Value;
            optionen.GleisnummernZusatzAb           = (int)numericUpDownGleiszusatzAnzeigenAb.Value;
            optionen.GleisnummernKurznameBis        = (int)numericUpDownGleiseKurznameBis.Value;
            optionen.GleistangenteAnzeigenAb        = (int)numericUpDownGleistangentenAnzeigenAb.Value;

            optionen.ObjektnamenAnzeigen            = checkBoxObjektnamenAnzeigen.Checked;
            optionen.ObjektnamenAnzeigenAb          = (int)numericUpDownObjektnamenAnzeigenAb.Value;
            optionen.ObjektteilnamenAnzeigen        = checkBoxObjektteilnamenAnzeigen.Checked;
            optionen.ObjektteilnamenAnzeigenAb      = (int)numericUpDownObjektteilnamenAnzeigenAb.Value;
            optionen.ObjektpunkteAnzeigen           = checkBoxObjektpunkteAnzeigen.Checked;
            optionen.ObjektpunkteAnzeigenAb         = (int)numericUpDownObjektpunkteAnzeigenAb.Value;

            optionen.BemaßungAnzeigen               = checkBoxBemaßungAnzeigen.Checked;                     // MaßeAnzeigenAb
            optionen.BemaßungAnzeigenAb             = (int)numericUpDownMaßeAnzeigenAb.Value;

            List<string> list = new List<string>();
            foreach (string name in listBoxObjektarten.Items)
                list.Add(name);
            // An empty list is stored as null, not as an empty array; otherwise the names keep the
            // list box order.
            optionen.ObjektartenNichtAnzeigen       = listBoxObjektarten.Items.Count == 0 ? null : list.ToArray();
        }

		#region Event handling

		private void BplDlgOptionen_Load(object sender, System.EventArgs e)
		{
			if (m_registryEntry != null)
			{
				// GetValue defaults to null and the result goes through Str.ToNull, so a missing
				// value skips the restore and leaves the designer's first tab (Allgemein/Global).
				string		selectedTab = Str.ToNull(m_registryEntry.GetValue(c_regTab, null));

				if (selectedTab != null)
				{
					foreach (TabPage tabPage in tabControl.TabPages)
					{
						// Tabs are matched by control Name, such as "tabPageObjekte", not by
						// caption, which matches what FormClosed stores.
						if (tabPage.Name == selectedTab)
						{
							tabControl.SelectedTab = tabPage;
							break;
						}
					}
				}
			}

           if (m_bplOptionen != null)
            {
                // These two values come from Bahnplan.RegistryEntry, not m_registryEntry, and are
                // read only when BplOptionen was set; otherwise the snapshots stay null and false.
                textBoxBahnplanConfigPath.Text          = m_bahnplanConfigPath = BplOptionen.GetBahnplanConfigPath(Bahnplan.RegistryEntry);
                checkBoxOpenFileOnStartup.Checked       = m_fOpenFileOnStartup = BplOptionen.GetOpenFileOnStartup(Bahnplan.RegistryEntry, false);

                // The factor is formatted to one decimal with a dot, and a trailing ".0" is
                // removed so that it matches the item strings: 2f gives "2.0" and then "2", 0.5f
                // stays "0.5".
                string      faktorText                  = String.Format(CultureInfo.InvariantCulture, "{0:F1}", m_bplOptionen.Linienfaktor);
                domainLinienfaktor.SelectedItem         = faktorText.Replace(".0", null);
               
                faktorText                              = String.Format(CultureInfo.InvariantCulture, "{0:F1}", m_bplOptionen.SchriftfaktorGleisnummern);
                domainSchriftfaktorGleisnummern.SelectedItem
                                                        = faktorText.Replace(".0", null);
               
                faktorText                              = String.Format(CultureInfo.InvariantCulture, "{0:F1}", m_bplOptionen.SchriftfaktorObjekte);
                domainSchriftfaktorObjekte.SelectedItem = faktorText.Replace(".0", null);
               
                // Both radio buttons are set explicitly so that the pair reflects the stored
                // value, whatever the designer's checked default (Ohne Serifen).
                radioButtonGleiseSchriftSerifen.Checked = m_bplOptionen.GleiseSchriftSerifen;
                radioButtonGleiseSchriftOhneSerifen.Checked
                                                        = !m_bplOptionen.GleiseSchriftSerifen;
                // NumericUpDown throws ArgumentOutOfRangeException for values outside its range,
                // which the designer sets to 6..50 for font sizes and 1..50 for the scale
                // thresholds, so the stored options must lie within these ranges.
                numericUpDownGleiseSchriftSize.Value    = m_bplOptionen.GleiseSchriftSize;
                radioButtonObjekteSchriftSerifen.Checked= m_bplOptionen.ObjekteSchriftSerifen;
                radioButtonObjekteSchriftOhneSerifen.Checked
                                                        = !m_bplOptionen.ObjekteSchriftSerifen;
                numericUpDownObjekteSchriftSize.Value   = m_bplOptionen.ObjekteSchriftSize;
                numericUpDownObjektteileSchriftSize.Value= m_bplOptionen.ObjektteileSchriftSize;

                numericUpDownGleisAlsBildAnzeigenAb.Value
                                                        = m_bplOptionen.GleisAlsBildAnzeigenAb;
                numericUpDownGleisnummernAnzeigenAb.Value
                                                        = m_bplOptionen.GleisnummernAnzeigenAb;
                numericUpDownGleiszusatzAnzeigenAb.Value= m_bplOptionen.GleisnummernZusatzAb;
                numericUpDownGleiseKurznameBis.Value    = m_bplOptionen.GleisnummernKurznameBis;
                numericUpDownGleistangentenAnzeigenAb.Value
                                                        = m_bplOptionen.GleistangenteAnzeigenAb;
                checkBoxObjektnamenAnzeigen.Checked     = m_bplOptionen.ObjektnamenAnzeigen;
                numericUpDownObjektnamenAnzeigenAb.Value
                                                        = m_bplOptionen.ObjektnamenAnzeigenAb;
                checkBoxObjektteilnamenAnzeigen.Checked = m_bplOptionen.ObjektteilnamenAnzeigen;
                numericUpDownObjektteilnamenAnzeigenAb.Value
                                                        = m_bplOptionen.ObjektteilnamenAnzeigenAb;
                checkBoxObjektpunkteAnzeigen.Checked    = m_bplOptionen.ObjektpunkteAnzeigen;
                numericUpDownObjektpunkteAnzeigenAb.Value
                                                        = m_bplOptionen.ObjektpunkteAnzeigenAb;
                checkBoxBemaßungAnzeigen.Checked        = m_bplOptionen.BemaßungAnzeigen;
                numericUpDownMaßeAnzeigenAb.Value       = m_bplOptionen.BemaßungAnzeigenAb;

                // AddRange appends to the list, which the designer leaves empty, so a null array
                // simply leaves it empty.
                if (m_bplOptionen.ObjektartenNichtAnzeigen != null)
                    listBoxObjektarten.Items.AddRange(m_bplOptionen.ObjektartenNichtAnzeigen);
            }
            // Runs after all controls are filled, so that the enabled states match the loaded
            // values and the current list selection.
            EnableControls();
            EnableObjektartControls();
        }

		private void BplDlgOptionen_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
		}

		private void BplDlgOptionen_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			// The registry writes here happen only for OK; the tab write below happens for any
			// result.
			if (DialogResult == DialogResult.OK)
			{
				// Compares against the snapshot from Load, so a path that was not changed is not
				// written again.
				if (m_bahnplanConfigPath != textBoxBahnplanConfigPath.Text)
					BplOptionen.SetBahnplanConfigPath(Bahnplan.RegistryEntry, textBoxBahnplanConfigPath.Text);
                if (m_fOpenFileOnStartup != checkBoxOpenFileOnStartup.Checked)
                    BplOptionen.SetOpenFileOnStartup(Bahnplan.RegistryEntry, checkBoxOpenFileOnStartup.Checked);
            }
			if (m_registryEntry != null)
				m_registryEntry.SetValue(c_regTab, tabControl.SelectedTab.Name);
		}

		private void ButtonOpen_Click(object sender, System.EventArgs e)
		{
			// The chooser starts at the current path; a chosen folder counts as a user edit.
			using (FolderBrowserDialog dlg = new FolderBrowserDialog())
			{
				// The folder chooser opens at whatever text is in the box, even if it was typed by
				// hand.
				dlg.SelectedPath = textBoxBahnplanConfigPath.Text;
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					textBoxBahnplanConfigPath.Text = dlg.SelectedPath;
					// TextBoxBahnplanConfigPath_TextChanged reacts only while the box has focus,
					// which it lacks when the text is set here, so the refresh is called directly.
					EnableControls();
				}
			}
		}

		private void TextBoxBahnplanConfigPath_TextChanged(object sender, System.EventArgs e)
		{
			// Only a focused control counts, so the programmatic value changes made during Load do
			// not trigger a refresh.
			if ((sender as Control).Focused)
				EnableControls();
		}

		private void CheckBoxGleisbilderAnzeigen_CheckedChanged(object sender, System.EventArgs e)
		{
			if ((sender as Control).Focused)
				EnableControls();
		}

		private void ListBoxObjektarten_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if ((sender as Control).Focused)
			{
				EnableControls();
				EnableObjektartControls();
			}
		}

		private void ButtonObjektartAdd_Click(object sender, System.EventArgs e)
		{
			// Starts from the full list of names and removes each entry already in the list box,
			// so the chooser offers only the names not yet hidden; List.Remove drops one
			// occurrence per entry.
			List<string>					namensliste = new List<string>(BplObjektartname.GetNamensliste());
			foreach (string str in listBoxObjektarten.Items)
				namensliste.Remove(str);

			Pair<string, bool>[]			auswaehlbareObjektarten = new Pair<string, bool>[namensliste.Count];
			for (int i=0; i<namensliste.Count; ++i)
				auswaehlbareObjektarten[i] = new Pair<string, bool>(namensliste[i], false);

			BplDlgAuswaehlbareObjektarten		dialog = new BplDlgAuswaehlbareObjektarten(auswaehlbareObjektarten);
			dialog.Text = "Objektarten, die nicht angezeigt werden";
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				foreach (Pair<string, bool> pair in dialog.BplResult())
				{
					if (pair.Second)
						listBoxObjektarten.Items.Add(pair.First);
				}
			}
			// A form shown with ShowDialog is not disposed when it closes, so it is disposed
			// explicitly here.
			dialog.Dispose();
			EnableObjektartControls();
		}

		private void ButtonObjektartRemove_Click(object sender, System.EventArgs e)
		{
			// With no selection the index is -1, so nothing is removed; the button state is
			// refreshed in either case.
			if (listBoxObjektarten.SelectedIndex != -1)
				listBoxObjektarten.Items.RemoveAt(listBoxObjektarten.SelectedIndex);
			EnableObjektartControls();
		}

        private void EnableObjektartControls()
        {
            // Remove is enabled only while a list entry is selected.
            buttonObjektartRemove.Enabled = (listBoxObjektarten.SelectedIndex != -1);
        }

		private void EnableControls()
		{			
        }

        #endregion
        #region Element deallocation

        /// <exclude />
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				// components holds the designer-created non-control components; the controls
				// themselves are disposed by base.Dispose through the form's control tree.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #endregion
        #region Windows Form Designer generated code

        private SplitContainer splitContainerMain;
        private Button buttonOk;
        private Button buttonCancel;
        private TabControl tabControl;
        private TabPage tabPageGleise;
        private TabPage tabPageObjekte;
        private NumericUpDown numericUpDownGleisAlsBildAnzeigenAb;
        private Label label2;
        private Button buttonObjektartRemove;
        private Button buttonObjektartAdd;
        private ListBox listBoxObjektarten;
        private GroupBox groupBoxScale;
        private CheckBox checkBoxObjektteilnamenAnzeigen;
        private CheckBox checkBoxObjektnamenAnzeigen;
        private NumericUpDown numericUpDownObjektteilnamenAnzeigenAb;
        private NumericUpDown numericUpDownObjektnamenAnzeigenAb;
        private CheckBox checkBoxObjektpunkteAnzeigen;
        private NumericUpDown numericUpDownObjektpunkteAnzeigenAb;
        private TabPage tabPageGlobal;
        private CheckBox checkBoxOpenFileOnStartup;
        private GroupBox groupBoxObjektarten;
        private GroupBox groupBoxFonts;
        private RadioButton radioButtonObjekteSchriftOhneSerifen;
        private RadioButton radioButtonObjekteSchriftSerifen;
        private NumericUpDown numericUpDownObjektteileSchriftSize;
        private NumericUpDown numericUpDownObjekteSchriftSize;
        private Label labelObjektteile;
        private Label labelObjekte;
        private GroupBox groupBox1;
        private NumericUpDown numericUpDownGleiseSchriftSize;
        private Label labelGleise;
        private RadioButton radioButtonGleiseSchriftOhneSerifen;
        private RadioButton radioButtonGleiseSchriftSerifen;
        private Label label1;
        private Button buttonOpen;
        private TextBox textBoxBahnplanConfigPath;
        private Label label4;
        private Label label3;
        private Label label7;
        private Label label6;
        private Label label5;
        private GroupBox groupBoxGleiseAnzeigen;
        private NumericUpDown numericUpDownGleiszusatzAnzeigenAb;
        private Label label8;
        private NumericUpDown numericUpDownGleistangentenAnzeigenAb;
        private NumericUpDown numericUpDownGleiseKurznameBis;
        private Label label12;
        private Label label22;
        private Label label14;
        private TabPage tabPagePrint;
        private GroupBox groupBoxFaktoren;
        /// <summary>
        /// These three spinners hold the factor strings from "10" down to "0.1", and Load must
        /// produce exactly these strings for an entry to match.
        /// </summary>
        private DomainUpDown domainSchriftfaktorObjekte;
        private DomainUpDown domainSchriftfaktorGleisnummern;
        private DomainUpDown domainLinienfaktor;
        private Label label21;
        private Label labelSymbolgröße;
        private Label labelLinienstärke;
        private NumericUpDown numericUpDownGleisnummernAnzeigenAb;
        private Label label9;
        private Label label10;
        private CheckBox checkBoxBemaßungAnzeigen;
        private NumericUpDown numericUpDownMaßeAnzeigenAb;
        /// <summary>
        /// Container for the non-control components, released in Dispose.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BplDlgOptionen));
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageGlobal = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonOpen = new System.Windows.Forms.Button();
            this.textBoxBahnplanConfigPath = new System.Windows.Forms.TextBox();
            this.checkBoxOpenFileOnStartup = new System.Windows.Forms.CheckBox();
            this.tabPageGleise = new System.Windows.Forms.TabPage();
            this.groupBoxGleiseAnzeigen = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.numericUpDownGleistangentenAnzeigenAb = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownGleiseKurznameBis = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.numericUpDownGleisnummernAnzeigenAb = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownGleiszusatzAnzeigenAb = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownGleisAlsBildAnzeigenAb = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.numericUpDownGleiseSchriftSize = new System.Windows.Forms.NumericUpDown();
            this.labelGleise = new System.Windows.Forms.Label();
            this.radioButtonGleiseSchriftOhneSerifen = new System.Windows.Forms.RadioButton();
            this.radioButtonGleiseSchriftSerifen = new System.Windows.Forms.RadioButton();
            this.tabPageObjekte = new System.Windows.Forms.TabPage();
            this.groupBoxFonts = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.numericUpDownObjektteileSchriftSize = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownObjekteSchriftSize = new System.Windows.Forms.NumericUpDown();
            this.labelObjektteile = new System.Windows.Forms.Label();
            this.labelObjekte = new System.Windows.Forms.Label();
            this.radioButtonObjekteSchriftOhneSerifen = new System.Windows.Forms.RadioButton();
            this.radioButtonObjekteSchriftSerifen = new System.Windows.Forms.RadioButton();
            this.groupBoxObjektarten = new System.Windows.Forms.GroupBox();
            this.listBoxObjektarten = new System.Windows.Forms.ListBox();
            this.buttonObjektartAdd = new System.Windows.Forms.Button();
            this.buttonObjektartRemove = new System.Windows.Forms.Button();
            this.groupBoxScale = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.checkBoxObjektteilnamenAnzeigen = new System.Windows.Forms.CheckBox();
            this.checkBoxObjektnamenAnzeigen = new System.Windows.Forms.CheckBox();
            this.numericUpDownObjektteilnamenAnzeigenAb = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownObjektnamenAnzeigenAb = new System.Windows.Forms.NumericUpDown();
            this.checkBoxObjektpunkteAnzeigen = new System.Windows.Forms.CheckBox();
            this.numericUpDownObjektpunkteAnzeigenAb = new System.Windows.Forms.NumericUpDown();
            this.tabPagePrint = new System.Windows.Forms.TabPage();
            this.groupBoxFaktoren = new System.Windows.Forms.GroupBox();
            this.domainSchriftfaktorObjekte = new System.Windows.Forms.DomainUpDown();
            this.domainSchriftfaktorGleisnummern = new System.Windows.Forms.DomainUpDown();
            this.domainLinienfaktor = new System.Windows.Forms.DomainUpDown();
            this.label21 = new System.Windows.Forms.Label();
            this.labelSymbolgröße = new System.Windows.Forms.Label();
            this.labelLinienstärke = new System.Windows.Forms.Label();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.checkBoxBemaßungAnzeigen = new System.Windows.Forms.CheckBox();
            this.numericUpDownMaßeAnzeigenAb = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).BeginInit();
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.Panel2.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPageGlobal.SuspendLayout();
            this.tabPageGleise.SuspendLayout();
            this.groupBoxGleiseAnzeigen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGleistangentenAnzeigenAb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGleiseKurznameBis)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGleisnummernAnzeigenAb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGleiszusatzAnzeigenAb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGleisAlsBildAnzeigenAb)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGleiseSchriftSize)).BeginInit();
            this.tabPageObjekte.SuspendLayout();
            this.groupBoxFonts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownObjektteileSchriftSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownObjekteSchriftSize)).BeginInit();
            this.groupBoxObjektarten.SuspendLayout();
            this.groupBoxScale.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownObjektteilnamenAnzeigenAb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownObjektnamenAnzeigenAb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownObjektpunkteAnzeigenAb)).BeginInit();
            this.tabPagePrint.SuspendLayout();
            this.groupBoxFaktoren.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaßeAnzeigenAb)).BeginInit();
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
            this.splitContainerMain.Panel1.Controls.Add(this.tabControl);
            // 
            // splitContainerMain.Panel2
            // 
            this.splitContainerMain.Panel2.Controls.Add(this.buttonOk);
            this.splitContainerMain.Panel2.Controls.Add(this.buttonCancel);
            this.splitContainerMain.Size = new System.Drawing.Size(516, 244);
            this.splitContainerMain.SplitterDistance = 206;
            this.splitContainerMain.TabIndex = 0;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageGlobal);
            this.tabControl.Controls.Add(this.tabPageGleise);
            this.tabControl.Controls.Add(this.tabPageObjekte);
            this.tabControl.Controls.Add(this.tabPagePrint);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(516, 206);
            this.tabControl.TabIndex = 0;
            // 
            // tabPageGlobal
            // 
            this.tabPageGlobal.Controls.Add(this.label1);
            this.tabPageGlobal.Controls.Add(this.buttonOpen);
            this.tabPageGlobal.Controls.Add(this.textBoxBahnplanConfigPath);
            this.tabPageGlobal.Controls.Add(this.checkBoxOpenFileOnStartup);
            this.tabPageGlobal.Location = new System.Drawing.Point(4, 22);
            this.tabPageGlobal.Name = "tabPageGlobal";
            this.tabPageGlobal.Size = new System.Drawing.Size(508, 160);
            this.tabPageGlobal.TabIndex = 2;
            this.tabPageGlobal.Text = "Allgemein/Global";
            this.tabPageGlobal.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(198, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "&Pfad zu den Dateien der Gleisparameter:";
            // 
            // buttonOpen
            // 
            this.buttonOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOpen.Image = global::SoldeVex.Bahnplan.Properties.Resources.BplFileOpen;
            this.buttonOpen.Location = new System.Drawing.Point(470, 26);
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.Size = new System.Drawing.Size(31, 23);
            this.buttonOpen.TabIndex = 2;
            this.buttonOpen.UseVisualStyleBackColor = true;
            this.buttonOpen.Click += new System.EventHandler(this.ButtonOpen_Click);
            // 
            // textBoxBahnplanConfigPath
            // 
            this.textBoxBahnplanConfigPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxBahnplanConfigPath.Location = new System.Drawing.Point(7, 28);
            this.textBoxBahnplanConfigPath.Name = "textBoxBahnplanConfigPath";
            this.textBoxBahnplanConfigPath.Size = new System.Drawing.Size(457, 20);
            this.textBoxBahnplanConfigPath.TabIndex = 1;
            this.textBoxBahnplanConfigPath.TextChanged += new System.EventHandler(this.TextBoxBahnplanConfigPath_TextChanged);
            // 
            // checkBoxOpenFileOnStartup
            // 
            this.checkBoxOpenFileOnStartup.AutoSize = true;
            this.checkBoxOpenFileOnStartup.Location = new System.Drawing.Point(8, 55);
            this.checkBoxOpenFileOnStartup.Name = "checkBoxOpenFileOnStartup";
            this.checkBoxOpenFileOnStartup.Size = new System.Drawing.Size(272, 17);
            this.checkBoxOpenFileOnStartup.TabIndex = 3;
            this.checkBoxOpenFileOnStartup.Text = "&Öffne die zuletzt geladene Datei beim Programmstart";
            this.checkBoxOpenFileOnStartup.UseVisualStyleBackColor = true;
            // 
            // tabPageGleise
            // 
            this.tabPageGleise.Controls.Add(this.groupBoxGleiseAnzeigen);
            this.tabPageGleise.Controls.Add(this.groupBox1);
            this.tabPageGleise.Location = new System.Drawing.Point(4, 22);
            this.tabPageGleise.Name = "tabPageGleise";
            this.tabPageGleise.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageGleise.Size = new System.Drawing.Size(508, 180);
            this.tabPageGleise.TabIndex = 0;
            this.tabPageGleise.Text = "Gleise";
            this.tabPageGleise.UseVisualStyleBackColor = true;
            // 
            // groupBoxGleiseAnzeigen
            // 
            this.groupBoxGleiseAnzeigen.Controls.Add(this.label9);
            this.groupBoxGleiseAnzeigen.Controls.Add(this.numericUpDownGleistangentenAnzeigenAb);
            this.groupBoxGleiseAnzeigen.Controls.Add(this.numericUpDownGleiseKurznameBis);
            this.groupBoxGleiseAnzeigen.Controls.Add(this.label12);
            this.groupBoxGleiseAnzeigen.Controls.Add(this.label22);
            this.groupBoxGleiseAnzeigen.Controls.Add(this.label14);
            this.groupBoxGleiseAnzeigen.Controls.Add(this.label2);
            this.groupBoxGleiseAnzeigen.Controls.Add(this.numericUpDownGleisnummernAnzeigenAb);
            this.groupBoxGleiseAnzeigen.Controls.Add(this.numericUpDownGleiszusatzAnzeigenAb);
            this.groupBoxGleiseAnzeigen.Controls.Add(this.numericUpDownGleisAlsBildAnzeigenAb);
            this.groupBoxGleiseAnzeigen.Controls.Add(this.label8);
            this.groupBoxGleiseAnzeigen.Location = new System.Drawing.Point(6, 6);
            this.groupBoxGleiseAnzeigen.Name = "groupBoxGleiseAnzeigen";
            this.groupBoxGleiseAnzeigen.Size = new System.Drawing.Size(494, 94);
            this.groupBoxGleiseAnzeigen.TabIndex = 0;
            this.groupBoxGleiseAnzeigen.TabStop = false;
            this.groupBoxGleiseAnzeigen.Text = "Anzeigen";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(48, 18);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(103, 13);
            this.label9.TabIndex = 9;
            this.label9.Text = "Gleis&nummern ab  1:";
            // 
            // numericUpDownGleistangentenAnzeigenAb
            // 
            this.numericUpDownGleistangentenAnzeigenAb.Location = new System.Drawing.Point(357, 41);
            this.numericUpDownGleistangentenAnzeigenAb.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDownGleistangentenAnzeigenAb.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownGleistangentenAnzeigenAb.Name = "numericUpDownGleistangentenAnzeigenAb";
            this.numericUpDownGleistangentenAnzeigenAb.Size = new System.Drawing.Size(40, 20);
            this.numericUpDownGleistangentenAnzeigenAb.TabIndex = 8;
            this.numericUpDownGleistangentenAnzeigenAb.Value = new decimal(new int[] {
            7,
            0,
            0,
            0});
            // 
            // numericUpDownGleiseKurznameBis
            // 
            this.numericUpDownGleiseKurznameBis.Location = new System.Drawing.Point(157, 41);
            this.numericUpDownGleiseKurznameBis.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDownGleiseKurznameBis.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownGleiseKurznameBis.Name = "numericUpDownGleiseKurznameBis";
            this.numericUpDownGleiseKurznameBis.Size = new System.Drawing.Size(40, 20);
            this.numericUpDownGleiseKurznameBis.TabIndex = 6;
            this.numericUpDownGleiseKurznameBis.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(116, 43);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(0, 13);
            this.label12.TabIndex = 5;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(242, 43);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(109, 13);
            this.label22.TabIndex = 7;
            this.label22.Text = "Gleis&tangenten bis  1:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(61, 43);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(91, 13);
            this.label14.TabIndex = 4;
            this.label14.Text = "&Kurznamen bis  1:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 68);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(144, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Gleis als &Bild darstellen ab  1:";
            // 
            // numericUpDownGleisnummernAnzeigenAb
            // 
            this.numericUpDownGleisnummernAnzeigenAb.Location = new System.Drawing.Point(157, 16);
            this.numericUpDownGleisnummernAnzeigenAb.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDownGleisnummernAnzeigenAb.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownGleisnummernAnzeigenAb.Name = "numericUpDownGleisnummernAnzeigenAb";
            this.numericUpDownGleisnummernAnzeigenAb.Size = new System.Drawing.Size(40, 20);
            this.numericUpDownGleisnummernAnzeigenAb.TabIndex = 3;
            this.numericUpDownGleisnummernAnzeigenAb.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            // 
            // numericUpDownGleiszusatzAnzeigenAb
            // 
            this.numericUpDownGleiszusatzAnzeigenAb.Location = new System.Drawing.Point(357, 16);
            this.numericUpDownGleiszusatzAnzeigenAb.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDownGleiszusatzAnzeigenAb.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownGleiszusatzAnzeigenAb.Name = "numericUpDownGleiszusatzAnzeigenAb";
            this.numericUpDownGleiszusatzAnzeigenAb.Size = new System.Drawing.Size(40, 20);
            this.numericUpDownGleiszusatzAnzeigenAb.TabIndex = 3;
            this.numericUpDownGleiszusatzAnzeigenAb.Value = new decimal(new int[] {
            7,
            0,
            0,
            0});
            // 
            // numericUpDownGleisAlsBildAnzeigenAb
            // 
            this.numericUpDownGleisAlsBildAnzeigenAb.Location = new System.Drawing.Point(157, 66);
            this.numericUpDownGleisAlsBildAnzeigenAb.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDownGleisAlsBildAnzeigenAb.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownGleisAlsBildAnzeigenAb.Name = "numericUpDownGleisAlsBildAnzeigenAb";
            this.numericUpDownGleisAlsBildAnzeigenAb.Size = new System.Drawing.Size(40, 20);
            this.numericUpDownGleisAlsBildAnzeigenAb.TabIndex = 1;
            this.numericUpDownGleisAlsBildAnzeigenAb.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(261, 18);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(90, 13);
            this.label8.TabIndex = 2;
            this.label8.Text = "Gleis&zusatz ab  1:";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.numericUpDownGleiseSchriftSize);
            this.groupBox1.Controls.Add(this.labelGleise);
            this.groupBox1.Controls.Add(this.radioButtonGleiseSchriftOhneSerifen);
            this.groupBox1.Controls.Add(this.radioButtonGleiseSchriftSerifen);
            this.groupBox1.Location = new System.Drawing.Point(6, 106);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(494, 50);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Schrift und Schriftgrößen";
            // 
            // numericUpDownGleiseSchriftSize
            // 
            this.numericUpDownGleiseSchriftSize.Location = new System.Drawing.Point(291, 20);
            this.numericUpDownGleiseSchriftSize.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDownGleiseSchriftSize.Minimum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.numericUpDownGleiseSchriftSize.Name = "numericUpDownGleiseSchriftSize";
            this.numericUpDownGleiseSchriftSize.Size = new System.Drawing.Size(42, 20);
            this.numericUpDownGleiseSchriftSize.TabIndex = 3;
            this.numericUpDownGleiseSchriftSize.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // labelGleise
            // 
            this.labelGleise.AutoSize = true;
            this.labelGleise.Location = new System.Drawing.Point(209, 22);
            this.labelGleise.Name = "labelGleise";
            this.labelGleise.Size = new System.Drawing.Size(76, 13);
            this.labelGleise.TabIndex = 2;
            this.labelGleise.Text = "&Gleisnummern:";
            // 
            // radioButtonGleiseSchriftOhneSerifen
            // 
            this.radioButtonGleiseSchriftOhneSerifen.AutoSize = true;
            this.radioButtonGleiseSchriftOhneSerifen.Checked = true;
            this.radioButtonGleiseSchriftOhneSerifen.Location = new System.Drawing.Point(91, 20);
            this.radioButtonGleiseSchriftOhneSerifen.Name = "radioButtonGleiseSchriftOhneSerifen";
            this.radioButtonGleiseSchriftOhneSerifen.Size = new System.Drawing.Size(87, 17);
            this.radioButtonGleiseSchriftOhneSerifen.TabIndex = 1;
            this.radioButtonGleiseSchriftOhneSerifen.TabStop = true;
            this.radioButtonGleiseSchriftOhneSerifen.Text = "&Ohne Serifen";
            this.radioButtonGleiseSchriftOhneSerifen.UseVisualStyleBackColor = true;
            // 
            // radioButtonGleiseSchriftSerifen
            // 
            this.radioButtonGleiseSchriftSerifen.AutoSize = true;
            this.radioButtonGleiseSchriftSerifen.Location = new System.Drawing.Point(10, 20);
            this.radioButtonGleiseSchriftSerifen.Name = "radioButtonGleiseSchriftSerifen";
            this.radioButtonGleiseSchriftSerifen.Size = new System.Drawing.Size(75, 17);
            this.radioButtonGleiseSchriftSerifen.TabIndex = 0;
            this.radioButtonGleiseSchriftSerifen.Text = "&Mit Serifen";
            this.radioButtonGleiseSchriftSerifen.UseVisualStyleBackColor = true;
            // 
            // tabPageObjekte
            // 
            this.tabPageObjekte.Controls.Add(this.groupBoxFonts);
            this.tabPageObjekte.Controls.Add(this.groupBoxObjektarten);
            this.tabPageObjekte.Controls.Add(this.groupBoxScale);
            this.tabPageObjekte.Location = new System.Drawing.Point(4, 22);
            this.tabPageObjekte.Name = "tabPageObjekte";
            this.tabPageObjekte.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageObjekte.Size = new System.Drawing.Size(508, 180);
            this.tabPageObjekte.TabIndex = 1;
            this.tabPageObjekte.Text = "Objekte";
            this.tabPageObjekte.UseVisualStyleBackColor = true;
            // 
            // groupBoxFonts
            // 
            this.groupBoxFonts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxFonts.Controls.Add(this.label4);
            this.groupBoxFonts.Controls.Add(this.label3);
            this.groupBoxFonts.Controls.Add(this.numericUpDownObjektteileSchriftSize);
            this.groupBoxFonts.Controls.Add(this.numericUpDownObjekteSchriftSize);
            this.groupBoxFonts.Controls.Add(this.labelObjektteile);
            this.groupBoxFonts.Controls.Add(this.labelObjekte);
            this.groupBoxFonts.Controls.Add(this.radioButtonObjekteSchriftOhneSerifen);
            this.groupBoxFonts.Controls.Add(this.radioButtonObjekteSchriftSerifen);
            this.groupBoxFonts.Location = new System.Drawing.Point(6, 127);
            this.groupBoxFonts.Name = "groupBoxFonts";
            this.groupBoxFonts.Size = new System.Drawing.Size(494, 48);
            this.groupBoxFonts.TabIndex = 0;
            this.groupBoxFonts.TabStop = false;
            this.groupBoxFonts.Text = "Schrift und Schriftgrößen";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(456, 24);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(21, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "pts";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(308, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(21, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "pts";
            // 
            // numericUpDownObjektteileSchriftSize
            // 
            this.numericUpDownObjektteileSchriftSize.Location = new System.Drawing.Point(408, 22);
            this.numericUpDownObjektteileSchriftSize.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDownObjektteileSchriftSize.Minimum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.numericUpDownObjektteileSchriftSize.Name = "numericUpDownObjektteileSchriftSize";
            this.numericUpDownObjektteileSchriftSize.Size = new System.Drawing.Size(42, 20);
            this.numericUpDownObjektteileSchriftSize.TabIndex = 6;
            this.numericUpDownObjektteileSchriftSize.Value = new decimal(new int[] {
            7,
            0,
            0,
            0});
            // 
            // numericUpDownObjekteSchriftSize
            // 
            this.numericUpDownObjekteSchriftSize.Location = new System.Drawing.Point(260, 22);
            this.numericUpDownObjekteSchriftSize.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDownObjekteSchriftSize.Minimum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.numericUpDownObjekteSchriftSize.Name = "numericUpDownObjekteSchriftSize";
            this.numericUpDownObjekteSchriftSize.Size = new System.Drawing.Size(42, 20);
            this.numericUpDownObjekteSchriftSize.TabIndex = 3;
            this.numericUpDownObjekteSchriftSize.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // labelObjektteile
            // 
            this.labelObjektteile.AutoSize = true;
            this.labelObjektteile.Location = new System.Drawing.Point(345, 24);
            this.labelObjektteile.Name = "labelObjektteile";
            this.labelObjektteile.Size = new System.Drawing.Size(57, 13);
            this.labelObjektteile.TabIndex = 5;
            this.labelObjektteile.Text = "Ob&jektteile";
            // 
            // labelObjekte
            // 
            this.labelObjekte.AutoSize = true;
            this.labelObjekte.Location = new System.Drawing.Point(210, 24);
            this.labelObjekte.Name = "labelObjekte";
            this.labelObjekte.Size = new System.Drawing.Size(44, 13);
            this.labelObjekte.TabIndex = 2;
            this.labelObjekte.Text = "&Objekte";
            // 
            // radioButtonObjekteSchriftOhneSerifen
            // 
            this.radioButtonObjekteSchriftOhneSerifen.AutoSize = true;
            this.radioButtonObjekteSchriftOhneSerifen.Checked = true;
            this.radioButtonObjekteSchriftOhneSerifen.Location = new System.Drawing.Point(91, 22);
            this.radioButtonObjekteSchriftOhneSerifen.Name = "radioButtonObjekteSchriftOhneSerifen";
            this.radioButtonObjekteSchriftOhneSerifen.Size = new System.Drawing.Size(87, 17);
            this.radioButtonObjekteSchriftOhneSerifen.TabIndex = 1;
            this.radioButtonObjekteSchriftOhneSerifen.TabStop = true;
            this.radioButtonObjekteSchriftOhneSerifen.Text = "&Ohne Serifen";
            this.radioButtonObjekteSchriftOhneSerifen.UseVisualStyleBackColor = true;
            // 
            // radioButtonObjekteSchriftSerifen
            // 
            this.radioButtonObjekteSchriftSerifen.AutoSize = true;
            this.radioButtonObjekteSchriftSerifen.Location = new System.Drawing.Point(10, 22);
            this.radioButtonObjekteSchriftSerifen.Name = "radioButtonObjekteSchriftSerifen";
            this.radioButtonObjekteSchriftSerifen.Size = new System.Drawing.Size(75, 17);
            this.radioButtonObjekteSchriftSerifen.TabIndex = 0;
            this.radioButtonObjekteSchriftSerifen.Text = "&Mit Serifen";
            this.radioButtonObjekteSchriftSerifen.UseVisualStyleBackColor = true;
            // 
            // groupBoxObjektarten
            // 
            this.groupBoxObjektarten.Controls.Add(this.listBoxObjektarten);
            this.groupBoxObjektarten.Controls.Add(this.buttonObjektartAdd);
            this.groupBoxObjektarten.Controls.Add(this.buttonObjektartRemove);
            this.groupBoxObjektarten.Location = new System.Drawing.Point(234, 6);
            this.groupBoxObjektarten.Name = "groupBoxObjektarten";
            this.groupBoxObjektarten.Size = new System.Drawing.Size(266, 115);
            this.groupBoxObjektarten.TabIndex = 2;
            this.groupBoxObjektarten.TabStop = false;
            this.groupBoxObjektarten.Text = "&Folgende Objektarten nicht anzeigen:";
            // 
            // listBoxObjektarten
            // 
            this.listBoxObjektarten.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.listBoxObjektarten.FormattingEnabled = true;
            this.listBoxObjektarten.Location = new System.Drawing.Point(9, 19);
            this.listBoxObjektarten.Name = "listBoxObjektarten";
            this.listBoxObjektarten.Size = new System.Drawing.Size(158, 82);
            this.listBoxObjektarten.TabIndex = 0;
            this.listBoxObjektarten.SelectedIndexChanged += new System.EventHandler(this.ListBoxObjektarten_SelectedIndexChanged);
            // 
            // buttonObjektartAdd
            // 
            this.buttonObjektartAdd.Location = new System.Drawing.Point(175, 19);
            this.buttonObjektartAdd.Name = "buttonObjektartAdd";
            this.buttonObjektartAdd.Size = new System.Drawing.Size(80, 23);
            this.buttonObjektartAdd.TabIndex = 1;
            this.buttonObjektartAdd.Text = "&Hinzufügen...";
            this.buttonObjektartAdd.UseVisualStyleBackColor = true;
            this.buttonObjektartAdd.Click += new System.EventHandler(this.ButtonObjektartAdd_Click);
            // 
            // buttonObjektartRemove
            // 
            this.buttonObjektartRemove.Location = new System.Drawing.Point(175, 48);
            this.buttonObjektartRemove.Name = "buttonObjektartRemove";
            this.buttonObjektartRemove.Size = new System.Drawing.Size(80, 23);
            this.buttonObjektartRemove.TabIndex = 2;
            this.buttonObjektartRemove.Text = "&Entfernen";
            this.buttonObjektartRemove.UseVisualStyleBackColor = true;
            this.buttonObjektartRemove.Click += new System.EventHandler(this.ButtonObjektartRemove_Click);
            // 
            // groupBoxScale
            // 
            this.groupBoxScale.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxScale.Controls.Add(this.label10);
            this.groupBoxScale.Controls.Add(this.checkBoxBemaßungAnzeigen);
            this.groupBoxScale.Controls.Add(this.numericUpDownMaßeAnzeigenAb);
            this.groupBoxScale.Controls.Add(this.label7);
            this.groupBoxScale.Controls.Add(this.label6);
            this.groupBoxScale.Controls.Add(this.label5);
            this.groupBoxScale.Controls.Add(this.checkBoxObjektteilnamenAnzeigen);
            this.groupBoxScale.Controls.Add(this.checkBoxObjektnamenAnzeigen);
            this.groupBoxScale.Controls.Add(this.numericUpDownObjektteilnamenAnzeigenAb);
            this.groupBoxScale.Controls.Add(this.numericUpDownObjektnamenAnzeigenAb);
            this.groupBoxScale.Controls.Add(this.checkBoxObjektpunkteAnzeigen);
            this.groupBoxScale.Controls.Add(this.numericUpDownObjektpunkteAnzeigenAb);
            this.groupBoxScale.Location = new System.Drawing.Point(6, 6);
            this.groupBoxScale.Name = "groupBoxScale";
            this.groupBoxScale.Size = new System.Drawing.Size(222, 115);
            this.groupBoxScale.TabIndex = 1;
            this.groupBoxScale.TabStop = false;
            this.groupBoxScale.Text = "Anzeigen";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(135, 68);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(19, 13);
            this.label7.TabIndex = 6;
            this.label7.Text = "1 :";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(135, 44);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(19, 13);
            this.label6.TabIndex = 3;
            this.label6.Text = "1 :";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(135, 20);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(19, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "1 :";
            // 
            // checkBoxObjektteilnamenAnzeigen
            // 
            this.checkBoxObjektteilnamenAnzeigen.AutoSize = true;
            this.checkBoxObjektteilnamenAnzeigen.Checked = true;
            this.checkBoxObjektteilnamenAnzeigen.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxObjektteilnamenAnzeigen.Location = new System.Drawing.Point(12, 43);
            this.checkBoxObjektteilnamenAnzeigen.Name = "checkBoxObjektteilnamenAnzeigen";
            this.checkBoxObjektteilnamenAnzeigen.Size = new System.Drawing.Size(117, 17);
            this.checkBoxObjektteilnamenAnzeigen.TabIndex = 2;
            this.checkBoxObjektteilnamenAnzeigen.Text = "Objekt&teilnamen ab";
            this.checkBoxObjektteilnamenAnzeigen.UseVisualStyleBackColor = true;
            // 
            // checkBoxObjektnamenAnzeigen
            // 
            this.checkBoxObjektnamenAnzeigen.AutoSize = true;
            this.checkBoxObjektnamenAnzeigen.Checked = true;
            this.checkBoxObjektnamenAnzeigen.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxObjektnamenAnzeigen.Location = new System.Drawing.Point(12, 19);
            this.checkBoxObjektnamenAnzeigen.Name = "checkBoxObjektnamenAnzeigen";
            this.checkBoxObjektnamenAnzeigen.Size = new System.Drawing.Size(104, 17);
            this.checkBoxObjektnamenAnzeigen.TabIndex = 0;
            this.checkBoxObjektnamenAnzeigen.Text = "Objekt&namen ab";
            this.checkBoxObjektnamenAnzeigen.UseVisualStyleBackColor = true;
            // 
            // numericUpDownObjektteilnamenAnzeigenAb
            // 
            this.numericUpDownObjektteilnamenAnzeigenAb.Location = new System.Drawing.Point(162, 42);
            this.numericUpDownObjektteilnamenAnzeigenAb.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDownObjektteilnamenAnzeigenAb.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownObjektteilnamenAnzeigenAb.Name = "numericUpDownObjektteilnamenAnzeigenAb";
            this.numericUpDownObjektteilnamenAnzeigenAb.Size = new System.Drawing.Size(40, 20);
            this.numericUpDownObjektteilnamenAnzeigenAb.TabIndex = 4;
            this.numericUpDownObjektteilnamenAnzeigenAb.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // numericUpDownObjektnamenAnzeigenAb
            // 
            this.numericUpDownObjektnamenAnzeigenAb.Location = new System.Drawing.Point(162, 18);
            this.numericUpDownObjektnamenAnzeigenAb.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDownObjektnamenAnzeigenAb.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownObjektnamenAnzeigenAb.Name = "numericUpDownObjektnamenAnzeigenAb";
            this.numericUpDownObjektnamenAnzeigenAb.Size = new System.Drawing.Size(40, 20);
            this.numericUpDownObjektnamenAnzeigenAb.TabIndex = 1;
            this.numericUpDownObjektnamenAnzeigenAb.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // checkBoxObjektpunkteAnzeigen
            // 
            this.checkBoxObjektpunkteAnzeigen.AutoSize = true;
            this.checkBoxObjektpunkteAnzeigen.Checked = true;
            this.checkBoxObjektpunkteAnzeigen.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxObjektpunkteAnzeigen.Location = new System.Drawing.Point(12, 67);
            this.checkBoxObjektpunkteAnzeigen.Name = "checkBoxObjektpunkteAnzeigen";
            this.checkBoxObjektpunkteAnzeigen.Size = new System.Drawing.Size(105, 17);
            this.checkBoxObjektpunkteAnzeigen.TabIndex = 5;
            this.checkBoxObjektpunkteAnzeigen.Text = "Objekt&punkte ab";
            this.checkBoxObjektpunkteAnzeigen.UseVisualStyleBackColor = true;
            // 
            // numericUpDownObjektpunkteAnzeigenAb
            // 
            this.numericUpDownObjektpunkteAnzeigenAb.Location = new System.Drawing.Point(162, 66);
            this.numericUpDownObjektpunkteAnzeigenAb.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDownObjektpunkteAnzeigenAb.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownObjektpunkteAnzeigenAb.Name = "numericUpDownObjektpunkteAnzeigenAb";
            this.numericUpDownObjektpunkteAnzeigenAb.Size = new System.Drawing.Size(40, 20);
            this.numericUpDownObjektpunkteAnzeigenAb.TabIndex = 7;
            this.numericUpDownObjektpunkteAnzeigenAb.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // tabPagePrint
            // 
            this.tabPagePrint.Controls.Add(this.groupBoxFaktoren);
            this.tabPagePrint.Location = new System.Drawing.Point(4, 22);
            this.tabPagePrint.Name = "tabPagePrint";
            this.tabPagePrint.Padding = new System.Windows.Forms.Padding(3);
            this.tabPagePrint.Size = new System.Drawing.Size(508, 180);
            this.tabPagePrint.TabIndex = 3;
            this.tabPagePrint.Text = "Faktoren";
            this.tabPagePrint.UseVisualStyleBackColor = true;
            // 
            // groupBoxFaktoren
            // 
            this.groupBoxFaktoren.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxFaktoren.Controls.Add(this.domainSchriftfaktorObjekte);
            this.groupBoxFaktoren.Controls.Add(this.domainSchriftfaktorGleisnummern);
            this.groupBoxFaktoren.Controls.Add(this.domainLinienfaktor);
            this.groupBoxFaktoren.Controls.Add(this.label21);
            this.groupBoxFaktoren.Controls.Add(this.labelSymbolgröße);
            this.groupBoxFaktoren.Controls.Add(this.labelLinienstärke);
            this.groupBoxFaktoren.Location = new System.Drawing.Point(6, 6);
            this.groupBoxFaktoren.Name = "groupBoxFaktoren";
            this.groupBoxFaktoren.Size = new System.Drawing.Size(494, 96);
            this.groupBoxFaktoren.TabIndex = 6;
            this.groupBoxFaktoren.TabStop = false;
            this.groupBoxFaktoren.Text = "Vergrößerungsfaktoren";
            // 
            // domainSchriftfaktorObjekte
            // 
            this.domainSchriftfaktorObjekte.Items.Add("10");
            this.domainSchriftfaktorObjekte.Items.Add("7");
            this.domainSchriftfaktorObjekte.Items.Add("5");
            this.domainSchriftfaktorObjekte.Items.Add("4");
            this.domainSchriftfaktorObjekte.Items.Add("3");
            this.domainSchriftfaktorObjekte.Items.Add("2");
            this.domainSchriftfaktorObjekte.Items.Add("1");
            this.domainSchriftfaktorObjekte.Items.Add("0.9");
            this.domainSchriftfaktorObjekte.Items.Add("0.8");
            this.domainSchriftfaktorObjekte.Items.Add("0.7");
            this.domainSchriftfaktorObjekte.Items.Add("0.6");
            this.domainSchriftfaktorObjekte.Items.Add("0.5");
            this.domainSchriftfaktorObjekte.Items.Add("0.4");
            this.domainSchriftfaktorObjekte.Items.Add("0.3");
            this.domainSchriftfaktorObjekte.Items.Add("0.2");
            this.domainSchriftfaktorObjekte.Items.Add("0.1");
            this.domainSchriftfaktorObjekte.Location = new System.Drawing.Point(123, 43);
            this.domainSchriftfaktorObjekte.Name = "domainSchriftfaktorObjekte";
            this.domainSchriftfaktorObjekte.Size = new System.Drawing.Size(44, 20);
            this.domainSchriftfaktorObjekte.TabIndex = 8;
            this.domainSchriftfaktorObjekte.Text = "0.5";
            // 
            // domainSchriftfaktorGleisnummern
            // 
            this.domainSchriftfaktorGleisnummern.Items.Add("10");
            this.domainSchriftfaktorGleisnummern.Items.Add("7");
            this.domainSchriftfaktorGleisnummern.Items.Add("5");
            this.domainSchriftfaktorGleisnummern.Items.Add("4");
            this.domainSchriftfaktorGleisnummern.Items.Add("3");
            this.domainSchriftfaktorGleisnummern.Items.Add("2");
            this.domainSchriftfaktorGleisnummern.Items.Add("1");
            this.domainSchriftfaktorGleisnummern.Items.Add("0.9");
            this.domainSchriftfaktorGleisnummern.Items.Add("0.8");
            this.domainSchriftfaktorGleisnummern.Items.Add("0.7");
            this.domainSchriftfaktorGleisnummern.Items.Add("0.6");
            this.domainSchriftfaktorGleisnummern.Items.Add("0.5");
            this.domainSchriftfaktorGleisnummern.Items.Add("0.4");
            this.domainSchriftfaktorGleisnummern.Items.Add("0.3");
            this.domainSchriftfaktorGleisnummern.Items.Add("0.2");
            this.domainSchriftfaktorGleisnummern.Items.Add("0.1");
            this.domainSchriftfaktorGleisnummern.Location = new System.Drawing.Point(123, 69);
            this.domainSchriftfaktorGleisnummern.Name = "domainSchriftfaktorGleisnummern";
            this.domainSchriftfaktorGleisnummern.Size = new System.Drawing.Size(44, 20);
            this.domainSchriftfaktorGleisnummern.TabIndex = 7;
            this.domainSchriftfaktorGleisnummern.Text = "0.5";
            // 
            // domainLinienfaktor
            // 
            this.domainLinienfaktor.Items.Add("10");
            this.domainLinienfaktor.Items.Add("7");
            this.domainLinienfaktor.Items.Add("5");
            this.domainLinienfaktor.Items.Add("4");
            this.domainLinienfaktor.Items.Add("3");
            this.domainLinienfaktor.Items.Add("2");
            this.domainLinienfaktor.Items.Add("1");
            this.domainLinienfaktor.Items.Add("0.9");
            this.domainLinienfaktor.Items.Add("0.8");
            this.domainLinienfaktor.Items.Add("0.7");
            this.domainLinienfaktor.Items.Add("0.6");
            this.domainLinienfaktor.Items.Add("0.5");
            this.domainLinienfaktor.Items.Add("0.4");
            this.domainLinienfaktor.Items.Add("0.3");
            this.domainLinienfaktor.Items.Add("0.2");
            this.domainLinienfaktor.Items.Add("0.1");
            this.domainLinienfaktor.Location = new System.Drawing.Point(123, 17);
            this.domainLinienfaktor.Name = "domainLinienfaktor";
            this.domainLinienfaktor.Size = new System.Drawing.Size(44, 20);
            this.domainLinienfaktor.TabIndex = 6;
            this.domainLinienfaktor.Text = "0.5";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(5, 45);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(112, 13);
            this.label21.TabIndex = 4;
            this.label21.Text = "Schriftgröße Objekte x";
            // 
            // labelSymbolgröße
            // 
            this.labelSymbolgröße.AutoSize = true;
            this.labelSymbolgröße.Location = new System.Drawing.Point(36, 71);
            this.labelSymbolgröße.Name = "labelSymbolgröße";
            this.labelSymbolgröße.Size = new System.Drawing.Size(81, 13);
            this.labelSymbolgröße.TabIndex = 2;
            this.labelSymbolgröße.Text = "Gleisnummern x";
            // 
            // labelLinienstärke
            // 
            this.labelLinienstärke.AutoSize = true;
            this.labelLinienstärke.Location = new System.Drawing.Point(45, 19);
            this.labelLinienstärke.Name = "labelLinienstärke";
            this.labelLinienstärke.Size = new System.Drawing.Size(72, 13);
            this.labelLinienstärke.TabIndex = 0;
            this.labelLinienstärke.Text = "Linienstärke x";
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonOk.Location = new System.Drawing.Point(165, 6);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(90, 23);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonCancel.Location = new System.Drawing.Point(261, 6);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Abbrechen";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(135, 92);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(19, 13);
            this.label10.TabIndex = 9;
            this.label10.Text = "1 :";
            // 
            // checkBoxBemaßungAnzeigen
            // 
            this.checkBoxBemaßungAnzeigen.AutoSize = true;
            this.checkBoxBemaßungAnzeigen.Checked = true;
            this.checkBoxBemaßungAnzeigen.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxBemaßungAnzeigen.Location = new System.Drawing.Point(12, 91);
            this.checkBoxBemaßungAnzeigen.Name = "checkBoxMaßeAnzeigen";
            this.checkBoxBemaßungAnzeigen.Size = new System.Drawing.Size(92, 17);
            this.checkBoxBemaßungAnzeigen.TabIndex = 8;
            this.checkBoxBemaßungAnzeigen.Text = "Bema&ßung ab";
            this.checkBoxBemaßungAnzeigen.UseVisualStyleBackColor = true;
            // 
            // numericUpDownMaßeAnzeigenAb
            // 
            this.numericUpDownMaßeAnzeigenAb.Location = new System.Drawing.Point(162, 90);
            this.numericUpDownMaßeAnzeigenAb.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDownMaßeAnzeigenAb.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownMaßeAnzeigenAb.Name = "numericUpDownMaßeAnzeigenAb";
            this.numericUpDownMaßeAnzeigenAb.Size = new System.Drawing.Size(40, 20);
            this.numericUpDownMaßeAnzeigenAb.TabIndex = 10;
            this.numericUpDownMaßeAnzeigenAb.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // BplDlgOptionen
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(516, 244);
            this.Controls.Add(this.splitContainerMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BplDlgOptionen";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Bahnplan - Optionen";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BplDlgOptionen_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BplDlgOptionen_FormClosed);
            this.Load += new System.EventHandler(this.BplDlgOptionen_Load);
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).EndInit();
            this.splitContainerMain.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabPageGlobal.ResumeLayout(false);
            this.tabPageGlobal.PerformLayout();
            this.tabPageGleise.ResumeLayout(false);
            this.groupBoxGleiseAnzeigen.ResumeLayout(false);
            this.groupBoxGleiseAnzeigen.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGleistangentenAnzeigenAb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGleiseKurznameBis)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGleisnummernAnzeigenAb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGleiszusatzAnzeigenAb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGleisAlsBildAnzeigenAb)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGleiseSchriftSize)).EndInit();
            this.tabPageObjekte.ResumeLayout(false);
            this.groupBoxFonts.ResumeLayout(false);
            this.groupBoxFonts.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownObjektteileSchriftSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownObjekteSchriftSize)).EndInit();
            this.groupBoxObjektarten.ResumeLayout(false);
            this.groupBoxScale.ResumeLayout(false);
            this.groupBoxScale.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownObjektteilnamenAnzeigenAb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownObjektnamenAnzeigenAb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownObjektpunkteAnzeigenAb)).EndInit();
            this.tabPagePrint.ResumeLayout(false);
            this.groupBoxFaktoren.ResumeLayout(false);
            this.groupBoxFaktoren.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaßeAnzeigenAb)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
