/*
 * A Windows Forms dialog for editing an object and its parts. Load fills the upper group from the
 * object's name, text position, angle and colour, and fills the list view with one row per part.
 * Selecting a row copies it into the lower editor fields, and "Objektteil ändern" writes those
 * fields back into the row. BplGetResults then rebuilds everything from the controls, not from the
 * object. Window position and size are restored from, and saved to, the registry entry set through
 * IExtendedChild.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SoldeVex.Utilities;
using SoldeVex.Windows.Utilities;

namespace SoldeVex.Bahnplan
{
	public class BplDlgObjekteigenschaften : Form, IExtendedChild
{
	/// <summary>
	/// Key prefix under the registry entry; only the "Position" value below it is read and written.
	/// </summary>
	private const string c_registryName = "Objekteigenschaften\\";
	/// <summary>
	/// Set through the IExtendedChild setter before the form loads; while it stays null, Load and
	/// FormClosed skip position persistence.
	/// </summary>
	private SoldeVex.Windows.Utilities.RegistryEntry m_registryEntry = null;
	/// <summary>
	/// Only read, in Load, to fill the controls; edits live in the controls until BplGetResults
	/// collects them.
	/// </summary>
	private readonly BplObjekt m_bplObjekt;
	private SplitContainer splitContainerMain;
	private SplitContainer splitContainerObjekt;
	private Button buttonOk;
	private Button buttonCancel;
	private GroupBox groupBoxObjektname;
	private Button buttonDelete;
	private ListView listViewObjektteile;
	private ComboBox comboBoxObjektart;
	private Label label3;
	private TextBox textBoxObjektname;
	private Label label1;
	private Label labelDurchfahrtshöheUnit;
	private NumericUpDown numericUpDownDurchfahrtshöhe;
	private Label labelDurchfahrtshöhe;
	private CheckBox checkBoxUnterführung;
	private ComboBox comboBoxObjektteilart;
	private Label label5;
	private TextBox textBoxObjektteilname;
	private Label label4;
	private ColumnHeader columnNummer;
	private ColumnHeader columnName;
	private GroupBox groupBoxObjektteil;
	private Label labelÜberführungshöheUnit;
	private NumericUpDown numericUpDownÜberführungshöhe;
	private Label labelÜberführungshöhe;
	private CheckBox checkBoxÜberführung;
	private Button buttonÄndern;
	private ColumnHeader columnArt;
	private ColumnHeader columnÜber;
	private ColumnHeader columnUnter;
	private Label label2;
	private System.ComponentModel.IContainer components = null;
	private Label label8;
	private TextBox textBoxWinkel;
	private Label label7;
	private TextBox textBoxY;
	private TextBox textBoxX;
	private Label label11;
	private Label label10;
	private Label label9;
	private Label label12;
	private Label label13;
	private Label label14;
	private Label label15;
	private TextBox textBoxOtWinkel;
	private Label label16;
	private TextBox textBoxOtY;
	private Label label17;
	private Label label18;
	private TextBox textBoxOtX;
	private ColumnHeader columnWinkel;
	private ColumnHeader columnX;
	private ColumnHeader columnY;
	private Label label20;
	private Label label19;
	private TextBox textBoxRadius;
	private ColumnHeader columnRadius;
	private Label label21;
	private Label labelColor;
	private Label labelStandardColor;

	/// <summary>
	/// The same name list fills both combo boxes; both are Sorted, so the order of objektartnamen
	/// does not matter. The object's kind is selected by its display name.
	/// </summary>
	public BplDlgObjekteigenschaften(BplObjekt bplObjekt, string[] objektartnamen)
	{
		InitializeComponent();
		m_bplObjekt = bplObjekt;
		comboBoxObjektart.Items.AddRange(objektartnamen);
		comboBoxObjektart.SelectedItem = BplObjektartname.GetName(bplObjekt.Objektart);
		comboBoxObjektteilart.Items.AddRange(objektartnamen);
	}

	/// <summary>
	/// Load reads this entry, so it must be assigned before the form is shown.
	/// </summary>
	RegistryEntry IExtendedChild.RegistryEntry {set{m_registryEntry = value;}}

	///<summary>
	///Gibt, sofern der Benutzer die Eingaben bestätigt, die Objektname-Daten dieses Objekt plus die der Unter- und Überführungsteile zurück.
	///</summary>
	public object BplGetResults()
	{
			// Entry 0 is keyed "O" and holds [name, kind, x, y, angle, colour]. Each list row
			// follows, keyed by its number column, and holds [name, kind name, tunnel height,
			// bridge height, radius, x, y, angle]. Row numbers are given once in Load and never
			// renumbered, so after deleting row 2 of three the keys are "1" and "3".
			List<Pair<string, object[]>> objektdaten = new List<Pair<string, object[]>>();
			
			double x = Str.ToDouble(textBoxX.Text);
			double y = Str.ToDouble(textBoxY.Text);
			double w = Str.ToDouble(textBoxWinkel.Text);
			objektdaten.Add(new Pair<string, object[]>("O", new object[]{textBoxObjektname.Text, comboBoxObjektart.SelectedItem, x, y, w, labelColor.BackColor}));
			
			foreach (ListViewItem item in listViewObjektteile.Items)
			{
				// "-" means no tunnel; otherwise the centimetre text is divided by 100, so "350"
				// becomes 3.5.
				double? durchfahrtsmaß = (item.SubItems[3].Text == "-" ? (double?)null : Str.ToDouble(item.SubItems[3].Text) / 100);
				double? überführungsmaß = (item.SubItems[4].Text == "-" ? (double?)null : Str.ToDouble(item.SubItems[4].Text) / 100);
				double radius = Str.ToDouble(item.SubItems[5].Text);
				x = Str.ToDouble(item.SubItems[6].Text);
				y = Str.ToDouble(item.SubItems[7].Text);
				w = Str.ToDouble(item.SubItems[8].Text);
				objektdaten.Add(new Pair<string, object[]>(item.SubItems[0].Text, new object[]{item.SubItems[1].Text, item.SubItems[2].Text, durchfahrtsmaß, überführungsmaß, radius, x, y, w}));
			}
			
			return objektdaten.ToArray();
	}

	/// <summary>
	/// Column indices must match the layout built in Load. A value above the NumericUpDown maximum
	/// of 1000 makes the Value setter throw, which the catch reports as an alert.
	/// </summary>
	private void ListViewObjektteile_SelectedIndexChanged(object sender, EventArgs e)
	{
		try
		{
			ListView listView = sender as ListView;
			// MultiSelect is off, so at most one row is selected; the event also fires on
			// deselection, and then the fields keep their old values.
			if (listView.SelectedIndices.Count == 1)
			{
				ListViewItem item = listView.Items[listView.SelectedIndices[0]];
				textBoxObjektteilname.Text = item.SubItems[1].Text;
				textBoxRadius.Text = item.SubItems[5].Text;
				textBoxOtX.Text = item.SubItems[6].Text;
				textBoxOtY.Text = item.SubItems[7].Text;
				textBoxOtWinkel.Text = item.SubItems[8].Text;
				comboBoxObjektteilart.SelectedItem = item.SubItems[2].Text;
				checkBoxUnterführung.Checked = (item.SubItems[3].Text != "-");
				decimal result;
				// The row text was written with the same culture's ToString, so TryParse reads it
				// back; rounding to DecimalPlaces (1) matches the control's precision.
				if (checkBoxUnterführung.Checked && decimal.TryParse(item.SubItems[3].Text, out result))
					numericUpDownDurchfahrtshöhe.Value = Math.Round(result, numericUpDownDurchfahrtshöhe.DecimalPlaces);
				labelDurchfahrtshöheUnit.Enabled = numericUpDownDurchfahrtshöhe.Enabled = labelDurchfahrtshöhe.Enabled = checkBoxUnterführung.Checked;
				checkBoxÜberführung.Checked = item.SubItems[4].Text != "-";
				if (checkBoxÜberführung.Checked && decimal.TryParse(item.SubItems[4].Text, out result))
					numericUpDownÜberführungshöhe.Value = Math.Round(result, numericUpDownÜberführungshöhe.DecimalPlaces);
				labelÜberführungshöheUnit.Enabled = numericUpDownÜberführungshöhe.Enabled = labelÜberführungshöhe.Enabled = checkBoxÜberführung.Checked;
			}
		}
		catch(Exception ex)
		{
			FormUtilities.Alert(this, ex.Message);
		}
	}

	private void BplDlgObjekteigenschaften_Load(object sender, System.EventArgs e)
	{
		if (m_registryEntry != null)
		{
			// Stored as "left,top,width,height". Two parts restore only the position and four also
			// restore the size; unparsable parts fall back to the current value.
			string value = m_registryEntry.GetValue(c_registryName + "Position", "");
			string[] split = value.Split(',');
			if (split.Length > 1)
			{
				this.Left = Str.ToInt32(split[0], Left);
				this.Top = Str.ToInt32(split[1], Top);
				if (split.Length > 3)
				{
					this.Width = Str.ToInt32(split[2], Width);
					this.Height = Str.ToInt32(split[3], Height);
				}
			}
		}
		
		textBoxObjektname.Text = m_bplObjekt.Objektname.Text;
		textBoxX.Text = Str.ToString(m_bplObjekt.Objektname.Objektpunkt.X, 3);
		textBoxY.Text = Str.ToString(m_bplObjekt.Objektname.Objektpunkt.Y, 3);
		textBoxWinkel.Text = Str.ToString(m_bplObjekt.Objektname.Drehwinkel, 1);
		labelColor.BackColor = m_bplObjekt.Color;
		
		int index = 0;
		foreach (BplObjekt.Objektteil teil in m_bplObjekt.Objektteile)
		{
			string unterführung = "-";
			string überführung = "-";
			// Heights are shown in centimetres, rounded to the control's one decimal: 3.456
			// becomes 345.6, and null is shown as "-".
			if (teil.Durchfahrtshöhe != null) unterführung = Math.Round(((double)teil.Durchfahrtshöhe) * 100, numericUpDownDurchfahrtshöhe.DecimalPlaces).ToString();
			if (teil.Überführungshöhe != null) überführung = Math.Round(((double)teil.Überführungshöhe) * 100, numericUpDownÜberführungshöhe.DecimalPlaces).ToString();
			string radius = Str.ToString(teil.Radius, 3);
			string x = Str.ToString(teil.Objektteilname.Objektpunkt.X, 3);
			string y = Str.ToString(teil.Objektteilname.Objektpunkt.Y, 3);
			string w = Str.ToString(teil.Objektteilname.Drehwinkel, 1);
			// Column order: 0 number, 1 name, 2 kind, 3 tunnel, 4 bridge, 5 radius, 6 x, 7 y, 8
			// angle. Every other method indexes SubItems by these positions.
			ListViewItem item = new ListViewItem(new string[]{(++index).ToString(), teil.Objektteilname.Text, BplObjektartname.GetName(teil.Objektteilart), unterführung, überführung, radius, x, y, w});
			item.Tag = teil;
			listViewObjektteile.Items.Add(item);
		}
		// Selecting the first row fills the editor through the selection handler; the object must
		// have at least one part at this point.
		listViewObjektteile.Items[0].Selected = true;
		EnableControls();
	}

	private void BplDlgObjekteigenschaften_FormClosing(object sender, FormClosingEventArgs e)
	{
	}

	/// <summary>
	/// The position is saved whether the dialog ends with OK or Cancel.
	/// </summary>
	private void BplDlgObjekteigenschaften_FormClosed(object sender, FormClosedEventArgs e)
	{
		if (m_registryEntry != null)
		{
			if (DialogResult == DialogResult.OK)
			{
			}
			m_registryEntry.SetValue(c_registryName + "Position", String.Format("{0},{1},{2},{3}", Left, Top, Width, Height));
		}
	}

	/// <summary>
	/// Radius, position and angle are copied as raw text; they are only parsed later, in
	/// BplGetResults. Heights are stored rounded to one decimal, or "-" when their box is
	/// unchecked.
	/// </summary>
	private void ObjektteilÄndern(ListViewItem item)
	{
		item.SubItems[1].Text = textBoxObjektteilname.Text;
		item.SubItems[2].Text = comboBoxObjektteilart.SelectedItem as string;
		if (checkBoxUnterführung.Checked)
			item.SubItems[3].Text = Math.Round(numericUpDownDurchfahrtshöhe.Value, numericUpDownDurchfahrtshöhe.DecimalPlaces).ToString();
		else
			item.SubItems[3].Text = "-";
		labelDurchfahrtshöheUnit.Enabled = numericUpDownDurchfahrtshöhe.Enabled = labelDurchfahrtshöhe.Enabled = checkBoxUnterführung.Checked;
		if (checkBoxÜberführung.Checked)
			item.SubItems[4].Text = Math.Round(numericUpDownÜberführungshöhe.Value, numericUpDownÜberführungshöhe.DecimalPlaces).ToString();
		else
			item.SubItems[4].Text = "-";
		labelÜberführungshöheUnit.Enabled = numericUpDownÜberführungshöhe.Enabled = labelÜberführungshöhe.Enabled = checkBoxÜberführung.Checked;
		item.SubItems[5].Text = textBoxRadius.Text;
		item.SubItems[6].Text = textBoxOtX.Text;
		item.SubItems[7].Text = textBoxOtY.Text;
		item.SubItems[8].Text = textBoxOtWinkel.Text;
	}

	/// <summary>
	/// Changes apply only to the single selected row; with nothing selected the click does nothing.
	/// </summary>
	private void ButtonÄndern_Click(object sender, EventArgs e)
	{
		ListView listView = listViewObjektteile;
		if (listView.SelectedIndices.Count == 1)
		{
			ObjektteilÄndern(listView.Items[listView.SelectedIndices[0]]);
			EnableControls();
		}
	}

	/// <summary>
	/// At least one row always remains, which matches what Load and the caller expect.
	/// </summary>
	private void ButtonDelete_Click(object sender, System.EventArgs e)
	{
		ListView listView = listViewObjektteile;
		if (listView.SelectedIndices.Count == 1)
		{
			if (listView.Items.Count > 1)
			{
				listView.Items.RemoveAt(listView.SelectedIndices[0]);
				EnableControls();
			}
			else
				FormUtilities.Alert(this, "Sie können das letzte Objektteil nicht löschen. Löschen Sie stattdessen das Objekt selbst!");
		}
	}

	private void TextBoxObjektteilname_TextChanged(object sender, System.EventArgs e)
	{
		EnableControls();
	}

	private void ComboBoxObjektteilart_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		EnableControls();
	}

	/// <summary>
	/// Enabling follows the checkbox, so an unchecked height cannot be edited, and ObjektteilÄndern
	/// then writes "-" for it.
	/// </summary>
	private void CheckBoxUnterführung_CheckedChanged(object sender, System.EventArgs e)
	{
		numericUpDownDurchfahrtshöhe.Enabled = labelDurchfahrtshöheUnit.Enabled = labelDurchfahrtshöhe.Enabled = checkBoxUnterführung.Checked;
		EnableControls();
	}

	private void CheckBoxÜberführung_CheckedChanged(object sender, EventArgs e)
	{
		numericUpDownÜberführungshöhe.Enabled = labelÜberführungshöheUnit.Enabled = labelÜberführungshöhe.Enabled = checkBoxÜberführung.Checked;
		EnableControls();
	}

	private void NumericUpDownDurchfahrtshöhe_ValueChanged(object sender, EventArgs e)
	{
		EnableControls();
	}

	private void NumericUpDownÜberführungshöhe_ValueChanged(object sender, EventArgs e)
	{
		EnableControls();
	}

	/// <summary>
	/// The picked colour is kept only as this label's BackColor, which BplGetResults returns in the
	/// "O" entry.
	/// </summary>
	private void labelColor_Click(object sender, EventArgs e)
	{
		try
		{
			ColorDialog dlg = new ColorDialog();
			dlg.Color = (sender as Label).BackColor;
			if (dlg.ShowDialog(this) == DialogResult.OK)
				(sender as Label).BackColor = dlg.Color;
			EnableControls();
		}
		catch(Exception ex)
		{
			FormUtilities.Alert(this, ex);
		}
	}


	/// <summary>
	/// Focus in an object-level field makes Enter press OK; focus in a part field makes Enter press
	/// "Objektteil ändern" instead. textBoxX shares this handler.
	/// </summary>
	private void TextBoxObjektname_Enter(object sender, EventArgs e)
	{
		AcceptButton = buttonOk;
	}
	
	private void ComboBoxObjektart_Enter(object sender, EventArgs e)
	{
		AcceptButton = buttonOk;
	}

	private void TextBoxObjektteilname_Enter(object sender, EventArgs e)
	{
		AcceptButton = buttonÄndern;
	}

	private void ComboBoxObjektteilart_Enter(object sender, EventArgs e)
	{
		AcceptButton = buttonÄndern;
	}

	private void CheckBoxUnterführung_Enter(object sender, EventArgs e)
	{
		AcceptButton = buttonÄndern;
	}

	private void CheckBoxÜberführung_Enter(object sender, EventArgs e)
	{
		AcceptButton = buttonÄndern;
	}

	private void NumericUpDownDurchfahrtshöhe_Enter(object sender, EventArgs e)
	{
		AcceptButton = buttonÄndern;
	}

	private void NumericUpDownÜberführungshöhe_Enter(object sender, EventArgs e)
	{
		AcceptButton = buttonÄndern;
	}

	private void ListViewObjektteile_Enter(object sender, EventArgs e)
	{
		AcceptButton = buttonOk;
	}

	private void EnableControls()
	{
	}

	/// <summary>
	/// Disposes the designer's component container along with the form.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if (components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	/// <summary>
	/// Designer layout. Both height boxes use one decimal place and a maximum of 1000, and the list
	/// allows single row selection and keeps it visible when it loses focus.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BplDlgObjekteigenschaften));
		this.splitContainerMain = new System.Windows.Forms.SplitContainer();
		this.splitContainerObjekt = new System.Windows.Forms.SplitContainer();
		this.groupBoxObjektname = new System.Windows.Forms.GroupBox();
		this.label11 = new System.Windows.Forms.Label();
		this.label10 = new System.Windows.Forms.Label();
		this.label9 = new System.Windows.Forms.Label();
		this.label8 = new System.Windows.Forms.Label();
		this.textBoxWinkel = new System.Windows.Forms.TextBox();
		this.label7 = new System.Windows.Forms.Label();
		this.textBoxY = new System.Windows.Forms.TextBox();
		this.label2 = new System.Windows.Forms.Label();
		this.comboBoxObjektart = new System.Windows.Forms.ComboBox();
		this.label3 = new System.Windows.Forms.Label();
		this.textBoxX = new System.Windows.Forms.TextBox();
		this.textBoxObjektname = new System.Windows.Forms.TextBox();
		this.label1 = new System.Windows.Forms.Label();
		this.groupBoxObjektteil = new System.Windows.Forms.GroupBox();
		this.label20 = new System.Windows.Forms.Label();
		this.label19 = new System.Windows.Forms.Label();
		this.label12 = new System.Windows.Forms.Label();
		this.textBoxRadius = new System.Windows.Forms.TextBox();
		this.label13 = new System.Windows.Forms.Label();
		this.label14 = new System.Windows.Forms.Label();
		this.label15 = new System.Windows.Forms.Label();
		this.textBoxOtWinkel = new System.Windows.Forms.TextBox();
		this.label16 = new System.Windows.Forms.Label();
		this.textBoxOtY = new System.Windows.Forms.TextBox();
		this.label17 = new System.Windows.Forms.Label();
		this.label18 = new System.Windows.Forms.Label();
		this.textBoxOtX = new System.Windows.Forms.TextBox();
		this.listViewObjektteile = new System.Windows.Forms.ListView();
		this.columnNummer = new System.Windows.Forms.ColumnHeader();
		this.columnName = new System.Windows.Forms.ColumnHeader();
		this.columnArt = new System.Windows.Forms.ColumnHeader();
		this.columnUnter = new System.Windows.Forms.ColumnHeader();
		this.columnÜber = new System.Windows.Forms.ColumnHeader();
		this.columnRadius = new System.Windows.Forms.ColumnHeader();
		this.columnX = new System.Windows.Forms.ColumnHeader();
		this.columnY = new System.Windows.Forms.ColumnHeader();
		this.columnWinkel = new System.Windows.Forms.ColumnHeader();
		this.buttonÄndern = new System.Windows.Forms.Button();
		this.labelÜberführungshöheUnit = new System.Windows.Forms.Label();
		this.buttonDelete = new System.Windows.Forms.Button();
		this.numericUpDownÜberführungshöhe = new System.Windows.Forms.NumericUpDown();
		this.labelÜberführungshöhe = new System.Windows.Forms.Label();
		this.checkBoxÜberführung = new System.Windows.Forms.CheckBox();
		this.textBoxObjektteilname = new System.Windows.Forms.TextBox();
		this.labelDurchfahrtshöheUnit = new System.Windows.Forms.Label();
		this.label4 = new System.Windows.Forms.Label();
		this.numericUpDownDurchfahrtshöhe = new System.Windows.Forms.NumericUpDown();
		this.label5 = new System.Windows.Forms.Label();
		this.labelDurchfahrtshöhe = new System.Windows.Forms.Label();
		this.comboBoxObjektteilart = new System.Windows.Forms.ComboBox();
		this.checkBoxUnterführung = new System.Windows.Forms.CheckBox();
		this.buttonOk = new System.Windows.Forms.Button();
		this.buttonCancel = new System.Windows.Forms.Button();
		this.label21 = new System.Windows.Forms.Label();
		this.labelColor = new System.Windows.Forms.Label();
		this.labelStandardColor = new System.Windows.Forms.Label();
		((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).BeginInit();
		this.splitContainerMain.Panel1.SuspendLayout();
		this.splitContainerMain.Panel2.SuspendLayout();
		this.splitContainerMain.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.splitContainerObjekt)).BeginInit();
		this.splitContainerObjekt.Panel1.SuspendLayout();
		this.splitContainerObjekt.Panel2.SuspendLayout();
		this.splitContainerObjekt.SuspendLayout();
		this.groupBoxObjektname.SuspendLayout();
		this.groupBoxObjektteil.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.numericUpDownÜberführungshöhe)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.numericUpDownDurchfahrtshöhe)).BeginInit();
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
		this.splitContainerMain.Panel1.Controls.Add(this.splitContainerObjekt);
		// 
		// splitContainerMain.Panel2
		// 
		this.splitContainerMain.Panel2.Controls.Add(this.buttonOk);
		this.splitContainerMain.Panel2.Controls.Add(this.buttonCancel);
		this.splitContainerMain.Size = new System.Drawing.Size(604, 426);
		this.splitContainerMain.SplitterDistance = 389;
		this.splitContainerMain.TabIndex = 0;
		// 
		// splitContainerObjekt
		// 
		this.splitContainerObjekt.Dock = System.Windows.Forms.DockStyle.Fill;
		this.splitContainerObjekt.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
		this.splitContainerObjekt.IsSplitterFixed = true;
		this.splitContainerObjekt.Location = new System.Drawing.Point(0, 0);
		this.splitContainerObjekt.Name = "splitContainerObjekt";
		this.splitContainerObjekt.Orientation = System.Windows.Forms.Orientation.Horizontal;
		// 
		// splitContainerObjekt.Panel1
		// 
		this.splitContainerObjekt.Panel1.Controls.Add(this.groupBoxObjektname);
		// 
		// splitContainerObjekt.Panel2
		// 
		this.splitContainerObjekt.Panel2.Controls.Add(this.groupBoxObjektteil);
		this.splitContainerObjekt.Size = new System.Drawing.Size(604, 389);
		this.splitContainerObjekt.SplitterDistance = 95;
		this.splitContainerObjekt.TabIndex = 0;
		// 
		// groupBoxObjektname
		// 
		this.groupBoxObjektname.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this.groupBoxObjektname.Controls.Add(this.labelColor);
		this.groupBoxObjektname.Controls.Add(this.labelStandardColor);
		this.groupBoxObjektname.Controls.Add(this.label11);
		this.groupBoxObjektname.Controls.Add(this.label10);
		this.groupBoxObjektname.Controls.Add(this.label9);
		this.groupBoxObjektname.Controls.Add(this.label21);
		this.groupBoxObjektname.Controls.Add(this.label8);
		this.groupBoxObjektname.Controls.Add(this.textBoxWinkel);
		this.groupBoxObjektname.Controls.Add(this.label7);
		this.groupBoxObjektname.Controls.Add(this.textBoxY);
		this.groupBoxObjektname.Controls.Add(this.label2);
		this.groupBoxObjektname.Controls.Add(this.comboBoxObjektart);
		this.groupBoxObjektname.Controls.Add(this.label3);
		this.groupBoxObjektname.Controls.Add(this.textBoxX);
		this.groupBoxObjektname.Controls.Add(this.textBoxObjektname);
		this.groupBoxObjektname.Controls.Add(this.label1);
		this.groupBoxObjektname.Location = new System.Drawing.Point(12, 12);
		this.groupBoxObjektname.Name = "groupBoxObjektname";
		this.groupBoxObjektname.Size = new System.Drawing.Size(582, 77);
		this.groupBoxObjektname.TabIndex = 1;
		this.groupBoxObjektname.TabStop = false;
		this.groupBoxObjektname.Text = "Das Objekt und seine Objektteile";
		// 
		// label11
		// 
		this.label11.AutoSize = true;
		this.label11.Location = new System.Drawing.Point(434, 52);
		this.label11.Name = "label11";
		this.label11.Size = new System.Drawing.Size(15, 13);
		this.label11.TabIndex = 12;
		this.label11.Text = "m";
		// 
		// label10
		// 
		this.label10.AutoSize = true;
		this.label10.Location = new System.Drawing.Point(288, 52);
		this.label10.Name = "label10";
		this.label10.Size = new System.Drawing.Size(15, 13);
		this.label10.TabIndex = 11;
		this.label10.Text = "m";
		// 
		// label9
		// 
		this.label9.AutoSize = true;
		this.label9.Location = new System.Drawing.Point(168, 52);
		this.label9.Name = "label9";
		this.label9.Size = new System.Drawing.Size(15, 13);
		this.label9.TabIndex = 10;
		this.label9.Text = "m";
		// 
		// label8
		// 
		this.label8.AutoSize = true;
		this.label8.Location = new System.Drawing.Point(309, 52);
		this.label8.Name = "label8";
		this.label8.Size = new System.Drawing.Size(43, 13);
		this.label8.TabIndex = 9;
		this.label8.Text = "&Winkel:";
		// 
		// textBoxWinkel
		// 
		this.textBoxWinkel.Location = new System.Drawing.Point(358, 49);
		this.textBoxWinkel.Name = "textBoxWinkel";
		this.textBoxWinkel.Size = new System.Drawing.Size(70, 20);
		this.textBoxWinkel.TabIndex = 8;
		this.textBoxWinkel.Text = "270.0";
		// 
		// label7
		// 
		this.label7.AutoSize = true;
		this.label7.Location = new System.Drawing.Point(189, 52);
		this.label7.Name = "label7";
		this.label7.Size = new System.Drawing.Size(17, 13);
		this.label7.TabIndex = 7;
		this.label7.Text = "&Y:";
		// 
		// textBoxY
		// 
		this.textBoxY.Location = new System.Drawing.Point(212, 49);
		this.textBoxY.Name = "textBoxY";
		this.textBoxY.Size = new System.Drawing.Size(70, 20);
		this.textBoxY.TabIndex = 6;
		this.textBoxY.Text = "100.000";
		// 
		// label2
		// 
		this.label2.AutoSize = true;
		this.label2.Location = new System.Drawing.Point(6, 52);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(80, 13);
		this.label2.TabIndex = 4;
		this.label2.Text = "Textposition  &X:";
		// 
		// comboBoxObjektart
		// 
		this.comboBoxObjektart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.comboBoxObjektart.FormattingEnabled = true;
		this.comboBoxObjektart.Location = new System.Drawing.Point(352, 23);
		this.comboBoxObjektart.Name = "comboBoxObjektart";
		this.comboBoxObjektart.Size = new System.Drawing.Size(224, 21);
		this.comboBoxObjektart.Sorted = true;
		this.comboBoxObjektart.TabIndex = 3;
		this.comboBoxObjektart.Enter += new System.EventHandler(this.ComboBoxObjektart_Enter);
		// 
		// label3
		// 
		this.label3.AutoSize = true;
		this.label3.Location = new System.Drawing.Point(293, 26);
		this.label3.Name = "label3";
		this.label3.Size = new System.Drawing.Size(53, 13);
		this.label3.TabIndex = 2;
		this.label3.Text = "Objektart:";
		// 
		// textBoxX
		// 
		this.textBoxX.Location = new System.Drawing.Point(92, 49);
		this.textBoxX.Name = "textBoxX";
		this.textBoxX.Size = new System.Drawing.Size(70, 20);
		this.textBoxX.TabIndex = 1;
		this.textBoxX.Text = "100.000";
		this.textBoxX.Enter += new System.EventHandler(this.TextBoxObjektname_Enter);
		// 
		// textBoxObjektname
		// 
		this.textBoxObjektname.Location = new System.Drawing.Point(92, 23);
		this.textBoxObjektname.Name = "textBoxObjektname";
		this.textBoxObjektname.Size = new System.Drawing.Size(195, 20);
		this.textBoxObjektname.TabIndex = 1;
		this.textBoxObjektname.Enter += new System.EventHandler(this.TextBoxObjektname_Enter);
		// 
		// label1
		// 
		this.label1.AutoSize = true;
		this.label1.Location = new System.Drawing.Point(6, 26);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(67, 13);
		this.label1.TabIndex = 0;
		this.label1.Text = "&Objektname:";
		// 
		// groupBoxObjektteil
		// 
		this.groupBoxObjektteil.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this.groupBoxObjektteil.Controls.Add(this.label20);
		this.groupBoxObjektteil.Controls.Add(this.label19);
		this.groupBoxObjektteil.Controls.Add(this.label12);
		this.groupBoxObjektteil.Controls.Add(this.textBoxRadius);
		this.groupBoxObjektteil.Controls.Add(this.label13);
		this.groupBoxObjektteil.Controls.Add(this.label14);
		this.groupBoxObjektteil.Controls.Add(this.label15);
		this.groupBoxObjektteil.Controls.Add(this.textBoxOtWinkel);
		this.groupBoxObjektteil.Controls.Add(this.label16);
		this.groupBoxObjektteil.Controls.Add(this.textBoxOtY);
		this.groupBoxObjektteil.Controls.Add(this.label17);
		this.groupBoxObjektteil.Controls.Add(this.label18);
		this.groupBoxObjektteil.Controls.Add(this.textBoxOtX);
		this.groupBoxObjektteil.Controls.Add(this.listViewObjektteile);
		this.groupBoxObjektteil.Controls.Add(this.buttonÄndern);
		this.groupBoxObjektteil.Controls.Add(this.labelÜberführungshöheUnit);
		this.groupBoxObjektteil.Controls.Add(this.buttonDelete);
		this.groupBoxObjektteil.Controls.Add(this.numericUpDownÜberführungshöhe);
		this.groupBoxObjektteil.Controls.Add(this.labelÜberführungshöhe);
		this.groupBoxObjektteil.Controls.Add(this.checkBoxÜberführung);
		this.groupBoxObjektteil.Controls.Add(this.textBoxObjektteilname);
		this.groupBoxObjektteil.Controls.Add(this.labelDurchfahrtshöheUnit);
		this.groupBoxObjektteil.Controls.Add(this.label4);
		this.groupBoxObjektteil.Controls.Add(this.numericUpDownDurchfahrtshöhe);
		this.groupBoxObjektteil.Controls.Add(this.label5);
		this.groupBoxObjektteil.Controls.Add(this.labelDurchfahrtshöhe);
		this.groupBoxObjektteil.Controls.Add(this.comboBoxObjektteilart);
		this.groupBoxObjektteil.Controls.Add(this.checkBoxUnterführung);
		this.groupBoxObjektteil.Location = new System.Drawing.Point(12, 3);
		this.groupBoxObjektteil.Name = "groupBoxObjektteil";
		this.groupBoxObjektteil.Size = new System.Drawing.Size(582, 281);
		this.groupBoxObjektteil.TabIndex = 8;
		this.groupBoxObjektteil.TabStop = false;
		this.groupBoxObjektteil.Text = "Das ausgewählte Objektteil";
		// 
		// label20
		// 
		this.label20.AutoSize = true;
		this.label20.Location = new System.Drawing.Point(126, 131);
		this.label20.Name = "label20";
		this.label20.Size = new System.Drawing.Size(15, 13);
		this.label20.TabIndex = 23;
		this.label20.Text = "m";
		// 
		// label19
		// 
		this.label19.AutoSize = true;
		this.label19.Location = new System.Drawing.Point(5, 131);
		this.label19.Name = "label19";
		this.label19.Size = new System.Drawing.Size(43, 13);
		this.label19.TabIndex = 14;
		this.label19.Text = "&Radius:";
		// 
		// label12
		// 
		this.label12.AutoSize = true;
		this.label12.Location = new System.Drawing.Point(450, 52);
		this.label12.Name = "label12";
		this.label12.Size = new System.Drawing.Size(15, 13);
		this.label12.TabIndex = 22;
		this.label12.Text = "m";
		// 
		// textBoxRadius
		// 
		this.textBoxRadius.Location = new System.Drawing.Point(64, 128);
		this.textBoxRadius.Name = "textBoxRadius";
		this.textBoxRadius.Size = new System.Drawing.Size(56, 20);
		this.textBoxRadius.TabIndex = 13;
		this.textBoxRadius.Text = "100.000";
		// 
		// label13
		// 
		this.label13.AutoSize = true;
		this.label13.Location = new System.Drawing.Point(299, 52);
		this.label13.Name = "label13";
		this.label13.Size = new System.Drawing.Size(15, 13);
		this.label13.TabIndex = 21;
		this.label13.Text = "m";
		// 
		// label14
		// 
		this.label14.AutoSize = true;
		this.label14.Location = new System.Drawing.Point(174, 52);
		this.label14.Name = "label14";
		this.label14.Size = new System.Drawing.Size(15, 13);
		this.label14.TabIndex = 20;
		this.label14.Text = "m";
		// 
		// label15
		// 
		this.label15.AutoSize = true;
		this.label15.Location = new System.Drawing.Point(325, 52);
		this.label15.Name = "label15";
		this.label15.Size = new System.Drawing.Size(43, 13);
		this.label15.TabIndex = 19;
		this.label15.Text = "&Winkel:";
		// 
		// textBoxOtWinkel
		// 
		this.textBoxOtWinkel.Location = new System.Drawing.Point(374, 49);
		this.textBoxOtWinkel.Name = "textBoxOtWinkel";
		this.textBoxOtWinkel.Size = new System.Drawing.Size(70, 20);
		this.textBoxOtWinkel.TabIndex = 18;
		this.textBoxOtWinkel.Text = "270.0";
		// 
		// label16
		// 
		this.label16.AutoSize = true;
		this.label16.Location = new System.Drawing.Point(200, 52);
		this.label16.Name = "label16";
		this.label16.Size = new System.Drawing.Size(17, 13);
		this.label16.TabIndex = 17;
		this.label16.Text = "&Y:";
		// 
		// textBoxOtY
		// 
		this.textBoxOtY.Location = new System.Drawing.Point(223, 49);
		this.textBoxOtY.Name = "textBoxOtY";
		this.textBoxOtY.Size = new System.Drawing.Size(70, 20);
		this.textBoxOtY.TabIndex = 16;
		this.textBoxOtY.Text = "100.000";
		// 
		// label17
		// 
		this.label17.AutoSize = true;
		this.label17.Location = new System.Drawing.Point(75, 52);
		this.label17.Name = "label17";
		this.label17.Size = new System.Drawing.Size(17, 13);
		this.label17.TabIndex = 15;
		this.label17.Text = "&X:";
		// 
		// label18
		// 
		this.label18.AutoSize = true;
		this.label18.Location = new System.Drawing.Point(5, 52);
		this.label18.Name = "label18";
		this.label18.Size = new System.Drawing.Size(64, 13);
		this.label18.TabIndex = 14;
		this.label18.Text = "&Textposition";
		// 
		// textBoxOtX
		// 
		this.textBoxOtX.Location = new System.Drawing.Point(98, 49);
		this.textBoxOtX.Name = "textBoxOtX";
		this.textBoxOtX.Size = new System.Drawing.Size(70, 20);
		this.textBoxOtX.TabIndex = 13;
		this.textBoxOtX.Text = "100.000";
		// 
		// listViewObjektteile
		// 
		this.listViewObjektteile.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this.listViewObjektteile.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnNummer,
            this.columnName,
            this.columnArt,
            this.columnUnter,
            this.columnÜber,
            this.columnRadius,
            this.columnX,
            this.columnY,
            this.columnWinkel});
		this.listViewObjektteile.FullRowSelect = true;
		this.listViewObjektteile.GridLines = true;
		this.listViewObjektteile.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
		this.listViewObjektteile.HideSelection = false;
		this.listViewObjektteile.LabelWrap = false;
		this.listViewObjektteile.Location = new System.Drawing.Point(9, 176);
		this.listViewObjektteile.MultiSelect = false;
		this.listViewObjektteile.Name = "listViewObjektteile";
		this.listViewObjektteile.Size = new System.Drawing.Size(567, 98);
		this.listViewObjektteile.TabIndex = 4;
		this.listViewObjektteile.UseCompatibleStateImageBehavior = false;
		this.listViewObjektteile.View = System.Windows.Forms.View.Details;
		this.listViewObjektteile.SelectedIndexChanged += new System.EventHandler(this.ListViewObjektteile_SelectedIndexChanged);
		this.listViewObjektteile.Enter += new System.EventHandler(this.ListViewObjektteile_Enter);
		// 
		// columnNummer
		// 
		this.columnNummer.Text = "Nr.";
		this.columnNummer.Width = 27;
		// 
		// columnName
		// 
		this.columnName.Text = "Name";
		this.columnName.Width = 100;
		// 
		// columnArt
		// 
		this.columnArt.Text = "Objektteilart";
		this.columnArt.Width = 100;
		// 
		// columnUnter
		// 
		this.columnUnter.Text = "Tunnel";
		this.columnUnter.Width = 46;
		// 
		// columnÜber
		// 
		this.columnÜber.Text = "Brücke";
		this.columnÜber.Width = 47;
		// 
		// columnRadius
		// 
		this.columnRadius.Text = "Radius";
		this.columnRadius.Width = 55;
		// 
		// columnX
		// 
		this.columnX.Text = "X";
		this.columnX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		this.columnX.Width = 55;
		// 
		// columnY
		// 
		this.columnY.Text = "Y";
		this.columnY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		this.columnY.Width = 55;
		// 
		// columnWinkel
		// 
		this.columnWinkel.Text = "Winkel";
		this.columnWinkel.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		this.columnWinkel.Width = 55;
		// 
		// buttonÄndern
		// 
		this.buttonÄndern.Location = new System.Drawing.Point(168, 147);
		this.buttonÄndern.Name = "buttonÄndern";
		this.buttonÄndern.Size = new System.Drawing.Size(130, 23);
		this.buttonÄndern.TabIndex = 12;
		this.buttonÄndern.Text = "Objektteil ändern";
		this.buttonÄndern.UseVisualStyleBackColor = true;
		this.buttonÄndern.Click += new System.EventHandler(this.ButtonÄndern_Click);
		// 
		// labelÜberführungshöheUnit
		// 
		this.labelÜberführungshöheUnit.AutoSize = true;
		this.labelÜberführungshöheUnit.Location = new System.Drawing.Point(462, 106);
		this.labelÜberführungshöheUnit.Name = "labelÜberführungshöheUnit";
		this.labelÜberführungshöheUnit.Size = new System.Drawing.Size(21, 13);
		this.labelÜberführungshöheUnit.TabIndex = 11;
		this.labelÜberführungshöheUnit.Text = "cm";
		// 
		// buttonDelete
		// 
		this.buttonDelete.Location = new System.Drawing.Point(304, 147);
		this.buttonDelete.Name = "buttonDelete";
		this.buttonDelete.Size = new System.Drawing.Size(75, 23);
		this.buttonDelete.TabIndex = 7;
		this.buttonDelete.Text = "Löschen";
		this.buttonDelete.UseVisualStyleBackColor = true;
		this.buttonDelete.Click += new System.EventHandler(this.ButtonDelete_Click);
		// 
		// numericUpDownÜberführungshöhe
		// 
		this.numericUpDownÜberführungshöhe.DecimalPlaces = 1;
		this.numericUpDownÜberführungshöhe.Location = new System.Drawing.Point(405, 104);
		this.numericUpDownÜberführungshöhe.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
		this.numericUpDownÜberführungshöhe.Name = "numericUpDownÜberführungshöhe";
		this.numericUpDownÜberführungshöhe.Size = new System.Drawing.Size(51, 20);
		this.numericUpDownÜberführungshöhe.TabIndex = 10;
		this.numericUpDownÜberführungshöhe.ValueChanged += new System.EventHandler(this.NumericUpDownÜberführungshöhe_ValueChanged);
		this.numericUpDownÜberführungshöhe.Enter += new System.EventHandler(this.NumericUpDownÜberführungshöhe_Enter);
		// 
		// labelÜberführungshöhe
		// 
		this.labelÜberführungshöhe.AutoSize = true;
		this.labelÜberführungshöhe.Location = new System.Drawing.Point(195, 106);
		this.labelÜberführungshöhe.Name = "labelÜberführungshöhe";
		this.labelÜberführungshöhe.Size = new System.Drawing.Size(204, 13);
		this.labelÜberführungshöhe.TabIndex = 9;
		this.labelÜberführungshöhe.Text = "mit einer maximalen Durchfahrtshöhe von:";
		// 
		// checkBoxÜberführung
		// 
		this.checkBoxÜberführung.AutoSize = true;
		this.checkBoxÜberführung.Location = new System.Drawing.Point(9, 105);
		this.checkBoxÜberführung.Name = "checkBoxÜberführung";
		this.checkBoxÜberführung.Size = new System.Drawing.Size(178, 17);
		this.checkBoxÜberführung.TabIndex = 8;
		this.checkBoxÜberführung.Text = "Überführungscharakter (Brücke)";
		this.checkBoxÜberführung.UseVisualStyleBackColor = true;
		this.checkBoxÜberführung.CheckedChanged += new System.EventHandler(this.CheckBoxÜberführung_CheckedChanged);
		this.checkBoxÜberführung.Enter += new System.EventHandler(this.CheckBoxÜberführung_Enter);
		// 
		// textBoxObjektteilname
		// 
		this.textBoxObjektteilname.Location = new System.Drawing.Point(92, 23);
		this.textBoxObjektteilname.Name = "textBoxObjektteilname";
		this.textBoxObjektteilname.Size = new System.Drawing.Size(182, 20);
		this.textBoxObjektteilname.TabIndex = 1;
		this.textBoxObjektteilname.TextChanged += new System.EventHandler(this.TextBoxObjektteilname_TextChanged);
		this.textBoxObjektteilname.Enter += new System.EventHandler(this.TextBoxObjektteilname_Enter);
		// 
		// labelDurchfahrtshöheUnit
		// 
		this.labelDurchfahrtshöheUnit.AutoSize = true;
		this.labelDurchfahrtshöheUnit.Location = new System.Drawing.Point(462, 81);
		this.labelDurchfahrtshöheUnit.Name = "labelDurchfahrtshöheUnit";
		this.labelDurchfahrtshöheUnit.Size = new System.Drawing.Size(21, 13);
		this.labelDurchfahrtshöheUnit.TabIndex = 7;
		this.labelDurchfahrtshöheUnit.Text = "cm";
		// 
		// label4
		// 
		this.label4.AutoSize = true;
		this.label4.Location = new System.Drawing.Point(6, 26);
		this.label4.Name = "label4";
		this.label4.Size = new System.Drawing.Size(80, 13);
		this.label4.TabIndex = 0;
		this.label4.Text = "Objektteilname:";
		// 
		// numericUpDownDurchfahrtshöhe
		// 
		this.numericUpDownDurchfahrtshöhe.DecimalPlaces = 1;
		this.numericUpDownDurchfahrtshöhe.Location = new System.Drawing.Point(405, 79);
		this.numericUpDownDurchfahrtshöhe.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
		this.numericUpDownDurchfahrtshöhe.Name = "numericUpDownDurchfahrtshöhe";
		this.numericUpDownDurchfahrtshöhe.Size = new System.Drawing.Size(51, 20);
		this.numericUpDownDurchfahrtshöhe.TabIndex = 6;
		this.numericUpDownDurchfahrtshöhe.ValueChanged += new System.EventHandler(this.NumericUpDownDurchfahrtshöhe_ValueChanged);
		this.numericUpDownDurchfahrtshöhe.Enter += new System.EventHandler(this.NumericUpDownDurchfahrtshöhe_Enter);
		// 
		// label5
		// 
		this.label5.AutoSize = true;
		this.label5.Location = new System.Drawing.Point(280, 26);
		this.label5.Name = "label5";
		this.label5.Size = new System.Drawing.Size(66, 13);
		this.label5.TabIndex = 2;
		this.label5.Text = "Objektteilart:";
		// 
		// labelDurchfahrtshöhe
		// 
		this.labelDurchfahrtshöhe.AutoSize = true;
		this.labelDurchfahrtshöhe.Location = new System.Drawing.Point(195, 81);
		this.labelDurchfahrtshöhe.Name = "labelDurchfahrtshöhe";
		this.labelDurchfahrtshöhe.Size = new System.Drawing.Size(204, 13);
		this.labelDurchfahrtshöhe.TabIndex = 5;
		this.labelDurchfahrtshöhe.Text = "mit einer maximalen Durchfahrtshöhe von:";
		// 
		// comboBoxObjektteilart
		// 
		this.comboBoxObjektteilart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.comboBoxObjektteilart.FormattingEnabled = true;
		this.comboBoxObjektteilart.Location = new System.Drawing.Point(352, 23);
		this.comboBoxObjektteilart.Name = "comboBoxObjektteilart";
		this.comboBoxObjektteilart.Size = new System.Drawing.Size(224, 21);
		this.comboBoxObjektteilart.Sorted = true;
		this.comboBoxObjektteilart.TabIndex = 3;
		this.comboBoxObjektteilart.SelectedIndexChanged += new System.EventHandler(this.ComboBoxObjektteilart_SelectedIndexChanged);
		this.comboBoxObjektteilart.Enter += new System.EventHandler(this.ComboBoxObjektteilart_Enter);
		// 
		// checkBoxUnterführung
		// 
		this.checkBoxUnterführung.AutoSize = true;
		this.checkBoxUnterführung.Location = new System.Drawing.Point(9, 80);
		this.checkBoxUnterführung.Name = "checkBoxUnterführung";
		this.checkBoxUnterführung.Size = new System.Drawing.Size(180, 17);
		this.checkBoxUnterführung.TabIndex = 4;
		this.checkBoxUnterführung.Text = "Unterführungscharakter (Tunnel)";
		this.checkBoxUnterführung.UseVisualStyleBackColor = true;
		this.checkBoxUnterführung.CheckedChanged += new System.EventHandler(this.CheckBoxUnterführung_CheckedChanged);
		this.checkBoxUnterführung.Enter += new System.EventHandler(this.CheckBoxUnterführung_Enter);
		// 
		// buttonOk
		// 
		this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.buttonOk.ImeMode = System.Windows.Forms.ImeMode.NoControl;
		this.buttonOk.Location = new System.Drawing.Point(192, 4);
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
		this.buttonCancel.Location = new System.Drawing.Point(288, 4);
		this.buttonCancel.Name = "buttonCancel";
		this.buttonCancel.Size = new System.Drawing.Size(90, 23);
		this.buttonCancel.TabIndex = 1;
		this.buttonCancel.Text = "Abbrechen";
		this.buttonCancel.UseVisualStyleBackColor = true;
		// 
		// label21
		// 
		this.label21.AutoSize = true;
		this.label21.Location = new System.Drawing.Point(455, 52);
		this.label21.Name = "label21";
		this.label21.Size = new System.Drawing.Size(65, 13);
		this.label21.TabIndex = 9;
		this.label21.Text = "Objekt&farbe:";
		// 
		// labelColor
		// 
		this.labelColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.labelColor.BackColor = System.Drawing.Color.Brown;
		this.labelColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.labelColor.Location = new System.Drawing.Point(526, 49);
		this.labelColor.Name = "labelColor";
		this.labelColor.Size = new System.Drawing.Size(33, 20);
		this.labelColor.TabIndex = 13;
		this.labelColor.Click += new System.EventHandler(this.labelColor_Click);
		// 
		// labelStandardColor
		// 
		this.labelStandardColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.labelStandardColor.BackColor = System.Drawing.Color.Black;
		this.labelStandardColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.labelStandardColor.Location = new System.Drawing.Point(560, 49);
		this.labelStandardColor.Name = "labelStandardColor";
		this.labelStandardColor.Size = new System.Drawing.Size(11, 20);
		this.labelStandardColor.TabIndex = 14;
		// 
		// BplDlgObjekteigenschaften
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(604, 426);
		this.Controls.Add(this.splitContainerMain);
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.MaximizeBox = false;
		this.MaximumSize = new System.Drawing.Size(1000, 609);
		this.MinimizeBox = false;
		this.MinimumSize = new System.Drawing.Size(586, 386);
		this.Name = "BplDlgObjekteigenschaften";
		this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
		this.Text = "Objekteigenschaften bearbeien";
		this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BplDlgObjekteigenschaften_FormClosing);
		this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BplDlgObjekteigenschaften_FormClosed);
		this.Load += new System.EventHandler(this.BplDlgObjekteigenschaften_Load);
		this.splitContainerMain.Panel1.ResumeLayout(false);
		this.splitContainerMain.Panel2.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).EndInit();
		this.splitContainerMain.ResumeLayout(false);
		this.splitContainerObjekt.Panel1.ResumeLayout(false);
		this.splitContainerObjekt.Panel2.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.splitContainerObjekt)).EndInit();
		this.splitContainerObjekt.ResumeLayout(false);
		this.groupBoxObjektname.ResumeLayout(false);
		this.groupBoxObjektname.PerformLayout();
		this.groupBoxObjektteil.ResumeLayout(false);
		this.groupBoxObjektteil.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.numericUpDownÜberführungshöhe)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.numericUpDownDurchfahrtshöhe)).EndInit();
		this.ResumeLayout(false);
	
	}
}
}
