/*
 * Routes menu and frame commands, each identified by a string key, to the plan's handlers. The key
 * picks the handler, and `value` carries either a plain argument (bool, int, string, array) or a
 * BplEventArgs. A BplEventArgs can carry an input in Value and get a result back in Response.
 * After commands that change the track list, the "Anzahl" and "UpdateTeileliste" events are raised
 * through BplOnEvent so listeners can refresh, and the drawing surface is invalidated where the
 * picture changes. When a menu opens, its items are enabled or checked from the current selection
 * and counts. The selected tracks and objects are also serialized to XML text for the clipboard.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SoldeVex.Utilities;
using SoldeVex.Windows.Utilities;
using Math = System.Math;

namespace SoldeVex.Bahnplan
{
    public partial class UserControlBahnplan: UserControl, IExtendedChild
    {
        #region Menu functions

        /// <summary>
        /// Single entry point for every command key. Keys that match no case are silently ignored.
        /// Arguments are cast directly, such as (bool)value or args!, so a wrong type or null
        /// throws, and the catch below turns that into an alert.
        /// </summary>
        public void BplMenuRequest(string kennung, object value)
        {
            // Any exception from a handler or a cast is caught here and shown to the user, so no
            // command failure reaches the caller.
            try
            {
            switch (kennung)
            {
                #region Datei menu

                case "File/Open":
                case "Datei/Open":
                    // The count and part-list events are raised only after the file has been
                    // loaded, so the listeners see the new track list. BplIgnoreChanges then runs
                    // after the load has filled the plan. Given as BplEventArgs, the file name is
                    // its value and the response tells whether the plan was loaded.
                    var openArgs = value as BplEventArgs;
                    var fGeladen = FileOpen(openArgs?.Value as string ?? value as string);
                    if (BplOnEvent != null)
                    {
                        BplOnEvent(this, new BplEventArgs("Anzahl", m_bplGleisliste.Count));
                        BplOnEvent(this, new BplEventArgs("UpdateTeileliste", new object[] { m_bplGleisliste.ToArray(), TeilelisteHeaderlines() }));
                    }
                    BplIgnoreChanges();
                    if (openArgs != null) openArgs.Response = fGeladen;
                    break;

                // If the caller passed a BplEventArgs, it receives FileSave's result in Response;
                // a plain value gets no answer.
                case "Datei/Save":
                    {
                        var fResponse = FileSave();
                        var eventArgs = value as BplEventArgs;
                        if (eventArgs != null) eventArgs.Response = fResponse;
                    }
                    break;

                case "Datei/SaveAs":
                    {
                        var fResponse = FileSaveAs();
                        var eventArgs = value as BplEventArgs;
                        if (eventArgs != null) eventArgs.Response = fResponse;
                    }
                    break;

                case "Datei/Druckerparameter":
                    FilePrintSetup();
                    break;

                case "Datei/Druckvorschau":
                    FilePrintPreview();
                    break;

                case "Datei/Drucken":
                    FilePrint();
                    break;

                #endregion Datei menu
                #region Edit menu

                // Cut copies first, and CopyToClipboard throws when nothing is selected, so with
                // an empty selection nothing is deleted and only the alert appears. After
                // deletion, BplNewIndex rebuilds the index before the repaint.
                case "Edit/Cut":
                    CopyToClipboard();
                    DeleteSelected();
                    BplNewIndex();
                    pictureBoxDraw.Invalidate();
                    break;

                case "Edit/Copy":
                    CopyToClipboard();
                    break;

                // After pasting, the index is rebuilt first, then the listeners receive the new
                // track count and part list, as after opening a file.
                case "Edit/Paste":
                    PasteFromClipboard();
                    BplNewIndex();
                    BplOnEvent?.Invoke(this, new BplEventArgs("Anzahl", m_bplGleisliste.Count));
                    BplOnEvent?.Invoke(this, new BplEventArgs("UpdateTeileliste", new object[] { m_bplGleisliste.ToArray(), TeilelisteHeaderlines() }));
                    break;

                #endregion Edit menu
                #region Gleis menu

                // This key is accepted but does nothing.
                case "Gleis/Neu":
                    break;

                // Marks every track, but not objects, as selected, repaints, and tells listeners
                // that the selection is now "All".
                case "SelectAll":
                    foreach (var gleis in m_bplGleisliste)
                        gleis.Selected = true;
                    pictureBoxDraw.Invalidate();
                    BplOnEvent?.Invoke(this, new BplEventArgs("Selection", "All"));
                    break;

                case "Gleis/Einfügen":
                    GleisEinfuegen();
                    break;

                case "Gleis/Austauschen":
                    GleisAustauschen();
                    break;

                case "Gleis/Ersetzen":
                    GleisErsetzen();
                    break;

                case "Gleis/Anschließen":
                    GleisAnschliessen();
                    break;

                case "Gleis/Markierung":
                    GleisMarkierung();
                    break;

                case "Gleis/MarkierungenLöschen":
                    GleisMarkierungenLoeschen();
                    break;

                case "Gleis/Löschen":
                    GleisLoeschen();
                    break;

                #endregion Gleis menu
                #region Objekt menu

                // ObjektNeu reports its result through an out parameter, which is passed back in
                // Response only when the caller supplied a BplEventArgs.
                case "Objekt/Neu":
                    {
                        ObjektNeu(out var response);
                        if (value is BplEventArgs) (value as BplEventArgs)!.Response = response;
                    }
                    break;

                case "Objekt/Neues Objektteil":
                    {
                        // A null value passes null to the handler. A non-null value that is not a
                        // BplEventArgs throws here because of the `!` after the cast, and ends in
                        // the alert.
                        ObjektNeuesObjektteil(value == null ? null : (value as BplEventArgs)!.Value as BplObjekt);
                    }
                    break;

                case "Objekt/Objektteil als Kopie":
                    // Unlike the neighbouring cases, this uses `?.`, so a value of any other type
                    // passes null instead of throwing.
                    ObjektNeuesObjektteilAlsKopie((value as BplEventArgs)?.Value as BplObjekt);
                    break;

                case "Objekt/Umringe schließen":
                    {
                        ObjektUmringeSchließen(value == null ? null : (value as BplEventArgs)!.Value as BplObjekt);
                    }
                    break;

                case "Objekt/Textpositionen neu ermitteln":
                    ObjektTextpositionenNeuErmitteln(value == null ? null : (value as BplEventArgs)!.Value as BplObjekt);
                    break;

                case "Objekt/Koordinaten ändern":
                    {
                        ObjektKoordinatenÄndern(value == null ? null : (value as BplEventArgs)!.Value as BplObjekt);
                    }
                    break;

                case "Objekt/Punkt löschen":
                    {
                        ObjektPunktLöschen(value == null ? null : (value as BplEventArgs)!.Value as BplObjekt);
                    }
                    break;

                case "Objekt/Punkt einfügen":
                    ObjektPunktEinfügen();
                    break;

                case "Objekt/Verschieben":
                    {
                        ObjektVerschieben(value == null ? null : (value as BplEventArgs)!.Value as BplObjekt);
                    }
                    break;

                case "Objekt/Objektteil verschieben":
                    // The object part is taken from Value as BplObjekt.Objektteil, not as
                    // BplObjekt.
                    ObjektteilVerschieben(value == null ? null : (value as BplEventArgs)!.Value as BplObjekt.Objektteil);
                    break;

                case "Objekt/Drehen":
                    {
                        ObjektDrehen(value == null ? null : (value as BplEventArgs)!.Value as BplObjekt);
                    }
                    break;

                case "Objekt/Objektteil Drehen":
                    {
                        ObjektteilDrehen(value == null ? null : (value as BplEventArgs)!.Value as BplObjekt.Objektteil);
                    }
                    break;

                case "Objekt/Löschen":
                    {
                        // Deleting from the menu passes true as the second argument, while
                        // DeleteSelected during Cut passes false.
                        ObjektLöschen(value == null ? null : (value as BplEventArgs)!.Value as BplObjekt, true);
                    }
                    break;

                case "Objekt/Objektteil löschen":
                    {
                        ObjektObjektteilLöschen(value == null ? null : (value as BplEventArgs)!.Value as BplObjekt);
                    }
                    break;

                case "Objekt/Alle selektieren":
                    {
                        ObjektAlleSelektieren(out var response);
                        if (value is BplEventArgs) (value as BplEventArgs)!.Response = response;
                    }
                    break;

                case "Objekt/Alle exportieren":
                    ObjektAlleExportieren();
                    break;

                case "Objekt/Selektierte exportieren":
                    ObjektSelektierteExportieren();
                    break;

                case "Objekt/Importieren":
                    ObjekteImportieren();
                    break;

                case "Objekt/Eigenschaften":
                    {
                        ObjektEigenschaften(value == null ? null : (value as BplEventArgs)!.Value as BplObjekt);
                    }
                    break;

                #endregion Objekt menu
                #region Gleisbild menu

                case "Gleisbild/Drehen":
                    GleisbildDrehen();
                    break;

                case "Gleisbild/Verschieben":
                    GleisbildVerschieben();
                    break;

                case "GleisnummernVerschieben":
                    GleisnummernVerschieben();
                    break;

                case "ZeigeGleispunktlücken":
                    // The value must be a boxed bool, or the cast throws.
                    BplZeigeGleispunktentfernungen((bool)value);
                    break;

                #endregion Gleisbild menu
                #region Extras menu

                case "Messung/Verwalten":
                    MessenMessungenVerwalten();
                    break;

                case "Messung/Neu":
                    MessenMessungNeu();
                    break;

                case "Messung/Alle löschen":
                    MessenAlleMessungenLoeschen(true);
                    break;

                case "AuswählbareObjektarten":
                    AuswaehlbareObjektartenFestlegen();
                    break;

                case "Beschriftung/Neu":
                    BeschriftungNeu();
                    break;

                case "Beschriftungen/Verwalten":
                    BeschriftungenVerwalten();
                    break;

                case "Gleislängen neu berechnen":
                    BplBerechneGleislaengen();
                    pictureBoxDraw.Invalidate();
                    break;

                case "Extras/AllesNeuBerechnen":
                    AllesNeuBerechnen();
                    break;

                #endregion Extras menu
                #region View menu

                case "Fadenkreuz":
                    m_fDrawFadenkreuz = (bool)value;
                    pictureBoxDraw.Invalidate();
                    break;

                case "Gitternetz/An":
                    // The grid spacing comes from value as an int; "Gitternetz/Aus" encodes
                    // switching off as spacing 0.
                    m_gitternetzAbstand = (int)value;
                    pictureBoxDraw.Invalidate();
                    break;

                case "Gitternetz/Aus":
                    m_gitternetzAbstand = 0;
                    pictureBoxDraw.Invalidate();
                    break;

                case "Maßstabszahl":
                    {
                        var maßstabszahl = Str.ToDouble(value);
                        if (maßstabszahl.HasValue)
                        {
                            m_maßstabszahl = maßstabszahl.Value;
                            // The drawing scale is the screen resolution divided by the scale
                            // number. For example, with a scale number of 2 the transform scale
                            // becomes Bpl.ScreenResolution / 2.
                            m_bplGraphTransform.Scale = Bpl.ScreenResolution / maßstabszahl.Value;
                            pictureBoxDraw.Invalidate();
                        }
                    }
                    break;

                case "Ansicht/Gleislängen":
                    BplDrawGleislaengen = (bool)value;
                    // Lengths are recomputed only if more than one track point still has length 0.
                    // The count runs across all tracks and stops after the track where it passes
                    // 1. Example: a single zero point in the whole plan gives a count of 1, and
                    // nothing is recomputed.
                    if (m_fDrawLaengen)
                    {
                        int nMindesten = 0;
                        foreach (var gleis in m_bplGleisliste)
                        {
                            foreach (var punkt in gleis.BplGleispunkte)
                                if (punkt.Gleislaenge == 0) nMindesten++;
                            if (nMindesten > 1) break;
                        }
                        if (nMindesten > 1) BplBerechneGleislaengen();
                    }
                    pictureBoxDraw.Invalidate();
                    break;

                case "Ansicht/Teileliste":
                    BplShowTeileliste = (bool)value;
                    break;

                case "Grafischer Index":
                    m_fDrawGraphIndex = (bool)value;
                    pictureBoxDraw.Invalidate();
                    break;

                case "Ansicht/GleiseAlsBilder":
                    BplDrawGleiseAlsBilder = (bool)value;
                    // The setting is also written to the registry entry. Update forces an
                    // immediate repaint of the invalidated area instead of waiting for the next
                    // paint cycle.
                    m_registryEntry.SetValue("Ansicht\\GleiseAlsBilder", (bool) value);
                    pictureBoxDraw.Invalidate();
                    pictureBoxDraw.Update();
                    break;

                case "MaßstabszahlAnzeigen":
                    BplMaßstabszahlAnzeigen = (bool)value;
                    m_registryEntry.SetValue("Ansicht\\MaßstabszahlAnzeigen", (bool) value);
                    pictureBoxDraw.Invalidate();
                    pictureBoxDraw.Update();
                    break;

                #endregion View menu
                #region Options menu

                case "Extras/Optionen":
                    {
                        // The dialog receives the current options and the registry entry. Only on
                        // OK are the edits copied back into m_bplOptionen, saved and shown; Cancel
                        // leaves the options unchanged.
                        var dlgOptionen = new BplDlgOptionen("Screen")
                        {
                            BplOptionen = m_bplOptionen,
                            RegistryEntry = m_registryEntry
                        };
                        if (dlgOptionen.ShowDialog() == DialogResult.OK)
                        {
                            dlgOptionen.BplUpdateOptionen(m_bplOptionen);
                            m_bplOptionen.SaveOptions();
                            pictureBoxDraw.Invalidate();
                        }
                    }
                    break;

                #endregion Options menu
                #region Teileliste control

                case "Teileliste/Selection":
                    // Every track is deselected first, so a null or non-array value ends with an
                    // empty track selection.
                    foreach (var gleis in m_bplGleisliste)
                        gleis.Selected = false;
                    var asa = value as string[][];
                    if (asa != null)
                    {
                        foreach (var gleis in m_bplGleisliste)
                        {
                            // Each inner array holds a type number at index 0 and a suffix at
                            // index 1. A track is selected when both match its type, with the
                            // suffix compared after ToNull. A track matching any entry is
                            // selected.
                            foreach (var aGleisTyp in asa)
                                if (gleis.BplGleisTyp.Nummer == aGleisTyp[0] && gleis.BplGleisTyp.Zusatz == aGleisTyp[1].ToNull()) gleis.Selected = true;
                        }
                    }
                    pictureBoxDraw.Invalidate();
                    break;

                case "Teileliste/Drucken":
                    m_bplPrintManager.PrintTeileliste(value as BplPrintManager.Teileliste);
                    break;

                // The caller must pass a BplEventArgs, since the `!` makes a null or other type
                // throw; it receives the two header lines in Response.
                case "Teileliste/Header":
                    (value as BplEventArgs)!.Response = TeilelisteHeaderlines();
                    break;
                #endregion Teileliste control

                #region Data exchange
                case "DataRequest":
                    var args = value as BplEventArgs;
                    // Only "Gleisanzahl" is answered; any other Kennung leaves Response as the
                    // caller set it.
                    switch (args!.Kennung)
                    {
                        case "Gleisanzahl":
                            args.Response = m_bplGleisliste.Count;
                            break;
                    }
                    break;

                #endregion Data exchange

                #region Event from program frame
                case "Program":
                    var barg = value as BplEventArgs;
                    switch (barg!.Kennung)
                    {
                        case "MdiChild":
                            // The text from Value is stored under the key "MdiChild" in
                            // DevelopersAid.
                            DevelopersAid!["MdiChild"] = barg.Value as string;
                            break;
                        // "Activate" and "Closed" are accepted but have no effect.
                        case "Activate":
                            break;
                        case "Closed":
                            break;
                        case "Gleisliste":
                            // The response is the m_bplGleisliste field itself, not the array that
                            // ToArray builds for the part-list events.
                            barg.Response = m_bplGleisliste;
                            break;
                    }
                    break;
                #endregion Event from program frame


                case "OnMenuOpening":
                    OnMenuOpening(value as BplEventArgs);
                    break;

                case "Message":
                    FormUtilities.Alert(this, value as string);
                    break;
            }
            }
            catch (Exception exception)
            {
                FormUtilities.Alert(this, exception);
            }
        }
        /// <summary>
        /// Sets the enabled and checked state of a menu's items just before it opens. The opening
        /// menu arrives as a ToolStripMenuItem in Value, and its Name selects the branch. Item
        /// names are looked up by string, so renaming a menu item in the designer means changing it
        /// here too.
        /// </summary>
        private void OnMenuOpening(BplEventArgs? args)
        {
            var toolStripMenuItem = args!.Value as ToolStripMenuItem;
            switch (toolStripMenuItem!.Name)
            {
                case "gleisMenu":
                    int nGleise = m_bplGleisliste.Count;
                    // Only selected tracks are counted, together with how many of them are
                    // straight. For example, with three tracks selected Einfügen is disabled, and
                    // with two selected of which one is curved Austauschen is disabled but
                    // Einfügen is enabled.
                    int nSelektierte = 0;
                    int nGerade = 0;
                    foreach (var gleis in m_bplGleisliste)
                        if (gleis.Selected)
                        {
                            nSelektierte++;
                            if (gleis.BplGleisTyp.IstGerade)
                                nGerade++;
                        }
                    toolStripMenuItem.DropDownItems["einfuegenToolStripMenuItem"].Enabled = (nSelektierte == 2);
                    toolStripMenuItem.DropDownItems["austauschenToolStripMenuItem"].Enabled = (nSelektierte == 2 && nGerade == 2);
                    toolStripMenuItem.DropDownItems["ersetzenToolStripMenuItem"].Enabled = (nSelektierte == 1);
                    toolStripMenuItem.DropDownItems["anschliessenToolStripMenuItem"].Enabled = (nSelektierte == 1);
                    toolStripMenuItem.DropDownItems["markierenToolStripMenuItem"].Enabled = (nSelektierte != 0);
                    // Clearing all marks needs only some track to exist, not a selection.
                    toolStripMenuItem.DropDownItems["alleMarkierungenLoeschenToolStripMenuItem"].Enabled = (nGleise > 0);
                    toolStripMenuItem.DropDownItems["loeschenToolStripMenuItem"].Enabled = (nSelektierte != 0);
                    break;

                case "gleisbildMenu":
                    int nGleiseVorhanden = m_bplGleisliste.Count;
                    toolStripMenuItem.DropDownItems["gleisbildDrehenToolStripMenuItem"].Enabled = (nGleiseVorhanden > 0);
                    toolStripMenuItem.DropDownItems["gleisbildVerschiebenToolStripMenuItem"].Enabled = (nGleiseVorhanden > 0);
                    (toolStripMenuItem.DropDownItems["gleisnummernVerschiebenToolStripMenuItem"] as ToolStripMenuItem)!.Checked = m_fGleisnummernVerschieben;
                    var menu = (toolStripMenuItem.DropDownItems["zeigeGleispunktlückenToolStripMenuItem"] as ToolStripMenuItem)!;
                    // Showing gaps between track points needs at least two tracks. The check mark
                    // mirrors the current flag even when the item is disabled.
                    menu.Enabled = (nGleiseVorhanden > 1);
                    menu.Checked = m_fZeigeGleispunktluecken;
                    break;

                case "objektMenu":
                    // Starts as true, which disables the object-part items. They become enabled
                    // only when exactly one object part is selected and its Radius is 0.
                    var bRückgängig = true;
                    var aSelektierteObjektteile = ErmittleSelektierteObjektteile(false);
                    if (aSelektierteObjektteile != null && aSelektierteObjektteile.Length == 1) bRückgängig = (aSelektierteObjektteile[0]!.Radius != 0);
                    toolStripMenuItem.DropDownItems["objektteilAlsKopieHinzufügenToolStripMenuItem"].Enabled = !bRückgängig;
                    toolStripMenuItem.DropDownItems["objektteliVerschiebenToolStripMenuItem"].Enabled = !bRückgängig;
                    toolStripMenuItem.DropDownItems["objektteilDrehenToolStripMenuItem"].Enabled = !bRückgängig;
                    toolStripMenuItem.DropDownItems["objektObjektteilLöschenToolStripMenuItem"].Enabled = !bRückgängig;
                    // The variable is reused: from here, true means ErmittleSelektierteObjekte
                    // returned a non-null result, and that enables the whole-object items.
                    bRückgängig = (ErmittleSelektierteObjekte(false) != null);
                    toolStripMenuItem.DropDownItems["objektNeuesObjektteilToolStripMenuItem"].Enabled = bRückgängig;
                    toolStripMenuItem.DropDownItems["objektUmringeSchließenToolStripMenuItem"].Enabled = bRückgängig;
                    toolStripMenuItem.DropDownItems["objektKoordinatenÄndernToolStripMenuItem"].Enabled = bRückgängig;
                    toolStripMenuItem.DropDownItems["objektVerschiebenToolStripMenuItem"].Enabled = bRückgängig;
                    toolStripMenuItem.DropDownItems["objektDrehenToolStripMenuItem"].Enabled = bRückgängig;
                    toolStripMenuItem.DropDownItems["objektLöschenToolStripMenuItem"].Enabled = bRückgängig;
                    toolStripMenuItem.DropDownItems["objektSelektierteExportierenToolStripMenuItem"].Enabled = bRückgängig;
                    toolStripMenuItem.DropDownItems["objektEigenschaftenToolStripMenuItem"].Enabled = bRückgängig;
                    break;

                case "viewMenu":
                    (toolStripMenuItem.DropDownItems["maßstabszahlToolStripMenuItem"] as ToolStripMenuItem)!.Checked = m_fMaßstabszahlAnzeigen;
                    (toolStripMenuItem.DropDownItems["gleiseAlsBilderDarstellenToolStripMenuItem"] as ToolStripMenuItem)!.Checked = m_fDrawGleiseAlsBilder;
                    (toolStripMenuItem.DropDownItems["teilelisteToolStripMenuItem"] as ToolStripMenuItem)!.Checked = m_fShowTeileliste;
                    (toolStripMenuItem.DropDownItems["gleislängenAbStartToolStripMenuItem"] as ToolStripMenuItem)!.Checked = m_fDrawLaengen;
                    break;

                case "extrasMenu":
                    var smMessungen = (toolStripMenuItem.DropDownItems["messungenVerwaltenToolStripMenuItem"] as ToolStripMenuItem)!;
                    // The item's original text is kept in Tag the first time the menu opens. Each
                    // later opening rebuilds the text from it, so the count prefix never
                    // accumulates. Example: with 3 measurements the text "Messungen verwalten" is
                    // shown as "3 Messungen verwalten".
                    if (smMessungen.Tag == null) smMessungen.Tag = smMessungen.Text;
                    smMessungen.Enabled = (m_bplMessungen.Count > 0);
                    smMessungen.Text = (smMessungen.Tag as string)!;
                    if (smMessungen.Enabled) smMessungen.Text = m_bplMessungen.Count + " " + smMessungen.Tag;
                    toolStripMenuItem.DropDownItems["beschriftungenVerwaltenToolStripMenuItem"].Enabled = (m_bplBeschriftungen.Count > 0);
                    break;
            }
        }
        private string[] TeilelisteHeaderlines()
        {
            // Builds two header lines from m_filename. For example, plans\a.bpl gives "Teileliste
            // zur Datei a.bpl" and "im Verzeichnis plans".
            var aHeaderlines = new List<string> { "Teileliste zur Datei " + Path.GetFileName(m_filename), "im Verzeichnis " + Path.GetDirectoryName(m_filename) };
            return aHeaderlines.ToArray();
        }
        /// <summary>
        /// Deletes every selected track and object.
        /// </summary>
        private void DeleteSelected()
        {
            // Selected tracks are first collected into a separate list, so that deleting them does
            // not change m_bplGleisliste while it is being enumerated.
            var selectedGleise = new List<BplGleis>();
            foreach (var gleis in m_bplGleisliste)
                if (gleis.Selected)
                    selectedGleise.Add(gleis);

            foreach (var gleis in selectedGleise)
                GleisLoeschen(gleis, true);

            // Objects are collected the same way, after the tracks are gone, before each one is
            // deleted with false as the second argument.
            var aSelectedObjects = new List<BplObjekt>();
            foreach (var objekt in m_bplObjektListe)
                if (objekt.Selected)
                    aSelectedObjects.Add(objekt);

            foreach (var objekt in aSelectedObjects)
                ObjektLöschen(objekt, false);
        }
        /// <summary>
        /// Serializes the selected tracks and objects into one XML text and wraps it in a
        /// BplClipboardData.
        /// </summary>
        private void CopyToClipboard()
        {
            var selectedGleise = new List<BplGleis>();
            foreach (var gleis in m_bplGleisliste)
                if (gleis.Selected)
                    selectedGleise.Add(gleis);

            var aSelectedObjects = new List<BplObjekt>();
            foreach (var objekt in m_bplObjektListe)
                if (objekt.Selected)
                    aSelectedObjects.Add(objekt);

            // An empty selection throws here, which aborts Cut before it deletes anything.
            if (selectedGleise.Count == 0 && aSelectedObjects.Count == 0) throw new Exception(@"Zum Kopieren muss mindestens ein Gleis oder ein Objekt ausgewählt sein.");

            // The XML goes into an in-memory StringBuilder via a StringWriter. The writer is told
            // ISO-8859-1 as the encoding name.
            var sb = new StringBuilder(20000);
            using (var sw = new StringWriter(sb))
            {
                var xmlWriter = new XmlWriter(sw, "ISO-8859-1");
                // The root tag is opened with the pair application/Clipboard. The "Gleise" and
                // "Objekte" sections below are written only when they have content, so a selection
                // of only objects has no "Gleise" section.
                xmlWriter.OpenTag("Bahnplan", "application", "Clipboard");
                if (selectedGleise.Count > 0)
                {
                    xmlWriter.OpenTag("Gleise");
                    foreach (var gleis in selectedGleise)
                        gleis.Serialize(xmlWriter);
                    xmlWriter.CloseTag();
                }
                if (aSelectedObjects.Count > 0)
                {
                    xmlWriter.OpenTag("Objekte");
                    foreach (var objekt in aSelectedObjects)
                        objekt.Serialize(xmlWriter);
                    xmlWriter.CloseTag();
                }
                // Closes the root tag; the using block then disposes the StringWriter before the
                // builder's text is read.
                xmlWriter.CloseTag();
            }
            // The finished XML becomes the only element of the string array in Data.
            var aText = new List<string> { sb.ToString() };
            // ReSharper disable once UnusedVariable
            var bplClipboardData = new BplClipboardData { Data = aText.ToArray() };
        }
        #endregion Menu functions
    }
}
