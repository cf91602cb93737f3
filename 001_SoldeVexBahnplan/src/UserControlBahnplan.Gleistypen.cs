/*
 * Handles the track-type side of the plan control. It totals the length of selected tracks by type
 * and carries running lengths along linked tracks from a start point. It lets the user drag
 * track-number labels with the mouse, fills the track-type palette panels in the tab pages, and
 * inserts, reconnects and deletes tracks. Each palette panel keeps its state in a Hashtable in its
 * Tag. "GleisTyp" is set when the panel is built, and the "P<i>" bar midpoints are written by
 * Panel_Paint. "MinDistanceIndex" and "Einfügepunkt.MinDistanceIndex" are written by a left click
 * and read by a double click, so a panel must have been painted before a click can pick a point.
 * Track links run both ways through BplAnschlussgleispunkt, and the graphical index
 * m_bplGrafischerIndex is updated or rebuilt after each change to the geometry.
 */
namespace SoldeVex.Bahnplan
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Xml;


    /// <summary>
    /// UserControl zur grafischen Darstellung von Bahnplänen.
    /// </summary>
    public partial class UserControlBahnplan : UserControl, Utilities.IExtendedChild
    {
        /// <summary>
        /// Groups the given tracks by the key Nummer+Zusatz and builds a summary such as "2xG1,1xW5
        /// - Gesamtlänge 0.6000 m". The length sum comes back through the out parameter, and the
        /// text shows it divided by 1000. An empty array returns null with length 0. For example,
        /// two straights of key "G1" with a total length of 200 each add 400.
        /// </summary>
        public string BplSelectedLength(BplGleis[] bplGleise, out double length)
        {
            // Maps each key to the list of tracks of that type. A null Zusatz adds nothing to the
            // key, because string concatenation treats null as empty.
            Hashtable gleisbestand = new Hashtable();
            foreach (BplGleis bplGleis in bplGleise)
            {
                string gleiskey = bplGleis.BplGleisTyp.Nummer + bplGleis.BplGleisTyp.Zusatz;
                List<BplGleis> selgleise = gleisbestand[gleiskey] as List<BplGleis>;
                if (selgleise == null)
                    gleisbestand[gleiskey] = selgleise = new List<BplGleis>();
                selgleise.Add(bplGleis);
            }
            List<string> gleiskeys = new List<string>();
            foreach (string key in gleisbestand.Keys)
                gleiskeys.Add(key);
            // The keys are sorted so that the summary lists the types in a stable order, whatever
            // the enumeration order of the Hashtable.
            gleiskeys.Sort();
            // Starting from null rather than an empty string is what makes an empty input return
            // null at the end.
            string typen = null;
            length = 0.0;
            foreach (string key in gleiskeys)
            {
                List<BplGleis> selgleise = gleisbestand[key] as List<BplGleis>;
                // Every track in the list shares the key, so the first one stands in for the type
                // data used below.
                BplGleis bplgleis = selgleise[0];
                // A plain piece with two points counts its full length once per copy. Each switch
                // only counts the branches that lead to another selected track.
                if (bplgleis.BplGleisTyp.BplPunktarten.Length == 2)
                    length += selgleise.Count * bplgleis.BplGleisTyp.GetGleisgesamtlaenge();
                else
                {
                    // For track types with more or fewer than two points, each copy is walked
                    // point by point. A branch's length is only added when the track linked or
                    // lying at that point is itself selected.
                    foreach (BplGleis bplWeiche in selgleise)
                    foreach (BplGleispunkt bplPunkt in bplWeiche.BplGleispunkte)
                    {
                        // Point 0 is the entry point of the piece and has no branch length of its
                        // own, so only points 1 and up are measured.
                        if (bplPunkt.Punktnummer <= 0)
                            continue;
                        BplGleis bplNachbar = null;
                        // An explicit link is preferred. Without one, a track of another piece
                        // lying within 0.001 of the point is searched for, excluding the switch
                        // itself.
                        if (bplPunkt.BplAnschlussgleispunkt != null)
                            bplNachbar = bplPunkt.BplAnschlussgleispunkt.BplGleis;
                        else
                            bplNachbar = BplSucheGleisZurPosition(bplPunkt.X, bplPunkt.Y, 0.001, bplWeiche);
                        if (bplNachbar == null || !bplNachbar.Selected)
                            continue;
                        length += bplgleis.BplGleisTyp.GetGleislaenge(bplPunkt.Punktnummer);
                    }
                }
                // Every type, plain or switch, appends "count x key," to the summary.
                typen += selgleise.Count.ToString() + "x" + key + ",";
            }
            // Drops the last comma and adds the total in metres with four decimals, e.g. a length
            // of 400 gives "0.4000 m".
            return
                typen == null ? null :
                typen.TrimEnd(',') + string.Format(" - Gesamtlänge {0:F4} m", length / 1000.0);
        }

        /// <summary>
        /// Recomputes the running length stored at every track point reachable from the start
        /// point. If SucheStartpunkt finds none, nothing changes. The reset must come first:
        /// BerechneGleislaengen only fills points whose Gleislaenge is still 0.0, so stale values
        /// from an earlier run would stop the walk.
        /// </summary>
        public void BplBerechneGleislaengen()
        {
            BplGleispunkt bplAnschlusspunkt = SucheStartpunkt();
            if (bplAnschlusspunkt != null)
            {
                LoescheGleislaengen(bplAnschlusspunkt);
                BerechneGleislaengen(bplAnschlusspunkt, 0.0);
            }
        }

        /// <summary>
        /// Clears Gleislaenge going outward from the point a track was entered at. Entering at
        /// point 0 clears and follows every other point of the track. Entering at any other point
        /// clears and follows only point 0. The entry point itself is not cleared here;
        /// BerechneGleislaengen sets it.
        /// </summary>
        private void LoescheGleislaengen(BplGleispunkt bplAnschlusspunkt)
        {
            BplGleis bplGleis = bplAnschlusspunkt.BplGleis;
            BplGleispunkt[] bplGleispunkte = bplGleis.BplGleispunkte;
            int anschlusspunkt = bplAnschlusspunkt.Punktnummer;
            if (anschlusspunkt == 0)
            {
                for (int zielpunkt = 1; zielpunkt < bplGleispunkte.Length; zielpunkt++)
                {
                    BplGleispunkt bplZielpunkt = bplGleispunkte[zielpunkt];
                    bplZielpunkt.Gleislaenge = 0.0;
                    if (bplZielpunkt.BplAnschlussgleispunkt != null)
                        LoescheGleislaengen(bplZielpunkt.BplAnschlussgleispunkt);
                }
            }
            else
            {
                BplGleispunkt bplZielpunkt = bplGleispunkte[0];
                bplZielpunkt.Gleislaenge = 0.0;
                if (bplZielpunkt.BplAnschlussgleispunkt != null)
                    LoescheGleislaengen(bplZielpunkt.BplAnschlussgleispunkt);
            }
        }


        /// <summary>
        /// Writes anschlusslaenge to the entry point and carries it across the track to the exits.
        /// Entering at point 0, each exit k gets anschlusslaenge + GetGleislaenge(k). Entering at
        /// point k, point 0 gets anschlusslaenge + GetGleislaenge(k). Each result is passed on to
        /// the linked neighbour point. For example, entering a straight at point 0 with 500 when
        /// GetGleislaenge(1) is 188 stores 688 at point 1 and in its neighbour.
        /// </summary>
        private void BerechneGleislaengen(BplGleispunkt bplAnschlusspunkt, double anschlusslaenge)
        {
            bplAnschlusspunkt.Gleislaenge = anschlusslaenge;
            BplGleis bplGleis = bplAnschlusspunkt.BplGleis;
            BplGleisTyp bplGleisTyp = bplGleis.BplGleisTyp;
            BplGleispunkt[] bplGleispunkte = bplGleis.BplGleispunkte;
            int anschlusspunkt = bplAnschlusspunkt.Punktnummer;
            if (anschlusspunkt == 0)
            {
                for (int zielpunkt = 1; zielpunkt < bplGleispunkte.Length; zielpunkt++)
                {
                    BplGleispunkt bplZielpunkt = bplGleispunkte[zielpunkt];
                    // A value of 0.0 marks a point not yet reached, so a branch already filled
                    // through another path is neither overwritten nor walked again.
                    if (bplZielpunkt.Gleislaenge == 0.0)
                    {
                        double zielnachbarlaenge = anschlusslaenge + bplGleisTyp.GetGleislaenge(zielpunkt);
                        bplZielpunkt.Gleislaenge = zielnachbarlaenge;
                        if (bplZielpunkt.BplAnschlussgleispunkt != null)
                            BerechneGleislaengen(bplZielpunkt.BplAnschlussgleispunkt, zielnachbarlaenge);
                    }
                }
            }
            else
            {
                // This direction has no 0.0 check, so point 0 is always overwritten when a track
                // is entered from one of its other points.
                double zielnachbarlaenge = anschlusslaenge + bplGleisTyp.GetGleislaenge(anschlusspunkt);
                BplGleispunkt bplZielpunkt = bplGleispunkte[0];
                bplZielpunkt.Gleislaenge = zielnachbarlaenge;
                if (bplZielpunkt.BplAnschlussgleispunkt != null)
                    BerechneGleislaengen(bplZielpunkt.BplAnschlussgleispunkt, zielnachbarlaenge);
            }
        }


        /// <summary>
        /// Returns the first track other than bplAusgangsgleis that has a point within radius of
        /// (x, y), as listed by the graphical index. It returns null when nothing is found. When
        /// bplAusgangsgleis is null, points that are not track points are skipped. Otherwise a
        /// non-track point listed before any track point ends the search with null.
        /// </summary>
        public BplGleis BplSucheGleisZurPosition(double x, double y, double radius, BplGleis bplAusgangsgleis = null)
        {
            BplGleis bplNebengleis = null;
            BplPunkt[] bplPunkteZurPosition = m_bplGrafischerIndex.SucheNaechstenPunkt(x, y, radius, bplAusgangsgleis);
            if (bplPunkteZurPosition != null && bplPunkteZurPosition.Length > 0)
                foreach (BplPunkt bplPunkt in bplPunkteZurPosition)
                    if ((bplPunkt as BplGleispunkt)?.BplGleis != bplAusgangsgleis)
                    {
                        bplNebengleis = (bplPunkt as BplGleispunkt)?.BplGleis;
                        break;
                    }
            return bplNebengleis;
        }


        private void GleisnummernVerschieben()
        {
            // The assignment inside the condition flips the mode flag and branches on its new
            // value. Switching on installs the three drag handlers, and switching off removes them
            // so the mouse events fall back to other handling.
            if (m_fGleisnummernVerschieben = !m_fGleisnummernVerschieben)
            {
                m_mouseButtonDownHandler = new BplMouseButtonDownHandler(GleisnummernVerschiebenMouseButtonDown);
                m_mouseMoveHandler = new BplMouseMoveHandler(GleisnummernVerschiebenMouseMove);
                m_mouseButtonUpHandler = new BplMouseButtonUpHandler(GleisnummernVerschiebenMouseButtonUp);
            }
            else
            {
                m_mouseButtonDownHandler = null;
                m_mouseMoveHandler = null;
                m_mouseButtonUpHandler = null;
            }
            // Tells the host to rearrange its toolbar items for the new mode, then repaints the
            // plan.
            BplOnEvent?.Invoke(this, new BplEventArgs("ArrangeToolStripItems", null));

            pictureBoxDraw.Invalidate();
        }


        /// <summary>
        /// Starts a label drag. The mouse position in pixels is converted to plan coordinates, and
        /// a track-number label centre near it is looked up. Returns true and keeps the start
        /// position and label only if one was found. Otherwise both are cleared, so the move and up
        /// handlers do nothing.
        /// </summary>
        private bool GleisnummernVerschiebenMouseButtonDown(object sender, MouseEventArgs e)
        {
            m_fMouseIsDown = true;
            Point pntMouseAbsolut = new Point(e.X, e.Y);
            Koordinaten ptMouse = this.m_bplGraphTransform.Scaled(pntMouseAbsolut);
            BplTextmittelpunkt bplTextmittelpunkt = this.SucheTextmittelpunktZurPosition(ptMouse.X, ptMouse.Y);
            if (bplTextmittelpunkt != null)
            {
                this.m_koordinatenAtStart = ptMouse;
                this.m_bplTextmittelpunkt = bplTextmittelpunkt;
                return true;
            }
            this.m_koordinatenAtStart = null;
            this.m_bplTextmittelpunkt = null;
            return false;
        }


        /// <summary>
        /// While the button is held after a successful pick, the label centre is set to the current
        /// mouse position in plan coordinates. The start position is only used to tell whether the
        /// mouse moved at all. The graphical index is not touched here; that happens on release.
        /// </summary>
        private bool GleisnummernVerschiebenMouseMove(object sender, MouseEventArgs e)
        {
            if (this.m_fMouseIsDown &&
                this.m_koordinatenAtStart != null)
            {
                Koordinaten ptMouse = this.m_bplGraphTransform.Scaled(e.X, e.Y);
                double x = ptMouse.X - this.m_koordinatenAtStart.X;
                double y = ptMouse.Y - this.m_koordinatenAtStart.Y;
                if (Math.Abs(x) > 0.0 || Math.Abs(y) > 0.0)
                {
                    try
                    {
                        this.m_bplTextmittelpunkt.X = ptMouse.X;
                        this.m_bplTextmittelpunkt.Y = ptMouse.Y;
                        this.pictureBoxDraw.Invalidate();
                    }
                    catch
                    {
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Finishes a drag. Only if a label was picked is its new position written into the
        /// graphical index. The drag state is cleared in every case, and the return value tells
        /// whether a drag took place.
        /// </summary>
        private bool GleisnummernVerschiebenMouseButtonUp(object sender, MouseEventArgs e)
        {
            bool isDone =
                this.m_bplTextmittelpunkt != null &&
                this.m_koordinatenAtStart != null;
            if (isDone)
                m_bplGrafischerIndex.UpdateTextmittelpunkt(m_bplTextmittelpunkt);
            m_bplTextmittelpunkt = null;
            m_koordinatenAtStart = null;
            return isDone;
        }

        /// <summary>
        /// Finds the label centre nearest to (x, y) within radius, in plan coordinates. A single
        /// hit that is a label is returned at once. Otherwise non-labels are filtered out. With
        /// several labels, the one with the smallest Tag is chosen, so Tag must hold a double
        /// distance or the cast throws. Returns null when no label is near.
        /// </summary>
        private BplTextmittelpunkt SucheTextmittelpunktZurPosition(double x, double y, double radius = 0.02)
        {
            ArrayList bplPunkteZurPosition = this.m_bplGrafischerIndex.FindBplBaseItems(x, y, radius);
            if (bplPunkteZurPosition.Count == 1 &&
                bplPunkteZurPosition[0] is BplTextmittelpunkt bplTextmittelpunkt)
                return bplTextmittelpunkt;
            List<BplTextmittelpunkt> bplTextpunkte = new List<BplTextmittelpunkt>();
            foreach (BplPunkt bplPunkt in bplPunkteZurPosition)
            {
                if (bplPunkt is BplTextmittelpunkt bplTextpunkt)
                    bplTextpunkte.Add(bplTextpunkt);
            }
            if (bplTextpunkte.Count == 1)
                return bplTextpunkte[0];
            if (bplTextpunkte.Count > 1)
            {
                // den Textpunkt nehmen, der dem Mausklick am nächsten ist
                int k = 0;
                double dist = (double)bplTextpunkte[k].Tag;
                for (int i = 1; i < bplTextpunkte.Count; i++)
                    if ((double)bplTextpunkte[i].Tag < dist)
                    {
                        k = i;
                        dist = (double)bplTextpunkte[k].Tag;
                    }
                return bplTextpunkte[k];
            }
            return null;
        }


        /// <summary>
        /// Fills the palette once. It runs only when exactly three tab pages still have no Tag.
        /// Each track group then claims the first untagged page, sets its Tag and title, and fills
        /// the first FlowLayoutPanel on it. Since claimed pages are tagged, later calls return at
        /// once. A group left without a free page, or with no FlowLayoutPanel on it, throws
        /// NotImplementedException.
        /// </summary>
        public void BplUpdatePanelsGleistypen()
        {
            int tabpageCount = 0;
            foreach (TabPage tabPage in this.tabControlGleise.TabPages)
                if (tabPage.Tag == null)
                    tabpageCount++;
            if (tabpageCount != 3)
                return;
            BplGleisgruppe[] gleisgruppen = BahnplanData.Gleisgruppen;
            for (int i = 0; i < gleisgruppen.Length; i++)
            {
                BplGleisgruppe bplGleisgruppe = gleisgruppen[i];
                string gleisgruppenname = bplGleisgruppe.Gleisgruppenname;
                FlowLayoutPanel panelNew = null;
                foreach (TabPage tabPage in this.tabControlGleise.TabPages)
                {
                    if (tabPage.Tag == null)
                    {
                        tabPage.Tag = gleisgruppenname;
                        tabPage.Text = bplGleisgruppe.Titel;
                        foreach (Control control in tabPage.Controls)
                            if (control is FlowLayoutPanel)
                            {
                                panelNew = control as FlowLayoutPanel;
                                break;
                            }
                        break;
                    }
                }
                if (panelNew == null)
                {
                    throw new NotImplementedException("Die Erzeugung eines neuen Reiters ist (noch) nicht erlaubt.");
                }
                panelNew.Controls.Clear();
                panelNew.FlowDirection = FlowDirection.LeftToRight;
                panelNew.Controls.Clear();
                // AutoScroll stays off while the track panels are added and is switched back on
                // after the group is filled.
                panelNew.AutoScroll = false;
                // alle Panels neu erzeugen
                foreach (BplGleisTyp bplGleisTyp in bplGleisgruppe.BplGleisTypen)
                {
                    // Each type gets a 100×80 panel whose Tag Hashtable carries the type under
                    // "GleisTyp". Panel_Paint and the click handlers later add and read point
                    // entries in the same table.
                    Hashtable gleisTable = new Hashtable();
                    Panel panelGleis = new Panel
                    {
                        BorderStyle = BorderStyle.FixedSingle,
                        Size = new Size(100, 80),
                        Tag = gleisTable
                    };
                    panelGleis.PreviewKeyDown +=
                        new PreviewKeyDownEventHandler(this.Panel_PreviewKeyDown);

                    panelGleis.Paint +=
                        new PaintEventHandler(this.Panel_Paint);
                    panelGleis.Click +=
                        new EventHandler(this.Panel_Click);
                    panelGleis.DoubleClick +=
                        new EventHandler(this.Panel_DoubleClick);
                    gleisTable["GleisTyp"] = bplGleisTyp;
                    panelNew.Controls.Add(panelGleis);
                }
                panelNew.AutoScroll = true;
                panelNew.Invalidate();
            }
        }

        /// <summary>
        /// The Add key on a focused palette panel acts like a double click and inserts a track.
        /// Delete removes the tracks selected in the plan, not the panel's type. Errors are shown
        /// to the user instead of being raised.
        /// </summary>
        private void Panel_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                switch (e.KeyCode)
                {
                    case Keys.Add:
                    case Keys.Delete:
                        if (e.KeyCode == Keys.Add)
                            this.Panel_DoubleClick(sender, e);
                        else
                            this.GleisLoeschen();
                        break;
                }
            }
            catch (Exception exc)
            {
                Windows.Utilities.FormUtilities.Alert(this, exc);
            }
        }

        /// <summary>
        /// Creates a track of the panel's type and attaches it to the current connection point
        /// m_bplAnschlusspunkt, using the picked point of the type as its start. In "Einfügemodus"
        /// the new track is also linked to the track that followed the connection point. In
        /// "Ersetzenmodus" a noted track is deleted first and its follower is taken from the
        /// tool-tip dialog. In both modes, objStartpunkt is the point of the new track that gets
        /// linked to that follower.
        /// </summary>
        private void Panel_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                Panel panel = sender as Panel;
                Hashtable gleisTable = panel.Tag as Hashtable;
                BplGleisTyp bplGleisTyp = gleisTable["GleisTyp"] as BplGleisTyp;
                object indexObject = gleisTable["MinDistanceIndex"];
                bool fVerbinden = this.DevelopersAid["Einfügemodus"] != null;
                bool fErsetzen = this.DevelopersAid["Ersetzenmodus"] != null;
                object objStartpunkt = null;
                int startpunkt = -1;
                // No point picked. Only types made solely of ANFANG and GERADE points may start at
                // point 0 by default; curves and switches throw.
                if (indexObject == null)
                {
                    foreach (BplPunktart bplPunktart in bplGleisTyp.BplPunktarten)
                        if (bplPunktart.Punktart != BplPunktarten.ANFANG &&
                            bplPunktart.Punktart != BplPunktarten.GERADE)
                            throw new Exception(
                                "Ein neues, gebogenes Gleis erfordert die Angabe des Startpunkts. Das gilt auch für Weichen. Doppelklicken Sie bei diesen Objekten stets auf den zugehörigen Abschlussbalken!");
                    // Index 0 becomes the start, and in the two modes point 1 is the end that gets
                    // linked to the follower.
                    indexObject = 0;
                    if (fVerbinden || fErsetzen)
                        objStartpunkt = 1;
                }
                else if (fVerbinden || fErsetzen)
                {
                    // The second point comes from a Ctrl+click. Without one, only straight types
                    // are allowed, and the other end is used: a start of 0 links point 1, any
                    // other start links point 0.
                    objStartpunkt = gleisTable["Einfügepunkt.MinDistanceIndex"];
                    if (objStartpunkt == null)
                    {
                        foreach (BplPunktart bplPunktart in bplGleisTyp.BplPunktarten)
                            if (bplPunktart.Punktart != BplPunktarten.ANFANG &&
                                bplPunktart.Punktart != BplPunktarten.GERADE)
                                throw new Exception(
                                    "Einfügemodus: Ein gebogenes Gleis oder eine Weiche erfordern die Angabe zweier " +
                                    "Punkte. Legen Sie zunächst den Punkt fest, an den das nachfolgende " +
                                    "Gleis angeschlossen werden soll!");
                        objStartpunkt = ((int)indexObject == 0) ? 1 : 0;
                    }
                }
                // -1 is what a left click stores for an end piece, such as a buffer stop, which
                // cannot be attached to.
                if ((startpunkt = (int)indexObject) == -1)
                    throw new Exception(
                        "Der Ausgewählte Punkt ist ein Gleisendstück (Prellbock etc.). " +
                        "Ein Anschluss ist hier nicht möglich.");
                BplPunkt bplAnschlusspunkt = this.m_bplAnschlusspunkt;
                // With no connection point chosen, an empty plan starts the first track at
                // m_bplStartpunkt. In a non-empty plan the user is alerted once;
                // m_fAlertedAnschluss makes later attempts return silently.
                if (bplAnschlusspunkt == null)
                {
                    if (this.m_bplGleisliste.Count != 0)
                    {
                        if (this.m_fAlertedAnschluss)
                            return;
                        this.m_fAlertedAnschluss = true;
                        throw new Exception(
                            "Ein Gleis kann nur erzeugt werden, wenn zuvor der Anschlusspunkt im Gleisbild festgelegt wurde. " +
                            "Legen Sie zunächst den Anschlusspunkt fest durch Klick auf den Abschlussbalken!");
                    }
                    bplAnschlusspunkt = new BplPunkt(this.m_bplStartpunkt.X, this.m_bplStartpunkt.Y, this.m_bplStartpunkt.H);
                }
                else if (this.m_bplAnschlusspunkt != null &&
                         this.m_bplAnschlusspunkt.BplAnschlussgleispunkt != null)
                {
                    if (!fVerbinden && !fErsetzen)
                        throw new Exception(
                            "Der Anschlusspunkt ist bereits belegt. Prüfen Sie die Auswahl des Anschlusspunkts!");
                }

                BplGleispunkt bplAnschlussgleispunkt = null;
                // Insert mode keeps the current neighbour of the connection point, so the new
                // track can be put between the two.
                if (fVerbinden)
                    bplAnschlussgleispunkt = this.m_bplAnschlusspunkt.BplAnschlussgleispunkt;
                else if (fErsetzen)
                {
                    // Replace mode deletes the noted old track with a full index rebuild and
                    // removes the note. The follower is then read as the Tag of entry 1 in the
                    // tool-tip dialog's track order.
                    BplGleis bplGleis0;
                    bplGleis0 = this.DevelopersAid["Ersetzenmodus.KwVermerk"] as BplGleis;
                    GleisLoeschen(bplGleis0);
                    DevelopersAid.Remove("Ersetzenmodus.KwVermerk");
                    // anschliessend den nachfolgenden Gleispunkt vom zu löschenden altgleis ermitteln
                    BplDlgToolTip dlgToolTip = this.DevelopersAid["Ersetzenmodus"] as BplDlgToolTip;
                    bplAnschlussgleispunkt = dlgToolTip.BplGleisreihenfolge[1].Tag as BplGleispunkt;
                }
                // The new track gets the undo manager, its type, the connection point and the
                // start index. It is then listed, added to the graphical index and reported to the
                // host through the count and parts-list events.
                BplGleis bplGleis = new BplGleis(this.m_bplUndoManager, bplGleisTyp, bplAnschlusspunkt, startpunkt);
                m_bplGleisliste.Add(bplGleis);
                BplAddToIndex(bplGleis);
                BplOnEvent?.Invoke(this, new BplEventArgs("Anzahl", m_bplGleisliste.Count));
                BplOnEvent?.Invoke(this, new BplEventArgs("UpdateTeileliste", new object[] { m_bplGleisliste.ToArray(), TeilelisteHeaderlines() }));
                // Links the new track's chosen end to the follower and repositions the follower
                // and everything beyond it. Afterwards the connection point is unmarked and
                // cleared. In insert mode the dialog is closed and the insert pick is dropped from
                // this panel.
                if (fVerbinden || fErsetzen)
                {
                    GleisAnfuegen(
                        bplGleis.BplGleispunkte[(int)objStartpunkt],
                        bplAnschlussgleispunkt);
                    this.m_bplAnschlusspunkt.BplGleis.Markiert = false;
                    this.m_bplAnschlusspunkt = null;
                    Form dlgVerbinden = this.DevelopersAid["Einfügemodus"] as Form;
                    if (dlgVerbinden != null)
                    {
                        dlgVerbinden.Hide();
                        dlgVerbinden.Dispose();
                        DevelopersAid.Remove("Einfügemodus");
                        gleisTable.Remove("Einfügepunkt.MinDistanceIndex");
                        m_panelSelectedLast?.Invalidate();
                    }
                }
                else
                {
                    // Outside the modes, a new connection point is chosen automatically among the
                    // new track's points that are unlinked and not end pieces. The first such
                    // point is taken. If another one turns up and is point 1, the choice is
                    // dropped and the search ends. For example, a straight whose only free point
                    // is 1 offers point 1 as the next connection point.
                    if (bplAnschlusspunkt != null)
                    {
                        BplGleispunkt bplNaechsterAnschlusspunkt = null;
                        foreach (BplGleispunkt bplGleispunkt in bplGleis.BplGleispunkte)
                        {
                            if (bplGleispunkt.BplAnschlussgleispunkt == null && bplGleispunkt.KeinEndpunkt)
                            {
                                if (bplNaechsterAnschlusspunkt == null)
                                    bplNaechsterAnschlusspunkt = bplGleispunkt;
                                else
                                {
                                    // es gibt zu viele freie Anschlüsse im neuen Gleismodell
                                    // --> also sollen die neu erzeugten Gleise nicht anschliessend abgefragt werden
                                    if (bplGleispunkt.Punktnummer == 1)
                                    {
                                        // wenn ein freier Anschluss im letzten Gleispunkt wäre,
                                        // soll dieser nicht verwendet werden; z. B. in BplKurveGeraderLinks
                                        bplNaechsterAnschlusspunkt = null;
                                        break;
                                    }
                                }
                            }
                        }
                        // A candidate point that already touches another track within 0.001 is not
                        // offered, since it should be joined there instead.
                        if (bplNaechsterAnschlusspunkt != null)
                        {
                            BplPunkt[] bplAnschlusspunkte = m_bplGrafischerIndex.SucheNaechstenPunkt(
                                bplNaechsterAnschlusspunkt.X,
                                bplNaechsterAnschlusspunkt.Y,
                                0.001,
                                bplGleis);
                            if (bplAnschlusspunkte != null && bplAnschlusspunkte.Length > 0)
                                // es gibt schon ein anderes Gleis an diesem Anschlusspunkt
                                // --> erfolgt bei Koordinateneingabe
                                bplNaechsterAnschlusspunkt = null;
                        }
                        // May be null, in which case the user must pick the next connection point
                        // by hand.
                        this.m_bplAnschlusspunkt = bplNaechsterAnschlusspunkt;
                    }
                }
                this.pictureBoxDraw.Invalidate();
            }
            catch (Exception exc)
            {
                Windows.Utilities.FormUtilities.Alert(this, exc);
            }
        }


        /// <summary>
        /// Joins bplGleispunkt on one track to bplAnfuegepunkt on another. The second track is
        /// repositioned so that its point meets the first, and the links are set both ways.
        /// Everything linked beyond it is then repositioned too. Both tracks are put in the done
        /// list first, so the walk does not go back into them.
        /// </summary>
        private void GleisAnfuegen(BplGleispunkt bplGleispunkt, BplGleispunkt bplAnfuegepunkt)
        {
            List<BplGleis> berechneteGleise = new List<BplGleis>();
            BplGleis bplGleis = bplGleispunkt.BplGleis;
            berechneteGleise.Add(bplGleis);
            int gleispunkt = bplGleispunkt.Punktnummer;
            BplGleis bplAnfuegegleis = bplAnfuegepunkt.BplGleis;
            int anfuegepunkt = bplAnfuegepunkt.Punktnummer;
            // Vorgabe des Anschlusswinkel

            double anschlusswinkelVorgabe = bplGleispunkt.Richtungswinkel;
            // der Winkel des Ausgangspunkts wird im Anschlusspunkt umgekehrt
            if (gleispunkt == 0)
                anschlusswinkelVorgabe = (anschlusswinkelVorgabe + 180.0) % 360.0;
            // der Winkel des Anschlusspunkts ist bereits korrekt

            bplAnfuegegleis.BplBerechneGleisdaten(bplGleispunkt, anfuegepunkt, anschlusswinkelVorgabe);
            // The index is updated straight after the geometry changes so that lookups see the new
            // position.
            m_bplGrafischerIndex.Update(bplAnfuegegleis);
            berechneteGleise.Add(bplAnfuegegleis);
            // jetzt noch in die Hashtables eintragen
            bplAnfuegegleis.BplGleispunkte[anfuegepunkt].BplAnschlussgleispunkt = bplGleispunkt;
            bplGleispunkt.BplAnschlussgleispunkt = bplAnfuegegleis.BplGleispunkte[anfuegepunkt];
            GleisfolgeAnfuegen(bplAnfuegegleis, berechneteGleise);
        }

        /// <summary>
        /// Walks depth-first over the links of bplGleis. Each linked track not yet in
        /// berechneteGleise is repositioned from the shared point, turned around at point 0 as
        /// above, updated in the index, added to the list and walked in turn. The list stops the
        /// walk from revisiting tracks in a loop. Each visited track ends with an index rebuild and
        /// a repaint.
        /// </summary>
        private void GleisfolgeAnfuegen(BplGleis bplGleis, List<BplGleis> berechneteGleise)
        {
            if (bplGleis != null)
            {
                foreach (BplGleispunkt bplGleispunkt in bplGleis.BplGleispunkte)
                {
                    if (bplGleispunkt.BplAnschlussgleispunkt != null)
                    {
                        BplGleis bplAnschlussgleis = bplGleispunkt.BplAnschlussgleispunkt.BplGleis;
                        if (!berechneteGleise.Contains(bplAnschlussgleis))
                        {
                            // der gemeinsame Punkt muss genauso ausgeführt werden !!!
                            double anschlusswinkelVorgabe = bplGleispunkt.Richtungswinkel;
                            // der Winkel des Ausgangspunkts wird im Anschlusspunkt umgekehrt
                            if (bplGleispunkt.Punktnummer == 0)
                                anschlusswinkelVorgabe = (anschlusswinkelVorgabe + 180.0) % 360.0;
                            // der Winkel des Anschlusspunkts ist bereits korrekt
                            int anfuegepunkt = bplGleispunkt.BplAnschlussgleispunkt.Punktnummer;

                            bplAnschlussgleis.BplBerechneGleisdaten(bplGleispunkt, anfuegepunkt, anschlusswinkelVorgabe);
                            m_bplGrafischerIndex.Update(bplAnschlussgleis);
                            berechneteGleise.Add(bplAnschlussgleis);
                            GleisfolgeAnfuegen(bplAnschlussgleis, berechneteGleise);
                        }
                    }
                }
                BplNewIndex();
                this.pictureBoxDraw.Invalidate();
            }
        }

        /// <summary>
        /// The event arguments are cast to MouseEventArgs. A left click picks a point on the
        /// palette panel, and any other button opens the picture editor.
        /// </summary>
        private void Panel_Click(object sender, EventArgs e)
        {
            try
            {
                Panel panel = sender as Panel;
                if ((((MouseEventArgs)e).Button == MouseButtons.Left))
                    this.PanelMouseLeftClick(panel, e);
                else
                    this.PanelMouseRightClick(panel);
            }
            catch (Exception exc)
            {
                Windows.Utilities.FormUtilities.Alert(this, exc);
            }
        }

        /// <summary>
        /// Highlights the clicked panel and clears the colour and point picks of the previously
        /// selected panel. It then finds the bar midpoint "P&lt;i&gt;" nearest the mouse. A plain
        /// click records it as "MinDistanceIndex". Ctrl+click records it as
        /// "Einfügepunkt.MinDistanceIndex", but only in insert or replace mode; otherwise it stops
        /// after highlighting. The check needs Ctrl alone, so Ctrl+Shift does not count.
        /// </summary>
        private void PanelMouseLeftClick(Panel panel, EventArgs e)
        {
            // Auswahl zurücksetzen
            if (m_panelSelectedLast != null &&
                m_panelSelectedLast != panel)
            {
                m_panelSelectedLast.BackColor = Color.FromName("Window");
                Hashtable gleisTableLast = m_panelSelectedLast.Tag as Hashtable;
                gleisTableLast["MinDistanceIndex"] = null;
                gleisTableLast["Einfügepunkt.MinDistanceIndex"] = null;
                m_panelSelectedLast.Invalidate();
            }
            m_panelSelectedLast = panel;
            panel.Select();
            panel.BackColor = Color.LightSkyBlue;
            // Attribute markieren
            bool fEinfügepunkt = false;
            if (Control.ModifierKeys == Keys.Control)
            {
                if (this.DevelopersAid["Einfügemodus"] != null ||
                    this.DevelopersAid["Ersetzenmodus"] != null)
                    fEinfügepunkt = true;
                else
                    return;
            }
            Hashtable gleisTable = panel.Tag as Hashtable;
            BplGleisTyp bplGleisTyp = gleisTable["GleisTyp"] as BplGleisTyp;
            this.labelTools.Text = bplGleisTyp.Bezeichnung;
            MouseEventArgs mea = (MouseEventArgs)e;
            // bestimme den Punkt, der der Maus am nächsten liegt
            int punkt = -1;
            float abstand = 0f;
            // Indices are scanned from 0 up to the first missing "P<i>" entry. Squared distances
            // are compared, and the square root is taken only for the winner.
            for (int i = 0; ; i++)
            {
                object objPoint = gleisTable["P" + i.ToString()];
                if (objPoint == null)
                    break;
                PointF pntPunkt = (PointF)objPoint;
                float dx = mea.X - pntPunkt.X;
                float dy = mea.Y - pntPunkt.Y;
                float quadrat_dist = dx * dx + dy * dy;
                if (punkt == -1 || quadrat_dist < abstand)
                {
                    punkt = i;
                    abstand = quadrat_dist;
                }
            }
            abstand = (float)Math.Sqrt(abstand);
            string punktart = fEinfügepunkt ? "Einfügepunkt.MinDistanceIndex" : "MinDistanceIndex";
            // A pick is kept only if it lies within 10 pixels, otherwise it is cleared. For
            // example, a click at (50,40) with P0 at (10,40) and P1 at (90,38) gives 1600 against
            // 1604. P0 is nearest, but at 40 pixels it is cleared.
            if (bplGleisTyp.BplPunktarten[punkt].KeinEndpunkt)
            {
                const float maxAbstand = 10.0f;
                if (abstand < maxAbstand)
                    gleisTable[punktart] = punkt;
                else
                    gleisTable[punktart] = null;
                panel.Invalidate();
            }
            else
            {
                // Endstück im Panel -> nicht im Bild markiert
                gleisTable[punktart] = -1;
                this.labelTools.Text = "Endpunkt, kein Anschluss!";
            }
        }

        /// <summary>
        /// Highlights the panel in the same way as a left click, then opens the picture editor for
        /// the type's BplBildTyp. The points are copied first, so Cancel restores them. The
        /// editor's live changes come in through BildtypEditor_OnEvent. On OK the edited points are
        /// written back to the group's configuration XML file.
        /// </summary>
        private void PanelMouseRightClick(Panel panel)
        {
            // Auswahl zurücksetzen
            if (m_panelSelectedLast != null &&
                m_panelSelectedLast != panel)
            {
                m_panelSelectedLast.BackColor = Color.FromName("Window");
                Hashtable gleisTableLast = m_panelSelectedLast.Tag as Hashtable;
                gleisTableLast["MinDistanceIndex"] = null;
                gleisTableLast["Einfügepunkt.MinDistanceIndex"] = null;
                m_panelSelectedLast.Invalidate();
            }
            m_panelSelectedLast = panel;
            panel.Select();
            panel.BackColor = Color.LightSkyBlue;

            Hashtable gleisTable = panel.Tag as Hashtable;
            if (gleisTable != null)
            {
                BplGleisTyp bplGleisTyp = gleisTable["GleisTyp"] as BplGleisTyp;
                BplBildTyp bplBildTyp = bplGleisTyp.BplBildTyp;
                if (bplBildTyp != null)
                {
                    List<PointF> ptsGleis = new List<PointF>();
                    foreach (PointF pt in bplBildTyp.Bildpunkte)
                        ptsGleis.Add(new PointF(pt.X, pt.Y));
                    using BplDlgBildtypEditor dlgBildtypEdit =
                        new BplDlgBildtypEditor(bplGleisTyp);
                    dlgBildtypEdit.RegistryEntry = m_registryEntry;
                    dlgBildtypEdit.BplOnEvent += this.BildtypEditor_OnEvent;
                    if (dlgBildtypEdit.ShowDialog(this) == DialogResult.OK)
                    {
                        // Daten in die XML-Datei schreiben
                        string filename = bplGleisTyp.BplGleisgruppe.ConfigFilename;
                        // Looks for the Gleisgruppe node with the same Marke and Name as the
                        // type's group. Within it, every Gleis whose Bild Name equals the picture
                        // file name has all its Bildpunkt children replaced. The new values use
                        // invariant culture, e.g. (12.34, 5) becomes " 12.3,   5.0".
                        XmlDocument document = new XmlDocument();
                        document.Load(filename);
                        XmlNodeList gleisgruppeNodes =
                            document.SelectNodes("/Bahnplan/Gleise/Gleisgruppe");
                        bool fGefunden = false;
                        foreach (XmlNode gleisgruppeNode in gleisgruppeNodes)
                        {
                            // GleisMarke
                            string gleisgruppenMarke = gleisgruppeNode.Attributes["Marke"].Value;
                            // GleisName
                            string gleisgruppenName = gleisgruppeNode.Attributes["Name"].Value;
                            string bildtypFilename = bplBildTyp.Filename;
                            if (gleisgruppenMarke == bplGleisTyp.BplGleisgruppe.Marke &&
                                gleisgruppenName == bplGleisTyp.BplGleisgruppe.Name)
                            {
                                foreach (XmlNode gleisNode in gleisgruppeNode.SelectNodes("Gleis"))
                                {
                                    XmlNode bildNode = gleisNode.SelectSingleNode("Bild");
                                    string bildNodeName = bildNode?.Attributes["Name"].Value;
                                    if (bildNodeName == bildtypFilename)
                                    {
                                        List<XmlNode> childErase = new List<XmlNode>();
                                        foreach (XmlNode childNode in bildNode.SelectNodes("Bildpunkt"))
                                            // in der Liste der Bildpunkte ist die Reihenfolge !!! einzuhalten
                                            // mit einer foreach-Schleife erwischt man einen Bildpunkt immer zu spät !!!
                                            childErase.Add(childNode);
                                        foreach (XmlNode child in childErase)
                                            bildNode.RemoveChild(child);
                                        foreach (PointF bildpunkt in bplBildTyp.Bildpunkte)
                                        {
                                            XmlNode bildpunkteNode = document.CreateNode(XmlNodeType.Element, "Bildpunkt", null);
                                            bildpunkteNode.InnerText = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0,5:F1}, {1,5:F1}", bildpunkt.X, bildpunkt.Y);
                                            bildNode.AppendChild(bildpunkteNode);
                                        }
                                        fGefunden = true;
                                    }
                                }
                            }
                        }
                        // The file is saved once all groups are looked through; only when no
                        // group holds the picture is it left as it was.
                        if (fGefunden)
                            document.Save(filename);
                        else
                            throw new Exception("Der angegebene Gleistyp (" + bplBildTyp.Filename + ") konnte nicht gefunden werden.");
                    }
                    else
                        bplBildTyp.Bildpunkte = ptsGleis.ToArray();
                }
                else
                    throw new Exception("Kein Bildtyp verfügbar.");
            }
        }

        /// <summary>
        /// Only the "Bildpunkt" event is handled. Its value must be an object[] holding the picture
        /// type and the new point array. The array is copied into the type and the plan is
        /// repainted, so edits show while the editor is open.
        /// </summary>
        private void BildtypEditor_OnEvent(object sender, BplEventArgs e)
        {
            switch(e.Kennung)
            {
                case "Bildpunkt":
                    object[] objValues = e.Value as object[];
                    BplBildTyp bplBildTyp = objValues[0] as BplBildTyp;
                    PointF[] bildpunkte  = objValues[1] as PointF[];
                    bplBildTyp.Bildpunkte = new List<PointF>(bildpunkte).ToArray();

                    this.pictureBoxDraw.Invalidate();
                    break;
            }
        }


        /// <summary>
        /// Draws the type's number (and Zusatz) at the bottom of the palette panel. It then draws
        /// the type's outline rotated by theta, scaled to fit inside a 3-pixel margin and centred.
        /// Each end bar's midpoint is stored as "P&lt;i&gt;" for the click handlers. Circles of
        /// radius 8 mark the picked start point and the picked insert point.
        /// </summary>
        private void Panel_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            Panel panel = sender as Panel;
            Hashtable gleisTable = panel.Tag as Hashtable;
            BplGleisTyp bplGleisTyp = gleisTable["GleisTyp"] as BplGleisTyp;
            string nummer = bplGleisTyp.Nummer;
            if (bplGleisTyp.Zusatz != null)
                nummer += " " + bplGleisTyp.Zusatz;
            g.DrawString(nummer, m_panelFont, Brushes.Black, (float)(panel.Width / 2), (float)(panel.Height - 10), BplGrafik.SfmtCenter);
            // With theta = π/2, a is 1 and b is only about 6e-17. The rotation therefore swaps the
            // axes: rx takes the y values and ry the x values.
            double theta = Math.PI / 2.0;
            double a = Math.Sin(theta);
            double b = Math.Cos(theta);
            float x1;
            float y1;
            float x2;
            float y2;
            bplGleisTyp.GetExtremwerte(out x1, out y1, out x2, out y2);
            double rx1 = b * x1 + a * y1;
            double ry1 = a * x1 + b * y1;
            double rx2 = b * x2 + a * y2;
            double ry2 = a * x2 + b * y2;
            const int offset = 3;
            double scale = 0.0;
            // Each axis gives its own fitting scale and the smaller one wins. If both extents are
            // zero, nothing is drawn. For example, a 100×80 panel leaves 94×74; an rx extent of
            // 188 gives 0.5 and an ry extent of 16 gives 4.625, so 0.5 is used.
            if (rx2 != rx1)
                // Skalierungsfaktor:
                scale = ((double)panel.Width - 2 * offset) / (rx2 - rx1);
            if (ry2 != ry1)
            {
                double scaleTempY = ((double)panel.Height - 2 * offset) / (ry2 - ry1);
                // muß gegebenenfalls umgesetzt werden:
                if (scale == 0.0 || scaleTempY < scale)
                    scale = scaleTempY;
            }
            if (scale == 0.0)
                return;
            // The scale is capped by m_maximumScale so that small pieces are not blown up to fill
            // the panel.
            scale = Math.Min(scale, m_maximumScale);
            double breite = scale * (rx2 - rx1);
            double hoehe = scale * (ry2 - ry1);
            // Centres the scaled outline in the panel, shifted 2 pixels up and left. Every point
            // drawn below is mapped as offset + scale × (rotated coordinate − rotated minimum).
            x1 = (float)((double)(panel.Width - breite) / 2.0) - 2f;
            y1 = (float)((double)(panel.Height - hoehe) / 2.0) - 2f;
            for (int punkt = 0; punkt < bplGleisTyp.BplPunktarten.Length; punkt++)
            {
                // Abschlußbalken zeichnen
                PointF[] balken = bplGleisTyp.GetAbschlussbalken(punkt);
                if (balken != null)
                {
                    float absBx1 = x1 + (float)(scale * (b * balken[0].X + a * balken[0].Y - rx1));
                    float absBy1 = y1 + (float)(scale * (a * balken[0].X + b * balken[0].Y - ry1));
                    float absBx2 = x1 + (float)(scale * (b * balken[1].X + a * balken[1].Y - rx1));
                    float absBy2 = y1 + (float)(scale * (a * balken[1].X + b * balken[1].Y - ry1));
                    g.DrawLine(m_penBalken, absBx1, absBy1, absBx2, absBy2);
                    // Mitte des Balkens für Mausklick ausrechnen
                    float balkenMitteX = (absBx1 + absBx2) / 2.0f;
                    float balkenMitteY = (absBy1 + absBy2) / 2.0f;
                    // diese als Objekt in Struktur speichern
                    gleisTable["P" + punkt.ToString()] =
                        new PointF(balkenMitteX, balkenMitteY);
                }
                PointF[] hilfsmittelpunkte =
                    bplGleisTyp.GetHilfspunktliste(punkt);
                if (hilfsmittelpunkte != null)
                {
                    PointF[] hilfspunkteAbsolut = new PointF[hilfsmittelpunkte.Length];
                    for (int i = 0; i < hilfsmittelpunkte.Length; i++)
                    {
                        float absBx = x1 + (float)(scale * (b * hilfsmittelpunkte[i].X + a * hilfsmittelpunkte[i].Y - rx1));
                        float absBy = y1 + (float)(scale * (a * hilfsmittelpunkte[i].X + b * hilfsmittelpunkte[i].Y - ry1));
                        hilfspunkteAbsolut[i] =
                            new PointF(absBx, absBy);
                    }
                    g.DrawLines(m_penGleise, hilfspunkteAbsolut);
                }
                PointF[][] hilfslinien = bplGleisTyp.Hilfslinien;
                if (hilfslinien != null)
                    foreach (PointF[] hilfslinie in hilfslinien)
                    {
                        PointF[] hilfslineAbsolut = new PointF[hilfslinie.Length];
                        for (int i = 0; i < hilfslinie.Length; i++)
                        {
                            float absBx = x1 + (float)(scale * (b * hilfslinie[i].X + a * hilfslinie[i].Y - rx1));
                            float absBy = y1 + (float)(scale * (a * hilfslinie[i].X + b * hilfslinie[i].Y - ry1));
                            hilfslineAbsolut[i] =
                                new PointF(absBx, absBy);
                        }
                        g.DrawLines(m_penBalken, hilfslineAbsolut);
                    }
            }
            object objPointIndex = gleisTable["MinDistanceIndex"];
            if (objPointIndex != null)
            {
                int punktIndex = (int)objPointIndex;
                objPointIndex = gleisTable["P" + punktIndex.ToString()];
                if (objPointIndex != null)
                {
                    PointF ptPunkt = (PointF)objPointIndex;
                    Pen penRed = new Pen(m_colorMarkiert, 2f);
                    const float radius = 8.0f;
                    RectangleF rectPunkt = new RectangleF(ptPunkt.X - radius, ptPunkt.Y - radius, 2 * radius, 2 * radius);
                    g.DrawEllipse(penRed, rectPunkt);
                    penRed.Dispose();
                }
            }
            objPointIndex = gleisTable["Einfügepunkt.MinDistanceIndex"];
            if (objPointIndex != null)
            {
                int punktIndex = (int)objPointIndex;
                objPointIndex = gleisTable["P" + punktIndex.ToString()];
                if (objPointIndex != null)
                {
                    PointF ptPunkt = (PointF)objPointIndex;
                    Pen penAuswahl = new Pen(m_colorAuswahl, 2f);
                    const float radius = 8.0f;
                    RectangleF rectPunkt = new RectangleF(ptPunkt.X - radius, ptPunkt.Y - radius, 2 * radius, 2 * radius);
                    g.DrawEllipse(penAuswahl, rectPunkt);
                    penAuswahl.Dispose();
                }
            }
        }


        /// <summary>
        /// Flips the mark on every selected track and clears its selection, so marking twice
        /// removes the mark again.
        /// </summary>
        private void GleisMarkierung()
        {
            foreach (BplGleis bplGleis in m_bplGleisliste)
                if (bplGleis.Selected)
                {
                    bplGleis.Markiert = !bplGleis.Markiert;
                    bplGleis.Selected = false;
                }
            this.pictureBoxDraw.Invalidate();
        }


        private void GleisMarkierungenLoeschen()
        {
            foreach (BplGleis bplGleis in m_bplGleisliste)
                if (bplGleis.Markiert)
                    bplGleis.Markiert = false;
            this.pictureBoxDraw.Invalidate();
        }


        /// <summary>
        /// Deletes every selected track, walking the list backwards so that removing an entry does
        /// not shift the ones still to be checked. If a deleted track holds the current connection
        /// point and has exactly one link, the connection point moves to the neighbour's point.
        /// With no link or several links it is left unchanged. The index is rebuilt once after the
        /// loop instead of once per track.
        /// </summary>
        private void GleisLoeschen()
        {
            for (int i = m_bplGleisliste.Count - 1; i >= 0; i--)
                if (m_bplGleisliste[i].Selected)
                {
                    // prüfen, ob dieses der Anfang aller Gleise sein soll:
                    BplGleis bplGleis = m_bplGleisliste[i];
                    if (m_bplAnschlusspunkt?.BplGleis == bplGleis)
                    {
                        BplGleispunkt bplGleispunktVerbinden = null;
                        foreach (BplGleispunkt bplGleispunkt in bplGleis.BplGleispunkte)
                            if (bplGleispunkt.BplAnschlussgleispunkt != null)
                            {
                                if (bplGleispunktVerbinden == null)
                                    bplGleispunktVerbinden = bplGleispunkt.BplAnschlussgleispunkt;
                                else
                                {
                                    // unter mehreren Anchlüssen kann man nicht automatisch auswählen
                                    bplGleispunktVerbinden = null;
                                    break;
                                }
                            }
                        if (bplGleispunktVerbinden != null)
                            m_bplAnschlusspunkt = bplGleispunktVerbinden;
                    }
                    GleisLoeschen(m_bplGleisliste[i], false);
                }
            m_dtmChanged = DateTime.Now;
            this.pictureBoxDraw.Invalidate();
            BplNewIndex();
        }

        /// <summary>
        /// Removes one track from the graphical index, the track list and, through BplGleis.Delete,
        /// its links. By default the index is then rebuilt. The host always gets the new count and
        /// parts list.
        /// </summary>
        private void GleisLoeschen(BplGleis bplGleis, bool fNewIndex = true)
        {
            this.m_bplGrafischerIndex.Delete(bplGleis);
            m_bplGleisliste.Remove(bplGleis);
            BplGleis.Delete(bplGleis);
            if (fNewIndex)
                BplNewIndex();
            BplOnEvent?.Invoke(this, new BplEventArgs("Anzahl", m_bplGleisliste.Count));
            BplOnEvent?.Invoke(this, new BplEventArgs("UpdateTeileliste", new object[] { m_bplGleisliste.ToArray(), TeilelisteHeaderlines() }));
        }
    }
}
