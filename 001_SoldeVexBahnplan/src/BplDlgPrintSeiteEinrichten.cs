/*
 * Implements a print-setup dialog that turns printer, paper, margin, orientation, scale and
 * map-centre inputs into a BplPrint, and renders a preview bitmap that the host supplies. The
 * caller sets BplPrint and RegistryEntry before showing the form. Load then restores the window
 * geometry and selects the printer, which causes ComboBoxPrinter_SelectedIndexChanged to fill the
 * resolution, paper-size, paper-source and margin controls. Requests that need the host (preview
 * bitmap, centring, current view) go out through the BplOnEvent event, keyed by a string in
 * BplEventArgs. CollectCurrentData reads and validates every control and builds a new BplPrint;
 * the preview button, the BplPrint getter and an OK close all use it. A magnifier window follows
 * the mouse over the letterboxed preview, and a polling timer closes it when the cursor leaves.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;

using SoldeVex.Utilities;
using SoldeVex.CaltaZo;
using SoldeVex.Windows.Utilities;

namespace SoldeVex.Bahnplan
{
    /// <summary>
    /// Klasse für den Dialog zum Festlegen des zu druckenden Seitenbereichs und zum Anpassen der Seiteneinrichtung.
    /// </summary>
    public class BplDlgPrintSeiteEinrichten : Form, IExtendedChild
    {
        #region Member variables

        /// <summary>
        /// Value names are built under this root and read and written through m_registryEntry. Load
        /// parses the stored window value in the same order FormClosed writes it:
        /// "Top,Left,Width,Height".
        /// </summary>
        private static readonly string s_regRoot = "PrintSeiteEinrichten\\";
        private static readonly string s_regWinSize = s_regRoot + "Window size";

        /// <summary>
        /// Set by the printer-change handler and by edits to focused controls, and cleared again at
        /// the end of Load. Callers read it through BplChanges to tell whether the user touched
        /// anything.
        /// </summary>
        private bool m_fChanges = false;                        // Flag, das anzeigt, ob Änderungen an dem Formular vorgenommen wurden.
        public event BplEventHandler BplOnEvent = null;         // Ereignis, das der Dialog für Anfragen (Voransicht, Zentrieren, Ansicht) auslöst.

        /// <summary>
        /// Acts as the re-entry guard for ComboBoxPrinter_SelectedIndexChanged. Selecting the same
        /// name again returns early, which stops SortPrinterToTop from reloading every control a
        /// second time.
        /// </summary>
        private string m_lastPrinterName = null;                // Merker für den Namen des letzten eingestellten Druckers.
        /// <summary>
        /// Only one magnifier is open at a time: null means none is shown. MouseMove creates it;
        /// MouseMove, Timer_Tick and the form's MouseHover close it and set the field back to null.
        /// </summary>
        private BplDlgMagnifier m_bplDlgMagnifier = null;       // Unterdialog zum Darstellen einer vergrößerten Vorschau.
        /// <summary>
        /// Holds panelPreview client coordinates and is set or cleared by SetPreviewImage. The
        /// magnifier uses it to decide whether the cursor is over the page, and its size becomes
        /// the magnifier's dimension.
        /// </summary>
        private Rectangle? m_rectPagePreview = null;            // Rechteck, in dem die aktuelle Bahnplanansicht dargestellt wird.
        private RegistryEntry m_registryEntry = null;           // Gesamtkey zum Speichern von Formulargröße und -lage etc.

        /// <summary>
        /// Passed to every BplPrint built in CollectCurrentData, and supplies the Optionen object
        /// that the options dialog edits.
        /// </summary>
        private readonly BplPrintManager m_bplPrintManager;
        /// <summary>
        /// Holds the input settings supplied through the BplPrint setter. Load and the
        /// printer-change handler read it to preselect values for the same printer, and FormClosing
        /// replaces it with the collected result after a valid OK.
        /// </summary>
        private BplPrint m_bplPrint;
        #endregion


        #region Initialisation

        /// <summary>
        /// Default-Konstruktor.
        /// </summary>
        /// <param name="bplPrintManager">BplPrintManager.</param>
        public BplDlgPrintSeiteEinrichten(BplPrintManager bplPrintManager)
        {
            // InitializeComponent assigns the designer default texts, which raises the TextChanged
            // handlers. Those handlers return at once because no control has focus yet, so
            // construction neither sets m_fChanges nor starts a preview.
            InitializeComponent();
            m_bplPrintManager = bplPrintManager;
        }

        #endregion


        #region Properties 

        /// <summary>
        /// Liefert die ausgewählten Seiteneinstellungen.
        /// </summary>
        /// <value>Object of BplPrint.</value>
        public BplPrint BplPrint
        {
            // Each read calls CollectCurrentData, so it builds a new BplPrint from the current
            // control values. On invalid input it shows an alert and yields null, so callers must
            // check for null.
            get { return CollectCurrentData(); }
            // The setter only stores the object. The controls are filled from it later, when Load
            // selects its printer.
            set { m_bplPrint = value; }
        }

        /// <summary>
        /// Flag, ob automatisch eine Voransicht dargestellt werden soll.
        /// </summary>
        /// <value>Flag.</value>
        public bool BplAutoPreview
        {
            get { return checkBoxAutoPreview.Checked; }
            set { checkBoxAutoPreview.Checked = value; }
        }

        /// <summary>
        /// Flag, ob eine Lupe aktiv ist.
        /// </summary>
        /// <value>Flag.</value>
        public bool BplMagnifier
        {
            get { return checkBoxMagnifier.Checked; }
            set { checkBoxMagnifier.Checked = value; }
        }

        /// <summary>
        /// Vergrößerungs-Wert für die Lupe.
        /// </summary>
        /// <value>Vergrößerung.</value>
        public int BplMagnifierValue
        {
            // The magnifier factor comes from the read-only domain list defined in
            // InitializeComponent. MouseMove reads the same text directly when it creates the
            // magnifier.
            get { return Str.ToInt32(domainUpDownMagnifier.Text); }
            set { domainUpDownMagnifier.Text = Str.ToString(value); }
        }

        /// <summary>
        /// Wert zum Runden und Verschieben der Bildmitte.
        /// </summary>
        /// <value>Wert.</value>
        public double BplRunden
        {
            // The box holds centimetres and the property works in metres, rounded to three
            // decimals. Example: text "10" gives 10 / 100 = 0.1; setting 0.25 writes 0.25 * 100 =
            // 25 through Str.ToString.
            get { return Math.Round(Str.ToDouble(textBoxRunden.Text) / 100, 3); }
            set { textBoxRunden.Text = Str.ToString(value * 100); }
        }

        /// <summary>
        /// Flag, ob irgendwelche Steuerelemente die Voransicht geändert hatten.
        /// </summary>
        public bool BplChanges
        {
            // Reports m_fChanges; see that field for when it is set and cleared.
            get { return m_fChanges; }
        }

        /// <summary>
        /// This is write-only and must be assigned before the form loads, or Load skips restoring
        /// the geometry. FormClosed skips saving it when the entry is null, and the options dialog
        /// receives the same entry.
        /// </summary>
        public RegistryEntry RegistryEntry { set => m_registryEntry = value; }

        #endregion


        #region Private methods

        /// <summary>
        /// Sammelt alle Daten, die das Ergebnis dieses Dialogs und Steuerelemente ausmachen.
        /// </summary>
        /// <returns>All elements of result.</returns>
        private BplPrint CollectCurrentData()
        {
            // Every exception thrown in this block, including the explicit validation ones, is
            // shown to the user by FormUtilities.Alert, and the method then returns null. No
            // partly filled BplPrint escapes.
            try
            {
                // A new BplPrint is created on every call. Margins are read from the mm boxes and
                // rounded to one decimal before validation, so "14.54" becomes 14.5.
                BplPrint bplPrint = new BplPrint(m_bplPrintManager)
                {
                    PrinterName = comboBoxPrinter.SelectedItem?.ToString(),
                    Landscape = radioButtonLandscape.Checked,
                    // Achtung: Rundung auf 1 Stelle nach dem Komma bei der Umrechnung, weil sonst beim Speichern durch die Rundung von Rechengenauigkeiten Fehler im Drucker-Objekt auftreten.
                    // Das betrifft Randbreiten, die nicht knapp unter dem druckbaren Bereich des Druckers liegen.
                    Margins = new BplMargins
                        (
                            (float)Math.Round(Str.ToDouble(textBoxRandLinks.Text), 1),
                            (float)Math.Round(Str.ToDouble(textBoxRandRechts.Text), 1),
                            (float)Math.Round(Str.ToDouble(textBoxRandOben.Text), 1),      // Einfach runden auf eine Stelle nach dem Komma.
                            (float)Math.Round(Str.ToDouble(textBoxRandUnten.Text), 1)
                        )
                };
                // Each new BplPrint is subscribed so that its "Message" events reach
                // BplPrint_OnEvent and appear as alerts owned by this dialog.
                bplPrint.BplOnEvent += new BplEventHandler(BplPrint_OnEvent);

                // Zero margins pass this check; only negative values are rejected, and the check
                // runs on the already rounded values.
                if (bplPrint.Margins.Left < 0 || bplPrint.Margins.Right < 0 || bplPrint.Margins.Top < 0 || bplPrint.Margins.Bottom < 0)
                    throw new Exception("Einer der Ränder hat einen Wert kleiner 0.");

                // An empty selection is rejected here. The empty first list entry, however, is a
                // selected item and passes this check.
                if (comboBoxPaperSize.SelectedItem == null)
                    throw new Exception("Es wurde keine Papiergröße ausgewählt.");
                // The PaperSize stored with the selected list entry is copied through
                // BplPaperSize.Copy before it is assigned.
                bplPrint.BplPaperSize = BplPaperSize.Copy((comboBoxPaperSize.SelectedItem as ListBoxObject).ItemObject as PaperSize);


                // Zulässige PaperSource einstellen
                string itemText = (comboBoxPaperSource.SelectedItem as ListBoxObject)?.ListBoxLabel;
                // "(keine Angaben)" is the printer handler's placeholder when the printer reports no
                // paper sources. For it, for an empty label and for no selection, PaperSource stays
                // unset. Both strings must match exactly.
                if (!string.IsNullOrEmpty(itemText) && itemText != "(keine Angaben)")
                    bplPrint.PaperSource = (comboBoxPaperSource.SelectedItem as ListBoxObject).ItemObject as PaperSource;


                // PrinterResolution zurücksetzen
                var pr = bplPrint.PrinterResolution = new PrinterResolution();

                // Gewünschte PrinterResoultion einstellen
                if ((comboBoxPrinterResolution.SelectedItem as ListBoxObject)?.ListBoxLabel is string resolutionLabel)
                {
                    // The compared strings are PrinterResolutionKind names produced by ToString()
                    // in the printer handler. Every other label, including the "X=... Y=..." form,
                    // falls through to Custom.
                    pr.Kind = resolutionLabel == "Draft" ? PrinterResolutionKind.Draft :
                        resolutionLabel == "Low" ? PrinterResolutionKind.Low :
                        resolutionLabel == "Medium" ? PrinterResolutionKind.Medium :
                        resolutionLabel == "High" ? PrinterResolutionKind.High : PrinterResolutionKind.Custom;
                    // Custom means the label did not match a named kind, so explicit X and Y
                    // values must be parsed from it.
                    if (pr.Kind == PrinterResolutionKind.Custom)
                    {
                        // Custom labels are built as "X={x} Y={y}" in the printer handler. Splitting
                        // "X=600 Y=600" on '=' and ' ' gives ["X","600","Y","600"], so index 1 is
                        // X and index 3 is Y. Any change to the label format must be made here as
                        // well.
                        var list = resolutionLabel.Split('=', ' ');
                        // The assignment and the range check happen in one expression. Example:
                        // "X=72 Y=72" gives X = 72, which is below 100 and throws, so the alert is
                        // shown and null is returned.
                        if ((bplPrint.PrinterResolution.X = Str.ToInt32(list[1])) < 100)
                            throw new Exception("Die Auflösung (X) darf nicht kleiner als 100 sein.");
                        // Same rule for Y. It is only reached when X passed, so an invalid X is
                        // reported first.
                        if ((bplPrint.PrinterResolution.Y = Str.ToInt32(list[3])) < 100)
                            throw new Exception("Die Auflösung (Y) darf nicht kleiner als 100 sein.");
                    }
                }
                // Kind is set again through the BplPrint property. When no resolution entry is
                // selected, pr keeps the Kind of a newly constructed PrinterResolution.
                bplPrint.PrinterResolution.Kind = pr.Kind;


                // The picture-centre coordinates are in metres and have no range check here; only
                // the rounding and shifting buttons reject values of 0 or below.
                bplPrint.X = Str.ToDouble(textBoxX.Text);
                bplPrint.Y = Str.ToDouble(textBoxY.Text);
                // The scale number is assigned and checked in one expression; 0 or a negative
                // number throws and makes the method return null.
                if ((bplPrint.ScaleNumber = Str.ToInt32(textBoxScaleNumber.Text)) < 1)
                    throw new Exception("Die Maßstabszahl muss größer als 0 sein.");


                // The dialog's caption text is passed to UpdatePrintDocument. This runs only after
                // every validation has passed.
                bplPrint.UpdatePrintDocument(FindForm().Text);

                // A BplPrint is returned only when no step threw.
                return bplPrint;
            }
            catch (Exception ex)
            {
                // Here ex is either one of the validation exceptions above or an exception from
                // parsing or from UpdatePrintDocument; the user sees it as an alert.
                FormUtilities.Alert(this, ex);
                return null;
            }
        }

        #endregion


        #region Event handlings

        /// <summary>
        /// Behandlung von Ereignissen des BplPrint-Dokuments.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        private void BplPrint_OnEvent(object sender, BplEventArgs e)
        {
            // Only the "Message" key is handled; its Value is shown as text. Every other key
            // raised by BplPrint is ignored.
            switch (e.Kennung)
            {
                case "Message":
                    FormUtilities.Alert(this, e.Value as string); 
                    break;
            }
        }

        /// <summary>
        /// Erstellt ein Bitmap vom Druckdokument.
        /// </summary>
        private void PrintPreview_Click(object sender, EventArgs e)
        {
            // The wait cursor is turned off at the end of this method, on both the success path
            // and the error-message path.
            Bahnplan.WaitCursorOn();

            // Die aktuellen Dialogeinstellungen an den PrintManager weitergeben.
            BplPrint bplPrint = CollectCurrentData();

            // bplPrint is null when CollectCurrentData rejected the input; it has already shown
            // the alert and is still sent in the "Bitmap" request. The subscriber answers through
            // Response or ErrorMessage on the same args object.
            var beventArgs = new BplEventArgs("Bitmap", bplPrint);
            BplOnEvent?.Invoke(this, beventArgs);
            // A null ErrorMessage counts as success. A Response that is not a Bitmap becomes null
            // through the cast, and SetPreviewImage then clears the preview.
            if (beventArgs.ErrorMessage == null)
                SetPreviewImage(beventArgs.Response as Bitmap);
            else
                FormUtilities.Alert(this, beventArgs.ErrorMessage);

            Bahnplan.WaitCursorOff();
        }


        private void SetPreviewImage(Bitmap image)
        {
            // The panel's Tag owns the current preview bitmap, so the old one is disposed before
            // the new one replaces it.
            Bitmap bmp = panelPreview.Tag as Bitmap;
            if (bmp != null)
            {
                bmp.Dispose();
                panelPreview.Tag = null;
            }

            panelPreview.Tag = image;
            // The image is scaled to fit the panel with its aspect ratio kept and centred in the
            // free space. Example: a 296x296 panel and an 800x600 image give factor min(0.37,
            // 0.493) = 0.37, size 296x222, x = 0 and y = (296 - 222) / 2 = 37.
            if (image != null)
            {
                // m_rectPagePreview für automatische Lupe setzen.
                double factor = Math.Min((double)panelPreview.Width / (double)image.Width, (double)panelPreview.Height / (double)image.Height);
                int width = (int)(factor * image.Width);
                int height = (int)(factor * image.Height);
                int x = (panelPreview.Width - width) / 2;
                int y = (panelPreview.Height - height) / 2;
                // This rectangle must match the area where the preview appears, because the
                // magnifier hit test and the magnifier size both come from it.
                m_rectPagePreview = new Rectangle(x, y, width, height);
            }
            else
                m_rectPagePreview = null;

            // Invalidate schedules PanelPreview_Paint, which draws the bitmap now stored in Tag.
            panelPreview.Invalidate();
        }

        /// <summary>
        /// Behandlung von Klicks auf Koordinatenwert für die Ost-Koordinate.
        /// </summary>
        private void LabelX_Click(object sender, EventArgs e)
        {
            // The step is typed in centimetres and converted to metres below. Example: "10"
            // becomes 0.1, so one click moves X by 0.1 m.
            double distance = Str.ToDouble(textBoxRunden.Text);    // in 1/100 m
            if (distance > 0)
            {
                distance = distance / 100;                              // in m

                // Neue X-Koordinate berechnen und in den passenden Steuerlement laden, wenn zulässig (> 0).
                double X = Str.ToDouble(textBoxX.Text);
                // A centre of 0 or below is rejected before anything changes, and the method jumps
                // to the shared exit.
                if (X <= 0)
                {
                    FormUtilities.Alert(this, "Der Wert (X) für die Bildmitte ist kleiner oder gleich 0.");
                    goto ende;
                }
                Label label = sender as Label;
                Point pt = label.PointToClient(Cursor.Position);
                // The click position inside the label picks the direction: the left half subtracts
                // and the right half adds. With a 53-pixel-wide label, Width / 2 = 26, so x from 0
                // to 26 subtracts and x from 27 to 53 adds. Exactly 26 satisfies the first test
                // and subtracts.
                if (0 <= pt.X && pt.X <= label.Width / 2)
                    textBoxX.Text = Str.ToString(X - distance, 3);
                else if (label.Width / 2 <= pt.X && pt.X <= label.Width)
                    textBoxX.Text = Str.ToString(X + distance, 3);

                // Wenn ja: Voransicht aktualisieren.
                if (checkBoxAutoPreview.Checked)
                    buttonPreview.PerformClick();

                // The flag is set even when the click landed outside both ranges and X was left
                // unchanged.
                m_fChanges = true;
            }
            else
                FormUtilities.Alert(this, "Der Wert, der zum Verschieben dienen soll, ist kleiner oder gleich 0.");

        ende:
            return;
        }

        /// <summary>
        /// Behandlung von Klicks auf Koordinatenwert für die Nord-Koordinate.
        /// </summary>
        private void LabelY_Click(object sender, EventArgs e)
        {
            // Same as LabelX_Click, but it moves the north coordinate in textBoxY by the step from
            // textBoxRunden.
            double distance = Str.ToDouble(textBoxRunden.Text);    // in 1/100 m
            if (distance > 0)
            {
                distance = distance / 100;                              // in m

                // Neue Y-Koordinate berechnen und in den passenden Steuerlement laden, wenn zulässig (> 0).
                double Y = Str.ToDouble(textBoxY.Text);
                // A Y of 0 or below stops the shift with an alert and leaves the box unchanged.
                if (Y <= 0)
                {
                    FormUtilities.Alert(this, "Der Wert (Y) für die Bildmitte ist kleiner oder gleich 0.");
                    goto ende;
                }
                Label label = sender as Label;
                Point pt = label.PointToClient(Cursor.Position);
                // As for X, the left half of the label subtracts the step and the right half adds
                // it.
                if (0 <= pt.X && pt.X <= label.Width / 2)
                    textBoxY.Text = Str.ToString(Y - distance, 3);
                else if (label.Width / 2 <= pt.X && pt.X <= label.Width)
                    textBoxY.Text = Str.ToString(Y + distance, 3);

                // Wenn ja: Voransicht aktualisieren.
                if (checkBoxAutoPreview.Checked)
                    buttonPreview.PerformClick();

                m_fChanges = true;
            }
            else
                FormUtilities.Alert(this, "Der Wert, der zum Verschieben dienen soll, ist kleiner oder gleich 0.");

        ende:
            return;
        }

        /// <summary>
        /// Behandlung von Ereignis 'Laden': Fensterlage aus Registry lesen und Drucker in Steuerelemente eintragen.
        /// </summary>
        private void BplDlgPrintSeiteEinrichten_Load(object sender, EventArgs e)
        {
            // Formulargröße und -lage ggf. aus Registry einstellen.
            if (m_registryEntry != null)
            {
                // With null as the default, a missing value fails Str.IsValid and the geometry the
                // designer set is kept.
                string strSize = m_registryEntry.GetValue(s_regWinSize, null);
                if (Str.IsValid(strSize))
                {
                    var list = strSize.Split(',');
                    // Only a value with exactly four comma-separated parts is applied; any other
                    // stored value is ignored.
                    if (list.Length == 4)
                    {
                        Top = Convert.ToInt32(list[0]);
                        Left = Convert.ToInt32(list[1]);
                        Width = Convert.ToInt32(list[2]);
                        Height = Convert.ToInt32(list[3]);
                    }
                }
            }

            // Installierte Drucker eintragen und den übergebenen Drucker auswählen.
            string[] printerNames = BplPrint.InstalledPrinterNames();
            // Printers are added in the order InstalledPrinterNames returns them. The selected one
            // is moved to the top later, by SortPrinterToTop.
            comboBoxPrinter.Items.AddRange(printerNames);
            // A printer is selected only when input settings exist. Selecting it raises
            // ComboBoxPrinter_SelectedIndexChanged, which fills every dependent control from
            // m_bplPrint before the preview is requested.
            if (m_bplPrint != null)
            {
                comboBoxPrinter.SelectedItem = m_bplPrint.PrinterName;

                // Andere Einstellungen aktualisieren.
                buttonPreview.PerformClick();
            }

            // Flag für Änderungen zurücksetzen, bei Laden kann es keine Änderungen geben.
            m_fChanges = false;
        }

        /// <summary>
        /// Eventhandler für das Ereignis, dass im Combobox ein neuer Drucker ausgewählt wird.
        /// Die PaperSizes, PrinterSources, Margins etc. des Druckers werden in die entsprechenden Strukturvariablen geladen.
        /// </summary>
        private void ComboBoxPrinter_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index -1 arrives when the selection is cleared, for example while SortPrinterToTop
            // removes the selected item.
            if (comboBoxPrinter.SelectedIndex == -1)
                return;

            // Items are the plain strings added by Load or reinserted by SortPrinterToTop, so the
            // cast yields the printer name.
            string printerName = comboBoxPrinter.SelectedItem as string;

            // Optimierung: Nur wenn sich die Combobox-Auswahl geändert hat, die Einstellungen aktualisieren.
            if (printerName == m_lastPrinterName)
                goto ende;
            // The name is stored before SortPrinterToTop runs. The SelectedIndexChanged it raises
            // again therefore finds the same name and returns before the controls are refilled.
            m_lastPrinterName = printerName;

            // Flag, dass Änderungen vorgenommen wurden, setzen.
            m_fChanges = true;

            // Sicherstellen dass der ausgewählt Eintrag an erster Stelle steht.
            SortPrinterToTop();

            // Für den hier ausgewählten Drucker das vorhandene PrintDocument verwenden oder neu erstellen und die Default-Einstellungen des Druckers ermitteln.
            BplPrint bplPrint = null;
            // m_bplPrint is read without a null check, so input settings must be set whenever a
            // printer gets selected. Its saved values are used only when it belongs to the newly
            // chosen printer; any other printer starts from its driver defaults.
            if (m_bplPrint.PrinterName == printerName)
                bplPrint = m_bplPrint;

            // For the saved printer its existing PrintDocument is reused; otherwise a new
            // PrintDocument is only used here to query capabilities and defaults.
            PrintDocument pd = bplPrint != null ? m_bplPrint.PrintDocument : new PrintDocument();
            // Every PrinterSettings and DefaultPageSettings value read below belongs to this
            // printer only after the name has been set.
            pd.PrinterSettings.PrinterName = printerName;                   // Name setzen; triggert das Einlesen der Daten des Druckers in PrinterSettings


            // Checkboxen für Querformat aufgrund der voreingestellten Drucker-Einstellungen setzen.
            bool landscape = bplPrint != null ? bplPrint.Landscape : pd.DefaultPageSettings.Landscape;
            // Both radio buttons are set explicitly. Their CheckedChanged handlers ignore this
            // change because neither control has focus.
            radioButtonLandscape.Checked = landscape;
            radioButtonPortrait.Checked = !landscape;

            // Auflösungen aufgrund der voreingestellten Drucker-Einstellungen zu Combobox hinzufügen und voeingestellten Eintrag auswählen.
            comboBoxPrinterResolution.Items.Clear();
            // Named kinds are listed by their enum name and custom resolutions as "X={x} Y={y}".
            // CollectCurrentData parses exactly these labels back, so both sides must change
            // together.
            foreach (PrinterResolution resolution in pd.PrinterSettings.PrinterResolutions)
            {
                string res;
                if (resolution.Kind == PrinterResolutionKind.Custom)
                {
                    int x = resolution.X;
                    int y = resolution.Y;
                    res = $"X={x} Y={y}";
                }
                else
                    res = resolution.Kind.ToString();
                comboBoxPrinterResolution.Items.Add(new ListBoxObject(res, resolution));
            }

            // The saved resolution takes priority over the printer default. Its label is built
            // with the same rule so that FindStringExact can find it, and if it is not found the
            // box stays without a selection.
            PrinterResolution defPR = pd.DefaultPageSettings.PrinterResolution;
            if (bplPrint?.PrinterResolution != null)
                defPR = bplPrint.PrinterResolution;
            if (defPR != null)
            {
                string res;
                if (defPR.Kind == PrinterResolutionKind.Custom)
                    res = $"X={defPR.X} Y={defPR.Y}";
                else
                    res = defPR.Kind.ToString();
                int index = comboBoxPrinterResolution.FindStringExact(res);
                if (index != -1)
                    comboBoxPrinterResolution.SelectedIndex = index;
            }


            // Papiergrößen aufgrund der voreingestellten Drucker-Einstellungen zu Combobox hinzufügen und voeingestellten Eintrag auswählen.
            comboBoxPaperSize.Items.Clear();
            // The empty first entry without a PaperSize is the fallback selection, because the
            // preselection below clamps a failed FindStringExact (-1) to index 0. The box is
            // Sorted, and an empty label sorts before every other label, so this entry stays at
            // index 0.
            comboBoxPaperSize.Items.Add(new ListBoxObject("", null));
            // Every paper size the printer reports gets a label, and its PaperSize object is
            // stored alongside as ItemObject.
            foreach (PaperSize paperSize in pd.PrinterSettings.PaperSizes)
            {
                // The label's height and width come from the BplPaperSize copy, and the
                // preselection below builds its label from a BplPaperSize too. Both texts
                // therefore come from the same values.
                var bplpaperSize = BplPaperSize.Copy(paperSize);
                var s = string.Empty;
                if (!string.IsNullOrEmpty(paperSize.PaperName))
                    s = paperSize.PaperName + " ";
                // Label format: the paper name plus a space if present, then "H=" height and "B="
                // width as whole numbers in invariant culture. The preselection below builds the
                // same text, so the two formats must stay identical.
                s += string.Format(CultureInfo.InvariantCulture, "H={0:F0} B={1:F0}", bplpaperSize.Height, bplpaperSize.Width);
                // The box is Sorted, so entries appear alphabetically by label rather than in
                // driver order. For example, a name "A4" with Height 297 and Width 210 gives "A4
                // H=297 B=210".
                comboBoxPaperSize.Items.Add(new ListBoxObject(s, paperSize));
            }
            // Gesetzte PaperSize ermitteln und selektieren; wird sie nicht gefunden, wird der leere Eintrag ausgewählt.
            PaperSize defPaperSize = BplPaperSize.Copy(pd.DefaultPageSettings.PaperSize);
            if (bplPrint?.BplPaperSize != null)
                defPaperSize = bplPrint.BplPaperSize;
            if (defPaperSize != null)
            {
                string s = null;
                if (!string.IsNullOrEmpty(defPaperSize.PaperName))
                    s = defPaperSize.PaperName + " ";
                s += string.Format(CultureInfo.InvariantCulture, "H={0:F0} B={1:F0}", defPaperSize.Height, defPaperSize.Width);
                // FindStringExact returns -1 when no label matches, and Math.Max turns that into
                // 0, the empty entry. Example: a saved size the new driver lacks selects the blank
                // first line.
                int index = Math.Max(0, comboBoxPaperSize.FindStringExact(s));
                comboBoxPaperSize.SelectedIndex = index;
            }

            // Papierquellen aufgrund der voreingestellten Drucker-Einstellungen zu Combobox hinzufügen und voeingestellten Eintrag auswählen.
            comboBoxPaperSource.Items.Clear();
            // A null PaperSources collection is treated like an empty one and leads to the
            // placeholder entry below.
            if (pd.PrinterSettings.PaperSources != null)
            {
                foreach (PaperSource paperSource in pd.PrinterSettings.PaperSources)
                    comboBoxPaperSource.Items.Add(new ListBoxObject(paperSource.SourceName, paperSource));
            }

            // Preselection runs only when the printer reported at least one source.
            if (comboBoxPaperSource.Items.Count > 0)
            {
                // The saved source for the same printer wins; otherwise the printer's default
                // source is looked up by name.
                PaperSource defPaperSrc = (bplPrint?.PaperSource) == null ? pd.DefaultPageSettings.PaperSource : bplPrint.PaperSource;
                if (defPaperSrc != null)
                {
                    // Sources are matched by SourceName only. If none matches, the box stays
                    // without a selection and CollectCurrentData leaves PaperSource unset.
                    int index = comboBoxPaperSource.FindStringExact(defPaperSrc.SourceName);
                    if (index != -1)
                        comboBoxPaperSource.SelectedIndex = index;
                }
            }
            else
            {
                // The placeholder carries no PaperSource, and CollectCurrentData recognises it by
                // this exact text. Both strings must stay identical.
                comboBoxPaperSource.Items.Add(new ListBoxObject("(keine Angaben)", null));
                comboBoxPaperSource.SelectedIndex = 0;
            }


            // Saved margins are already in millimetres. Driver margins come in hundredths of an
            // inch and are multiplied by BplPaperSize.Inch100th2mm before they are shown in the
            // group labelled in mm.
            BplMargins margins;
            if (bplPrint?.Margins != null)
                margins = bplPrint.Margins;
            else
            {
                var defMargins = pd.DefaultPageSettings.Margins;
                margins = new BplMargins
                (
                    BplPaperSize.Inch100th2mm * defMargins.Left,
                    BplPaperSize.Inch100th2mm * defMargins.Right,
                    BplPaperSize.Inch100th2mm * defMargins.Top,
                    BplPaperSize.Inch100th2mm * defMargins.Bottom
                );
            }
            // One decimal matches the rounding CollectCurrentData applies when it reads the boxes
            // back.
            textBoxRandLinks.Text = Str.ToString(margins.Left, 1);
            textBoxRandRechts.Text = Str.ToString(margins.Right, 1);
            textBoxRandOben.Text = Str.ToString(margins.Top, 1);
            textBoxRandUnten.Text = Str.ToString(margins.Bottom, 1);

            // Scale and centre are copied only from saved settings for the same printer. For
            // another printer the boxes keep their current values.
            if (bplPrint != null)
            {
                textBoxScaleNumber.Text = bplPrint.ScaleNumber.ToString();
                textBoxX.Text = Str.ToString(bplPrint.X, 3);
                textBoxY.Text = Str.ToString(bplPrint.Y, 3);
            }

            // Any real printer change counts as a change. Load clears the flag again after its
            // initial selection.
            m_fChanges = true;
        ende:
            return;
        }

        /// <summary>
        /// Ereignisbehandlung des Ereignisses Schliessen: falls nicht abgebrochen wurde, wird geprüft, ob der Dialog OK übernommen werden kann.
        /// </summary>
        private void BplDlgPrintSeiteEinrichten_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The OK button's DialogResult property sets this before closing, so only OK closes
            // are validated; Cancel and the window close box skip validation.
            if (DialogResult == DialogResult.OK)
            {
                // Daten des Formulars lesen und BplPrint übergeben. On invalid input m_bplPrint
                // keeps the input settings, which the printer change handler still reads.
                BplPrint bplPrint = CollectCurrentData();
                if (bplPrint == null)
                    e.Cancel = true;
                else
                    m_bplPrint = bplPrint;
            }
        }

        /// <summary>
        /// Behandlung von Ereignis 'Geschlossen': Position und Größer des Formulars in Registry speichern.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">System.Windows.Forms.FormClosedEventArgs.</param>
        private void BplDlgPrintSeiteEinrichten_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Position im Registry abspeichern.
            m_registryEntry?.SetValue(s_regWinSize, $"{Top},{Left},{Width},{Height}");
        }

        /// <summary>
        /// Setzt den gewählten Drucker in der ComboBox an die erste Stelle.
        /// </summary>
        private void SortPrinterToTop()
        {
            // Nothing is reordered without a selection.
            if (comboBoxPrinter.SelectedIndex == -1)
                goto ende;

            // The name is read before removal, because removing the item clears the selection.
            string printerName = comboBoxPrinter.SelectedItem as string;
            if (printerName != null && comboBoxPrinter.SelectedIndex != 0)
            {
                // Printer der hier ausgewählt ist nach ganz oben sortieren.
                int index = comboBoxPrinter.SelectedIndex;
                // Removing and reinserting can raise SelectedIndexChanged again. The handler
                // returns either on index -1 or on the unchanged name already stored in
                // m_lastPrinterName.
                comboBoxPrinter.Items.RemoveAt(index);
                comboBoxPrinter.Items.Insert(0, printerName);
                // Reselecting index 0 keeps the same printer selected, now at the top of the list.
                comboBoxPrinter.SelectedIndex = 0;
            }
        ende:
            return;
        }

        /// <summary>
        /// Event handler: wenn benutzer ein Eintrag aus dem ComboBox-Liste von Drucker-Auflösungen gewählt.
        /// </summary>
        private void ComboBoxPrinterResolution_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only a focused box counts, so refills done by the printer handler do not set the
            // flag. A new resolution does not start an automatic preview.
            if (!(sender as Control).Focused)
                goto ende;

            m_fChanges = true;

        ende:
            return;
        }

        /// <summary>
        /// Event handler: wenn benutzer ein Eintrag aus einer Combobox-Liste von Auflösungen gewählt.
        /// </summary>
        private void ComboBoxResolution_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!(sender as Control).Focused)
                goto ende;

            m_fChanges = true;

        ende:
            return;
        }

        /// <summary>
        /// Event handler: wenn ein anderes Button-Radio ausgewählt, Portrait <-> Landscape.
        /// </summary>
        private void RadioButtonPortrait_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons raise CheckedChanged for one switch. The focused-control check
            // lets only the one the user clicked act, so at most one preview runs per switch.
            if (!(sender as Control).Focused)
                goto ende;

            // Falls eingestellt, Voransicht updaten.
            if (checkBoxAutoPreview.Checked && !string.IsNullOrEmpty((sender as Control).Text))
                buttonPreview.PerformClick();

            m_fChanges = true;

        ende:
            return;
        }

        /// <summary>
        /// Event handler: wenn ein anderes Button-Radio ausgewählt, Portrait <-> Landscape.
        /// </summary>
        private void RadioButtonLandscape_CheckedChanged(object sender, EventArgs e)
        {
            // This is the landscape half of the same pair; see the portrait handler for why only
            // the focused button acts.
            if (!(sender as Control).Focused)
                goto ende;

            // Falls eingestellt, Voransicht updaten.
            if (checkBoxAutoPreview.Checked && !string.IsNullOrEmpty((sender as Control).Text))
                buttonPreview.PerformClick();

            m_fChanges = true;

        ende:
            return;
        }

        /// <summary>
        /// Event handler: wenn benutzer den Wert für den Maßstab im Zahlenbox änderte.
        /// </summary>
        private void TextBoxScaleNumber_TextChanged(object sender, EventArgs e)
        {
            // An automatic preview starts only when the text parses to an integer above 0, so an
            // empty or zero box while typing does not request a bitmap.
            if (!(sender as Control).Focused)
                goto ende;

            // Falls eingestellt, Voransicht updaten.
            if (checkBoxAutoPreview.Checked && Str.ToInt32((sender as Control).Text) > 0)
                buttonPreview.PerformClick();

            m_fChanges = true;

        ende:
            return;
        }

        /// <summary>
        /// Event handler: wenn benutzer Wert fur eine X-Koordinate im Mittelpunkt des Darstellungsbereich im Bildschirm änderte.
        /// </summary>
        private void TextBoxX_TextChanged(object sender, EventArgs e)
        {
            // With automatic preview on, each focused edit that parses to a number above 0
            // requests a new bitmap, even in mid-typing.
            if (!(sender as Control).Focused)
                goto ende;

            // Falls einstellt, Voransicht updaten.
            if (checkBoxAutoPreview.Checked && Str.ToInt32((sender as Control).Text) > 0)
                buttonPreview.PerformClick();

            m_fChanges = true;

        ende:
            return;
        }

        /// <summary>
        /// Event handler: wenn benutzer Wert (Y) fur Koordinate im Mittelpunkt des Darstellungsbereich im Bildschirm änderte.
        /// </summary>
        private void TextBoxY_TextChanged(object sender, EventArgs e)
        {
            // Same rule as for X: a focused edit marks a change and, if enabled, refreshes the
            // preview when the value parses above 0.
            if (!(sender as Control).Focused)
                goto ende;

            // Falls einstellt, Voransicht updaten.
            if (checkBoxAutoPreview.Checked && Str.ToInt32((sender as Control).Text) > 0)
                buttonPreview.PerformClick();

            m_fChanges = true;

        ende:
            return;
        }

        /// <summary>
        /// Event Handler für das Ereignis, dass der Benutzer den Wert für die Lininfaktor im Steuerelement textBoxLinienfaktor geändert hat.
        /// </summary>
        private void TextBoxLinienfaktor_TextChanged(object sender, EventArgs e)
        {
            if (!(sender as Control).Focused)
                goto ende;

            // Falls eingestellt, Voransicht updaten.
            if (checkBoxAutoPreview.Checked && Str.ToInt32((sender as Control).Text) > 0)
                buttonPreview.PerformClick();

            m_fChanges = true;

        ende:
            return;
        }

        /// <summary>
        /// Event Handler für das Ereignis, dass der Benutzer den Wert für die Symbolgröße im Steuerelement textBoxSymbolgröße geändert hat.
        /// </summary>
        private void TextBoxSymbolgröße_TextChanged(object sender, EventArgs e)
        {
            if (!(sender as Control).Focused)
                goto ende;

            // Falls eingestellt, Voransicht updaten.
            if (checkBoxAutoPreview.Checked && Str.ToInt32((sender as Control).Text) > 0)
                buttonPreview.PerformClick();

            m_fChanges = true;

        ende:
            return;
        }

        /// <summary>
        /// Ereignisbehandlung: Koordinaten der Bildmitte auf den eingestellten Wert abrunden.
        /// </summary>
        private void ButtonRunden_Click(object sender, EventArgs e)
        {
            // The rounding step is the same centimetre value that the shift labels use, converted
            // to metres below.
            double distance = Str.ToDouble(textBoxRunden.Text);    // in 1/100 m
            if (distance > 0)
            {
                distance = distance / 100;                              // in m

                // Neue X-Koordinate berechnen und in den passenden Steuerlement laden, wenn zulässig (> 0).
                double X = Str.ToDouble(textBoxX.Text);
                // Both coordinates are checked before either box is written, so an invalid Y
                // leaves X untouched as well.
                if (X <= 0)
                {
                    FormUtilities.Alert(this, "Der Wert (X) für die Bildmitte ist kleiner oder gleich 0.");
                    goto ende;
                }
                double Y = Str.ToDouble(textBoxY.Text);
                if (Y <= 0)
                {
                    FormUtilities.Alert(this, "Der Wert (Y) für die Bildmitte ist kleiner oder gleich 0.");
                    goto ende;
                }

                // Casting to int truncates, so each coordinate snaps down to a multiple of the
                // step. Example: X = 100.037 and a step of 0.1 give steps = 1000 and rest of about
                // 0.037, so the box shows 100.000.
                int steps = (int)(X / distance);
                double rest = X - steps * distance;
                X = X - rest;
                textBoxX.Text = Str.ToString(X, 3);

                steps = (int)(Y / distance);
                rest = Y - steps * distance;
                Y = Y - rest;
                textBoxY.Text = Str.ToString(Y, 3);

                // Rounding marks the dialog as changed, but it does not request a preview, even
                // with automatic preview on.
                m_fChanges = true;
            }
            else
                FormUtilities.Alert(this, "Der Wert, der zum Runden dienen soll, ist kleiner oder gleich 0.");

        ende:
            return;
        }

        /// <summary>
        /// Ereignisbehandlung: soll die aktuelle Bildschirmansicht zenriert und der max. Maßstab bestimmt werden.
        /// </summary>
        private void ButtonCenter_Click(object sender, EventArgs e)
        {
            // Kommando Zentrieren an den BPL-Objekt schicken.
            BplOnEvent?.Invoke(this, new BplEventArgs("Center"));

            // "Center" is a request without a response; whatever the subscriber changes is not
            // read back into the controls here.
            m_fChanges = true;
        }

        /// <summary>
        /// Ereignisbehandlung: Bildmitte der aktuellen Bildschirm-Ansicht übernehmen.
        /// </summary>
        private void ButtonCenterAndScale_Click(object sender, EventArgs e)
        {
            // The button must have focus, which a mouse click or keyboard use gives it. A
            // PerformClick from code on an unfocused button does nothing.
            if (!(sender as Control).Focused)
                goto ende;

            // Bildmitte der aktuellen Ansicht vom BPL-Objekt holen.
            var bevent = new BplEventArgs("Ansicht");
            // The "Ansicht" response must be an object array with a Koordinaten at index 0 holding
            // the current view centre.
            BplOnEvent?.Invoke(this, bevent);
            if (bevent.Response != null)
            {
                // Only the centre is taken over into the boxes; other array elements are not read
                // here, and this handler does not set m_fChanges.
                var response = bevent.Response as object[];
                var center = response[0] as Koordinaten;
                textBoxX.Text = Str.ToString(center.X, 3);
                textBoxY.Text = Str.ToString(center.Y, 3);
                if (checkBoxAutoPreview.Checked)
                    buttonPreview.PerformClick();
            }

        ende:
            return;
        }

        /// <summary>
        /// Event Handler für das Ereignis, dass der Benutzer den Wert für zu Runden für die Bildmitte im Steuerelement textBoxRunden geändert hat.
        /// </summary>
        private void TextBoxRunden_TextChanged(object sender, EventArgs e)
        {
            // A changed step only marks the dialog as changed. The step is read again when a shift
            // or rounding button is used.
            if (!(sender as Control).Focused)
                goto ende;

            m_fChanges = true;

            ende:
            return;
        }

        /// <summary>
        /// Event handler: wenn benutzer ein Eintrag aus dem ComboBox-Liste von Papier-Größen gewählt.
        /// </summary>
        private void ComboBoxPaperSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The empty first entry has empty text, so choosing it starts no automatic preview but
            // still marks a change.
            if (!(sender as Control).Focused)
                goto ende;

            // Falls eingestellt, Voransicht updaten.
            if (checkBoxAutoPreview.Checked && !string.IsNullOrEmpty((sender as Control).Text))
                buttonPreview.PerformClick();                

            m_fChanges = true;

        ende:
            return;
        }

        /// <summary>
        /// Event handler: wenn benutzer ein Eintrag aus dem combobox-Liste von Papier-Quellen gewählt.
        /// </summary>
        private void ComboBoxPaperSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Like the resolution box, a new source marks a change but starts no preview.
            if (!(sender as Control).Focused)
                goto ende;

            m_fChanges = true;

        ende:
            return;
        }

        /// <summary>
        /// Handles the Click event of the buttonOptions control.
        /// </summary>
        private void buttonOptions_Click(object sender, EventArgs e)
        {
            // The options dialog gets the manager's own Optionen object and the same registry
            // entry, so BplUpdateOptionen writes into shared settings.
            var optionsDlg = new BplDlgOptionen("Print")
            {
                BplOptionen = m_bplPrintManager.Optionen,
                RegistryEntry = m_registryEntry
            };

            if (optionsDlg.ShowDialog() == DialogResult.OK)
            {
                // Settings are written back only on OK. Cancelling leaves Optionen as it was.
                optionsDlg.BplUpdateOptionen(m_bplPrintManager.Optionen);
                // Saving and re-rendering happen only when BplUpdateOptionen reported an actual
                // change.
                if (m_bplPrintManager.Optionen.HasChanges)
                {
                    m_bplPrintManager.Optionen.SaveOptions();
                    if (checkBoxAutoPreview.Checked)
                        buttonPreview.PerformClick();
                }
            }
        }

        // Wird vom Windows-System augerufen.
        private void PanelPreview_Paint(object sender, PaintEventArgs e)
        {
            // Tag holds the bitmap set by SetPreviewImage; with no bitmap the panel paints nothing
            // of its own.
            Bitmap bmp = panelPreview.Tag as Bitmap;
            if (bmp != null)
            {
                double factorW = (double)panelPreview.Width / (double)bmp.Width;
                double factorH = (double)panelPreview.Height / (double)bmp.Height;
                // The smaller factor tells whether the image already fits. When both factors
                // exceed 1 the bitmap is smaller than the panel in both directions, and the method
                // returns before drawing.
                double factor = Math.Min(factorW, factorH);
                // Keine zu große Darstellung, die das Panel verlassen könnte.
                if (factor > 1)
                    return;

                // Bestimme y-Position und Höhe des Bildes im Panel und zeichne hier hinein.
                if (bmp.Width > bmp.Height)
                {
                    // A landscape bitmap fills the panel width and is centred vertically. Example:
                    // 800x600 in a 296x296 panel gives factorP 0.75, height 222 and y = 37.
                    double factorP = (double)bmp.Height / (double)bmp.Width;
                    int width = panelPreview.Width;
                    int height = (int)(factorP * width);
                    int x = 0;
                    int y = (panelPreview.Height - height) / 2;
                    Graphics g = e.Graphics;
                    g.DrawImage(bmp, x, y, width, height);
                }
                else
                {
                    // A portrait or square bitmap fills the panel height and is centred
                    // horizontally. Example: 600x800 in 296x296 gives width 222 and x = 37.
                    double factorL = (double)bmp.Width / (double)bmp.Height;
                    int height = panelPreview.Height;
                    int width = (int)(factorL * height);
                    int x = (panelPreview.Width - width) / 2;
                    int y = 0;
                    Graphics g = e.Graphics;
                    g.DrawImage(bmp, x, y, width, height);
                }
            }
        }

        private void PanelPreview_MouseHover(object sender, EventArgs e)
        {
            try
            {
            }
            catch { }
        }

        private void PanelPreview_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // All three are needed: the magnifier checkbox on, a page rectangle from
                // SetPreviewImage, and a bitmap in Tag. Any exception inside is swallowed so that
                // mouse movement never shows an error.
                if (checkBoxMagnifier.Checked && m_rectPagePreview != null && panelPreview.Tag is Bitmap bmp)
                {
                    // Check, ob die Mausposition innerhalb der Seitenvorschau ist.
                    Point pt = (sender as Control).PointToClient(Cursor.Position);
                    // The cursor is mapped into panel coordinates, the same space the page
                    // rectangle uses.
                    var rcPaPreview = (Rectangle)m_rectPagePreview;
                    // Inside the page, the magnifier receives the cursor position relative to the
                    // rectangle's top-left corner, so (0,0) is the page corner rather than the
                    // panel corner.
                    if (rcPaPreview.Contains(pt))
                    {
                        // Created only on the first move inside the page. Later moves reuse it and
                        // just update its position.
                        if (m_bplDlgMagnifier == null)
                        {
                            // Lupen-Dialog erzeugen.
                            m_bplDlgMagnifier = new BplDlgMagnifier()
                            {
                                Location = PointToScreen(new Point(25, 100)),
                                BplDimension = new Size(rcPaPreview.Width, rcPaPreview.Height),
                                BplBitmap = bmp,
                                BplPercentage = Str.ToInt32(domainUpDownMagnifier.Text)
                            };
                            // Shown modeless and owned by this form, so the mouse events here keep
                            // arriving while it is open.
                            m_bplDlgMagnifier.Show(this);

                            // MouseMove stops arriving once the cursor leaves the panel. This 200
                            // ms timer keeps checking and closes the magnifier outside the page.
                            // Timer_Tick disposes it once its own magnifier is gone.
                            var timer = new Timer
                            {
                                Interval = 200,
                                Tag = m_bplDlgMagnifier
                            };
                            timer.Tick += new EventHandler(Timer_Tick);
                            timer.Start();
                        }

                        // Kontinuierlich Mausposition dem Magnifier übergeben.
                        m_bplDlgMagnifier.BplPosition = new Point(e.X - rcPaPreview.X, e.Y - rcPaPreview.Y);
                    }
                    else
                    {
                        // Mauszeiger außerhalb der Seitenvorschau: Magnifier schließen, falls vorhanden.
                        if (m_bplDlgMagnifier != null)
                        {
                            // Closing also detaches the bitmap and clears the field. The next move
                            // inside the page creates a fresh magnifier with the current bitmap.
                            m_bplDlgMagnifier.Close();
                            m_bplDlgMagnifier.BplBitmap = null;
                            m_bplDlgMagnifier = null;
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Behandlung von Steuerelementenereignis Timer Tick. Der Dialog wird geschlossen wenn der Mauszeiger außerhalb des Panels ist.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            // Each timer is tied to the magnifier it was created with. Once that magnifier is
            // closed or replaced, the next tick disposes the timer, so old timers do not pile up.
            if (m_bplDlgMagnifier != null && m_bplDlgMagnifier == (sender as Timer).Tag)
            {
                Point pt = panelPreview.PointToClient(Cursor.Position);
                // Only a known page rectangle can trigger closing; while it is null the magnifier
                // stays open and the timer keeps polling.
                if (m_rectPagePreview.HasValue && !((Rectangle)m_rectPagePreview).Contains(pt))
                {
                    m_bplDlgMagnifier.Close();
                    m_bplDlgMagnifier.BplBitmap = null;
                    m_bplDlgMagnifier = null;
                }
            }
            else
                (sender as Timer).Dispose();
        }

        /// <summary>
        /// Behandlung von Ereignis MouseHover: falls nötig, Vrgrößerungs-Dialog (Lupe) schließen, ohne dass man auf der Knopf drücken muss.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">System.EventArgs.</param>
        private void BplDlgPrintSeiteEinrichten_MouseHover(object sender, EventArgs e)
        {
            // Hovering over the form outside its child controls closes any open magnifier, using
            // the same steps as MouseMove.
            if (m_bplDlgMagnifier != null)
            {
                m_bplDlgMagnifier.Close();
                m_bplDlgMagnifier.BplBitmap = null;
                m_bplDlgMagnifier = null;
            }
        }

        #endregion


        #region Windows Form Designer generated code

        /// <summary>
        /// Controls the code above reads and writes. textBoxX, textBoxY and textBoxRunden carry
        /// metres and centimetres as text, and panelPreview.Tag holds the current preview bitmap.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitContainerMain;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonPreview;
        private System.Windows.Forms.GroupBox groupBoxCoordinates;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.TextBox textBoxScaleNumber;
        private System.Windows.Forms.Label labelMaszstab;
        private System.Windows.Forms.Button buttonCenterAndScale;
        private System.Windows.Forms.Label labelX;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.TextBox textBoxRunden;
        private System.Windows.Forms.Button buttonRound;
        private System.Windows.Forms.Button buttonCenter;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox textBoxY;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox textBoxX;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.GroupBox groupBoxOrientation;
        private System.Windows.Forms.RadioButton radioButtonLandscape;
        private System.Windows.Forms.RadioButton radioButtonPortrait;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel panelPreview;
        private System.Windows.Forms.GroupBox groupBoxMargins;
        private System.Windows.Forms.TextBox textBoxRandUnten;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBoxRandOben;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textBoxRandRechts;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBoxRandLinks;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBoxPaper;
        private System.Windows.Forms.ComboBox comboBoxPaperSource;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBoxPaperSize;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBoxPrinter;
        private System.Windows.Forms.Label labelPrinterResolution;
        private System.Windows.Forms.ComboBox comboBoxPrinterResolution;
        private System.Windows.Forms.Label label;
        private System.Windows.Forms.ComboBox comboBoxPrinter;
        private System.Windows.Forms.Label labelY;
        private System.Windows.Forms.DomainUpDown domainUpDownMagnifier;
        private System.Windows.Forms.CheckBox checkBoxMagnifier;
        private System.Windows.Forms.CheckBox checkBoxAutoPreview;
        private System.Windows.Forms.GroupBox groupBoxScale;
        private System.Windows.Forms.Button buttonOptions;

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
            // Only the container is disposed here. The preview bitmap in panelPreview.Tag is
            // disposed by SetPreviewImage when it is replaced.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        #pragma warning disable 1591
        private void InitializeComponent ()
        {
            // The resource manager supplies the preview button image and the form icon loaded
            // below.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (BplDlgPrintSeiteEinrichten));
            this.splitContainerMain = new System.Windows.Forms.SplitContainer ();
            this.groupBoxScale = new System.Windows.Forms.GroupBox ();
            this.buttonOptions = new System.Windows.Forms.Button ();
            this.textBoxScaleNumber = new System.Windows.Forms.TextBox ();
            this.labelMaszstab = new System.Windows.Forms.Label ();
            this.buttonCenterAndScale = new System.Windows.Forms.Button ();
            this.buttonCenter = new System.Windows.Forms.Button ();
            this.groupBoxCoordinates = new System.Windows.Forms.GroupBox ();
            this.labelY = new System.Windows.Forms.Label ();
            this.label28 = new System.Windows.Forms.Label ();
            this.label26 = new System.Windows.Forms.Label ();
            this.labelX = new System.Windows.Forms.Label ();
            this.buttonRound = new System.Windows.Forms.Button ();
            this.textBoxRunden = new System.Windows.Forms.TextBox ();
            this.label8 = new System.Windows.Forms.Label ();
            this.label10 = new System.Windows.Forms.Label ();
            this.textBoxY = new System.Windows.Forms.TextBox ();
            this.label11 = new System.Windows.Forms.Label ();
            this.textBoxX = new System.Windows.Forms.TextBox ();
            this.label13 = new System.Windows.Forms.Label ();
            this.groupBoxOrientation = new System.Windows.Forms.GroupBox ();
            this.radioButtonLandscape = new System.Windows.Forms.RadioButton ();
            this.radioButtonPortrait = new System.Windows.Forms.RadioButton ();
            this.groupBox1 = new System.Windows.Forms.GroupBox ();
            this.domainUpDownMagnifier = new System.Windows.Forms.DomainUpDown ();
            this.panelPreview = new System.Windows.Forms.Panel ();
            this.buttonPreview = new System.Windows.Forms.Button ();
            this.checkBoxAutoPreview = new System.Windows.Forms.CheckBox ();
            this.checkBoxMagnifier = new System.Windows.Forms.CheckBox ();
            this.groupBoxMargins = new System.Windows.Forms.GroupBox ();
            this.textBoxRandUnten = new System.Windows.Forms.TextBox ();
            this.label6 = new System.Windows.Forms.Label ();
            this.textBoxRandOben = new System.Windows.Forms.TextBox ();
            this.label7 = new System.Windows.Forms.Label ();
            this.textBoxRandRechts = new System.Windows.Forms.TextBox ();
            this.label5 = new System.Windows.Forms.Label ();
            this.textBoxRandLinks = new System.Windows.Forms.TextBox ();
            this.label4 = new System.Windows.Forms.Label ();
            this.groupBoxPaper = new System.Windows.Forms.GroupBox ();
            this.comboBoxPaperSource = new System.Windows.Forms.ComboBox ();
            this.label3 = new System.Windows.Forms.Label ();
            this.comboBoxPaperSize = new System.Windows.Forms.ComboBox ();
            this.label2 = new System.Windows.Forms.Label ();
            this.groupBoxPrinter = new System.Windows.Forms.GroupBox ();
            this.labelPrinterResolution = new System.Windows.Forms.Label ();
            this.comboBoxPrinterResolution = new System.Windows.Forms.ComboBox ();
            this.label = new System.Windows.Forms.Label ();
            this.comboBoxPrinter = new System.Windows.Forms.ComboBox ();
            this.buttonOk = new System.Windows.Forms.Button ();
            this.buttonCancel = new System.Windows.Forms.Button ();
            ((System.ComponentModel.ISupportInitialize) (this.splitContainerMain)).BeginInit ();
            this.splitContainerMain.Panel1.SuspendLayout ();
            this.splitContainerMain.Panel2.SuspendLayout ();
            this.splitContainerMain.SuspendLayout ();
            this.groupBoxScale.SuspendLayout ();
            this.groupBoxCoordinates.SuspendLayout ();
            this.groupBoxOrientation.SuspendLayout ();
            this.groupBox1.SuspendLayout ();
            this.groupBoxMargins.SuspendLayout ();
            this.groupBoxPaper.SuspendLayout ();
            this.groupBoxPrinter.SuspendLayout ();
            this.SuspendLayout ();
            // 
            // splitContainerMain
            // 
            this.splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            // With Panel2 fixed and the splitter locked, the OK and Cancel strip keeps its height
            // when the form is resized.
            this.splitContainerMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainerMain.IsSplitterFixed = true;
            this.splitContainerMain.Location = new System.Drawing.Point (0, 0);
            this.splitContainerMain.Name = "splitContainerMain";
            this.splitContainerMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerMain.Panel1
            // 
            this.splitContainerMain.Panel1.Controls.Add (this.groupBoxScale);
            this.splitContainerMain.Panel1.Controls.Add (this.groupBoxCoordinates);
            this.splitContainerMain.Panel1.Controls.Add (this.groupBoxOrientation);
            this.splitContainerMain.Panel1.Controls.Add (this.groupBox1);
            this.splitContainerMain.Panel1.Controls.Add (this.groupBoxMargins);
            this.splitContainerMain.Panel1.Controls.Add (this.groupBoxPaper);
            this.splitContainerMain.Panel1.Controls.Add (this.groupBoxPrinter);
            // 
            // splitContainerMain.Panel2
            // 
            this.splitContainerMain.Panel2.Controls.Add (this.buttonOk);
            this.splitContainerMain.Panel2.Controls.Add (this.buttonCancel);
            this.splitContainerMain.Size = new System.Drawing.Size (637, 491);
            // The 454-pixel upper area holds the group boxes, and the remaining strip holds the OK
            // and Cancel buttons.
            this.splitContainerMain.SplitterDistance = 454;
            this.splitContainerMain.TabIndex = 0;
            // 
            // groupBoxScale
            // 
            this.groupBoxScale.Controls.Add (this.buttonOptions);
            this.groupBoxScale.Controls.Add (this.textBoxScaleNumber);
            this.groupBoxScale.Controls.Add (this.labelMaszstab);
            this.groupBoxScale.Controls.Add (this.buttonCenterAndScale);
            this.groupBoxScale.Controls.Add (this.buttonCenter);
            this.groupBoxScale.Location = new System.Drawing.Point (12, 281);
            this.groupBoxScale.Name = "groupBoxScale";
            this.groupBoxScale.Size = new System.Drawing.Size (304, 85);
            this.groupBoxScale.TabIndex = 8;
            this.groupBoxScale.TabStop = false;
            this.groupBoxScale.Text = "Ansicht";
            // 
            // buttonOptions
            // 
            this.buttonOptions.Font = new System.Drawing.Font ("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOptions.Location = new System.Drawing.Point (213, 49);
            this.buttonOptions.Name = "buttonOptions";
            this.buttonOptions.Size = new System.Drawing.Size (85, 23);
            this.buttonOptions.TabIndex = 14;
            this.buttonOptions.Text = "Optionen...";
            this.buttonOptions.UseVisualStyleBackColor = true;
            this.buttonOptions.Click += new System.EventHandler (this.buttonOptions_Click);
            // 
            // textBoxScaleNumber
            // 
            this.textBoxScaleNumber.Location = new System.Drawing.Point (84, 19);
            this.textBoxScaleNumber.MaxLength = 100;
            this.textBoxScaleNumber.Name = "textBoxScaleNumber";
            this.textBoxScaleNumber.Size = new System.Drawing.Size (37, 20);
            this.textBoxScaleNumber.TabIndex = 1;
            // Initial scale 1:10. The TextChanged wiring on the next line fires at once but
            // returns, because the box has no focus yet.
            this.textBoxScaleNumber.Text = "10";
            this.textBoxScaleNumber.TextChanged += new System.EventHandler (this.TextBoxScaleNumber_TextChanged);
            // 
            // labelMaszstab
            // 
            this.labelMaszstab.AutoSize = true;
            this.labelMaszstab.Location = new System.Drawing.Point (12, 22);
            this.labelMaszstab.Name = "labelMaszstab";
            this.labelMaszstab.Size = new System.Drawing.Size (66, 13);
            this.labelMaszstab.TabIndex = 0;
            this.labelMaszstab.Text = "&Maßstab  1 :";
            // 
            // buttonCenterAndScale
            // 
            this.buttonCenterAndScale.Font = new System.Drawing.Font ("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCenterAndScale.Location = new System.Drawing.Point (11, 49);
            this.buttonCenterAndScale.Name = "buttonCenterAndScale";
            this.buttonCenterAndScale.Size = new System.Drawing.Size (110, 23);
            this.buttonCenterAndScale.TabIndex = 12;
            this.buttonCenterAndScale.Text = "Aktuelle Ansicht";
            this.buttonCenterAndScale.UseVisualStyleBackColor = true;
            this.buttonCenterAndScale.Click += new System.EventHandler (this.ButtonCenterAndScale_Click);
            // 
            // buttonCenter
            // 
            this.buttonCenter.Font = new System.Drawing.Font ("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCenter.Location = new System.Drawing.Point (127, 49);
            this.buttonCenter.Name = "buttonCenter";
            this.buttonCenter.Size = new System.Drawing.Size (80, 23);
            this.buttonCenter.TabIndex = 13;
            this.buttonCenter.Text = "Zentrieren";
            this.buttonCenter.UseVisualStyleBackColor = true;
            this.buttonCenter.Click += new System.EventHandler (this.ButtonCenter_Click);
            // 
            // groupBoxCoordinates
            // 
            this.groupBoxCoordinates.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxCoordinates.Controls.Add (this.labelY);
            this.groupBoxCoordinates.Controls.Add (this.label28);
            this.groupBoxCoordinates.Controls.Add (this.label26);
            this.groupBoxCoordinates.Controls.Add (this.labelX);
            this.groupBoxCoordinates.Controls.Add (this.buttonRound);
            this.groupBoxCoordinates.Controls.Add (this.textBoxRunden);
            this.groupBoxCoordinates.Controls.Add (this.label8);
            this.groupBoxCoordinates.Controls.Add (this.label10);
            this.groupBoxCoordinates.Controls.Add (this.textBoxY);
            this.groupBoxCoordinates.Controls.Add (this.label11);
            this.groupBoxCoordinates.Controls.Add (this.textBoxX);
            this.groupBoxCoordinates.Controls.Add (this.label13);
            this.groupBoxCoordinates.Location = new System.Drawing.Point (12, 381);
            this.groupBoxCoordinates.Name = "groupBoxCoordinates";
            this.groupBoxCoordinates.Size = new System.Drawing.Size (616, 68);
            this.groupBoxCoordinates.TabIndex = 4;
            this.groupBoxCoordinates.TabStop = false;
            this.groupBoxCoordinates.Text = "Koordinaten des Bildmittelpunkts";
            // 
            // labelY
            // 
            this.labelY.AutoSize = true;
            this.labelY.Font = new System.Drawing.Font ("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelY.Location = new System.Drawing.Point (135, 44);
            this.labelY.Name = "labelY";
            this.labelY.Size = new System.Drawing.Size (53, 15);
            this.labelY.TabIndex = 11;
            // The text marks two halves, and LabelY_Click reads which half was clicked to decide
            // between subtracting and adding.
            this.labelY.Text = " <  +/-  > ";
            this.labelY.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelY.Click += new System.EventHandler (this.LabelY_Click);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point (210, 25);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size (112, 13);
            this.label28.TabIndex = 2;
            this.label28.Text = "Verschieben/Runden:";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point (366, 25);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size (21, 13);
            this.label26.TabIndex = 6;
            this.label26.Text = "cm";
            // 
            // labelX
            // 
            this.labelX.AutoSize = true;
            this.labelX.Font = new System.Drawing.Font ("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelX.Location = new System.Drawing.Point (30, 44);
            this.labelX.Name = "labelX";
            this.labelX.Size = new System.Drawing.Size (53, 15);
            this.labelX.TabIndex = 10;
            // Same two-half layout for the east coordinate, read by LabelX_Click.
            this.labelX.Text = " <  +/-  > ";
            this.labelX.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelX.Click += new System.EventHandler (this.LabelX_Click);
            // 
            // buttonRound
            // 
            this.buttonRound.Font = new System.Drawing.Font ("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonRound.Location = new System.Drawing.Point (393, 20);
            this.buttonRound.Name = "buttonRound";
            this.buttonRound.Size = new System.Drawing.Size (72, 22);
            this.buttonRound.TabIndex = 9;
            this.buttonRound.Text = "Runden";
            this.buttonRound.UseVisualStyleBackColor = true;
            this.buttonRound.Click += new System.EventHandler (this.ButtonRunden_Click);
            // 
            // textBoxRunden
            // 
            this.textBoxRunden.Location = new System.Drawing.Point (328, 22);
            this.textBoxRunden.MaxLength = 100;
            this.textBoxRunden.Name = "textBoxRunden";
            this.textBoxRunden.Size = new System.Drawing.Size (32, 20);
            this.textBoxRunden.TabIndex = 3;
            // A default step of 10 cm, which the handlers convert to 0.1 m.
            this.textBoxRunden.Text = "10";
            this.textBoxRunden.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBoxRunden.TextChanged += new System.EventHandler (this.TextBoxRunden_TextChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point (187, 25);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size (15, 13);
            this.label8.TabIndex = 8;
            this.label8.Text = "m";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point (87, 25);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size (15, 13);
            this.label10.TabIndex = 6;
            this.label10.Text = "m";
            // 
            // textBoxY
            // 
            this.textBoxY.Location = new System.Drawing.Point (131, 22);
            this.textBoxY.MaxLength = 100;
            this.textBoxY.Name = "textBoxY";
            this.textBoxY.Size = new System.Drawing.Size (50, 20);
            this.textBoxY.TabIndex = 7;
            this.textBoxY.Text = "100.000";
            this.textBoxY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBoxY.TextChanged += new System.EventHandler (this.TextBoxY_TextChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point (108, 25);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size (17, 13);
            this.label11.TabIndex = 2;
            this.label11.Text = "&Y:";
            // 
            // textBoxX
            // 
            this.textBoxX.Location = new System.Drawing.Point (31, 22);
            this.textBoxX.MaxLength = 100;
            this.textBoxX.Name = "textBoxX";
            this.textBoxX.Size = new System.Drawing.Size (50, 20);
            this.textBoxX.TabIndex = 5;
            this.textBoxX.Text = "100.000";
            this.textBoxX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBoxX.TextChanged += new System.EventHandler (this.TextBoxX_TextChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point (8, 25);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size (17, 13);
            this.label13.TabIndex = 4;
            this.label13.Text = "&X:";
            // 
            // groupBoxOrientation
            // 
            this.groupBoxOrientation.Controls.Add (this.radioButtonLandscape);
            this.groupBoxOrientation.Controls.Add (this.radioButtonPortrait);
            this.groupBoxOrientation.Location = new System.Drawing.Point (12, 201);
            this.groupBoxOrientation.Name = "groupBoxOrientation";
            this.groupBoxOrientation.Size = new System.Drawing.Size (97, 74);
            this.groupBoxOrientation.TabIndex = 2;
            this.groupBoxOrientation.TabStop = false;
            this.groupBoxOrientation.Text = "Ausrichtung";
            // 
            // radioButtonLandscape
            // 
            this.radioButtonLandscape.AutoSize = true;
            this.radioButtonLandscape.Location = new System.Drawing.Point (9, 47);
            this.radioButtonLandscape.Name = "radioButtonLandscape";
            this.radioButtonLandscape.Size = new System.Drawing.Size (77, 17);
            this.radioButtonLandscape.TabIndex = 1;
            this.radioButtonLandscape.TabStop = true;
            this.radioButtonLandscape.Text = "&Querformat";
            this.radioButtonLandscape.UseVisualStyleBackColor = true;
            this.radioButtonLandscape.CheckedChanged += new System.EventHandler (this.RadioButtonLandscape_CheckedChanged);
            // 
            // radioButtonPortrait
            // 
            this.radioButtonPortrait.AutoSize = true;
            this.radioButtonPortrait.Location = new System.Drawing.Point (9, 20);
            this.radioButtonPortrait.Name = "radioButtonPortrait";
            this.radioButtonPortrait.Size = new System.Drawing.Size (80, 17);
            this.radioButtonPortrait.TabIndex = 0;
            this.radioButtonPortrait.TabStop = true;
            this.radioButtonPortrait.Text = "&Hochformat";
            this.radioButtonPortrait.UseVisualStyleBackColor = true;
            this.radioButtonPortrait.CheckedChanged += new System.EventHandler (this.RadioButtonPortrait_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add (this.domainUpDownMagnifier);
            this.groupBox1.Controls.Add (this.panelPreview);
            this.groupBox1.Controls.Add (this.buttonPreview);
            this.groupBox1.Controls.Add (this.checkBoxAutoPreview);
            this.groupBox1.Controls.Add (this.checkBoxMagnifier);
            this.groupBox1.Location = new System.Drawing.Point (322, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size (306, 354);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Voransicht";
            // 
            // domainUpDownMagnifier
            // 
            this.domainUpDownMagnifier.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            // The magnifier factors offered, read back by BplMagnifierValue and MouseMove.
            this.domainUpDownMagnifier.Items.Add ("100");
            this.domainUpDownMagnifier.Items.Add ("50");
            this.domainUpDownMagnifier.Items.Add ("40");
            this.domainUpDownMagnifier.Items.Add ("30");
            this.domainUpDownMagnifier.Items.Add ("25");
            this.domainUpDownMagnifier.Items.Add ("20");
            this.domainUpDownMagnifier.Items.Add ("10");
            this.domainUpDownMagnifier.Items.Add ("8");
            this.domainUpDownMagnifier.Items.Add ("7");
            this.domainUpDownMagnifier.Items.Add ("6");
            this.domainUpDownMagnifier.Items.Add ("5");
            this.domainUpDownMagnifier.Items.Add ("3");
            this.domainUpDownMagnifier.Items.Add ("2");
            this.domainUpDownMagnifier.Location = new System.Drawing.Point (257, 325);
            this.domainUpDownMagnifier.Name = "domainUpDownMagnifier";
            // ReadOnly limits the text to the items listed above, so Str.ToInt32 always receives
            // one of these numbers.
            this.domainUpDownMagnifier.ReadOnly = true;
            this.domainUpDownMagnifier.Size = new System.Drawing.Size (39, 20);
            this.domainUpDownMagnifier.TabIndex = 19;
            this.domainUpDownMagnifier.Text = "10";
            // 
            // panelPreview
            // 
            this.panelPreview.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panelPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelPreview.Location = new System.Drawing.Point (5, 20);
            this.panelPreview.Name = "panelPreview";
            // This designer size is what the worked examples in SetPreviewImage and Paint assume.
            // The panel is anchored on all sides, so the real size follows the group box.
            this.panelPreview.Size = new System.Drawing.Size (296, 296);
            this.panelPreview.TabIndex = 0;
            // Paint draws the bitmap from Tag, and MouseMove drives the magnifier.
            this.panelPreview.Paint += new System.Windows.Forms.PaintEventHandler (this.PanelPreview_Paint);
            this.panelPreview.MouseHover += new System.EventHandler (this.PanelPreview_MouseHover);
            this.panelPreview.MouseMove += new System.Windows.Forms.MouseEventHandler (this.PanelPreview_MouseMove);
            // 
            // buttonPreview
            // 
            this.buttonPreview.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonPreview.Image = ((System.Drawing.Image) (resources.GetObject ("buttonPreview.Image")));
            this.buttonPreview.Location = new System.Drawing.Point (6, 324);
            this.buttonPreview.Name = "buttonPreview";
            this.buttonPreview.Size = new System.Drawing.Size (96, 23);
            this.buttonPreview.TabIndex = 5;
            this.buttonPreview.Text = "&Vorschau";
            this.buttonPreview.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonPreview.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonPreview.UseVisualStyleBackColor = true;
            this.buttonPreview.Click += new System.EventHandler (this.PrintPreview_Click);
            // 
            // checkBoxAutoPreview
            // 
            this.checkBoxAutoPreview.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxAutoPreview.AutoSize = true;
            this.checkBoxAutoPreview.Location = new System.Drawing.Point (112, 328);
            this.checkBoxAutoPreview.Name = "checkBoxAutoPreview";
            this.checkBoxAutoPreview.Size = new System.Drawing.Size (83, 17);
            this.checkBoxAutoPreview.TabIndex = 20;
            this.checkBoxAutoPreview.Text = "automatisch";
            this.checkBoxAutoPreview.UseVisualStyleBackColor = true;
            // 
            // checkBoxMagnifier
            // 
            this.checkBoxMagnifier.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxMagnifier.AutoSize = true;
            this.checkBoxMagnifier.Location = new System.Drawing.Point (201, 328);
            this.checkBoxMagnifier.Name = "checkBoxMagnifier";
            this.checkBoxMagnifier.Size = new System.Drawing.Size (50, 17);
            this.checkBoxMagnifier.TabIndex = 21;
            this.checkBoxMagnifier.Text = "Lupe";
            this.checkBoxMagnifier.UseVisualStyleBackColor = true;
            // 
            // groupBoxMargins
            // 
            this.groupBoxMargins.Controls.Add (this.textBoxRandUnten);
            this.groupBoxMargins.Controls.Add (this.label6);
            this.groupBoxMargins.Controls.Add (this.textBoxRandOben);
            this.groupBoxMargins.Controls.Add (this.label7);
            this.groupBoxMargins.Controls.Add (this.textBoxRandRechts);
            this.groupBoxMargins.Controls.Add (this.label5);
            this.groupBoxMargins.Controls.Add (this.textBoxRandLinks);
            this.groupBoxMargins.Controls.Add (this.label4);
            this.groupBoxMargins.Location = new System.Drawing.Point (118, 201);
            this.groupBoxMargins.Name = "groupBoxMargins";
            this.groupBoxMargins.Size = new System.Drawing.Size (198, 74);
            this.groupBoxMargins.TabIndex = 3;
            this.groupBoxMargins.TabStop = false;
            this.groupBoxMargins.Text = "&Ränder (mm)";
            // 
            // textBoxRandUnten
            // 
            this.textBoxRandUnten.Location = new System.Drawing.Point (145, 46);
            this.textBoxRandUnten.Name = "textBoxRandUnten";
            this.textBoxRandUnten.Size = new System.Drawing.Size (43, 20);
            this.textBoxRandUnten.TabIndex = 7;
            // Designer default margins in millimetres, replaced by the printer or saved values
            // when a printer is selected.
            this.textBoxRandUnten.Text = "14.5";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point (100, 49);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size (37, 13);
            this.label6.TabIndex = 6;
            this.label6.Text = "unten:";
            // 
            // textBoxRandOben
            // 
            this.textBoxRandOben.Location = new System.Drawing.Point (45, 46);
            this.textBoxRandOben.Name = "textBoxRandOben";
            this.textBoxRandOben.Size = new System.Drawing.Size (43, 20);
            this.textBoxRandOben.TabIndex = 5;
            this.textBoxRandOben.Text = "14.5";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point (6, 49);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size (34, 13);
            this.label7.TabIndex = 4;
            this.label7.Text = "oben:";
            // 
            // textBoxRandRechts
            // 
            this.textBoxRandRechts.Location = new System.Drawing.Point (145, 19);
            this.textBoxRandRechts.Name = "textBoxRandRechts";
            this.textBoxRandRechts.Size = new System.Drawing.Size (43, 20);
            this.textBoxRandRechts.TabIndex = 3;
            this.textBoxRandRechts.Text = "14.5";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point (100, 22);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size (39, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "rechts:";
            // 
            // textBoxRandLinks
            // 
            this.textBoxRandLinks.Location = new System.Drawing.Point (45, 19);
            this.textBoxRandLinks.Name = "textBoxRandLinks";
            this.textBoxRandLinks.Size = new System.Drawing.Size (43, 20);
            this.textBoxRandLinks.TabIndex = 1;
            this.textBoxRandLinks.Text = "14.5";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point (6, 22);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size (31, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "links:";
            // 
            // groupBoxPaper
            // 
            this.groupBoxPaper.Controls.Add (this.comboBoxPaperSource);
            this.groupBoxPaper.Controls.Add (this.label3);
            this.groupBoxPaper.Controls.Add (this.comboBoxPaperSize);
            this.groupBoxPaper.Controls.Add (this.label2);
            this.groupBoxPaper.Location = new System.Drawing.Point (12, 120);
            this.groupBoxPaper.Name = "groupBoxPaper";
            this.groupBoxPaper.Size = new System.Drawing.Size (304, 75);
            this.groupBoxPaper.TabIndex = 1;
            this.groupBoxPaper.TabStop = false;
            this.groupBoxPaper.Text = "Papier";
            // 
            // comboBoxPaperSource
            // 
            this.comboBoxPaperSource.FormattingEnabled = true;
            this.comboBoxPaperSource.Location = new System.Drawing.Point (59, 46);
            this.comboBoxPaperSource.Name = "comboBoxPaperSource";
            this.comboBoxPaperSource.Size = new System.Drawing.Size (238, 21);
            this.comboBoxPaperSource.TabIndex = 3;
            this.comboBoxPaperSource.SelectedIndexChanged += new System.EventHandler (this.ComboBoxPaperSource_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point (6, 49);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size (40, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Q&uelle:";
            // 
            // comboBoxPaperSize
            // 
            this.comboBoxPaperSize.FormattingEnabled = true;
            this.comboBoxPaperSize.Location = new System.Drawing.Point (59, 19);
            this.comboBoxPaperSize.Name = "comboBoxPaperSize";
            this.comboBoxPaperSize.Size = new System.Drawing.Size (238, 21);
            // Sorting keeps the empty fallback entry at index 0, because an empty label sorts
            // first.
            this.comboBoxPaperSize.Sorted = true;
            this.comboBoxPaperSize.TabIndex = 1;
            this.comboBoxPaperSize.SelectedIndexChanged += new System.EventHandler (this.ComboBoxPaperSize_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point (6, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size (39, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "&Größe:";
            // 
            // groupBoxPrinter
            // 
            this.groupBoxPrinter.Controls.Add (this.labelPrinterResolution);
            this.groupBoxPrinter.Controls.Add (this.comboBoxPrinterResolution);
            this.groupBoxPrinter.Controls.Add (this.label);
            this.groupBoxPrinter.Controls.Add (this.comboBoxPrinter);
            this.groupBoxPrinter.Location = new System.Drawing.Point (12, 12);
            this.groupBoxPrinter.Name = "groupBoxPrinter";
            this.groupBoxPrinter.Size = new System.Drawing.Size (304, 102);
            this.groupBoxPrinter.TabIndex = 0;
            this.groupBoxPrinter.TabStop = false;
            this.groupBoxPrinter.Text = "Drucker";
            // 
            // labelPrinterResolution
            // 
            this.labelPrinterResolution.AutoSize = true;
            this.labelPrinterResolution.Location = new System.Drawing.Point (6, 49);
            this.labelPrinterResolution.Name = "labelPrinterResolution";
            this.labelPrinterResolution.Size = new System.Drawing.Size (57, 13);
            this.labelPrinterResolution.TabIndex = 2;
            this.labelPrinterResolution.Text = "&Auflösung:";
            // 
            // comboBoxPrinterResolution
            // 
            this.comboBoxPrinterResolution.FormattingEnabled = true;
            this.comboBoxPrinterResolution.Location = new System.Drawing.Point (84, 46);
            this.comboBoxPrinterResolution.Name = "comboBoxPrinterResolution";
            this.comboBoxPrinterResolution.Size = new System.Drawing.Size (213, 21);
            this.comboBoxPrinterResolution.TabIndex = 3;
            this.comboBoxPrinterResolution.SelectedIndexChanged += new System.EventHandler (this.ComboBoxPrinterResolution_SelectedIndexChanged);
            // 
            // label
            // 
            this.label.AutoSize = true;
            this.label.Location = new System.Drawing.Point (6, 22);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size (72, 13);
            this.label.TabIndex = 0;
            this.label.Text = "&Bezeichnung:";
            // 
            // comboBoxPrinter
            // 
            this.comboBoxPrinter.FormattingEnabled = true;
            this.comboBoxPrinter.Location = new System.Drawing.Point (84, 19);
            this.comboBoxPrinter.Name = "comboBoxPrinter";
            this.comboBoxPrinter.Size = new System.Drawing.Size (213, 21);
            this.comboBoxPrinter.TabIndex = 1;
            this.comboBoxPrinter.SelectedIndexChanged += new System.EventHandler (this.ComboBoxPrinter_SelectedIndexChanged);
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonOk.Location = new System.Drawing.Point (6, 3);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size (90, 23);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonCancel.Location = new System.Drawing.Point (102, 3);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size (90, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Abbrechen";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // BplDlgPrintSeiteEinrichten
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size (637, 491);
            this.Controls.Add (this.splitContainerMain);
            // A fixed tool-window border, so the user cannot resize the form; Load can still apply
            // the stored Width and Height.
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon) (resources.GetObject ("$this.Icon")));
            this.Name = "BplDlgPrintSeiteEinrichten";
            this.RightToLeftLayout = true;
            this.Text = "Druckformat festlegen und Seite einrichten";
            // FormClosing validates on OK before FormClosed saves the geometry. Load selects the
            // printer, and the form's MouseHover closes the magnifier.
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler (this.BplDlgPrintSeiteEinrichten_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler (this.BplDlgPrintSeiteEinrichten_FormClosed);
            this.Load += new System.EventHandler (this.BplDlgPrintSeiteEinrichten_Load);
            this.MouseHover += new System.EventHandler (this.BplDlgPrintSeiteEinrichten_MouseHover);
            this.splitContainerMain.Panel1.ResumeLayout (false);
            this.splitContainerMain.Panel2.ResumeLayout (false);
            ((System.ComponentModel.ISupportInitialize) (this.splitContainerMain)).EndInit ();
            this.splitContainerMain.ResumeLayout (false);
            this.groupBoxScale.ResumeLayout (false);
            this.groupBoxScale.PerformLayout ();
            this.groupBoxCoordinates.ResumeLayout (false);
            this.groupBoxCoordinates.PerformLayout ();
            this.groupBoxOrientation.ResumeLayout (false);
            this.groupBoxOrientation.PerformLayout ();
            this.groupBox1.ResumeLayout (false);
            this.groupBox1.PerformLayout ();
            this.groupBoxMargins.ResumeLayout (false);
            this.groupBoxMargins.PerformLayout ();
            this.groupBoxPaper.ResumeLayout (false);
            this.groupBoxPaper.PerformLayout ();
            this.groupBoxPrinter.ResumeLayout (false);
            this.groupBoxPrinter.PerformLayout ();
            this.ResumeLayout (false);

        }
        #pragma warning restore 1591
                #endregion
    }
}
