/*
 * Shows one plan in an MDI child: the editor control fills the form, and a parts list, docked
 * right and hidden at first, counts the plan's track types. The control raises events through
 * BplOnEvent. "UpdateTeileliste" rebuilds the list rows, "Selection" mirrors the control's
 * selection in the list, and every event is then passed on to a FormMain parent. A selection the
 * user makes in the list goes back to the control as a "Teileliste/Selection" request, and
 * m_fUpdating stops the mirrored selection from echoing back. Closing first settles unsaved
 * changes, then tells the control with "Closed".
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using SoldeVex.Windows.Utilities;

namespace SoldeVex.Bahnplan
{
    /// <summary>
    /// MDI child for one plan: the editor control and, beside it, the parts list ("Teileliste").
    /// </summary>
    public class FormBahnplan : Form
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly UserControlBahnplan m_userControlBahnplan;
        private readonly ListView m_listViewTeileliste;
        /// <summary>
        /// Header from the last "UpdateTeileliste" event; it starts empty so BplTeileliste has a
        /// value even before any event arrives.
        /// </summary>
        private string[] m_teilelisteHeader = new string[0];
        /// <summary>
        /// Set while the list follows the control's selection, so that it does not send it back.
        /// </summary>
        private bool m_fUpdating = false;

        public FormBahnplan(Form mdiParent)
        {
            MdiParent = mdiParent;
            Text = "Neuer Bahnplan";
            // The list is created hidden; only the Teileliste property gives other code access to
            // it.
            m_listViewTeileliste = new ListView
            {
                Dock = DockStyle.Right,
                Width = 280,
                View = View.Details,
                FullRowSelect = true,
                HideSelection = false,
                Visible = false
            };
            m_listViewTeileliste.Columns.Add("Nummer", 70);
            m_listViewTeileliste.Columns.Add("Zusatz", 50);
            m_listViewTeileliste.Columns.Add("Bezeichnung", 110);
            m_listViewTeileliste.Columns.Add("Anzahl", 45, HorizontalAlignment.Right);
            m_listViewTeileliste.SelectedIndexChanged += ListViewTeileliste_SelectedIndexChanged;

            // The registry entry must be set before the control is built (BplOptionen reads it).
            m_userControlBahnplan = new UserControlBahnplan { Dock = DockStyle.Fill };
            // The Fill control is added before the right-docked list because docking lays out the
            // collection from its end, so the list claims its edge first; in the other order the
            // editor would lie under the list.
            Controls.Add(m_userControlBahnplan);
            Controls.Add(m_listViewTeileliste);
            m_userControlBahnplan.RegistryEntry = Bahnplan.RegistryEntry;
            m_userControlBahnplan.BahnplanData.UserControlBahnplan = m_userControlBahnplan;
            m_userControlBahnplan.BahnplanData.Gleisgruppen = Bahnplan.Gleisgruppen;
            m_userControlBahnplan.BplUpdatePanelsGleistypen();
            m_userControlBahnplan.BplOnEvent += UserControlBahnplan_BplOnEvent;
            FormClosing += FormBahnplan_FormClosing;
        }

        public UserControlBahnplan UserControlBahnplan
        {
            get { return m_userControlBahnplan; }
        }

        public ListView Teileliste
        {
            get { return m_listViewTeileliste; }
        }

        /// <summary>
        /// The parts list as the print manager prints it, with the header the control gives.
        /// </summary>
        public BplPrintManager.Teileliste BplTeileliste()
        {
            // The control may answer with its own header in Response; if it gives no string array,
            // the header last received by event is used.
            var eventArgs = new BplEventArgs("Teileliste/Header");
            m_userControlBahnplan.BplMenuRequest("Teileliste/Header", eventArgs);
            var zeilen = new List<string[]>();
            foreach (ListViewItem item in m_listViewTeileliste.Items)
                zeilen.Add(new[] { item.SubItems[0].Text, item.SubItems[1].Text, item.SubItems[2].Text, item.SubItems[3].Text });
            return new BplPrintManager.Teileliste(eventArgs.Response as string[] ?? m_teilelisteHeader, zeilen.ToArray());
        }

        private void UserControlBahnplan_BplOnEvent(object sender, BplEventArgs e)
        {
            switch (e.Kennung)
            {
                case "UpdateTeileliste":
                    // Value must be an object array holding the tracks at index 0 and the header
                    // at index 1; any other shape throws on the casts.
                    var daten = (object[])e.Value;
                    m_teilelisteHeader = (string[])daten[1];
                    UpdateTeileliste((BplGleis[])daten[0]);
                    break;

                case "Selection":
                    m_fUpdating = true;
                    try
                    {
                        // A null or non-array Value selects every row; otherwise a row is selected
                        // only when some selected track has the same key as its Tag.
                        var gleise = e.Value as BplGleis[];
                        foreach (ListViewItem item in m_listViewTeileliste.Items)
                            item.Selected = gleise == null || Array.Exists(gleise, g => (string)item.Tag == Schluessel(g.BplGleisTyp));
                    }
                    finally
                    {
                        m_fUpdating = false;
                    }
                    break;
            }
            (MdiParent as FormMain)?.BplOnEvent(this, sender, e);
        }

        private static string Schluessel(BplGleisTyp bplGleisTyp)
        {
            // Rows are grouped and sorted by this key, so the same number with a different
            // addition gives a separate row; a null Zusatz concatenates as empty, for example
            // "5100" gives "5100\n".
            return bplGleisTyp.Nummer + "\n" + bplGleisTyp.Zusatz;
        }

        /// <summary>
        /// One row per track type of the plan (number and addition) with its count.
        /// </summary>
        private void UpdateTeileliste(BplGleis[] gleise)
        {
            var zeilen = new SortedDictionary<string, ListViewItem>();
            foreach (BplGleis bplGleis in gleise)
            {
                BplGleisTyp bplGleisTyp = bplGleis.BplGleisTyp;
                string schluessel = Schluessel(bplGleisTyp);
                if (!zeilen.TryGetValue(schluessel, out ListViewItem item))
                {
                    item = new ListViewItem(new[] { bplGleisTyp.Nummer, bplGleisTyp.Zusatz ?? "", bplGleisTyp.Bezeichnung, "0" }) { Tag = schluessel };
                    zeilen.Add(schluessel, item);
                }
                // The count lives only as row text and is parsed back each time: the third track
                // of a type turns "2" into "3".
                item.SubItems[3].Text = (int.Parse(item.SubItems[3].Text) + 1).ToString();
            }
            // The flag keeps Clear and AddRange from sending selection changes back to the control
            // while the rows are replaced.
            m_fUpdating = true;
            m_listViewTeileliste.BeginUpdate();
            m_listViewTeileliste.Items.Clear();
            m_listViewTeileliste.Items.AddRange(new List<ListViewItem>(zeilen.Values).ToArray());
            m_listViewTeileliste.EndUpdate();
            m_fUpdating = false;
        }

        private void ListViewTeileliste_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_fUpdating)
                return;
            var auswahl = new List<string[]>();
            // Only number and addition go back, the same two parts that form a row's key.
            foreach (ListViewItem item in m_listViewTeileliste.SelectedItems)
                auswahl.Add(new[] { item.SubItems[0].Text, item.SubItems[1].Text });
            m_userControlBahnplan.BplMenuRequest("Teileliste/Selection", auswahl.ToArray());
        }

        /// <summary>
        /// Asks to save pending changes; a save that fails or is cancelled keeps the plan open.
        /// </summary>
        private void FormBahnplan_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_userControlBahnplan.BplPendingChanges)
            {
                switch (MessageBox.Show(this, "Die Änderungen an \"" + Text + "\" speichern?", "Bahnplan", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                {
                    case DialogResult.Cancel:
                        e.Cancel = true;
                        return;

                    case DialogResult.Yes:
                        var eventArgs = new BplEventArgs("Save");
                        m_userControlBahnplan.BplMenuRequest("Datei/Save", eventArgs);
                        // Closing goes on only when the control answers true; a missing answer or
                        // false keeps the plan open.
                        if (!(eventArgs.Response is bool fSaved && fSaved))
                        {
                            e.Cancel = true;
                            return;
                        }
                        break;
                }
            }
            // Reached on "No", on a successful save, and when nothing is pending.
            m_userControlBahnplan.BplMenuRequest("Program", new BplEventArgs("Closed"));
            log.Debug("Plan geschlossen: " + Text);
        }
    }
}
