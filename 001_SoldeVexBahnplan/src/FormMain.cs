/*
 * Builds the MDI main window whose menus, scale box and status bar all talk to the active plan
 * window through string commands. Menu items and the scale box call Send, which passes a command
 * name and an optional value to the active plan's UserControlBahnplan through BplMenuRequest. The
 * plan reports back through BplOnEvent, which writes the status labels and the scale box.
 * BahnplanAktiviert replays the same notifications from a plan's current state whenever a plan
 * becomes active, and OnLoad makes sure one plan exists at start.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using log4net;

namespace SoldeVex.Bahnplan
{
    /// <summary>
    /// The main window: an MDI parent with the menus that send their commands to the active plan, the
    /// scale box and the status bar.
    /// </summary>
    public class FormMain : Form
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The scale numbers offered in the box, in ascending order; the mouse-wheel case in
        /// BplOnEvent moves one entry through this order, so the order decides the steps.
        /// </summary>
        private static readonly string[] s_maßstabszahlen = { "1", "2", "3", "4", "5", "7", "10", "15", "20", "25", "30", "40", "50", "75", "100" };

        private MenuStrip menuStrip;
        private ToolStripComboBox toolStripComboBoxMaßstab;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel statusLabelAnzahl;
        private ToolStripStatusLabel statusLabelGleis;
        private ToolStripStatusLabel statusLabelGleispunkt;
        private ToolStripStatusLabel statusLabelKoordinaten;
        private ToolStripStatusLabel statusLabelMaßstab;
        private ToolStripStatusLabel statusLabelAuswahl;
        private ToolStripStatusLabel statusLabelObjekt;

        public FormMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Null when no child is active or the active child is not a FormBahnplan; every use in
        /// this class checks for that.
        /// </summary>
        public FormBahnplan ActiveBahnplan
        {
            get { return ActiveMdiChild as FormBahnplan; }
        }

        /// <summary>
        /// Opens a new, empty plan with the palette of the loaded track catalogue.
        /// </summary>
        public FormBahnplan Neu()
        {
            // The handler is attached before Show, so no activation of the new window is missed.
            var formBahnplan = new FormBahnplan(this);
            // Mono raises MdiChildActivate only on Activate() and Show(); a switch or a close in the MDI client raises only the plan's Activated.
            formBahnplan.Activated += (s, e) => BahnplanAktiviert(formBahnplan);
            formBahnplan.Show();
            formBahnplan.WindowState = FormWindowState.Maximized;
            formBahnplan.UserControlBahnplan.BplUpdateWindows();
            return formBahnplan;
        }

        /// <summary>
        /// Opens a plan in a new window; null lets the user choose the file. When nothing is
        /// loaded, the window closes again and null is returned.
        /// </summary>
        public FormBahnplan Öffnen(string filename)
        {
            // The window is created and shown before loading, so a failed load shows an empty
            // window and then closes it.
            FormBahnplan formBahnplan = Neu();
            var eventArgs = new BplEventArgs("File/Open", filename);
            formBahnplan.UserControlBahnplan.BplMenuRequest("File/Open", eventArgs);
            // Only a Response that is the bool true counts as loaded; null, false or a value of
            // any other type closes the window.
            if (!(eventArgs.Response is bool fGeladen && fGeladen))
            {
                formBahnplan.Close();
                return null;
            }
            formBahnplan.UserControlBahnplan.BplUpdateWindows();
            // The parts list follows the control's BplShowTeileliste after the load, not the state
            // of the previous window.
            formBahnplan.Teileliste.Visible = formBahnplan.UserControlBahnplan.BplShowTeileliste;
            return formBahnplan;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // A recent file that does not load leaves the start with a new plan.
            if (!BplOptionen.GetOpenFileOnStartup(Bahnplan.RegistryEntry, false) || Öffnen(BplOptionen.GetRecentFilename(Bahnplan.RegistryEntry)) == null)
                Neu();
        }

        protected override void OnMdiChildActivate(EventArgs e)
        {
            base.OnMdiChildActivate(e);
            // When no plan is active, ActiveBahnplan is null and BahnplanAktiviert returns at
            // once, leaving the status bar as it was.
            BahnplanAktiviert(ActiveBahnplan);
        }

        /// <summary>
        /// The status bar and the scale box show the figures of the plan that becomes active.
        /// </summary>
        private void BahnplanAktiviert(FormBahnplan child)
        {
            if (child == null)
                return;
            UserControlBahnplan uc = child.UserControlBahnplan;
            // Coordinates have no stored value to replay, so the label stays empty until the plan
            // next sends Coordinates.
            statusLabelKoordinaten.Text = "";
            BplOnEvent(child, uc, new BplEventArgs("Anzahl", uc.BplGleisliste.Length));
            BplOnEvent(child, uc, new BplEventArgs("Maßstabszahl", uc.BplScaleNumber));
            // Gleis, Gleispunkt and Objekt are sent without a value; their cases treat anything
            // that is not a string, BplGleispunkt or BplObjekt as empty, so these labels come up
            // blank.
            BplOnEvent(child, uc, new BplEventArgs("Gleis"));
            BplOnEvent(child, uc, new BplEventArgs("Gleispunkt"));
            // The selection is recomputed from the Selected flags of the whole track list; an
            // empty result blanks the selection label.
            BplOnEvent(child, uc, new BplEventArgs("Selection", Array.FindAll(uc.BplGleisliste, g => g.Selected)));
            BplOnEvent(child, uc, new BplEventArgs("Objekt"));
        }

        private void Send(string kennung, object value = null)
        {
            // Without an active plan every command is dropped.
            ActiveBahnplan?.UserControlBahnplan.BplMenuRequest(kennung, value);
        }

        /// <summary>
        /// The notifications of the plan in child: status bar and scale box.
        /// </summary>
        public void BplOnEvent(FormBahnplan child, object sender, BplEventArgs e)
        {
            switch (e.Kennung)
            {
                case "Anzahl":
                    statusLabelAnzahl.Text = "Gleise " + e.Value;
                    break;

                case "Gleis":
                    statusLabelGleis.Text = e.Value as string ?? "";
                    break;

                case "Gleispunkt":
                    var bplGleispunkt = e.Value as BplGleispunkt;
                    statusLabelGleispunkt.Text = bplGleispunkt == null ? "" : string.Format(CultureInfo.InvariantCulture, "Gleispunkt {0:F3} / {1:F3}", bplGleispunkt.X, bplGleispunkt.Y);
                    break;

                case "Coordinates":
                    var koordinaten = (Koordinaten)e.Value;
                    statusLabelKoordinaten.Text = string.Format(CultureInfo.InvariantCulture, "X {0:F3}  Y {1:F3}", koordinaten.X, koordinaten.Y);
                    break;

                case "Maßstabszahl":
                    // Written with the invariant culture, so 7.5 becomes "7.5" and 5.0 becomes
                    // "5". When the text changes, the TextChanged handler updates the 1: label and
                    // sends the text back to the plan.
                    toolStripComboBoxMaßstab.Text = Convert.ToDouble(e.Value).ToString(CultureInfo.InvariantCulture);
                    break;

                case "Maßstab":
                    // The control re-centres on the cursor with the new scale when this returns.
                    int index = Array.IndexOf(s_maßstabszahlen, toolStripComboBoxMaßstab.Text);
                    // Delta above zero steps to the previous, smaller number; zero or below steps
                    // to the next; both ends clamp. Text not in the list counts as index 4.
                    // Example: "10" is index 6, so Delta above zero gives index 5, "7". "12"
                    // counts as 4, so zero or below gives 5, "7". At "1", Delta above zero stays
                    // at "1".
                    index = Math.Max(0, Math.Min(s_maßstabszahlen.Length - 1, (index < 0 ? 4 : index) + (((MouseEventArgs)e.Value).Delta > 0 ? -1 : 1)));
                    toolStripComboBoxMaßstab.Text = s_maßstabszahlen[index];
                    break;

                case "Selection":
                    var gleise = e.Value as BplGleis[];
                    statusLabelAuswahl.Text = gleise == null || gleise.Length == 0 ? "" : child.UserControlBahnplan.BplSelectedLength(gleise, out _);
                    break;

                case "Objekt":
                    statusLabelObjekt.Text = (e.Value as BplObjekt)?.Objektname.Text ?? "";
                    break;
            }
        }

        private void ToolStripComboBoxMaßstab_TextChanged(object sender, EventArgs e)
        {
            // The text is not parsed: whatever stands in the box, such as "12", goes into the
            // label and to the plan as it is.
            statusLabelMaßstab.Text = "1:" + toolStripComboBoxMaßstab.Text;
            Send("Maßstabszahl", toolStripComboBoxMaßstab.Text);
        }

        private void Menu_DropDownOpening(object sender, EventArgs e)
        {
            // The menu that is opening travels as the value, so the plan can set the check state
            // of its items.
            Send("OnMenuOpening", new BplEventArgs("OnMenuOpening", sender));
        }

        /// <summary>
        /// Adds a top-level menu to menuStrip, which must already exist; Datei and Bearbeiten pass
        /// false and send no OnMenuOpening.
        /// </summary>
        private ToolStripMenuItem Menu(string name, string text, bool fOnMenuOpening = true)
        {
            var menu = new ToolStripMenuItem(text) { Name = name };
            if (fOnMenuOpening)
                menu.DropDownOpening += Menu_DropDownOpening;
            menuStrip.Items.Add(menu);
            return menu;
        }

        private static ToolStripMenuItem Item(ToolStripMenuItem menu, string name, string text, EventHandler click)
        {
            var item = new ToolStripMenuItem(text, null, click) { Name = name };
            menu.DropDownItems.Add(item);
            return item;
        }

        /// <summary>
        /// An item that sends its command with no value.
        /// </summary>
        private ToolStripMenuItem Item(ToolStripMenuItem menu, string name, string text, string kennung)
        {
            return Item(menu, name, text, (s, e) => Send(kennung));
        }

        /// <summary>
        /// A check item whose state lives in the control: it sends the new state, and the control shows
        /// it when the menu opens.
        /// </summary>
        private ToolStripMenuItem CheckItem(ToolStripMenuItem menu, string name, string text, string kennung)
        {
            // CheckOnClick stays off, so a click leaves the item unchanged. The value sent is the
            // opposite of the shown state, and the item keeps its state until the plan sets it.
            return Item(menu, name, text, (s, e) => Send(kennung, !((ToolStripMenuItem)s).Checked));
        }

        /// <summary>
        /// A check item whose state the window keeps.
        /// </summary>
        private ToolStripMenuItem FrameCheckItem(ToolStripMenuItem menu, string name, string text, string kennung)
        {
            // CheckOnClick toggles Checked before Click is raised, so fChecked is already the new
            // state. This state belongs to the menu item and is shared by all plan windows. For
            // Grafischer Index it is also written into the active plan's data before the command
            // is sent.
            var item = Item(menu, name, text, (s, e) =>
            {
                bool fChecked = ((ToolStripMenuItem)s).Checked;
                if (kennung == "Grafischer Index" && ActiveBahnplan != null)
                    ActiveBahnplan.UserControlBahnplan.BahnplanData.ShowGrafischerIndex = fChecked;
                Send(kennung, fChecked);
            });
            item.CheckOnClick = true;
            return item;
        }

        private BplEventArgs SendWithResponse(string kennung)
        {
            // The args object itself is the value, so the plan can write its answer into Response
            // and the caller reads it from the returned object.
            var eventArgs = new BplEventArgs(kennung);
            Send(kennung, eventArgs);
            return eventArgs;
        }

        /// <summary>
        /// The top-level menus come after menuStrip is created, because Menu adds to it. Gitternetz
        /// is added straight to Ansicht, so it sends no OnMenuOpening. Its items label the spacing
        /// with integer division by ten (10 shows "1 cm", 250 shows "25 cm") and send the undivided
        /// number. The scale box gets its "5" before TextChanged is hooked, so nothing is sent
        /// during construction, and the status label starts as "1:5" on its own.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip = new MenuStrip();
            this.statusStrip = new StatusStrip();
            this.SuspendLayout();

            var dateiMenu = Menu("dateiMenu", "&Datei", false);
            Item(dateiMenu, "neuToolStripMenuItem", "&Neu", (s, e) => Neu());
            Item(dateiMenu, "öffnenToolStripMenuItem", "Ö&ffnen...", (s, e) => Öffnen(null));
            Item(dateiMenu, "speichernToolStripMenuItem", "&Speichern", (s, e) => SendWithResponse("Datei/Save"));
            Item(dateiMenu, "speichernUnterToolStripMenuItem", "Speichern &unter...", (s, e) => SendWithResponse("Datei/SaveAs"));
            Item(dateiMenu, "druckerparameterToolStripMenuItem", "Druckerparameter...", "Datei/Druckerparameter");
            Item(dateiMenu, "druckvorschauToolStripMenuItem", "Druckvorschau...", "Datei/Druckvorschau");
            Item(dateiMenu, "druckenToolStripMenuItem", "&Drucken...", "Datei/Drucken");
            Item(dateiMenu, "teilelisteDruckenToolStripMenuItem", "Teileliste drucken...", (s, e) => Send("Teileliste/Drucken", ActiveBahnplan?.BplTeileliste()));
            Item(dateiMenu, "beendenToolStripMenuItem", "&Beenden", (s, e) => Close());

            var editMenu = Menu("editMenu", "&Bearbeiten", false);
            Item(editMenu, "ausschneidenToolStripMenuItem", "Aus&schneiden", "Edit/Cut");
            Item(editMenu, "kopierenToolStripMenuItem", "&Kopieren", "Edit/Copy");
            Item(editMenu, "einfügenToolStripMenuItem", "E&infügen", "Edit/Paste");
            Item(editMenu, "allesAuswählenToolStripMenuItem", "&Alles auswählen", "SelectAll");

            var gleisMenu = Menu("gleisMenu", "&Gleis");
            Item(gleisMenu, "einfuegenToolStripMenuItem", "Einfügen", "Gleis/Einfügen");
            Item(gleisMenu, "austauschenToolStripMenuItem", "Austauschen", "Gleis/Austauschen");
            Item(gleisMenu, "ersetzenToolStripMenuItem", "Ersetzen", "Gleis/Ersetzen");
            Item(gleisMenu, "anschliessenToolStripMenuItem", "Anschließen", "Gleis/Anschließen");
            Item(gleisMenu, "markierenToolStripMenuItem", "Markieren", "Gleis/Markierung");
            Item(gleisMenu, "alleMarkierungenLoeschenToolStripMenuItem", "Alle Markierungen löschen", "Gleis/MarkierungenLöschen");
            Item(gleisMenu, "loeschenToolStripMenuItem", "Löschen", "Gleis/Löschen");

            var gleisbildMenu = Menu("gleisbildMenu", "Gleis&bild");
            Item(gleisbildMenu, "gleisbildDrehenToolStripMenuItem", "Drehen...", "Gleisbild/Drehen");
            Item(gleisbildMenu, "gleisbildVerschiebenToolStripMenuItem", "Verschieben...", "Gleisbild/Verschieben");
            Item(gleisbildMenu, "gleisnummernVerschiebenToolStripMenuItem", "Gleisnummern verschieben", "GleisnummernVerschieben");
            CheckItem(gleisbildMenu, "zeigeGleispunktlückenToolStripMenuItem", "Lücken zwischen Gleispunkten zeigen", "ZeigeGleispunktlücken");

            var objektMenu = Menu("objektMenu", "&Objekt");
            Item(objektMenu, "objektNeuToolStripMenuItem", "Neu...", "Objekt/Neu");
            Item(objektMenu, "objektNeuesObjektteilToolStripMenuItem", "Neues Objektteil...", "Objekt/Neues Objektteil");
            Item(objektMenu, "objektteilAlsKopieHinzufügenToolStripMenuItem", "Objektteil als Kopie hinzufügen", "Objekt/Objektteil als Kopie");
            Item(objektMenu, "objektteliVerschiebenToolStripMenuItem", "Objektteil verschieben...", "Objekt/Objektteil verschieben");
            Item(objektMenu, "objektteilDrehenToolStripMenuItem", "Objektteil drehen...", "Objekt/Objektteil Drehen");
            Item(objektMenu, "objektObjektteilLöschenToolStripMenuItem", "Objektteil löschen", "Objekt/Objektteil löschen");
            Item(objektMenu, "objektUmringeSchließenToolStripMenuItem", "Umringe schließen", "Objekt/Umringe schließen");
            Item(objektMenu, "objektTextpositionenToolStripMenuItem", "Textpositionen neu ermitteln", "Objekt/Textpositionen neu ermitteln");
            Item(objektMenu, "objektKoordinatenÄndernToolStripMenuItem", "Koordinaten ändern...", "Objekt/Koordinaten ändern");
            Item(objektMenu, "objektPunktEinfügenToolStripMenuItem", "Punkt einfügen", "Objekt/Punkt einfügen");
            Item(objektMenu, "objektPunktLöschenToolStripMenuItem", "Punkt löschen", "Objekt/Punkt löschen");
            Item(objektMenu, "objektVerschiebenToolStripMenuItem", "Verschieben...", "Objekt/Verschieben");
            Item(objektMenu, "objektDrehenToolStripMenuItem", "Drehen...", "Objekt/Drehen");
            Item(objektMenu, "objektLöschenToolStripMenuItem", "Löschen", "Objekt/Löschen");
            Item(objektMenu, "objektAlleSelektierenToolStripMenuItem", "Alle selektieren", "Objekt/Alle selektieren");
            Item(objektMenu, "objektSelektierteExportierenToolStripMenuItem", "Selektierte exportieren...", "Objekt/Selektierte exportieren");
            Item(objektMenu, "objektAlleExportierenToolStripMenuItem", "Alle exportieren...", "Objekt/Alle exportieren");
            Item(objektMenu, "objektImportierenToolStripMenuItem", "Importieren...", "Objekt/Importieren");
            Item(objektMenu, "objektEigenschaftenToolStripMenuItem", "Eigenschaften...", "Objekt/Eigenschaften");
            Item(objektMenu, "auswählbareObjektartenToolStripMenuItem", "Auswählbare Objektarten...", "AuswählbareObjektarten");

            var viewMenu = Menu("viewMenu", "&Ansicht");
            FrameCheckItem(viewMenu, "fadenkreuzToolStripMenuItem", "Fadenkreuz", "Fadenkreuz");
            var gitternetzMenu = new ToolStripMenuItem("Gitternetz") { Name = "gitternetzToolStripMenuItem" };
            viewMenu.DropDownItems.Add(gitternetzMenu);
            Item(gitternetzMenu, "gitternetzAusToolStripMenuItem", "Aus", "Gitternetz/Aus");
            foreach (int abstand in new[] { 10, 100, 180, 250, 500, 1000 })
                Item(gitternetzMenu, "gitternetz" + abstand + "ToolStripMenuItem", abstand / 10 + " cm", (s, e) => Send("Gitternetz/An", abstand));
            CheckItem(viewMenu, "maßstabszahlToolStripMenuItem", "Maßstabszahl anzeigen", "MaßstabszahlAnzeigen");
            CheckItem(viewMenu, "gleiseAlsBilderDarstellenToolStripMenuItem", "Gleise als Bilder darstellen", "Ansicht/GleiseAlsBilder");
            Item(viewMenu, "teilelisteToolStripMenuItem", "Teileliste", (s, e) =>
            {
                bool fShow = !((ToolStripMenuItem)s).Checked;
                Send("Ansicht/Teileliste", fShow);
                if (ActiveBahnplan != null)
                    ActiveBahnplan.Teileliste.Visible = fShow;
            });
            CheckItem(viewMenu, "gleislängenAbStartToolStripMenuItem", "Gleislängen ab Start", "Ansicht/Gleislängen");
            FrameCheckItem(viewMenu, "grafischerIndexToolStripMenuItem", "Grafischer Index", "Grafischer Index");

            var extrasMenu = Menu("extrasMenu", "E&xtras");
            Item(extrasMenu, "messungNeuToolStripMenuItem", "Neue Messung...", "Messung/Neu");
            Item(extrasMenu, "messungenVerwaltenToolStripMenuItem", "Messungen verwalten...", "Messung/Verwalten");
            Item(extrasMenu, "messungenLöschenToolStripMenuItem", "Alle Messungen löschen", "Messung/Alle löschen");
            Item(extrasMenu, "beschriftungNeuToolStripMenuItem", "Neue Beschriftung...", "Beschriftung/Neu");
            Item(extrasMenu, "beschriftungenVerwaltenToolStripMenuItem", "Beschriftungen verwalten...", "Beschriftungen/Verwalten");
            Item(extrasMenu, "gleislängenToolStripMenuItem", "Gleislängen neu berechnen", "Gleislängen neu berechnen");
            Item(extrasMenu, "allesNeuBerechnenToolStripMenuItem", "Alles neu berechnen", "Extras/AllesNeuBerechnen");
            Item(extrasMenu, "optionenToolStripMenuItem", "Optionen...", "Extras/Optionen");

            this.toolStripComboBoxMaßstab = new ToolStripComboBox("toolStripComboBoxMaßstab") { ToolTipText = "Maßstabszahl", AutoSize = false, Width = 60 };
            this.toolStripComboBoxMaßstab.Items.AddRange(s_maßstabszahlen);
            this.toolStripComboBoxMaßstab.Text = "5";
            this.toolStripComboBoxMaßstab.TextChanged += ToolStripComboBoxMaßstab_TextChanged;
            this.menuStrip.Items.Add(this.toolStripComboBoxMaßstab);

            this.statusLabelAnzahl = new ToolStripStatusLabel("Gleise 0");
            this.statusLabelGleis = new ToolStripStatusLabel();
            this.statusLabelGleispunkt = new ToolStripStatusLabel();
            this.statusLabelKoordinaten = new ToolStripStatusLabel();
            this.statusLabelMaßstab = new ToolStripStatusLabel("1:5");
            this.statusLabelAuswahl = new ToolStripStatusLabel { Spring = true, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
            this.statusLabelObjekt = new ToolStripStatusLabel();
            this.statusStrip.Items.AddRange(new ToolStripItem[] { this.statusLabelAnzahl, this.statusLabelGleis, this.statusLabelGleispunkt, this.statusLabelKoordinaten, this.statusLabelMaßstab, this.statusLabelAuswahl, this.statusLabelObjekt });

            this.ClientSize = new System.Drawing.Size(1200, 800);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.menuStrip);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip;
            this.Name = "FormMain";
            this.Text = "Bahnplan";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
