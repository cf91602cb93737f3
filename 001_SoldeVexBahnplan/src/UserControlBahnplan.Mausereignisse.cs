/*
 * Handles mouse and keyboard input on the track-plan drawing surface, along with the dialogs for
 * object properties, measurements and labels, and the pending-changes tracking. Each
 * pictureBoxDraw mouse event first goes to an optional delegate (m_mouseButtonDownHandler,
 * m_mouseMoveHandler, m_mouseButtonUpHandler). When that delegate returns true, the default
 * handling is skipped. Mode methods install these delegates: measuring, labelling, dragging a
 * track label and dragging names or points. The delegates are removed on mouse-up or when the
 * mode's OK/Cancel window reports back. Drag state passes from mouse-down to mouse-move and
 * mouse-up through DevelopersAid under string keys such as "MoveCenter" and "MoveText". Edits set
 * m_dtmChanged, which BplPendingChanges compares with m_dtmSaved.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SoldeVex.Utilities;
using SoldeVex.Windows.Utilities;

namespace SoldeVex.Bahnplan
    {
    /// <summary>
    /// Diagramm für Bahnhofsplan
    /// </summary>
    public partial class UserControlBahnplan:
        UserControl,
        IExtendedChild,
        IWin32Window
        {
        #region Eigenschaften des Objekts
        /// <summary>
        /// Bearbeitet die Eigenschaften des Objekts
        /// </summary>
        /// <param name="bplObjekt">Objekt oder null für das selektierte Objekt</param>
        private void ObjektEigenschaften(BplObjekt bplObjekt)
            {
            // A null argument means "use the selected object"; if nothing is selected either, the
            // method returns without showing a dialog.
            if (bplObjekt == null)
                {
                // The assignment inside the condition replaces the parameter, so the code below
                // always works on a non-null object.
                if ((bplObjekt = ErmittleSelektiertesObjekt()) == null)
                    return;
                }
            // The using declaration disposes the dialog when the method returns, on both the OK
            // path and the early returns.
            using var dlg = new BplDlgObjekteigenschaften(
                                                    bplObjekt,
                                                    BplObjektartname.GetNamensliste());
            ((IExtendedChild) dlg).RegistryEntry = m_registryEntry;
            // Any result other than OK leaves the object completely unchanged.
            if (dlg.ShowDialog(this) != DialogResult.OK)
                return;
            // The results are an array of pairs. Entry 0 holds the object-level values in fixed
            // positions: name text, type name, X, Y, rotation and color. Every later entry
            // describes one part, with First holding the part's 1-based number. The unboxing casts
            // below throw if a slot holds a different type.
            var bplResults = dlg.BplGetResults() as Pair<string, object[]>[];
            var results = bplResults[0].Second;
            bplObjekt.Objektname.Text = results[0] as string;
            bplObjekt.Objektart = BplObjektartname.GetArt(results[1] as string);
            bplObjekt.Objektname.Objektpunkt.X = (double) results[2];
            bplObjekt.Objektname.Objektpunkt.Y = (double) results[3];
            bplObjekt.Objektname.Drehwinkel = (double) results[4];
            bplObjekt.Color = (Color) results[5];
            // This copy of the part list works as a "to delete" list. Each part reported by the
            // dialog is removed from the copy, and whatever is left afterwards is removed from the
            // object itself.
            var objektTeile = new List<BplObjekt.Objektteil>(bplObjekt.Objektteile);
            // The loop walks backwards from the last result down to index 1; index 0 is the object
            // itself. If part numbers arrive in ascending order, each RemoveAt on the copy hits a
            // higher index before a lower one, so the lower indices are not shifted. Example: with
            // three parts and results for parts 1 and 3, RemoveAt(2) runs and then RemoveAt(0),
            // leaving part 2 in the copy.
            for (var i = bplResults.Length - 1; i > 0; i--)
                {
                var bplResult = bplResults[i];
                // This converts the 1-based part number to a list index: "1" becomes 0.
                var index = Convert.ToInt32(bplResult.First)-1;
                objektTeile.RemoveAt(index);
                results = bplResult.Second;
                // The part is read from the object's own list, not from the copy, so the index
                // still points at the right part after removals from the copy.
                var objektTeil = bplObjekt.Objektteile[index];
                objektTeil.Objektteilname.Text = results[0] as string;
                objektTeil.Objektteilart = BplObjektartname.GetArt(results[1] as string);
                // Both heights are nullable. A null slot unboxes to a null double?, while a
                // non-null slot must hold a double.
                objektTeil.Durchfahrtshöhe = (double?) results[2];
                objektTeil.Überführungshöhe = (double?) results[3];
                // Radius and the coordinates are non-nullable casts, so a null in these slots
                // throws.
                objektTeil.Radius = (double) results[4];
                objektTeil.Objektteilname.Objektpunkt.X = (double) results[5];
                objektTeil.Objektteilname.Objektpunkt.Y = (double) results[6];
                objektTeil.Objektteilname.Drehwinkel = (double) results[7];
                }
            // The parts left in the copy did not appear in the dialog result and are removed from
            // the object. The loop runs backwards over the copy, and Remove finds each part in the
            // object's list.
            for (var i = objektTeile.Count - 1; i >= 0; i--)
                bplObjekt.Objektteile.Remove(objektTeile[i]);
            // Invalidate triggers a repaint of the plan so the edited values become visible.
            pictureBoxDraw.Invalidate();
            }
        #endregion

        #region TextVerschieben
        /// <summary>
        /// Installed by PictureBoxDraw_MouseDown when the right button is pressed, to drag a
        /// track's label. For other buttons it returns false, and PictureBoxDraw_MouseMove falls
        /// back to panning. For the right button it returns true even when no label was hit, so a
        /// right-button drag never pans.
        /// </summary>
        private bool TextVerschiebenMouseMove(object sender, MouseEventArgs e)
            {
            if (e.Button != MouseButtons.Right)
                return false;
            // PictureBoxDraw_MouseDown fills these keys. MoveText is the track whose label was
            // hit, MoveText.Pos is a copy of the label's original position, and MoveCenter is the
            // press point in pixels.
            var bplGleis = DevelopersAid["MoveText"] as BplGleis;
            if (bplGleis != null)
                {
                var point = DevelopersAid["MoveCenter"];
                if (point != null)
                    {
                    var bplTextmittelpunkt =
                        DevelopersAid["MoveText.Pos"] as BplTextmittelpunkt;
                    if (bplTextmittelpunkt != null)
                        {
                        var pm1 = new Point(e.X, e.Y);
                        var pm0 = (Point) point;
                        // The delta is the total pixel offset since the press, divided by Scale to
                        // get plan units. Because the start position is the unchanged copy, the
                        // label follows the pointer without accumulating error. Example: press at
                        // (100,100), move to (130,80) with Scale 10: deltaX is -3 and deltaY is 2,
                        // so X grows by 3 and Y grows by 2, since screen Y runs downward.
                        double deltaX = (double) (pm0.X - pm1.X)/m_bplGraphTransform.Scale;
                        double deltaY = (double) (pm0.Y - pm1.Y)/m_bplGraphTransform.Scale;
                        // A new label point is built on each move, keeping H from the original.
                        var bplTextmittelpunktVerschoben =
                            new BplTextmittelpunkt(
                                bplGleis,
                                bplTextmittelpunkt.X - deltaX,
                                bplTextmittelpunkt.Y + deltaY,
                                bplTextmittelpunkt.H);
                        // The new position is stored on the track and also in the graphical index,
                        // so later hit tests find the label at its new place.
                        bplGleis.SetAdditionalData(bplTextmittelpunktVerschoben);
                        m_bplGrafischerIndex.UpdateTextmittelpunkt(bplTextmittelpunktVerschoben);
                        Cursor.Current = Cursors.Hand;
                        (sender as Control).Invalidate();
                        }
                    }
                }
            return true;
            }

        /// <summary>
        /// For the right button, this removes all three drag keys and uninstalls the move and up
        /// handlers; the button-down handler is not touched. Returning true skips the default
        /// cleanup in PictureBoxDraw_MouseUp. For other buttons it returns false and both handlers
        /// stay installed.
        /// </summary>
        private bool TextVerschiebenMouseButtonUp(object sender, MouseEventArgs e)
            {
            if (e.Button != MouseButtons.Right)
                return false;
            DevelopersAid.Remove("MoveCenter");
            DevelopersAid.Remove("MoveText");
            DevelopersAid.Remove("MoveText.Pos");
            m_mouseMoveHandler = null;
            m_mouseButtonUpHandler = null;
            return true;
            }
        #endregion

        #region Messen
        /// <summary>
        /// Measuring mode works as follows. It asks for a name, creates the measurement against the
        /// graphical index and adds it to the list at once. It then routes clicks to
        /// MessungNeuMouseButtonDown and shows a modeless OK/Cancel window whose event
        /// (ToolTipMessung_OnEvent) ends the mode.
        /// </summary>
        private void MessenMessungNeu()
            {
            using var dlgName = new BplDlgName();
            // Cancelling the name dialog leaves the list, the handlers and the cursor untouched.
            if (dlgName.ShowDialog() != DialogResult.OK)
                return;
            // While m_bplMessung is non-null, MessungNeuMouseButtonDown adds measuring points
            // instead of positioning a label.
            m_bplMessung = new BplMessung(m_bplGrafischerIndex, dlgName.BplName);
            m_bplMessungen.Add(m_bplMessung);
            // The measurement counts as a change as soon as it is added, even before any point is
            // clicked.
            m_dtmChanged = DateTime.Now;
            m_mouseButtonDownHandler = MessungNeuMouseButtonDown;
            m_mouseButtonUpHandler = MessungNeuMouseButtonUp;
            pictureBoxDraw.Cursor = Cursors.Cross;
            string sToolTip = "Sie befinden sich im Modus MESSEN." + Environment.NewLine;
            sToolTip += "Klicken Sie auf die Messpunkte, die eine Messung bilden sollen! Die Längen werden aufsummiert." +
                        Environment.NewLine;
            sToolTip += "Klicken Sie auf OK, um die Messung abzuschließen, oder auf Abbrechen!";
            // The window is not disposed here. ToolTipMessung_OnEvent closes it when it raises its
            // event.
            var bplDlgToolTipOkCancel = new BplDlgToolTipOkCancel();
            bplDlgToolTipOkCancel.BplOnEvent += ToolTipMessung_OnEvent;
            bplDlgToolTipOkCancel.Text = sToolTip;
            var ptToolTipLocation = new Point(
                pictureBoxDraw.Left + 50,
                pictureBoxDraw.Top + 50);
            bplDlgToolTipOkCancel.StartPosition = FormStartPosition.Manual;
            // The location is computed from the box's Left/Top plus 50 and converted with
            // pictureBoxDraw.PointToScreen, because Location of a manually placed form is in
            // screen coordinates.
            bplDlgToolTipOkCancel.Location = pictureBoxDraw.PointToScreen(ptToolTipLocation);
            // Show with this control as owner uses the explicit IWin32Window.Handle below, so the
            // owner is the MDI parent window.
            bplDlgToolTipOkCancel.Show(this);
            }

        /// <summary>
        /// This is the shared end handler for both measuring and label mode. It closes the
        /// OK/Cancel window, removes the click handlers and restores the default cursor.
        /// </summary>
        private void ToolTipMessung_OnEvent(object sender, BplEventArgs e)
            {
            var bplDlgToolTipOkCancel = sender as BplDlgToolTipOkCancel;
            bplDlgToolTipOkCancel.Close();
            m_mouseButtonDownHandler = null;
            m_mouseButtonUpHandler = null;
            pictureBoxDraw.Cursor = Cursors.Default;
            // Only Kennung "Result" with value "OK" counts as confirmation. Any other event
            // cancels and removes the item that was being created.
            if (e.Kennung != "Result" || (e.Value as string) != "OK")
                {
                // A measurement in progress takes precedence; the label is removed only when no
                // measurement is active.
                if (m_bplMessung != null)
                    m_bplMessungen.Remove(m_bplMessung);
                else
                    if (m_bplBeschriftung != null)
                        m_bplBeschriftungen.Remove(m_bplBeschriftung);
                pictureBoxDraw.Invalidate();
                } else
                    BplNewIndex();
            // Only the measurement reference is cleared here; m_bplBeschriftung keeps its value.
            m_bplMessung = null;
            }

        /// <summary>
        /// Click handler for both modes. With an active measurement, it appends a point at the
        /// clicked plan coordinates and records the pixel position under "lastMessungNeuPos". With
        /// a label, each click moves the label to the click point, so the last click wins. With
        /// neither, it returns false and the default mouse-down logic runs.
        /// </summary>
        private bool MessungNeuMouseButtonDown(object sender, MouseEventArgs e)
            {
            // The flag is set even on the path that returns false.
            m_fMouseIsDown = true;
            if (m_bplMessung != null)
                {
                var bplMesspunkt =
                    new BplMesspunkt(
                        m_bplMessung,
                        m_bplGraphTransform.Scaled(e.X, e.Y, 4));
                m_bplMessung.AddPoint(bplMesspunkt);
                DevelopersAid["lastMessungNeuPos"] = new PointF(e.X, e.Y);
                } else
                    if (m_bplBeschriftung != null)
                        {
                        var koordinaten = m_bplGraphTransform.Scaled(e.X, e.Y, 4);
                        m_bplBeschriftung.X = koordinaten.X;
                        m_bplBeschriftung.Y = koordinaten.Y;
                        } else
                            return false;
            pictureBoxDraw.Invalidate();
            // The cursor briefly switches to default for 50 ms on the UI thread and then back to
            // the cross, as visible feedback for the click.
            Cursor.Current = Cursors.Default;
            System.Threading.Thread.Sleep(50);
            Cursor.Current = Cursors.Cross;
            return true;
            }

        /// <summary>
        /// Returning true skips the default mouse-up, which would otherwise remove "MoveCenter" and
        /// reset the cursor from the cross to default.
        /// </summary>
        private bool MessungNeuMouseButtonUp(object sender, MouseEventArgs e)
            {
            m_fMouseIsDown = false;
            return true;
            }

        /// <summary>
        /// The dialog receives an array copy, so edits made in the dialog reach the plan only on
        /// OK.
        /// </summary>
        private void MessenMessungenVerwalten()
            {
            using var dlg =
                new BplDlgMessungen
                    {
                        RegistryEntry = m_registryEntry,
                        BplMessungen = m_bplMessungen.ToArray()
                    };
            if (dlg.ShowDialog(this) != DialogResult.OK)
                return;
            // Clear plus AddRange replaces the contents but keeps the same list instance.
            m_bplMessungen.Clear();
            m_bplMessungen.AddRange(dlg.BplResult);
            m_dtmChanged = DateTime.Now;
            pictureBoxDraw.Invalidate();
            }

        /// <summary>
        /// An empty list only shows an info message. Passing fAsk = false deletes without the
        /// confirmation question.
        /// </summary>
        private void MessenAlleMessungenLoeschen(bool fAsk = true)
            {
            if (m_bplMessungen.Count == 0)
                FormUtilities.Info(
                    this,
                    "Die Liste der Messungen ist leer.");
                else
                    if (!fAsk || FormUtilities.Ask(this, "Wollen Sie wirklich alle " + m_bplMessungen.Count.ToString() + " Messungen löschen?"))
                        {
                        m_bplMessungen.Clear();
                        m_dtmChanged = DateTime.Now;
                        pictureBoxDraw.Invalidate();
                        }
            }
        #endregion

        #region Beschriftungen
        /// <summary>
        /// Label mode: the dialog creates the label, which is added at once and then placed by
        /// clicking. This reuses the measuring click handlers and ToolTipMessung_OnEvent. Those
        /// handlers position the label only while m_bplMessung is null.
        /// </summary>
        private void BeschriftungNeu()
            {
            using var dlg = new BplDlgBeschriftung()
                          {
                              RegistryEntry = m_registryEntry
                          };

            if (dlg.ShowDialog(this) != DialogResult.OK)
                return;
            // The label is taken from the dialog; the following clicks set its X and Y.
            m_bplBeschriftung = dlg.BplBeschriftung;
            m_bplBeschriftungen.Add(m_bplBeschriftung);
            m_dtmChanged = DateTime.Now;
            m_mouseButtonDownHandler = MessungNeuMouseButtonDown;
            m_mouseButtonUpHandler = MessungNeuMouseButtonUp;
            pictureBoxDraw.Cursor = Cursors.Cross;
            string sToolTip = "Sie befinden sich im Modus BESCHRIFTUNG." + Environment.NewLine;
            sToolTip += "Klicken Sie auf den Punkt, der die Geometrie der Beschriftung bilden soll!" +
                        Environment.NewLine;
            sToolTip += "Klicken Sie auf OK, um die Erfassung abzuschließen, oder auf Abbrechen!";
            var bplDlgToolTipOkCancel = new BplDlgToolTipOkCancel();
            bplDlgToolTipOkCancel.BplOnEvent += ToolTipMessung_OnEvent;
            bplDlgToolTipOkCancel.Text = sToolTip;
            var location = new Point(
                pictureBoxDraw.Left + 50,
                pictureBoxDraw.Top + 50);
            bplDlgToolTipOkCancel.StartPosition = FormStartPosition.Manual;
            bplDlgToolTipOkCancel.Location = pictureBoxDraw.PointToScreen(location);
            bplDlgToolTipOkCancel.Show(this);
            }

        private void BeschriftungenVerwalten()
            {
            using var dlg = new BplDlgBeschriftungen()
                          {
                              RegistryEntry = m_registryEntry
                          };
            // The dialog gets an array copy; cancelling leaves the current list as it is.
            dlg.BplBeschriftungen = m_bplBeschriftungen.ToArray();
            if (dlg.ShowDialog(this) != DialogResult.OK)
                return;
            // Here the list is replaced by a new instance, unlike the measurements.
            m_bplBeschriftungen = new List<BplBeschriftung>(dlg.BplBeschriftungen);
            m_dtmChanged = DateTime.Now;
            pictureBoxDraw.Invalidate();
            }
        #endregion

        #region Properties der Anlage
        /// <summary>
        /// Funktion sammelt alle aussstehenden Änderungen einschließlich Gleisen ein.
        /// </summary>
        /// <returns>true, wenn Änderungen ausstehen</returns>
        public bool BplPendingChanges
            {
            // Returns true as soon as any track reports its own changes. Otherwise it compares
            // timestamps, so an edit recorded after the last save or ignore (m_dtmChanged later
            // than m_dtmSaved) counts as pending.
            get
                {
                foreach (var bplGleis in m_bplGleisliste)
                    if (bplGleis.HasIndividualChanges)
                        return true;
                return m_dtmSaved < m_dtmChanged;
                }
            }

        /// <summary>
        /// Marker für ausstehende Änderungen aller Gleise und des Lageplans auf 'nichts zu tun' setzen.
        /// </summary>
        public void BplIgnoreChanges()
            {
            // Resets every track's own change flag and moves the saved time to now. Any change
            // recorded earlier is then older and no longer pending, until the next edit sets
            // m_dtmChanged again.
            foreach (var bplGleis in m_bplGleisliste)
                bplGleis.IgnoreIndividualChanges();
            m_dtmSaved = DateTime.Now;
            }

        /// <summary>
        /// sets the RegistryEntry
        /// </summary>
        public RegistryEntry RegistryEntry
            {
            // The value must not be null, because GetValue is called on it. The two view options
            // are read from the registry, with the current field values serving as defaults when
            // no entry exists.
            set
                {
                m_registryEntry = value;
                m_fDrawGleiseAlsBilder = value.GetValue(@"Ansicht\GleiseAlsBilder", m_fDrawGleiseAlsBilder);
                m_fMaßstabszahlAnzeigen = value.GetValue(@"Ansicht\MaßstabszahlAnzeigen", m_fMaßstabszahlAnzeigen);
                }
            }

        /// <summary>
        /// Handle
        /// </summary>
        IntPtr IWin32Window.Handle
            {
            // This explicit implementation returns the MDI parent's handle, not the control's own
            // handle. It requires the control to sit on a form that has an MdiParent.
            get { return FindForm().MdiParent.Handle; }
            }
        #endregion

        #region PictureBoxDraw_MouseXxxxx
        /// <summary>
        /// Default click logic. The right button starts a label drag. Any other button closes
        /// pending insert or replace windows and handles connect mode. It then selects objects,
        /// points and tracks near the click, raises events for the hosting form and syncs the track
        /// tab.
        /// </summary>
        private void PictureBoxDraw_MouseDown(object sender, MouseEventArgs e)
            {
            var pictureBox = sender as PictureBox;
            // Select gives the box keyboard focus, so PreviewKeyDown receives the Delete key.
            pictureBox.Select();
            try
                {
                // An installed handler that returns true consumes the click entirely.
                if (m_mouseButtonDownHandler != null &&
                    m_mouseButtonDownHandler(sender, e))
                    return;
                if (m_bplGrafischerIndex == null)
                    return;
                // Only Control alone counts; Ctrl together with Shift or Alt does not add to the
                // selection.
                var fCtrlKeyDown = ModifierKeys == Keys.Control;
                m_fMouseIsDown = true;
                // The press point in pixels is the start for panning in PictureBoxDraw_MouseMove
                // and for the label drag.
                DevelopersAid["MoveCenter"] = new Point(e.X, e.Y);
                if (e.Button == MouseButtons.Right)
                    {
                    m_mouseMoveHandler = TextVerschiebenMouseMove;
                    m_mouseButtonUpHandler = TextVerschiebenMouseButtonUp;
                    // The search radius is 10 × ScaleNumber / Bpl.ScreenResolution, so it grows
                    // with the scale number.
                    var distance = 10.0 * m_bplGraphTransform.ScaleNumber / Bpl.ScreenResolution;

                    // Suche Mittelpunkt
                    var ptStart = m_bplGraphTransform.Scaled(e.X, e.Y);
                    var bplPunkten =
                        m_bplGrafischerIndex.SucheNaechstenPunkt(
                            ptStart.X,
                            ptStart.Y,
                            distance);
                    if (bplPunkten != null)
                        {
                        // The first label point among the hits wins. MoveText.Pos is built with
                        // the copy constructor, so the drag computes offsets from the original
                        // position.
                        foreach (var bplPunkt in bplPunkten)
                            if (bplPunkt is BplTextmittelpunkt)
                                {
                                DevelopersAid["MoveText"] =
                                    (bplPunkt as BplTextmittelpunkt)?.BplGleis;
                                if (DevelopersAid["MoveText"] is BplGleis)
                                    DevelopersAid["MoveText.Pos"] =
                                        new BplTextmittelpunkt(
                                            (DevelopersAid["MoveText"] as BplGleis).BplTextmittelpunkt);
                                break;
                                }
                        }
                    // A right click ends here without changing any selection. The drag handlers
                    // stay installed even when no label was hit.
                    Cursor.Current = Cursors.Hand;
                    return;
                    }
                Form formDummy;
                bool fSelection = true;
                // An open insert-mode or replace-mode window is closed and disposed by the next
                // click. Replace mode also clears the KwVermerk flag on the stored track. In
                // connect mode, formDummy only keeps the window for closing it later.
                if ((formDummy = DevelopersAid["Einfügemodus"] as Form) != null)
                    {
                    formDummy.Hide();
                    formDummy.Dispose();
                    DevelopersAid.Remove("Einfügemodus");
                    }
                else
                    if ((formDummy = DevelopersAid["Ersetzenmodus"] as Form) != null)
                        {
                        formDummy.Hide();
                        formDummy.Dispose();
                        DevelopersAid.Remove("Ersetzenmodus");
                        var bplGleisKwVermerk = DevelopersAid["Ersetzenmodus.KwVermerk"] as BplGleis;
                        if (bplGleisKwVermerk != null)
                            bplGleisKwVermerk.KwVermerk = false;
                        }
                    else
                        if ((formDummy = DevelopersAid["Anschließenmodus"] as Form) != null)
                            {
                            }
                string sGleisanzeige = null;
                var punkt = m_bplGraphTransform.Scaled(e.X, e.Y);
                // Selection uses a wider radius, 15 × ScaleNumber / Bpl.ScreenResolution, than the
                // label search.
                double entfernungbreite = 15.0*m_bplGraphTransform.ScaleNumber/Bpl.ScreenResolution;
                var bplPunkte =
                    m_bplGrafischerIndex.SucheNaechstenPunkt(
                        punkt.X,
                        punkt.Y,
                        entfernungbreite);
                // Anschlusspunkt ermitteln
                if (bplPunkte != null &&
                    bplPunkte.Length == 1 &&
                    DevelopersAid["Anschließenmodus"] != null)
                    {
                    // ist im Gleisanfügemodus
                    var einfuegepunkt = bplPunkte[0] as BplGleispunkt;
                    // Connect mode acts only when exactly one point was hit, that point is a track
                    // point with no connected point, and its KeinEndpunkt is true.
                    if (einfuegepunkt != null &&
                        einfuegepunkt.BplAnschlussgleispunkt == null &&
                        einfuegepunkt.KeinEndpunkt)
                        {
                        // The loop runs at most twice. Example: with m_bplAnschlusspunkt = A and a
                        // click on B, the first pass stores B under "Anschließenmodus.Gleispunkt"
                        // and switches to A. The second pass then calls GleisAnfuegen(A, B) and
                        // leaves connect mode. Clicking A itself stores A and then stops at the
                        // next check.
                        for (; ; )
                            {
                            // ist an ein zu verbindendes Gleis gekommen
                            var bplAnfuegepunkt =
                                DevelopersAid["Anschließenmodus.Gleispunkt"] as BplGleispunkt;
                            if (bplAnfuegepunkt != null && einfuegepunkt != bplAnfuegepunkt)
                                {
                                GleisAnfuegen(
                                    einfuegepunkt,
                                    bplAnfuegepunkt);
                                m_bplAnschlusspunkt = null;
                                formDummy.Hide();
                                formDummy.Dispose();
                                DevelopersAid.Remove("Anschließenmodus");
                                DevelopersAid.Remove("Anschließenmodus.Gleispunkt");
                                DevelopersAid.Remove("Anschließenmodus.Anschlussgleispunkt");
                                return;
                                }
                            if (DevelopersAid["Anschließenmodus.Gleispunkt"] != null)
                                {
                                break;
                                }
                            if (m_bplAnschlusspunkt == null)
                                {
                                // mind. Selection dieses Gleises
                                m_bplAnschlusspunkt = einfuegepunkt;
                                // Choosing the first point keeps the connect window open, because
                                // fSelection = false also skips the cleanup and track selection
                                // below.
                                fSelection = false;
                                break;
                                }
                            DevelopersAid["Anschließenmodus.Gleispunkt"] =
                                bplPunkte[0] as BplGleispunkt;
                            einfuegepunkt = m_bplAnschlusspunkt;
                            }
                        }
                    }
                // Without Ctrl, every object's Selected is set to m_fAlertedAnschluss and its part
                // selection is cleared before the new hits are applied.
                if (!fCtrlKeyDown)
                    {
                    foreach (var bplObjekt in m_bplObjektListe)
                        {
                        bplObjekt.Selected = m_fAlertedAnschluss;
                        bplObjekt.ClearSelection();
                        }
                    }
                List<BplGleis> bplGleisliste = new List<BplGleis>();
                if (bplPunkte != null)
                    {
                    var bplGleispunkte = new List<BplGleispunkt>();
                    var bplObjektpunkte = new List<BplObjektpunkt>();
                    var bplPunkten = new List<BplPunkt>();
                    // Hits are sorted into track points, object points and other points. Label
                    // centers are ignored here because only the right button drags them.
                    foreach (var bplPunkt in bplPunkte)
                        if (bplPunkt is BplGleispunkt)
                            bplGleispunkte.Add(bplPunkt as BplGleispunkt);
                        else
                            if (bplPunkt is BplObjektpunkt)
                                bplObjektpunkte.Add(bplPunkt as BplObjektpunkt);
                            else
                                if (bplPunkt is BplTextmittelpunkt)
                                    continue;
                                else
                                    bplPunkten.Add(bplPunkt);
                    // A hit on a track's centroid selects that track directly.
                    foreach (var bplPunkt in bplPunkten)
                        if (bplPunkt is BplGleisschwerpunkt)
                            bplGleisliste.Add(
                                (bplPunkt as BplGleisschwerpunkt).BplGleis);
                    if (bplGleisliste.Count == 0)
                        {
                        // keine Schwerpunkte gefunden; Gleise sind nicht vollständig auf Monitorausschnitt sichtbar
                        if (bplGleispunkte.Count == 1)
                            {
                            // einzelnen Gleispunkt gefunden; Gleis muss selektiert sein
                            // hole alle Punkte am gewählten Punkt
                            BplPunkt[] bplPunkte2 = m_bplGrafischerIndex.SucheNaechstenPunkt(
                                bplGleispunkte[0].X,
                                bplGleispunkte[0].Y,
                                0.002,
                                bplGleispunkte[0].BplGleis);
                            if (bplPunkte2 != null)
                                {
                                // holt benachbarten Gleisanfang, wenn das Gleis gemeint sein soll.
                                bplGleisliste.Add(bplGleispunkte[0].BplGleis);
                                foreach (var bplPunkt in bplPunkte2)
                                    if (bplPunkt is BplGleispunkt)
                                        {
                                        if (!bplGleisliste.Contains((bplPunkt as BplGleispunkt).BplGleis))
                                            bplGleisliste.Add((bplPunkt as BplGleispunkt).BplGleis);
                                        }
                                }
                            else
                                if (bplGleispunkte[0].KeinEndpunkt)
                                    {
                                    if (DevelopersAid["Anschließenmodus"] == null)
                                        {
                                        // The tangent search with radius 0.05 must find nothing
                                        // for the point to become the connect anchor.
                                        if (m_bplGrafischerIndex.SucheNaechstenPunktEntlangTangente(
                                            bplGleispunkte[0].X,
                                            bplGleispunkte[0].Y,
                                            0.05,
                                            bplGleispunkte[0]) == null)
                                            // kann Anschlusspunkt für nächstes Gleis sein, wenn nicht durch benachbartes Gleis verdeckt
                                            SetzeAnschlusspunkt(bplGleispunkte[0]);
                                        }
                                    }
                                else
                                    m_bplAnschlusspunkt = null;
                            // The display text is the track type's Nummer followed by Zusatz.
                            var bplGleisTyp = bplGleispunkte[0].BplGleis.BplGleisTyp;
                            sGleisanzeige = bplGleisTyp.Nummer + bplGleisTyp.Zusatz;
                            }
                        else
                            {
                            // mehrere Gleispunkte gefunden; Gleis muss selektiert sein
                            foreach (var bplGleispunkt in bplGleispunkte)
                                {
                                // With several track points, every point's track is added, and the
                                // display text joins the types with "/". For example, two tracks
                                // give "Nummer1Zusatz1/Nummer2Zusatz2", because the first pass
                                // adds no separator while the text is still null.
                                var bplGleisTyp = bplGleispunkt.BplGleis.BplGleisTyp;
                                sGleisanzeige = sGleisanzeige +
                                                (sGleisanzeige == null ? null : "/") +
                                                bplGleisTyp.Nummer +
                                                bplGleisTyp.Zusatz;
                                bplGleisliste.Add(bplGleispunkt.BplGleis);
                                }
                            }
                        }
                    // The Hashtable serves as a set of the objects whose points were hit. Objects
                    // whose kind is listed in m_hashtableNichtAuswaehlbareObjektarten are skipped;
                    // for the others, the hit point itself is marked selected.
                    var hashtableObjekten = new Hashtable();
                    foreach (var bplObjektpunkt in bplObjektpunkte)
                        {
                        var bplObjekt = bplObjektpunkt.BplObjektteil.BplObjekt;
                        if ((m_hashtableNichtAuswaehlbareObjektarten[bplObjekt.Objektart]) == null)
                            {
                            bplObjektpunkt.Selected = true;
                            hashtableObjekten[bplObjekt] = 1;
                            }
                        }
                    // Sonderfälle
                    string sitem = null;
                    // Hier wird Objekt für nachfolgende Verschiebung festgelegt.
                    if (bplObjektpunkte.Count > 0)
                        {
                        // Objektname oder Objektteilname
                        BplObjektpunkt bplObjektpunktMoved = null;
                        // The closest hit among object names and non-empty part names, under a
                        // distance of 500, becomes the drag target. sitem records whether it is a
                        // name or a part name.
                        double minimum = 500;
                        foreach (var bplObjektpunkt in bplObjektpunkte)
                            {
                            var objekt = bplObjektpunkt.BplObjektteil.BplObjekt;
                            if (bplObjektpunkt == objekt.Objektname.Objektpunkt)
                                {
                                // Objektname gefunden
                                var entfernung = punkt.Distance3D(bplObjektpunkt.Koordinaten);
                                if (entfernung < minimum)
                                    {
                                    minimum = entfernung;
                                    bplObjektpunktMoved = bplObjektpunkt;
                                    sitem = "MoveObjektname";
                                    }
                                }
                            else
                                if (
                                    bplObjektpunkt ==
                                    bplObjektpunkt.BplObjektteil.Objektteilname.Objektpunkt &&
                                    !String.IsNullOrEmpty(
                                        bplObjektpunkt.BplObjektteil.Objektteilname.Text))
                                        {
                                        // Objektteilname gefunden
                                        var entfernung = punkt.Distance3D(bplObjektpunkt.Koordinaten);
                                        if (entfernung < minimum)
                                            {
                                            minimum = entfernung;
                                            bplObjektpunktMoved = bplObjektpunkt;
                                            sitem = "MoveObjektteilname";
                                            }
                                        }
                            }
                        // A found name installs the name drag handlers. With Ctrl held, the cursor
                        // shows PanEast.
                        if (sitem != null)
                            {
                            DevelopersAid[sitem] = bplObjektpunktMoved;
                            m_mouseMoveHandler = ObjektnameMouseMove;
                            m_mouseButtonUpHandler = ObjektnameMouseButtonUp;
                            Cursor.Current = ModifierKeys == Keys.Control
                                                 ? Cursors.PanEast
                                                 : Cursors.Cross;
                            }
                        }
                    // Exactly one other point starts a point drag. When a name was also found,
                    // this replaces the name drag handlers and sitem.
                    if (bplPunkten.Count == 1)
                        {
                        // Punkt gefunden
                        sitem = "MovePunkt";
                        DevelopersAid[sitem] = bplPunkten[0];
                        m_mouseMoveHandler = PunktMouseMove;
                        m_mouseButtonUpHandler = PunktMouseButtonUp;
                        Cursor.Current = Cursors.Hand;
                        }
                    // When no drag was started, the hit objects toggle their selection. The
                    // "Objekt" event reports the object only if exactly one was hit, and null if
                    // it just got deselected.
                    if (sitem == null)
                        {
                        foreach (BplObjekt bplObjekt in hashtableObjekten.Keys)
                            {
                            bplObjekt.Selected = !bplObjekt.Selected;
                            if (!bplObjekt.Selected)
                                bplObjekt.ClearSelection();
                            }
                        if (hashtableObjekten.Keys.Count == 1)
                            {
                            foreach (BplObjekt bplObjektGewaehlt in hashtableObjekten.Keys)
                                BplOnEvent?.Invoke(
                                     this,
                                     new BplEventArgs(
                                          "Objekt",
                                          bplObjektGewaehlt.Selected ? bplObjektGewaehlt : null));
                            }
                        // "Objektpunkt" reports the first point when one point was hit, or when
                        // two points of the same part lie at distance zero; in every other case it
                        // reports null.
                        if ((bplObjektpunkte.Count == 1) ||
                            (bplObjektpunkte.Count == 2 &&
                             (bplObjektpunkte[0].BplObjektteil == bplObjektpunkte[1].BplObjektteil &&
                              Koordinaten.Distance(bplObjektpunkte[0].Koordinaten,
                                                   bplObjektpunkte[1].Koordinaten) == 0)))
                            BplOnEvent?.Invoke(
                                this,
                                new BplEventArgs(
                                    "Objektpunkt",
                                    (bplObjektpunkte[0].Selected ? bplObjektpunkte[0] : null)));
                            else
                                BplOnEvent?.Invoke(this, new BplEventArgs("Objektpunkt", null));
                        }
                    }
                else
                    // Versuche es mit größerem Minimum für die Entfernung, so wird auch ein nicht ganz getroffenes Gleis gefunden (für Gleise außerhalb von Pictureboxclient, z.B. für Wanderung)
                    for (double entfernungsstufe = entfernungbreite;
                        entfernungsstufe < 0.05;
                        entfernungsstufe += entfernungbreite)
                        {
                        // When nothing was hit, the search repeats with radii entfernungbreite,
                        // 2×, 3× and so on, while below 0.05. Tracks from track points or
                        // centroids accumulate across the steps. Example: entfernungbreite 0.02
                        // gives radii 0.02 and 0.04. A value of 0.05 or more skips the loop.
                        bplPunkte =
                            m_bplGrafischerIndex.SucheNaechstenPunkt(
                                punkt.X,
                                punkt.Y,
                                entfernungsstufe);
                        if (bplPunkte != null)
                            foreach (var bplPunkt in bplPunkte)
                                {
                                BplGleis auswahl = null;
                                // sowohl Anschluss- und Gleispunkte als auch Gleisschwerpunkte müssen berücksichtigt werden, da eines von beiden nicht sichtbar am Pictureborder sein kann, wenn  Gleis außerhalb liegt.
                                if (bplPunkt is BplGleispunkt)
                                    auswahl = (bplPunkt as BplGleispunkt).BplGleis;
                                else
                                    if (bplPunkt is BplGleisschwerpunkt)
                                        auswahl =
                                            (bplPunkt as BplGleisschwerpunkt).BplGleis;
                                if (auswahl != null)
                                    {
                                    if (!bplGleisliste.Contains(auswahl))
                                        {
                                        bplGleisliste.Add(auswahl);
                                        // The connect anchor is cleared as soon as a found track
                                        // is not the anchor's own track.
                                        if (m_bplAnschlusspunkt != null)
                                            {
                                            // Anschlusspunkt gefunden (ist Anschluß zu anderem Gleis selektiert, soll anschließen gestartet werden können)
                                            if (m_bplAnschlusspunkt.BplGleis != auswahl)
                                                m_bplAnschlusspunkt = null;
                                            }
                                        }
                                    }
                                }
                        }
                // Aufräumen
                if (fSelection)
                    if ((formDummy = DevelopersAid["Anschließenmodus"] as Form) != null)
                        {
                        // Unless this click only chose the first connect point, any open
                        // connect-mode window is closed and all its keys are removed.
                        formDummy.Hide();
                        formDummy.Dispose();
                        DevelopersAid.Remove("Anschließenmodus");
                        DevelopersAid.Remove("Anschließenmodus.Gleispunkt");
                        DevelopersAid.Remove("Anschließenmodus.Anschlussgleispunkt");
                        }
                if (BplOnEvent != null)
                    {
                    // Without text from the point search, the display falls back to the only found
                    // track. The "Gleis" and "Gleispunkt" events are raised even when both values
                    // are null.
                    if (sGleisanzeige == null)
                        if (bplGleisliste.Count == 1)
                            sGleisanzeige = bplGleisliste[0].BplGleisTyp.Nummer +
                                            bplGleisliste[0].BplGleisTyp.Zusatz;
                    BplOnEvent(this, new BplEventArgs("Gleis", sGleisanzeige));
                    BplOnEvent(this, new BplEventArgs("Gleispunkt", m_bplAnschlusspunkt));
                    }
                if (fSelection)
                    {
                    // Without Ctrl, all tracks are deselected and the hit tracks are selected.
                    // With Ctrl, the hit tracks toggle while the others keep their state.
                    if (!fCtrlKeyDown)
                        {
                        foreach (var bplGleisDummy in m_bplGleisliste)
                            bplGleisDummy.Selected = false;
                        }
                    foreach (var bplGleisDummy in bplGleisliste)
                        bplGleisDummy.Selected = !fCtrlKeyDown || !bplGleisDummy.Selected;
                    // The anchor survives only when exactly one track was hit and it is the
                    // anchor's own track.
                    if (bplGleisliste.Count > 1 ||
                        (bplGleisliste.Count == 1 &&
                         m_bplAnschlusspunkt?.BplGleis != bplGleisliste[0]))
                        // kann trotzdem erweitert sein, da BplAnschlusspunkt null, wenn von Inselgleis etliche anschlußfähige Gleise in Reichweite.
                        m_bplAnschlusspunkt = null;
                    // Gleisreiter entsprechend Anwahl ändern
                    List<BplGleis> gleisauswahl = new List<BplGleis>();
                    foreach (var bplGleisDummy in m_bplGleisliste)
                        if (bplGleisDummy.Selected)
                            gleisauswahl.Add(bplGleisDummy);
                    // "Selection" reports every currently selected track, not just those hit by
                    // this click.
                    BplOnEvent?.Invoke(this, new BplEventArgs("Selection", gleisauswahl.ToArray()));
                    List<BplGleis> selektierteGleisliste = new List<BplGleis>();
                    foreach (var bplGleisDummy in m_bplGleisliste)
                        if (bplGleisDummy.Selected)
                            selektierteGleisliste.Add(bplGleisDummy);
                    // With exactly one selected track, the tab whose Tag equals the track group's
                    // name is shown. The panel whose Tag Hashtable holds a GleisTyp with matching
                    // Nummer and Zusatz is highlighted. The previously highlighted panel gets the
                    // Window color back, and its MinDistanceIndex entries are set to null.
                    if (selektierteGleisliste.Count == 1)
                        {
                        // Umladen auf neuen Reiter, entsprechend Selektion des Gleises

                        var bplGleis = selektierteGleisliste[0];
                        var bplGleisgruppe = bplGleis.BplGleisTyp.BplGleisgruppe;
                        foreach (TabPage tabPage in tabControlGleise.TabPages)
                            if ((tabPage.Tag as string) == bplGleisgruppe.Gleisgruppenname)
                                {
                                tabControlGleise.SelectedTab = tabPage;
                                foreach (Control control in tabPage.Controls)
                                    if (control is FlowLayoutPanel)
                                        foreach (Control control2 in control.Controls)
                                            {
                                            var hashtable = control2.Tag as Hashtable;
                                            if (hashtable != null)
                                                {
                                                var bplGleisTyp = hashtable["GleisTyp"] as BplGleisTyp;
                                                if (bplGleisTyp != null &&
                                                    bplGleisTyp.Nummer == bplGleis.BplGleisTyp.Nummer &&
                                                    bplGleisTyp.Zusatz == bplGleis.BplGleisTyp.Zusatz)
                                                    {
                                                    var panel = control2 as Panel;
                                                    if (m_panelSelectedLast != null)
                                                        {
                                                        if (m_panelSelectedLast != panel)
                                                            {
                                                            m_panelSelectedLast.BackColor =
                                                                Color.FromName("Window");
                                                            var hashtableLast = m_panelSelectedLast.Tag as Hashtable;
                                                            hashtableLast["MinDistanceIndex"] =
                                                                null;
                                                            hashtableLast["Einfügepunkt.MinDistanceIndex"] = null;
                                                            m_panelSelectedLast.Invalidate();
                                                            }
                                                        }
                                                    m_panelSelectedLast = panel;
                                                    panel.Select();
                                                    panel.BackColor = Color.LightSkyBlue;
                                                    // The break leaves only the panel loop; other tabs
                                                    // with the same Tag would still be visited.
                                                    break;
                                                    }
                                                }
                                            }
                                }
                        }
                    }
                // When no track was found, the box shows the hand cursor.
                if (bplGleisliste.Count == 0)
                    pictureBoxDraw.Cursor = Cursors.Hand;
                pictureBox.Invalidate();
                }
            catch (Exception ex)
                {
                // Any exception is shown as an alert and does not propagate out of the event
                // handler.
                FormUtilities.Alert(this, ex);
                }
            }

        /// <summary>
        /// The anchor's track group tab is activated along with it.
        /// </summary>
        private void SetzeAnschlusspunkt(BplGleispunkt bplGleispunkt)
            {
            m_bplAnschlusspunkt = bplGleispunkt;
            // Reiter muss dazu sein
            AktiviereGleisgruppe(bplGleispunkt.BplGleis.BplGleisTyp.BplGleisgruppe);
            }

        /// <summary>
        /// Selects the first tab whose Tag equals the group name; nothing changes when no tab
        /// matches.
        /// </summary>
        private void AktiviereGleisgruppe(BplGleisgruppe bplGleisgruppe)
            {
            // Reiter muss dazu sein
            foreach (TabPage tabPage in tabControlGleise.TabPages)
                if ((tabPage.Tag as string) == bplGleisgruppe.Gleisgruppenname)
                    {
                    tabControlGleise.SelectedTab = tabPage;
                    break;
                    }
            }

        /// <summary>
        /// Hover does nothing unless a mode has installed m_mouseHoverHandler.
        /// </summary>
        private void PictureBoxDraw_MouseHover(object sender, EventArgs e)
            {
            if (m_mouseHoverHandler != null)
                m_mouseHoverHandler(sender, e);
            }

        private void PictureBoxDraw_MouseMove(object sender, MouseEventArgs e)
            {
            // The pointer position is reported in plan coordinates on every move, whether or not a
            // button is pressed.
            if (BplOnEvent != null)
                {
                var koordinaten = m_bplGraphTransform.Scaled(e.X, e.Y);
                BplOnEvent(sender, new BplEventArgs("Coordinates", koordinaten));
                }
            if (m_fMouseIsDown)
                {
                // A handler returning true, such as the right-button label drag, prevents panning.
                if (m_mouseMoveHandler != null &&
                    m_mouseMoveHandler(sender, e))
                    return;
                var pointbefore = DevelopersAid["MoveCenter"];
                if (pointbefore != null)
                    {
                    var pointafter = new Point(e.X, e.Y);
                    var pointstart = (Point) pointbefore;
                    // Panning is incremental: MoveCenter is updated after each move, so each delta
                    // covers only the last step. Example: Scale 2 and the pointer moves 10 px
                    // right: dDeltaX is -5. Y is negated because screen Y runs downward.
                    double dDeltaX = (double) (pointstart.X - pointafter.X)/
                                           m_bplGraphTransform.Scale;
                    double dDeltaY = (double) (pointstart.Y - pointafter.Y)/
                                           m_bplGraphTransform.Scale;
                    m_bplGraphTransform.MoveCenter(
                        dDeltaX,
                        -dDeltaY);
                    DevelopersAid["MoveCenter"] = pointafter;
                    pictureBoxDraw.Invalidate();
                    }
                }
            }

        private void PictureBoxDraw_MouseUp(object sender, MouseEventArgs e)
            {
            // The flag is cleared before the handler runs, so installed handlers already see the
            // button as released.
            m_fMouseIsDown = false;
            if (m_mouseButtonUpHandler != null &&
                m_mouseButtonUpHandler(sender, e))
                return;
            // Default cleanup ends a pan by removing the start point and resetting the cursor.
            DevelopersAid.Remove("MoveCenter");
            pictureBoxDraw.Cursor = Cursors.Default;
            }

        private void PictureBoxDraw_MouseDoubleClick(object sender, MouseEventArgs e)
            {
            // A double click recenters the view on the clicked plan point, unless the transform
            // returns null.
            Koordinaten koordinaten = m_bplGraphTransform.Scaled(e.X, e.Y);
            if (koordinaten == null)
                return;
            m_bplGraphTransform.Center = koordinaten;
            pictureBoxDraw.Invalidate();
            }

        private void PictureBoxDraw_MouseWheel(object sender, MouseEventArgs e)
            {
            if (BplOnEvent != null)
                {
                var koordinatenBefore = m_bplGraphTransform.Scaled(e.X, e.Y);
                // The event receiver performs the zoom. The control then shifts the center by the
                // difference between the plan coordinates under the pointer before and after, so
                // the point under the cursor stays in place. Example: before (100,50), after
                // (98,51) moves the center by (2,-1). Without a subscriber, the wheel does
                // nothing.
                BplOnEvent(this, new BplEventArgs("Maßstab", e));
                var koordinatenAfter = m_bplGraphTransform.Scaled(e.X, e.Y);
                var center = m_bplGraphTransform.Center;
                m_bplGraphTransform.Center =
                    new Koordinaten(
                        center.X + (koordinatenBefore.X - koordinatenAfter.X),
                        center.Y + (koordinatenBefore.Y - koordinatenAfter.Y));
                pictureBoxDraw.Invalidate();
                }
            }
        
        private void PictureBoxDraw_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
            {
            try
                {
                // Only the Delete key is handled; it deletes via GleisLoeschen, and errors are
                // shown as alerts.
                switch (e.KeyCode)
                    {
                    case Keys.Delete: GleisLoeschen(); break;
                    }
                }
            catch (Exception ex)
                {
                FormUtilities.Alert(this, ex);
                }
            }

        private void PictureBoxDraw_SizeChanged(object sender, EventArgs e)
            {
            var pictureBox = sender as Control;
            // Integer division sets the window center, so a width of 801 gives 400. The bounds
            // then cover the full new client size.
            m_bplGraphTransform.WindowCenter =
                new PointF(
                    pictureBox.Width/2,
                    pictureBox.Height/2);
            m_bplGraphTransform.SetWindowBounds(
                0,
                0,
                pictureBox.Width,
                pictureBox.Height);
            }
        #endregion
        }
    }
