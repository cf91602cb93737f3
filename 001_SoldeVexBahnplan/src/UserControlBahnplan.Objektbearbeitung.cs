/*
 * Lets the user edit objects on the drawing: it moves, turns and deletes objects, object parts and
 * single points, and exports objects to or imports them from XML files. Moving and turning follow
 * one pattern. A coordinate snapshot (BplObjektkoordinaten) is taken and a dialog is opened with a
 * userdata array. The dialog's events go to a handler that rewrites every coordinate from the
 * snapshot plus the current offset or angle. On OK BplNewIndex runs, and on cancel
 * KoordinatenRestaurieren writes the snapshot back. Every change ends with
 * pictureBoxDraw.Invalidate so the drawing is repainted.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SoldeVex.Utilities;
using SoldeVex.Windows.Utilities;
using log4net;

namespace SoldeVex.Bahnplan
{
    public partial class UserControlBahnplan : UserControl, IExtendedChild
    {
        #region Events zu BplDlgObjektVerschieben bzw. BplDlgObjektDrehen

        /// <summary>
        /// Handles dialog events that edit or step through a set of points passed in e.Userdata,
        /// where slot 2 holds the point array and slot 3 the current position in it. "X" and "Y"
        /// set a coordinate. "Next" and "Previous" move the current position and may hand back a
        /// new point in e.Response.
        /// </summary>
        private void OnObjektKoordinatenÄndern(object sender, BplEventArgs e)
        {
            switch (e.Kennung)
            {
                case "X":
                {
                    // The double cast unboxes a decimal and then converts it to double, so e.Value
                    // must hold a boxed decimal; any other boxed type throws InvalidCastException.
                    var fValue = (Double) (Decimal) e.Value;
                    // The userdata array is the sender's own object, so the index written back
                    // into slot 3 further down is still there on the next event.
                    var userdata = e.Userdata as object[];
                    var objektpunkte = userdata[2] as BplObjektpunkt[];
                    var index = (int) userdata[3];
                    var objektpunkt = objektpunkte[index];
                    var objektteil = objektpunkt.BplObjektteil;
                    // Every listed point that belongs to the same part as the current point gets
                    // the same X. For example, with three listed points of one part, all three end
                    // up on the typed X value.
                    foreach (var point in objektpunkte)
                        if (point.BplObjektteil == objektteil)
                            point.X = fValue;
                    break;
                }
                case "Y":
                {
                    var fValue = (Double) (Decimal) e.Value;
                    var userdata = e.Userdata as object[];
                    var objektpunkte = userdata[2] as BplObjektpunkt[];
                    var index = (int) userdata[3];
                    var objektpunkt = objektpunkte[index];
                    var objektteil = objektpunkt.BplObjektteil;
                    foreach (var point in objektpunkte)
                        if (point.BplObjektteil == objektteil)
                            point.Y = fValue;
                    break;
                }
                // Both keys share one body, and fPrevious only flips the direction of each step.
                case "Next":
                case "Previous":
                {
                    bool fPrevious = (e.Kennung == "Previous");
                    var userdata = e.Userdata as object[];
                    var objektpunkte = userdata[2] as BplObjektpunkt[];
                    var index = (int) userdata[3];
                    // The step may only leave the array and go into the part's full point list
                    // when the current position is the array's last entry.
                    if (index == objektpunkte.Length - 1)
                    {
                        BplObjekt.Objektteil objektteil = null;
                        // Finds the part shared by all listed points; as soon as two points
                        // differ, objektteil is reset to null and no part-level step is made.
                        foreach (var point in objektpunkte)
                        {
                            if (objektteil == null)
                                objektteil = point.BplObjektteil;
                            else if (objektteil != point.BplObjektteil)
                            {
                                objektteil = null;
                                break;
                            }
                        }
                        if (objektteil != null)
                        {
                            // Looks for the lowest position any listed point has in the part's own
                            // point list; 1000 is only the starting bound of that search.
                            int nimin = 1000;
                            foreach (var objektpunkt in objektpunkte)
                            {
                                int ni = objektteil.Objektpunkte.IndexOf(objektpunkt);
                                if (ni != -1 && ni < nimin)
                                    nimin = ni;
                            }

                            // Next uses the pre-increment, so it checks the slot after the lowest
                            // one against Count. Previous uses the post-decrement, so it checks
                            // the lowest slot against 0 and then steps back. Example: the part has
                            // 5 points and the array holds its points at positions 2 and 3, so
                            // nimin is 2; Next selects position 3 and Previous selects position 1.
                            if ((!fPrevious && (++ nimin) < objektteil.Objektpunkte.Count) || (fPrevious && (nimin-- > 0)))
                            {
                                var objektpunkt = objektteil.Objektpunkte[nimin];
                                // The listed points are deselected before the found point is
                                // selected, so exactly one point of this step ends up selected.
                                foreach (var point in objektpunkte)
                                    point.Selected = false;
                                objektpunkt.Selected = true;
                                e.Response = objektpunkt;
                            }
                        }
                    }
                    // When no point was handed back above, the position cycles inside the array.
                    // For example, with length 3, Next goes from 2 to 0 by the modulo and Previous
                    // goes from 0 to 2. The new index is stored in userdata and also returned
                    // through e.Value.
                    if (e.Response == null)
                    {
                        userdata[3] = fPrevious ? ((index > 0) ? --index : objektpunkte.Length - 1) : (++ index) % objektpunkte.Length;
                        e.Value = (int) userdata[3];
                    }
                    break;
                }
            }

            // Repaints after every event kind, including steps that changed nothing.
            pictureBoxDraw.Invalidate();
        }

        #endregion Events zu BplDlgObjektVerschieben bzw. BplDlgObjektDrehen

        #region Objektpunkt einfügen

        /// <summary>
        /// Starts point insertion by installing the mouse-down and mouse-move handlers; the
        /// insertion itself happens in those handlers on later mouse events.
        /// </summary>
        private void ObjektPunktEinfügen()
        {
            m_mouseButtonDownHandler =
                new BplMouseButtonDownHandler(ObjektPunktEinfügenMouseButtonDown);
            m_mouseMoveHandler = new BplMouseMoveHandler(ObjektPunktEinfügenMouseMove);
            m_fMouseIsDown = true;
        }

        /// <summary>
        /// Deletes all selected points of an object. When no object is passed, the selected object
        /// is used, and the method returns quietly if there is none.
        /// </summary>
        private void ObjektPunktLöschen(BplObjekt bplObjekt)
        {
            if (bplObjekt == null)
                if ((bplObjekt = ErmittleSelektiertesObjekt()) == null)
                    return;

            // The points are collected first and removed afterwards, so no point list is changed
            // while the nested loops are still walking it.
            var objektpunkte = new List<BplObjektpunkt>();
            foreach (var ot in bplObjekt.Objektteile)
                foreach (var op in ot.Objektpunkte)
                    if (op.Selected)
                        objektpunkte.Add(op);
            // No selected point gives an alert. One point is deleted without asking. Two or more
            // need an OK in a dialog that shows their count.
            if (objektpunkte.Count == 0)
                FormUtilities.Alert(this,
                    "Es ist kein Objektpunkt selektiert. Selektieren Sie zunächst mindestens einen Punkt!");
            else if (objektpunkte.Count == 1 || FormUtilities.OKCancel(this, "Sie sind im Begriff, " + objektpunkte.Count + " Punkte zu löschen.", true))
            {
                foreach (var objektpunkt in objektpunkte)
                    objektpunkt.BplObjektteil.Objektpunkte.Remove(objektpunkt);
                pictureBoxDraw.Invalidate();
            }
        }

        #endregion Objektpunkt einfügen

        #region Objektverschiebung

        /// <summary>
        /// Moves one passed object, or all selected objects, by an offset entered in a dialog, and
        /// restores their coordinates from the snapshots if the dialog is cancelled.
        /// </summary>
        private void ObjektVerschieben(BplObjekt bplObjekt)
        {
            BplObjekt[] bplObjekte;
            // A passed object takes precedence over the selection; if nothing is selected, the
            // method returns without opening the dialog.
            if (bplObjekt != null)
                bplObjekte = new BplObjekt[] { bplObjekt };
            else if ((bplObjekte = ErmittleSelektierteObjekte(true)) == null)
                return;

            var bplObjektkoordinatenliste = new List<BplObjektkoordinaten>();
            for (var i = 0; i < bplObjekte.Length; i++)
            {
                bplObjekt = bplObjekte[i];

                // The first selected point of each object, if there is one, becomes that object's
                // reference coordinate for the dialog; otherwise null is passed.
                var bplObjektpunkte = bplObjekt.ObjektpunkteSelected;
                Koordinaten bplKoordinaten = null;
                if (bplObjektpunkte.Length != 0)
                {
                    var bplObjektpunkt = bplObjektpunkte[0];
                    bplKoordinaten = new Koordinaten(bplObjektpunkt.X, bplObjektpunkt.Y, bplObjektpunkt.H);
                }
                // The snapshot list stays index-aligned with bplObjekte, and OnObjektVerschieben
                // and the restore loop both rely on that pairing.
                bplObjektkoordinatenliste.Add(new BplObjektkoordinaten(bplObjekt, bplKoordinaten, null));
                // Guide lines are cleared so that none are drawn while the object is being moved.
                bplObjekt.Hilfslinien.Clear();
            }

            var bplDlgObjektVerschieben = new BplDlgObjektVerschieben(bplObjektkoordinatenliste.ToArray());
            bplDlgObjektVerschieben.BplOnEvent += new BplEventHandler(OnObjektVerschieben);
            ((IExtendedChild) bplDlgObjektVerschieben).RegistryEntry = m_registryEntry;
            // Userdata slot 0 holds the objects and slot 1 the snapshots, both in the same order;
            // OnObjektVerschieben reads those two slots.
            bplDlgObjektVerschieben.BplSetUserData(new object[] { bplObjekte, bplObjektkoordinatenliste.ToArray(), null });

            // On OK the moved coordinates are kept and BplNewIndex runs; any other result writes
            // every object's snapshot back.
            if (bplDlgObjektVerschieben.ShowDialog(this) == DialogResult.OK)
                BplNewIndex();
            else
            {
                foreach (var objektkoordinaten in bplObjektkoordinatenliste)
                {
                    // IndexOf looks up the snapshot's position again to find the matching object
                    // in bplObjekte.
                    KoordinatenRestaurieren(bplObjekte[bplObjektkoordinatenliste.IndexOf(objektkoordinaten)], objektkoordinaten);
                }
            }
            // bplObjekt here is the last object handled by the loop above.
            bplObjekt.Hilfslinien.Clear();
            pictureBoxDraw.Invalidate();
        }

        /// <summary>
        /// Same flow as ObjektVerschieben, but for object parts: a passed part or the selected
        /// parts are moved, and OnObjektteilVerschieben handles the dialog's events.
        /// </summary>
        private void ObjektteilVerschieben(BplObjekt.Objektteil bplObjektteil)
        {
            BplObjekt.Objektteil[] bplObjektteile;
            if (bplObjektteil != null)
                bplObjektteile = new BplObjekt.Objektteil[] { bplObjektteil };
            else if ((bplObjektteile = ErmittleSelektierteObjektteile(true)) == null)
                return;

            var bplObjektkoordinatenliste = new List<BplObjektkoordinaten>();
            for (var i = 0; i < bplObjektteile.Length; i++)
            {
                bplObjektteil = bplObjektteile[i];

                Koordinaten bplKoordinaten = null;
                var bplObjektpunkte = bplObjektteil.ObjektpunkteSelected;
                if (bplObjektpunkte.Length != 0)
                {
                    var bplObjektpunkt = bplObjektpunkte[0];
                    bplKoordinaten = new Koordinaten(bplObjektpunkt.X, bplObjektpunkt.Y, bplObjektpunkt.H);
                }
                // One snapshot is taken per part, and the guide lines of the part's owning object
                // are cleared.
                bplObjektkoordinatenliste.Add(new BplObjektkoordinaten(bplObjektteil, bplKoordinaten, null));
                bplObjektteil.BplObjekt.Hilfslinien.Clear();
            }

            var bplDlgObjektVerschieben =
                new BplDlgObjektVerschieben(bplObjektkoordinatenliste.ToArray());
            bplDlgObjektVerschieben.BplOnEvent += new BplEventHandler(OnObjektteilVerschieben);
            ((IExtendedChild) bplDlgObjektVerschieben).RegistryEntry = m_registryEntry;
            bplDlgObjektVerschieben.BplSetUserData(new object[] { bplObjektteile, bplObjektkoordinatenliste.ToArray(), null });

            if (bplDlgObjektVerschieben.ShowDialog(this) == DialogResult.OK)
                BplNewIndex();
            else
            {
                foreach (var objektkoordinaten in bplObjektkoordinatenliste)
                {
                    // Each part is wrapped in a one-element array so the restore call that takes a
                    // part array can be used.
                    KoordinatenRestaurieren(new[] { bplObjektteile[bplObjektkoordinatenliste.IndexOf(objektkoordinaten)] }, objektkoordinaten);
                }
            }
            bplObjektteile[0].BplObjekt.Hilfslinien.Clear();
            pictureBoxDraw.Invalidate();
        }

        /// <summary>
        /// Applies the dialog's X or Y offset to all objects in userdata. Every point, the object
        /// name and each part name are set to their snapshot coordinate plus the offset, so
        /// repeated events replace the offset instead of adding to it.
        /// </summary>
        private void OnObjektVerschieben(object sender, BplEventArgs e)
        {
            switch (e.Kennung)
            {
                case "X":
                {
                    // The dialog value is divided by 100, so an entered 250 moves everything by
                    // 2.5 drawing units.
                    var fdifferenz = (Double) (Decimal) e.Value/100;
                    var userdata = e.Userdata as object[];
                    var objekte = userdata[0] as BplObjekt[];
                    var objektkoordinatenarray = userdata[1] as BplObjektkoordinaten[];
                    for (var i = 0; i < objektkoordinatenarray.Length; i++)
                    {
                        var bplObjekt = objekte[i];
                        var objektkoordinaten = objektkoordinatenarray[i];
                        // The object name is moved only if it has a position point; its start
                        // value comes from the snapshot's Textposition.
                        if (bplObjekt.Objektname.Objektpunkt != null)
                            bplObjekt.Objektname.Objektpunkt.X = objektkoordinaten.Textposition.X + fdifferenz;
                        var objektkoordinatenliste = objektkoordinaten.Koordinatenliste;
                        // Snapshot list j belongs to part j of the object, so the parts and their
                        // point counts must still match the snapshot.
                        for (var j = 0; j < objektkoordinatenliste.Count; j++)
                        {
                            var bplObjektteil = bplObjekt.Objektteile[j];
                            var bplObjektpunkte = bplObjektteil.Objektpunkte;
                            var hybridKoordinatenliste = objektkoordinatenliste[j];
                            var k = 0;
                            // Each point is set to its snapshot coordinate plus the offset and is
                            // never shifted from its current value.
                            for (; k < bplObjektpunkte.Count; k++)
                            {
                                var hybridKoordinaten = hybridKoordinatenliste[k];
                                var bplObjektpunkt = bplObjektpunkte[k];
                                bplObjektpunkt.X = hybridKoordinaten.X + fdifferenz;
                            }
                            // After the points, each part's snapshot list holds one more entry at
                            // index Count, which is the position of the part name.
                            var hybridKoordinatenText = hybridKoordinatenliste[k++];
                            if (bplObjektteil.Objektteilname.Objektpunkt != null)
                                bplObjektteil.Objektteilname.Objektpunkt.X = hybridKoordinatenText.X + fdifferenz;
                        }
                    }
                    pictureBoxDraw.Invalidate();
                }
                    break;

                case "Y":
                {
                    // Same steps as the X case, applied to Y.
                    var fdifferenz = (Double) (Decimal) e.Value/100;
                    var userdata = e.Userdata as object[];
                    var objekte = userdata[0] as BplObjekt[];
                    var objektkoordinatenarray = userdata[1] as BplObjektkoordinaten[];
                    for (var i = 0; i < objektkoordinatenarray.Length; i++)
                    {
                        var bplObjekt = objekte[i];
                        var objektkoordinaten = objektkoordinatenarray[i];
                        if (bplObjekt.Objektname.Objektpunkt != null)
                            bplObjekt.Objektname.Objektpunkt.Y = objektkoordinaten.Textposition.Y + fdifferenz;
                        var objektkoordinatenliste = objektkoordinaten.Koordinatenliste;
                        for (var j = 0; j < objektkoordinatenliste.Count; j++)
                        {
                            var bplObjektteil = bplObjekt.Objektteile[j];
                            var bplObjektpunkte = bplObjektteil.Objektpunkte;
                            var hybridKoordinatenliste = objektkoordinatenliste[j];
                            var k = 0;
                            for (; k < bplObjektpunkte.Count; k++)
                            {
                                var hybridKoordinaten = hybridKoordinatenliste[k];
                                var bplObjektpunkt = bplObjektpunkte[k];
                                bplObjektpunkt.Y = hybridKoordinaten.Y + fdifferenz;
                            }
                            var hybridKoordinatenText = hybridKoordinatenliste[k++];
                            if (bplObjektteil.Objektteilname.Objektpunkt != null)
                                bplObjektteil.Objektteilname.Objektpunkt.Y = hybridKoordinatenText.Y + fdifferenz;
                        }
                    }
                    pictureBoxDraw.Invalidate();
                }
                    break;
            }
        }

        /// <summary>
        /// Handles the offset events for moved parts. Each snapshot holds a single coordinate list
        /// at index 0, and part i pairs with snapshot i.
        /// </summary>
        private void OnObjektteilVerschieben(object sender, BplEventArgs e)
        {
            switch (e.Kennung)
            {
                case "X":
                {
                    // As with whole objects, the value is in hundredths, and points are placed at
                    // their snapshot value plus the offset.
                    var fdifferenz = (Double) (Decimal) e.Value/100;
                    var userdata = e.Userdata as object[];
                    var objektteilearray = userdata[0] as BplObjekt.Objektteil[];
                    var objektkoordinatenarray = userdata[1] as BplObjektkoordinaten[];
                    for (var i = 0; i < objektkoordinatenarray.Length; i++)
                    {
                        var objektkoordinaten = objektkoordinatenarray[i];
                        var objektkoordinatenliste = objektkoordinaten.Koordinatenliste;
                        var bplObjektteil = objektteilearray[i];
                        var bplObjektpunkte = bplObjektteil.Objektpunkte;
                        var hybridKoordinatenliste = objektkoordinatenliste[0];
                        var j = 0;
                        for (; j < bplObjektpunkte.Count; j++)
                        {
                            var hybridKoordinaten = hybridKoordinatenliste[j];
                            var bplObjektpunkt = bplObjektpunkte[j];
                            bplObjektpunkt.X = hybridKoordinaten.X + fdifferenz;
                        }
                        // The entry after the last point holds the position of the part name.
                        var hybridKoordinatenText = hybridKoordinatenliste[j++];
                        if (bplObjektteil.Objektteilname.Objektpunkt != null)
                            bplObjektteil.Objektteilname.Objektpunkt.X = hybridKoordinatenText.X + fdifferenz;
                    }
                    pictureBoxDraw.Invalidate();
                }
                    break;

                case "Y":
                {
                    var fdifferenz = (Double) (Decimal) e.Value/100;
                    var userdata = e.Userdata as object[];
                    var objektteilearray = userdata[0] as BplObjekt.Objektteil[];
                    var objektkoordinatenarray = userdata[1] as BplObjektkoordinaten[];
                    for (var i = 0; i < objektkoordinatenarray.Length; i++)
                    {
                        var objektkoordinaten = objektkoordinatenarray[i];
                        var objektkoordinatenliste = objektkoordinaten.Koordinatenliste;
                        var bplObjektteil = objektteilearray[i];
                        var bplObjektpunkte = bplObjektteil.Objektpunkte;
                        var hybridKoordinatenliste = objektkoordinatenliste[0];
                        var j = 0;
                        for (; j < bplObjektpunkte.Count; j++)
                        {
                            var hybridKoordinaten = hybridKoordinatenliste[j];
                            var bplObjektpunkt = bplObjektpunkte[j];
                            bplObjektpunkt.Y = hybridKoordinaten.Y + fdifferenz;
                        }
                        var hybridKoordinatenText = hybridKoordinatenliste[j++];
                        if (bplObjektteil.Objektteilname.Objektpunkt != null)
                            bplObjektteil.Objektteilname.Objektpunkt.Y = hybridKoordinatenText.Y + fdifferenz;
                    }
                    pictureBoxDraw.Invalidate();
                }
                    break;
            }
        }

        #endregion Objektverschiebung

        #region Objektdrehung

        /// <summary>
        /// Turns an object around its first selected point. It draws a guide line through that
        /// point, opens the rotation dialog, and restores the snapshot on cancel. If no object can
        /// be found, or it has no selected point, nothing happens.
        /// </summary>
        private void ObjektDrehen(BplObjekt bplObjekt)
        {
            if (bplObjekt == null)
                if ((bplObjekt = ErmittleSelektiertesObjekt()) == null)
                    return;

            var bplObjektpunkte = bplObjekt.ObjektpunkteSelected;
            if (bplObjektpunkte.Length != 0)
            {
                var bplObjektpunkt = bplObjektpunkte[0];
                // The direction of the guide line comes from the neighbour point; the next point
                // is tried first, then the previous one.
                var bplObjektpunktNext = bplObjekt.ObjektpunktNext(bplObjektpunkt) ?? bplObjekt.ObjektpunktPrev(bplObjektpunkt);
                // A lone point on a part with a non-zero radius has no neighbour, so the first
                // part with at least two points supplies both the pivot and the direction point.
                if (bplObjektpunktNext == null && bplObjektpunkt.BplObjektteil.Radius != 0.0)
                {
                    foreach (var bplObjektteil in bplObjekt.Objektteile)
                        if (bplObjektteil.Objektpunkte.Count > 1)
                        {
                            bplObjektpunkt = bplObjektteil.Objektpunkte[0];
                            bplObjektpunktNext = bplObjektteil.Objektpunkte[1];
                            break;
                        }
                }
                // Without a direction point the method throws; ObjektDrehen does not catch this,
                // so the exception goes to its caller.
                if (bplObjektpunktNext != null)
                {
                    var bplKoordinatenDrehpunkt = new Koordinaten(bplObjektpunkt.X, bplObjektpunkt.Y, bplObjektpunkt.H);
                    var bplKoordinatenObjektpunktNext = new Koordinaten(bplObjektpunktNext.X, bplObjektpunktNext.Y, bplObjektpunktNext.H);
                    // The azimuth from the pivot to the direction point is in radians, and the
                    // next lines treat it as measured from the Y axis: sine gives the X offset and
                    // cosine gives the Y offset.
                    var azimut = bplKoordinatenDrehpunkt.Azimut(bplKoordinatenObjektpunktNext);
                    var abstand = 500.0;
                    // The guide line runs 500 units to each side of the pivot along the azimuth.
                    // Example: with azimuth 0 and pivot (10, 20), it runs from (10, -480) to (10,
                    // 520).
                    var hilfslinienanfang = new Koordinaten(bplKoordinatenDrehpunkt.X + abstand * System.Math.Sin(azimut + System.Math.PI), bplKoordinatenDrehpunkt.Y + abstand * System.Math.Cos(azimut + System.Math.PI));
                    var hilfslinienende = new Koordinaten(bplKoordinatenDrehpunkt.X + abstand * System.Math.Sin(azimut), bplKoordinatenDrehpunkt.Y + abstand * System.Math.Cos(azimut));
                    bplObjekt.Hilfslinien.Clear();
                    bplObjekt.Hilfslinien.Add(new Pair<Koordinaten, Koordinaten>(hilfslinienanfang, hilfslinienende));

                    pictureBoxDraw.Invalidate();
                    // The snapshot is taken with the pivot and the direction point; OnObjektDrehen
                    // reads each coordinate from it as an angle and a distance (P.T, P.S) around
                    // the pivot.
                    var bplObjektkoordinaten = new BplObjektkoordinaten(bplObjekt, bplKoordinatenDrehpunkt, bplKoordinatenObjektpunktNext);
                    var bplDlgObjektDrehen = new BplDlgObjektDrehen(bplObjektkoordinaten);
                    bplDlgObjektDrehen.BplOnEvent += new BplEventHandler(OnObjektDrehen);
                    ((IExtendedChild) bplDlgObjektDrehen).RegistryEntry = m_registryEntry;
                    // New pairs hold the guide line's start points, because OnObjektDrehen
                    // replaces the ends in the object's own list and needs the unturned positions
                    // on every event.
                    var hilfslinien = new List<Pair<Koordinaten, Koordinaten>>();
                    foreach (var hilfslinie in bplObjekt.Hilfslinien)
                        hilfslinien.Add(new Pair<Koordinaten, Koordinaten>(hilfslinie.First, hilfslinie.Second));
                    // Slot 0 holds the object, slot 1 the pivot point, slot 2 the start azimuth in
                    // dialog units, slot 3 the snapshot and slot 4 the guide-line copies;
                    // ObjektteilDrehen fills the same layout.
                    bplDlgObjektDrehen.BplSetUserData(new object[] { bplObjekt, bplObjektpunkt, azimut * Bpl.RHO, bplObjektkoordinaten, hilfslinien });
                    if (bplDlgObjektDrehen.ShowDialog(this) == DialogResult.OK)
                        BplNewIndex();
                    else
                        KoordinatenRestaurieren(bplObjekt, bplObjektkoordinaten);
                    bplObjekt.Hilfslinien.Clear();
                    pictureBoxDraw.Invalidate();
                }
                else
                    throw new Exception("Das Objekt besteht nur aus kreisförmigen Objektteilen und kann nicht gedreht werden.");
            }
        }

        /// <summary>
        /// Turns an object or a part by the difference between the dialog azimuth and the start
        /// azimuth. Points, name texts and (for whole objects) guide lines are all placed around
        /// the pivot from their snapshot angle plus that difference.
        /// </summary>
        private void OnObjektDrehen(object sender, BplEventArgs e)
        {
            switch (e.Kennung)
            {
                case "Azimut":
                {
                    var fAzimut = (Double) (Decimal) e.Value;
                    var userdata = e.Userdata as object[];
                    // Negative differences are wrapped by 360. Example: start 30 and dialog value
                    // 10 give -20, which becomes 340; dividing by Bpl.RHO then gives radians.
                    fAzimut -= (Double) userdata[2];
                    if (fAzimut < 0.0)
                        fAzimut += 360.0;
                    // Slot 0 holds either an object or a part, so exactly one of these two "as"
                    // casts is non-null.
                    var objekt = userdata[0] as BplObjekt;
                    var objektteil = userdata[0] as BplObjekt.Objektteil;
                    var objektpunkt = userdata[1] as BplObjektpunkt;
                    fAzimut /= Bpl.RHO;
                    // The pivot coordinates are read once before the loop, so updating points
                    // inside the loop does not move the centre.
                    var drehpunktX = objektpunkt.X;
                    var drehpunktY = objektpunkt.Y;
                    var bplObjektkoordinaten = userdata[3] as BplObjektkoordinaten;

                    // The name text is turned only when it has a position point, the object's name
                    // for an object and the part's name for a part.
                    if ((objekt != null && objekt.Objektname.Objektpunkt != null) || (objektteil != null && objektteil.Objektteilname.Objektpunkt != null))
                    {
                        var namedifferenzwinkelneu = bplObjektkoordinaten.Textposition.P.T + fAzimut;
                        var namedifferenzentfernungneu = bplObjektkoordinaten.Textposition.P.S;
                        var sinusdifferenzneu = System.Math.Sin(namedifferenzwinkelneu);
                        var cosinusdifferenzneu = System.Math.Cos(namedifferenzwinkelneu);
                        var objektxdifferenz = namedifferenzentfernungneu*sinusdifferenzneu;
                        var objektydifferenz = namedifferenzentfernungneu*cosinusdifferenzneu;
                        var bplObjektpunktText = objekt?.Objektname.Objektpunkt ?? objektteil?.Objektteilname.Objektpunkt;
                        bplObjektpunktText.X = drehpunktX + objektxdifferenz;
                        bplObjektpunktText.Y = drehpunktY + objektydifferenz;
                    }

                    var bplKoordinatenliste = bplObjektkoordinaten.Koordinatenliste;
                    for (var i = 0; i < bplKoordinatenliste.Count; i++)
                    {
                        // For an object, snapshot list i belongs to part i; for a single part,
                        // every list maps to that part.
                        var bplObjektteil = objekt?.Objektteile[i] ?? objektteil;
                        var bplObjektpunkte = bplObjektteil.Objektpunkte;
                        var hybridKoordinatenliste = bplKoordinatenliste[i];
                        var j = 0;
                        for (; j < bplObjektpunkte.Count; j++)
                        {
                            var hybridKoordinaten = hybridKoordinatenliste[j];
                            var bplObjektpunkt = bplObjektpunkte[j];
                            // Each point becomes pivot plus distance times (sin, cos) of its
                            // snapshot angle plus the rotation. Example: distance 10, angle 0 and
                            // a 90-degree turn give an offset of (10, 0).
                            var punktdifferenzwinkelneu = hybridKoordinaten.P.T + fAzimut;
                            var punktdifferenzentfernungneu = hybridKoordinaten.P.S;
                            var neusinus = System.Math.Sin(punktdifferenzwinkelneu);
                            var neucosinus = System.Math.Cos(punktdifferenzwinkelneu);
                            var punktxdifferenz = punktdifferenzentfernungneu*neusinus;
                            var punktydifferenz = punktdifferenzentfernungneu*neucosinus;
                            bplObjektpunkt.X = drehpunktX + punktxdifferenz;
                            bplObjektpunkt.Y = drehpunktY + punktydifferenz;
                        }
                        // The entry after the last point is the part-name position, and it is
                        // turned the same way.
                        var bplHybridKoordinatenText = hybridKoordinatenliste[j++];
                        if (bplObjektteil.Objektteilname.Objektpunkt != null)
                        {
                            var textdifferenzwinkelneu = bplHybridKoordinatenText.P.T + fAzimut;
                            var textdifferenzentfernungneu = bplHybridKoordinatenText.P.S;
                            var neusinustext = System.Math.Sin(textdifferenzwinkelneu);
                            var neucosinustext = System.Math.Cos(textdifferenzwinkelneu);
                            var textxdifferenz = textdifferenzentfernungneu*neusinustext;
                            var textydifferenz = textdifferenzentfernungneu*neucosinustext;
                            var bplObjektpunktObjektteilname = bplObjektteil.Objektteilname.Objektpunkt;
                            bplObjektpunktObjektteilname.X = drehpunktX + textxdifferenz;
                            bplObjektpunktObjektteilname.Y = drehpunktY + textydifferenz;
                        }
                    }

                    // Guide lines are turned only for a whole object; when a part is turned, its
                    // object's guide line stays as drawn.
                    if (objekt != null)
                    {
                        var bplKoordinaten = new Koordinaten(objektpunkt.X, objektpunkt.Y, objektpunkt.H);
                        var bplHilfslinienliste = userdata[4] as List<Pair<Koordinaten, Koordinaten>>;
                        for (var i = 0; i < bplHilfslinienliste.Count; i++)
                        {
                            var bplHilfslinie = bplHilfslinienliste[i];

                            var azimutDifferenz1 = 0.0;
                            var entfernung = 0.0;
                            // Angle and distance of each stored guide-line end are measured from
                            // the current pivot, and then the rotation is added to the angle.
                            bplKoordinaten.RichtungswinkelUndEntfernung(bplHilfslinie.First,
                                out azimutDifferenz1, out entfernung);
                            azimutDifferenz1 += fAzimut;
                            var sinus1 = System.Math.Sin(azimutDifferenz1);
                            var cosinus1 = System.Math.Cos(azimutDifferenz1);
                            var xDifferenz1 = entfernung*sinus1;
                            var yDifferenz1 = entfernung*cosinus1;
                            // The ends are replaced by new coordinates with height 0, so the
                            // copies in slot 4 stay as they were and the next event starts again
                            // from them.
                            objekt.Hilfslinien[i].First = new Koordinaten(drehpunktX + xDifferenz1,
                                drehpunktY + yDifferenz1, 0.0);

                            var azimutDifferenz2 = 0.0;
                            bplKoordinaten.RichtungswinkelUndEntfernung(bplHilfslinie.Second,
                                out azimutDifferenz2, out entfernung);
                            azimutDifferenz2 += fAzimut;
                            var sinus2 = System.Math.Sin(azimutDifferenz2);
                            var cosinus2 = System.Math.Cos(azimutDifferenz2);
                            var xDifferenz2 = entfernung*sinus2;
                            var yDifferenz2 = entfernung*cosinus2;
                            objekt.Hilfslinien[i].Second = new Koordinaten(drehpunktX + xDifferenz2,
                                drehpunktY + yDifferenz2, 0.0);
                        }
                    }
                    pictureBoxDraw.Invalidate();
                }
                    break;
            }
        }

        #endregion Objektdrehung

        #region Objektteildrehung

        /// <summary>
        /// Turns one object part. A passed part is used as is. Otherwise, exactly one of the
        /// selected parts must contain selected points. Every failure, including the exceptions
        /// thrown here, is reported through an alert.
        /// </summary>
        private void ObjektteilDrehen(BplObjekt.Objektteil bplObjektteil)
        {
            try
            {
                BplObjekt.Objektteil[] bplObjektteile;
                if (bplObjektteil != null)
                    bplObjektteile = new BplObjekt.Objektteil[] { bplObjektteil };
                else if ((bplObjektteile = ErmittleSelektierteObjektteile(true)) != null)
                {
                    // Only parts that have at least one selected point are kept from the
                    // selection.
                    var bplObjektteilliste = new List<BplObjekt.Objektteil>();
                    foreach (var objektteil in bplObjektteile)
                        if (objektteil.ObjektpunkteSelected != null && objektteil.ObjektpunkteSelected.Length != 0)
                            bplObjektteilliste.Add(objektteil);
                    // Zero or several parts with selected points throw, and the catch below turns
                    // this into a message.
                    if (bplObjektteilliste.Count == 0)
                        throw new Exception("Es sind keine Objektteile oder keine Objektpunkte ausgewählt.");
                    else if (bplObjektteilliste.Count > 1)
                        throw new Exception("Es sind mehrere Objektpunkte ausgewählt, die zu verschiedenen Objektteilen gehören.");
                    bplObjektteil = bplObjektteilliste[0];
                }
                else
                    return;

                var bplObjektpunkte = bplObjektteil.ObjektpunkteSelected;
                if (bplObjektpunkte.Length != 0)
                {
                    var Azimut = 0.0;
                    var bplObjektpunkt = bplObjektpunkte[0];
                    // If the pivot has neither a next nor a previous point in its part, nothing
                    // happens and no message is shown.
                    var bplObjektpunktNext = bplObjektteil.ObjektpunktNext(bplObjektpunkt) ?? bplObjektteil.ObjektpunktPrev(bplObjektpunkt);
                    if (bplObjektpunktNext != null)
                    {
                        var bplKoordinatenDrehpunkt = new Koordinaten(bplObjektpunkt.X, bplObjektpunkt.Y, bplObjektpunkt.H);
                        var bplKoordinatenObjektpunktNext = new Koordinaten(bplObjektpunktNext.X, bplObjektpunktNext.Y, bplObjektpunktNext.H);
                        Azimut = bplKoordinatenDrehpunkt.Azimut(bplKoordinatenObjektpunktNext);
                        var abstand = 500.0;
                        var hilfslinienanfang = new Koordinaten(bplKoordinatenDrehpunkt.X + abstand * System.Math.Sin(Azimut + System.Math.PI), bplKoordinatenDrehpunkt.Y + abstand * System.Math.Cos(Azimut + System.Math.PI));
                        var hilfslinienende = new Koordinaten(bplKoordinatenDrehpunkt.X + abstand * System.Math.Sin(Azimut), bplKoordinatenDrehpunkt.Y + abstand * System.Math.Cos(Azimut));
                        bplObjektteil.BplObjekt.Hilfslinien.Clear();
                        bplObjektteil.BplObjekt.Hilfslinien.Add(new Pair<Koordinaten, Koordinaten>(hilfslinienanfang, hilfslinienende));

                        pictureBoxDraw.Invalidate();
                        var bplObjektkoordinaten = new BplObjektkoordinaten(bplObjektteil, bplKoordinatenDrehpunkt, bplKoordinatenObjektpunktNext);
                        var bplDlgObjektDrehen = new BplDlgObjektDrehen(bplObjektkoordinaten);
                        bplDlgObjektDrehen.RegistryEntry = m_registryEntry;
                        // The shared rotation dialog gets a title for the part case, and the same
                        // OnObjektDrehen handler is attached.
                        bplDlgObjektDrehen.Text = "Objektteil drehen";
                        bplDlgObjektDrehen.BplOnEvent += new BplEventHandler(OnObjektDrehen);
                        var hilfslinien = new List<Pair<Koordinaten, Koordinaten>>();
                        foreach (var hilfslinie in bplObjektteil.BplObjekt.Hilfslinien)
                            hilfslinien.Add(new Pair<Koordinaten, Koordinaten>(hilfslinie.First, hilfslinie.Second));
                        // Same userdata layout as in ObjektDrehen, but slot 0 holds the part,
                        // which OnObjektDrehen recognises by its cast.
                        bplDlgObjektDrehen.BplSetUserData(new object[] { bplObjektteil, bplObjektpunkt, Azimut * Bpl.RHO, bplObjektkoordinaten, hilfslinien });
                        if (bplDlgObjektDrehen.ShowDialog(this) == DialogResult.OK)
                            BplNewIndex();
                        else
                            KoordinatenRestaurieren(bplObjektteile, bplObjektkoordinaten);
                        bplObjektteile[0].BplObjekt.Hilfslinien.Clear();
                        pictureBoxDraw.Invalidate();
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the selection checks, the dialog or the restore all end up in
                // this alert.
                FormUtilities.Alert(this, ex);
            }
        }

        #endregion Objektteildrehung

        #region Objektlöschung

        /// <summary>
        /// Removes a whole object from the plan's object list. With fAsk false the confirmation is
        /// skipped; with a null object the selected one is used, and nothing happens if there is
        /// none.
        /// </summary>
        private void ObjektLöschen(BplObjekt bplObjekt,bool fAsk=true)
        {
            if (bplObjekt == null)
                if ((bplObjekt = ErmittleSelektiertesObjekt()) == null)
                    return;

            if (!fAsk || FormUtilities.Ask(this, "Wollen Sie das Objekt \"" + bplObjekt.Objektname.Text + "\" wirklich löschen?", false))
            {
                m_bplObjektListe.Remove(bplObjekt);
                BplNewIndex();
                pictureBoxDraw.Invalidate();
            }
        }

        /// <summary>
        /// Deletes the single part of an object that holds selected points, after asking for
        /// confirmation.
        /// </summary>
        private void ObjektObjektteilLöschen(BplObjekt bplObjekt)
        {
            if (bplObjekt == null)
                if ((bplObjekt = ErmittleSelektiertesObjekt()) == null)
                    return;

            int index;
            // Each part is a key mapped to its position, so a part with several selected points is
            // still counted once.
            var hashtable = new Hashtable();
            for (int i = 0; i < bplObjekt.Objektteile.Count; i++)
            {
                var bplObjektteil = bplObjekt.Objektteile[i];
                foreach (var bplObjektpunkt in bplObjektteil.Objektpunkte)
                    if (bplObjektpunkt.Selected)
                        hashtable[bplObjektteil] = i;
            }
            if (hashtable.Count == 0)
                FormUtilities.Alert(this, "Es ist kein Objektteil selektiert. Selektieren Sie zunächst genau ein Objektteil!");
            else if (hashtable.Count > 1)
                FormUtilities.Alert(this, "Es ist mehr als ein Objektteil selektiert. Deselektieren Sie zunächst die überzähligen Objektteile!");
            else
            {
                index = 0;
                // At this point the table has exactly one entry, so the loop just reads that
                // part's position.
                foreach (var obj in hashtable.Keys)
                    index = (int)hashtable[obj];
                // The position is shown counting from 1: part 0 is asked about as "Nr. 1".
                if (FormUtilities.Ask(this, "Wollen Sie das Objektteil Nr. " + (index + 1) + " des Objekts \"" + bplObjekt.Objektname.Text + "\" wirklich löschen?", false))
                {
                    bplObjekt.Objektteile.RemoveAt(index);
                    BplNewIndex();
                    pictureBoxDraw.Invalidate();
                }
            }
        }
        #endregion Objektlöschung

        #region Objektexport und -import

        /// <summary>
        /// Marks every object in the plan as selected and returns them all as an array through the
        /// out parameter.
        /// </summary>
        private void ObjektAlleSelektieren(out BplObjekt[] bplObjekte)
        {
            bplObjekte = null;
            var bplObjektliste = new List<BplObjekt>();
            foreach (BplObjekt bplObjekt in m_bplObjektListe)
            {
                bplObjekt.Selected = true;
                bplObjektliste.Add(bplObjekt);
            }
            bplObjekte = bplObjektliste.ToArray();
            pictureBoxDraw.Invalidate();

        }
        /// <summary>
        /// Exports only the objects whose Selected flag is set; an empty selection still writes a
        /// file with an empty Objekte element.
        /// </summary>
        private void ObjektSelektierteExportieren()
        {
            var bplObjektliste = new List<BplObjekt>();
            foreach (var bplObjekt in m_bplObjektListe)
                if (bplObjekt.Selected)
                    bplObjektliste.Add(bplObjekt);
            ObjekteExportieren(bplObjektliste);
        }

        private void ObjektAlleExportieren()
        {
            ObjekteExportieren(m_bplObjektListe);
        }

        /// <summary>
        /// Asks for a file name and writes the given objects as XML under Bahnplan/Objekte. Any
        /// error is shown in an alert, and the stream is closed in every case.
        /// </summary>
        private void ObjekteExportieren(List<BplObjekt> bplObjekte)
        {
            Stream stream = null;
            try
            {
                // The last used folder comes from the registry; if it is missing or no longer
                // exists, the folder of the current plan file is used.
                var verzeichnis = m_registryEntry.GetValue(c_registryName, null);
                if (!Str.IsValid(verzeichnis) || !System.IO.Directory.Exists(verzeichnis))
                    verzeichnis = System.IO.Path.GetDirectoryName(m_filename);
                var savefiledialog = new SaveFileDialog();
                savefiledialog.Filter = "Bahnplan Objekte (*.bpobj)|*.bpobj|Alle Dateien (*.txt)|*.txt";
                savefiledialog.AddExtension = true;
                savefiledialog.RestoreDirectory = true;
                savefiledialog.OverwritePrompt = true;
                savefiledialog.InitialDirectory = verzeichnis;
                // The suggested name is the plan file's base name with .bpobj, so "anlage.xml"
                // would be offered as "anlage.bpobj".
                savefiledialog.FileName = System.IO.Path.GetFileNameWithoutExtension(m_filename) + ".bpobj";
                if (savefiledialog.ShowDialog(this) != DialogResult.OK)
                    return;
                var dateiname = savefiledialog.FileName;
                // The chosen folder is stored back so the next export or import starts there.
                m_registryEntry.SetValue(c_registryName, System.IO.Path.GetDirectoryName(dateiname));
                // FileMode.Create overwrites an existing file; the dialog has already asked before
                // overwriting.
                stream = System.IO.File.Open(dateiname, FileMode.Create);
                // The writer uses the ISO-8859-1 the XML header declares; both must match for
                // non-ASCII names to read back correctly.
                TextWriter writer = new StreamWriter(stream, Encoding.GetEncoding("ISO-8859-1"));
                var xmlwriter = new SoldeVex.Utilities.XmlWriter(writer, "ISO-8859-1");
                // Each OpenTag is matched by one of the two CloseTag calls below, in reverse
                // order.
                xmlwriter.OpenTag("Bahnplan");
                xmlwriter.OpenTag("Objekte");
                foreach (var bplObjekt in bplObjekte)
                    bplObjekt.Serialize(xmlwriter);
                xmlwriter.CloseTag(); //</Objekte>
                xmlwriter.CloseTag();//</Bahnplan>
            }
            catch (Exception ex)
            {
                FormUtilities.Alert(this, ex);
            }
            finally
            {
                // Close runs even after an error or an early return; the stream is null when the
                // dialog was cancelled.
                stream?.Close();
            }
        }

        /// <summary>
        /// Reads objects from a file chosen by the user and adds them to the current plan, next to
        /// the objects already there. Errors are shown in an alert.
        /// </summary>
        private void ObjekteImportieren()
        {
            try
            {
                var verzeichnis = m_registryEntry.GetValue(c_registryName, null);
                if (!Str.IsValid(verzeichnis) || !System.IO.Directory.Exists(verzeichnis))
                    verzeichnis = System.IO.Path.GetDirectoryName(m_filename);
                var openfiledialog = new OpenFileDialog();
                openfiledialog.InitialDirectory = verzeichnis;
                openfiledialog.Filter = "Bahnplan Objekte (*.bpobj)|*.bpobj|Alle Dateien (*.txt)|*.txt";
                if (!(openfiledialog.ShowDialog(this) == DialogResult.OK))
                    return;
                var dateiname = openfiledialog.FileName;
                m_registryEntry.SetValue(c_registryName, System.IO.Path.GetDirectoryName(dateiname));
                var xmldocument = new System.Xml.XmlDocument();
                // With a null XmlResolver the document's external references, such as DTDs or
                // entities, are not loaded.
                xmldocument.XmlResolver = null;
                xmldocument.Load(dateiname);
                // A file without a Bahnplan/Objekte element adds nothing, and no message is shown.
                var xmlnode = xmldocument.SelectSingleNode("Bahnplan/Objekte");
                if (xmlnode != null)
                {
                    foreach (System.Xml.XmlNode objektknoten in xmlnode.SelectNodes("Objekt"))
                    {
                        // Each object is built with the plan's undo manager, and its text
                        // positions are set up before it joins the list.
                        BplObjekt bplObjekt = new BplObjekt(m_bplUndoManager);
                        bplObjekt.Deserialize(objektknoten);
                        bplObjekt.ErmittleTextpositionen();
                        m_bplObjektListe.Add(bplObjekt);
                    }
                    // BplNewIndex runs once after all objects have been added, not once per
                    // object.
                    BplNewIndex();
                    pictureBoxDraw.Invalidate();
                }
            }
            catch (Exception ex)
            {
                FormUtilities.Alert(this, ex);
            }
        }
        #endregion Objektexport und -import
    }
}
