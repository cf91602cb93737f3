/*
 * Implements the track-editing modes of the plan view (connect, replace, insert and swap tracks),
 * pasting from the clipboard, the search for neighbouring track points, and the file, print and
 * preview commands. Every track point links to at most one neighbour through
 * BplAnschlussgleispunkt, and the linking code keeps these links in pairs, so each side points
 * back to the other. The connect, replace and insert modes first check the current selection. They
 * then colour the tracks with Markiert and Selected and store the anchor point in
 * m_bplAnschlusspunkt. Next they open a BplDlgToolTip next to the track's centroid and record that
 * state under DevelopersAid keys. The tooltip's events come back to ToolTip_OnEvent or
 * ToolTip_OnEventErsetzen, which apply the same marking again in the order the tooltip sends.
 * Loading and recalculating rebuild the graphic index before any neighbour search, because that
 * search queries m_bplGrafischerIndex.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Xml;
using SoldeVex.Utilities;
using Reg = SoldeVex.Windows.Utilities.RegistryEntry;

namespace SoldeVex.Bahnplan
{
	public partial class UserControlBahnplan : UserControl, IExtendedChild
	{
    /// <summary>
    /// Reads the string array that BplClipboardData stored under its format and parses only its
    /// first element. Tracks found under Bahnplan/Gleise and objects found under Bahnplan/Objekte
    /// are appended to the existing lists. This method does not search for neighbours, so pasted
    /// tracks are not linked to the tracks around them here.
    /// </summary>
    private void PasteFromClipboard()
    {
      BplClipboardData clipboardData = new BplClipboardData();
      // Null when the clipboard holds nothing under this format; in that case the method does
      // nothing.
      string[] pasteData = clipboardData.Data;
      if (pasteData != null)
      {
        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, any external references in the pasted XML are not fetched while it is
        // loaded.
        xmlDoc.XmlResolver = null;
        // Malformed text makes LoadXml throw; nothing here catches it, so the exception reaches
        // the caller.
        xmlDoc.LoadXml(pasteData[0]);
        
        XmlNode gleisliste = xmlDoc.SelectSingleNode("Bahnplan/Gleise");
        if (gleisliste != null)
        {
          foreach (XmlNode xmlNode in gleisliste.SelectNodes("Gleis"))
          {
            // Each pasted track is built with the control's own undo manager.
            BplGleis bplGleis = new BplGleis(m_bplUndoManager);
            bplGleis.Deserialize(xmlNode);
            m_bplGleisliste.Add(bplGleis);
          }
        }

        // The variable gleisliste is reused here for the object node; the objects are read the
        // same way as the tracks.
        if ((gleisliste = xmlDoc.SelectSingleNode("Bahnplan/Objekte")) != null)
        {
          foreach (XmlNode xmlNode in gleisliste.SelectNodes("Objekt"))
          {
            BplObjekt bplObjekt = new BplObjekt(m_bplUndoManager);
            bplObjekt.Deserialize(xmlNode);
            m_bplObjektListe.Add(bplObjekt);
          }
        }

        // Stamps the change time so the plan counts as modified, then repaints the drawing.
        this.m_dtmChanged = DateTime.Now;
        this.pictureBoxDraw.Invalidate();
      }
    }

    /// <summary>
    /// Starts the connect mode for exactly one selected track. The track's single free point is
    /// stored under "Anschließenmodus.Gleispunkt". If the track has two or more free points, null
    /// is stored there and the message asks for two clicks instead of one.
    /// </summary>
    private void GleisAnschliessen()
    {
      BplGleis gleisZuAnschliessen = null;
      // The first selected track is kept; a second one throws at once, so the loop never finishes
      // with more than one candidate.
      foreach (BplGleis bplGleis in m_bplGleisliste)
      {
        if (bplGleis.Selected)
        {
          if (gleisZuAnschliessen == null)
            gleisZuAnschliessen = bplGleis;
          else
            throw new Exception("Für diese Funktion darf nur das anzuschließende Gleis ausgewählt sein. Überprüfen Sie die Auswahl!");
        }
      }
      if (gleisZuAnschliessen == null)
        throw new Exception("Für diese Funktion muss das anzuschließende Gleis ausgewählt sein. Überprüfen Sie die Auswahl!");


      // Im Anschließenmodus ist nur maximal ein unmarkierter Punkt (mit Anschlüssen an beiden Seiten) zu finden. Wir suchen zunächst den Punkt ohne Anschluss.
      bool fZuVieleFreisteGleispunkte = false;
      BplGleispunkt bplGleispunkt = null;
      // Example: a turnout with three points and only one free point yields that point. A straight
      // whose two ends are both free reaches the second free point, sets the flag and leaves the
      // point null.
      foreach (BplGleispunkt bplPunkt in gleisZuAnschliessen.BplGleispunkte)
      {
        if (bplPunkt.BplAnschlussgleispunkt == null)
        {
          if (bplGleispunkt == null)
            bplGleispunkt = bplPunkt;
          else
          {
            bplGleispunkt = null;
            // Es liegen zwei 'freie' Gleispunkte vor. Daher kann nicht entsprechend nach diesem Punkt gesucht werden
            fZuVieleFreisteGleispunkte = true;
            break;
          }
        }
      }
      // Only zero free points is an error; the two-free-points case goes on with a null point.
      if (bplGleispunkt == null && !fZuVieleFreisteGleispunkte)
        throw new Exception("Das anzuschließende Gleis hat keinen freien Gleispunkt, an den angeschlossen werden könnte. Überprüfen Sie die Auswahl!");


      // So weit, so gut. In den Hilfsdaten des Bahnplanes merken wir uns auch den Gleispunkt. Das wird dann bei Aufnahmeereignissen entsprechend überprüft.
      BplGleisschwerpunkt bplGleisschwerpunkt = gleisZuAnschliessen.BplGleisschwerpunkt;
      // Converts the track's centroid from plan units to drawing pixels to place the tooltip.
      PointF ptf = m_bplGraphTransform.Scaled(bplGleisschwerpunkt.X, bplGleisschwerpunkt.Y);

      string sMessage = "Sie befinden sich im Modus GLEIS ANSCHLIESSEN." + Environment.NewLine;
      if (bplGleispunkt != null)
        sMessage += "Klicken Sie auf den Gleispunkt am fixierten Gleis, an den angeschlossen werden soll!" + Environment.NewLine;
      else
        sMessage += "Klicken Sie ZUERST auf den Gleispunkt am fixierten Gleis, an den angeschlossen werden soll!" + Environment.NewLine +
          "Klicken Sie DANACH am ausgewählten Gleis auf den Gleispunkt, der angeschlossen werden soll!" + Environment.NewLine;
      sMessage += "Klicken Sie in die Grafik um den Anschließenmodus ohne Änderungen zu beenden!";

      BplDlgToolTip tooltip = new BplDlgToolTip();
      tooltip.BplRemoveButton();
      tooltip.BplOnEvent += new BplEventHandler(ToolTip_OnEvent);
      tooltip.Text = sMessage;
      // Places the tooltip 20 pixels right and 50 pixels below the centroid, adds the picture box
      // offset, then converts the position to screen coordinates.
      Point ptGleisschwerpunkt = new Point(pictureBoxDraw.Left + (int)ptf.X + 20, pictureBoxDraw.Top + (int)ptf.Y + 50);
      tooltip.StartPosition = FormStartPosition.Manual;
      tooltip.Location = pictureBoxDraw.PointToScreen(ptGleisschwerpunkt);
      tooltip.Show(this);

      // Stores the tooltip and the point (possibly null) under these keys so that later click
      // handling can find the running mode.
      DevelopersAid["Anschließenmodus"] = tooltip;
      DevelopersAid["Anschließenmodus.Gleispunkt"] = bplGleispunkt;
    }

    /// <summary>
    /// Starts the replace mode. Exactly one track must be selected, and it must have exactly two
    /// connected neighbours. Both neighbours are stored in gleisEntfernen, and each one's Tag holds
    /// its own point that touches the replaced track. The replaced track is unmarked, unselected
    /// and flagged KwVermerk. The first neighbour is marked and gives m_bplAnschlusspunkt; the
    /// second neighbour is selected.
    /// </summary>
    private void GleisErsetzen()
    {
      BplGleis gleisZuErsetzen = null;
      foreach (BplGleis bplGleis in m_bplGleisliste)
      {
        if (bplGleis.Selected)
        {
          if (gleisZuErsetzen == null)
            gleisZuErsetzen = bplGleis;
          else
            throw new Exception("Für diese Funktion darf nur das zu ersetzende Gleis ausgewählt sein. Überprüfen Sie die Auswahl!");
        }
      }
      if (gleisZuErsetzen == null)
        throw new Exception("Für diese Funktion muss das zu ersetzende Gleis ausgewählt sein. Überprüfen Sie die Auswahl!");


      int n = 0;
      BplGleis[] gleisEntfernen = new BplGleis[2];
      // n counts every connected point, but only the first two are kept. Example: a straight
      // connected at both ends gives n = 2 and passes. A turnout connected on three sides gives n
      // = 3 and throws.
      foreach (BplGleispunkt bplGleispunkt in gleisZuErsetzen.BplGleispunkte)
      {
        if (bplGleispunkt.BplAnschlussgleispunkt != null)
        {
          if (n < 2)
          {
            gleisEntfernen[n] = bplGleispunkt.BplAnschlussgleispunkt.BplGleis;
            // The neighbour's touching point is kept in Tag. It is read back below and again in
            // ToolTip_OnEventErsetzen when the order is swapped.
            gleisEntfernen[n].Tag = bplGleispunkt.BplAnschlussgleispunkt;
          }
          n++;
        }
      }
      if (n != 2)
        throw new Exception("Das zu ersetzende Gleis muss genau zwei Anschlussgleise aufweisen. Überprüfen Sie die Auswahl! Benutzen Sie ggf. die Funktion \"Anschließen\", nachdem Sie das Gleis gelöscht und ersetzt haben!");

      // Clears both flags on the replaced track in one chained assignment.
      gleisZuErsetzen.Selected = gleisZuErsetzen.Markiert = false;
      gleisZuErsetzen.KwVermerk = true;
      // Keeps the track flagged KwVermerk so later steps of the mode can find it.
      this.DevelopersAid["Ersetzenmodus.KwVermerk"] = gleisZuErsetzen;
      gleisEntfernen[0].Markiert = true;
      gleisEntfernen[1].Selected = true;
      m_bplAnschlusspunkt = gleisEntfernen[0].Tag as BplGleispunkt;
      pictureBoxDraw.Invalidate();

      // So weit, so gut. In den Hilfsdaten des Bahnplanes merken wir uns auch den Gleispunkt. Das wird dann bei Aufnahmeereignissen entsprechend überprüft.
      BplGleisschwerpunkt bplGleisschwerpunkt = gleisZuErsetzen.BplGleisschwerpunkt;
      PointF ptf = m_bplGraphTransform.Scaled(bplGleisschwerpunkt.X, bplGleisschwerpunkt.Y);

      string sMessage = "Sie befinden sich im Modus GLEIS ERSETZEN." + Environment.NewLine +
        "Das rot markierte Gleis bleibt an seiner Position, das graue wird gelöscht. Tauschen Sie daher ggf. den Anschluss!" + Environment.NewLine +
        "Legen Sie zunächst in der Gleisliste den Punkt fest, an den das abgetrennte Gleisstück" + Environment.NewLine +
        "angeschlossen werden soll! Drücken Sie dazu gleichzeitig die Taste \"Steuerung\" (Strg, Ctrl)!" + Environment.NewLine +
        "Doppelklicken Sie danach in der Gleisliste auf einen Anschlusspunkt!" + Environment.NewLine +
        "Das neue Gleis wird entsprechend der Farben mit den Gleisen verbunden." + Environment.NewLine +
        "Klicken Sie bei gedrückter linker Maustaste auf diesen Text um das Dialogfeld zu verschieben!" + Environment.NewLine +
        "Klicken Sie in die Grafik um den Einfügemodus ohne Änderungen zu beenden!";
      Point ptGleisschwerpunkt = new Point(pictureBoxDraw.Left + (int)ptf.X + 20, pictureBoxDraw.Top + (int)ptf.Y + 50);

      // The tooltip receives the neighbour pair. ToolTip_OnEventErsetzen casts e.Value back to
      // BplGleis[] and reads indices 0 and 1, so the array must stay two long.
      BplDlgToolTip tooltip = new BplDlgToolTip { BplGleisreihenfolge = gleisEntfernen, Text = sMessage, StartPosition = FormStartPosition.Manual, Location = pictureBoxDraw.PointToScreen(ptGleisschwerpunkt) };
      tooltip.BplOnEvent += new BplEventHandler(ToolTip_OnEventErsetzen);
      tooltip.Show(this);
      DevelopersAid["Ersetzenmodus"] = tooltip;
    }

    /// <summary>
    /// Starts the insert mode. Exactly two tracks must be selected, and they must be linked to each
    /// other by a mutual pair of points. The first track is marked, the second is selected, and the
    /// shared point on the first track becomes m_bplAnschlusspunkt.
    /// </summary>
    private void GleisEinfuegen()
    {
      BplGleis gleis0 = null, gleis1 = null;
      foreach (BplGleis bplGleis in m_bplGleisliste)
      {
        if (bplGleis.Selected)
        {
          if (gleis0 == null)
            gleis0 = bplGleis;
          else if (gleis1 == null)
            gleis1 = bplGleis;
          else
            throw new Exception("Für diese Funktion dürfen nur zwei Gleise ausgewählt sein. Diese müssen aneinanderstoßen.");
        }
      }
      if (gleis0 == null || gleis1 == null)
        throw new Exception("Für diese Funktion müssen genau zwei Gleise ausgewählt sein, die aneinanderstoßen.");
      BplGleis[] gleisNachEinfuegen = new BplGleis[2];
      // Nun ist der einzufügende Punkt zu finden. Nur maximal einer wird sich als Überlappung finden lassen.
      BplGleispunkt bplGleispunkt = null;
      foreach (BplGleispunkt bplGleispunkt0 in gleis0.BplGleispunkte)
      {
        // A match needs the links in both directions; a point that only lies nearby without a
        // mutual link does not count.
        foreach (BplGleispunkt bplGleispunkt1 in gleis1.BplGleispunkte)
        if (bplGleispunkt0.BplAnschlussgleispunkt == bplGleispunkt1 && bplGleispunkt1.BplAnschlussgleispunkt == bplGleispunkt0)
        {
          bplGleispunkt = bplGleispunkt0;
          // Marks the track of the matching point from gleis0 and selects the track of the
          // matching point from gleis1.
          bplGleispunkt.BplGleis.Markiert = true;
          bplGleispunkt.BplGleis.Selected = false;
          bplGleispunkt1.BplGleis.Markiert = false;
          bplGleispunkt1.BplGleis.Selected = true;
          gleisNachEinfuegen[0] = gleis0;
          gleisNachEinfuegen[1] = gleis1;
          // This break leaves only the inner loop; the outer loop goes on over the remaining
          // points of gleis0.
          break;
        }
      }
      // No mutual link means the two selected tracks do not touch, and the mode is refused.
      if (bplGleispunkt == null)
        throw new Exception("Es wurden zwei Gleise gefunden, die aber nicht miteinander verbunden sind.");

      // So weit, so gut. In den Hilfsdaten des Bahnplanes merken wir uns auch den Gleispunkt. Das wird dann bei Aufnahmeereignissen entsprechend überprüft.
      m_bplAnschlusspunkt = bplGleispunkt;
      BplGleisschwerpunkt bplGleisschwerpunkt = bplGleispunkt.BplGleis.BplGleisschwerpunkt;
      PointF ptf = m_bplGraphTransform.Scaled(bplGleisschwerpunkt.X, bplGleisschwerpunkt.Y);

      string sMessage = "Sie befinden sich im Modus GLEIS EINFÜGEN." + Environment.NewLine +
        "Das rot markierte Gleis bleibt an seiner Position. Tauschen Sie daher ggf. den Anschluss!" + Environment.NewLine +
        "Legen Sie zunächst in der Gleisliste den Punkt fest, an den das abgetrennte Gleisstück" + Environment.NewLine +
        "angeschlossen werden soll! Drücken Sie dazu gleichzeitig die Taste \"Steuerung\" (Strg, Ctrl)!" + Environment.NewLine +
        "Doppelklicken Sie danach in der Gleisliste auf einen Anschlusspunkt!" + Environment.NewLine +
        "Das neue Gleis wird entsprechend der Farben mit den Gleisen verbunden." + Environment.NewLine +
        "Klicken Sie bei gedrückter linker Maustaste auf diesen Text um das Dialogfeld zu verschieben!" + Environment.NewLine +
        "Klicken Sie in die Grafik um den Einfügemodus ohne Änderungen zu beenden!";
      Point ptGleisschwerpunkt = new Point(pictureBoxDraw.Left + (int)ptf.X + 20, pictureBoxDraw.Top + (int)ptf.Y + 50);

      // The pair is passed in selection-list order; ToolTip_OnEvent repeats the marking in
      // whatever order the tooltip sends back.
      BplDlgToolTip tooltip = new BplDlgToolTip {BplGleisreihenfolge = gleisNachEinfuegen,  Text = sMessage, StartPosition = FormStartPosition.Manual, Location = pictureBoxDraw.PointToScreen(ptGleisschwerpunkt) };
      tooltip.BplOnEvent += new BplEventHandler(ToolTip_OnEvent);
      tooltip.Show(this);
      DevelopersAid["Einfügemodus"] = tooltip;
      pictureBoxDraw.Invalidate();
    }

    /// <summary>
    /// Swaps the order of two connected two-point tracks along a line. Trace with A–g0–g1–B: pt1 is
    /// g0's point at the joint and pt2 is g1's point there. anz1 and anz2 are the far ends; hptanl2
    /// is A's point and hptanl1 is B's point. All links at these points are cleared. GleisAnfuegen
    /// is then called with (B's point, pt1) and (A's point, pt2). Finally anz1 and anz2 are linked
    /// if they now coincide.
    /// </summary>
    private void GleisAustauschen()
    {
      BplGleis gleis0 = null, gleis1 = null;
      foreach (BplGleis bplGleis in m_bplGleisliste)
      {
        if (bplGleis.Selected)
        {
          if (gleis0 == null)
            gleis0 = bplGleis;
          else if (gleis1 == null)
            gleis1 = bplGleis;
          else
            throw new Exception("Für diese Aktion dürfen nur zwei Gleise ausgewählt sein.");
        }
      }
      if (gleis0 == null || gleis1 == null)
        throw new Exception("Für diese Aktion müssen genau zwei Gleise ausgewählt sein, die aneinanderstoßen.");

      // Only two-point tracks pass, so indices 0 and 1 below are always the two ends.
      if (gleis0.BplGleispunkte.Length != 2 || gleis1.BplGleispunkte.Length != 2)
        throw new Exception("Es können nur Gleise ausgetauscht werden, die zwei Gleispunkte haben (Geraden, Kurven).");

      // Both ends of each track must have KeinEndpunkt set; a track with an end point is refused.
      if (!gleis0.BplGleispunkte[0].KeinEndpunkt || !gleis0.BplGleispunkte[1].KeinEndpunkt)
        throw new Exception("Das Gleis \"" + gleis0.ToString() + "\" hat einen Endpunkt, an den nicht angeschlossen werden kann.");
      if (!gleis1.BplGleispunkte[0].KeinEndpunkt || !gleis1.BplGleispunkte[1].KeinEndpunkt)
        throw new Exception("Das Gleis \"" + gleis1.ToString() + "\" hat einen Endpunkt, an den nicht angeschlossen werden kann.");

      BplGleispunkt pt1 = null;
      foreach (BplGleispunkt bplGleispunkt0 in gleis0.BplGleispunkte)
      {
        foreach (BplGleispunkt bplGleispunkt1 in gleis1.BplGleispunkte)
        {
          // Looks for the mutual link at the joint; if none exists, pt1 stays null and the swap is
          // refused.
          if (bplGleispunkt0.BplAnschlussgleispunkt == bplGleispunkt1 && bplGleispunkt1.BplAnschlussgleispunkt == bplGleispunkt0)
          {
            pt1 = bplGleispunkt0;
            break;
          }
        }
      }
      if (pt1 == null)
        throw new Exception("Es wurden zwei Gleise gefunden, die aber nicht miteinander verbunden sind. Lassen Sie sich die Gleislücken anzeigen!");

      BplGleispunkt pt2 = pt1.BplAnschlussgleispunkt;

      // Nunmehr wird folgendes getan:
      // Merken des Anschlusspunktnummern (0 = Start, 1 = Ende)
      // Merken der anzuschließenden Punkten
      // Abkoppeln der anzuschließenden Punkten von den bisherigen Anschlusspunkten (Löschen der BplAnschluss.... Links)
      // Anschließen der Teilgleisgänge an die festgelegten Anschlusspunkte
      // Abkoppeln der Hauptgleisanschlußpunkte (Löschen der BplAnschluss.... Links)
      // Anschließen der Hauptgleisgänge an die alten Anschlüsse der Teilgleise
      int ptanl1nr = pt1.Punktnummer; // 0 = Start, 1 = Ende
      int ptanl2nr = pt2.Punktnummer; // 0 = Start, 1 = Ende
      // anz1 and anz2 are the far ends of the pair (index 1 when the shared point is 0, and the
      // other way round). A far end at the end of a line has no neighbour.
      BplGleispunkt anz1 = gleis0.BplGleispunkte[ptanl1nr == 0 ? 1 : 0];
      // Unlinks the outer neighbour from anz1's side. anz1 still points to it, so it can be read
      // at the lines below.
      if (anz1.BplAnschlussgleispunkt != null)
        anz1.BplAnschlussgleispunkt.BplAnschlussgleispunkt = null;
      BplGleispunkt anz2 = gleis1.BplGleispunkte[ptanl2nr == 0 ? 1 : 0];
      if (anz2.BplAnschlussgleispunkt != null)
        anz2.BplAnschlussgleispunkt.BplAnschlussgleispunkt = null;
      // The outer neighbours are read before anz1 and anz2 are cleared. Reading them after the
      // clearing lines would always give null.
      BplGleispunkt hptanl1 = anz2.BplAnschlussgleispunkt;
      BplGleispunkt hptanl2 = anz1.BplAnschlussgleispunkt;
      pt1.BplAnschlussgleispunkt = null;
      anz1.BplAnschlussgleispunkt = null;
      if (hptanl1 != null)
      {
        hptanl1.BplAnschlussgleispunkt = null;
        // Called only after hptanl1 and pt1 have no links left.
        GleisAnfuegen(hptanl1, pt1);
      }
      pt2.BplAnschlussgleispunkt = null;
      anz2.BplAnschlussgleispunkt = null;
      if (hptanl2 != null)
      {
        hptanl2.BplAnschlussgleispunkt = null;
        GleisAnfuegen(hptanl2, pt2);
      }
      // A track without an outer neighbour is laid on by its far end to the far end of the other.
      if (hptanl1 == null)
        GleisAnfuegen(anz2, anz1);
      else if (hptanl2 == null)
        GleisAnfuegen(anz1, anz2);
      // Rounds the distance between the former far ends to four decimals. If they now lie on the
      // same spot, they become the new mutual joint. For example, a distance of 0.00004 rounds to
      // 0 and is linked, while 0.0001 is not.
      double dbDist = System.Math.Round(anz1.Entfernung(anz2), 4);
      if (dbDist == 0.0)
      {
        anz1.BplAnschlussgleispunkt = anz2;
        anz2.BplAnschlussgleispunkt = anz1;
      }

      // Clears any pending anchor point, so no mode target is left over after the swap.
      m_bplAnschlusspunkt = null;
    }

    /// <summary>
    /// Handles the replace tooltip's event. Whichever neighbour comes first in e.Value is marked
    /// and gives the anchor point from its Tag. The second neighbour is selected. Swapping the
    /// array therefore swaps which track keeps its position.
    /// </summary>
    private void ToolTip_OnEventErsetzen(object sender, BplEventArgs e)
    {
      BplGleis[] gleisEntfernen = e.Value as BplGleis[];
      BplGleis gleis0 = gleisEntfernen[0];
      BplGleis gleis1 = gleisEntfernen[1];

      gleis0.Markiert = true;
      gleis0.Selected = false;
      gleis1.Markiert = false;
      gleis1.Selected = true;
      m_bplAnschlusspunkt = gleis0.Tag as BplGleispunkt;

      pictureBoxDraw.Invalidate();
    }

    /// <summary>
    /// Handles the insert and connect tooltips. It marks the first track and selects the second,
    /// then searches again for their mutual joint, which becomes m_bplAnschlusspunkt. If the two
    /// tracks share no mutual link, the anchor point becomes null.
    /// </summary>
    private void ToolTip_OnEvent(object sender, BplEventArgs e)
    {
      BplGleis[] gleisNachEinfuegen = e.Value as BplGleis[];
      BplGleis gleis0 = gleisNachEinfuegen[0];
      BplGleis gleis1 = gleisNachEinfuegen[1];

      // Nun ist der einzufügende Punkt zu finden. Nur maximal einer wird sich als Überlappung finden lassen.
      gleis0.Markiert = true;
      gleis0.Selected = false;
      gleis1.Markiert = false;
      gleis1.Selected = true;
      BplGleispunkt bplGleispunkt = null;
      // Inside the match, the marking only repeats what the four lines above have already set.
      foreach (BplGleispunkt bplGleispunkt0 in gleis0.BplGleispunkte)
      {
        foreach (BplGleispunkt bplGleispunkt1 in gleis1.BplGleispunkte)
        {
          if (bplGleispunkt0.BplAnschlussgleispunkt == bplGleispunkt1 && bplGleispunkt1.BplAnschlussgleispunkt == bplGleispunkt0)
          {
            bplGleispunkt = bplGleispunkt0;
            bplGleispunkt.BplGleis.Markiert = true;
            bplGleispunkt.BplGleis.Selected = false;
            bplGleispunkt1.BplGleis.Markiert = false;
            bplGleispunkt1.BplGleis.Selected = true;
            break;
          }
        }
      }
      m_bplAnschlusspunkt = bplGleispunkt;

      pictureBoxDraw.Invalidate();
    }

    /// <summary>
    /// Suche nach benachbarten Gleisen.
    /// </summary>
    /// <param name="dbRadius">Austrittsradius, innerhalb dessen der Nachbarpunkt gefunden wird</param>
    private void ErmittleAnschlussgleise(double dbRadius = 0.0001)
    {
      // Visits every point of every track. Because each link is set on both sides, the second
      // point of a new pair is no longer free when it is reached and is skipped.
      foreach (BplGleis bplGleis in m_bplGleisliste)
        foreach (BplGleispunkt bplGleispunkt in bplGleis.BplGleispunkte)
            ErmittleAnschlussgleis(bplGleispunkt, dbRadius);
    }

    /// <summary>
    /// Links a free point only when the index search within dbRadius returns exactly one hit. That
    /// hit must be a track point that is free or already points back. Two candidates within the
    /// radius count as ambiguous, and the point stays unlinked.
    /// </summary>
    private void ErmittleAnschlussgleis(BplGleispunkt bplGleispunkt, double dbRadius)
    {
      BplGleispunkt bplNachbar = default;
      if (bplGleispunkt.BplAnschlussgleispunkt == null)
      {
        var bplPunkte = m_bplGrafischerIndex.SucheNaechstenPunkt(bplGleispunkt.X, bplGleispunkt.Y, dbRadius, bplGleispunkt.BplGleis);
        if (bplPunkte != null && bplPunkte.Length == 1 && (bplNachbar = bplPunkte[0] as BplGleispunkt) != null
          && (bplNachbar.BplAnschlussgleispunkt == null || bplNachbar.BplAnschlussgleispunkt == bplGleispunkt))
        {
          bplGleispunkt.BplAnschlussgleispunkt = bplNachbar;
          bplNachbar.BplAnschlussgleispunkt = bplGleispunkt;
        }
      }
    }

    /// <summary>
    /// Prüfung auf Verbiegungen im Gleisplan.
    /// </summary>
    /// <param name="dbRadius">Austrittsradius, innerhalb dessen der Nachbarpunkt gefunden wird</param>
    /// <param name="dbRadiusToIgnore">Aus diesem Radius ist der näheste Nachbar als Fehlermeldung ins Array zu nehmen</param>
    private Pair<BplGleis, double?[]>[] ErmittleGleispunktentfernungen(double dbRadius, double dbRadiusToIgnore = 0.0001)
    {
      // For each track, builds an array with one entry per point. An entry holds the distance to
      // the single neighbouring track point found within dbRadius, but only when that distance
      // exceeds dbRadiusToIgnore; otherwise it stays null. Example with dbRadius 1: a neighbour at
      // 0.3 is recorded, while one at 0.00005 counts as joined. Tracks without any entry are left
      // out of the result.
      List<Pair<BplGleis, double?[]>> gleispunktentfernungen = new List<Pair<BplGleis, double?[]>>();
      foreach (BplGleis bplGleis in m_bplGleisliste)
      {
        int n = 0;
        Pair<BplGleis, double?[]> pair = new Pair<BplGleis, double?[]>(bplGleis, new double?[bplGleis.BplGleispunkte.Length]);
        for (int i = 0; i < bplGleis.BplGleispunkte.Length; i++)
        {
          BplGleispunkt bplGleispunkt = bplGleis.BplGleispunkte[i];
          BplPunkt[] bplPunkte;
          BplGleispunkt bplNachbar = default;
          if ((bplPunkte = m_bplGrafischerIndex.SucheNaechstenPunkt(bplGleispunkt.X, bplGleispunkt.Y, dbRadius, bplGleis)) != null 
            && bplPunkte.Length == 1 && (bplNachbar = bplPunkte[0] as BplGleispunkt)!=null)
          {
            double dbDist = BplPunkt.Distance(bplGleispunkt, bplNachbar);
            if (dbDist > dbRadiusToIgnore)
            {
              pair.Second[i] = dbDist;
              n++;
            }
          }
        }
        if (n > 0)
          gleispunktentfernungen.Add(pair);
      }

      return gleispunktentfernungen.ToArray();
    }

    /// <summary>
    ///  Alle Anschlüsse neu ermitteln und den Grafikindex aktualisieren. <seealso cref="ErmittleAnschlussgleise"/>
    /// </summary>
    private void AllesNeuBerechnen()
    {
      // The index is rebuilt before the neighbour search, because that search queries
      // m_bplGrafischerIndex.
      BplNewIndex();
      this.ErmittleAnschlussgleise(0.0001);
    }

    #region Verbindung zu den Print-Routinen
    
    /// <summary>
    /// Without a file name, control goes to FileSaveAs, which sets the name and calls back here.
    /// Returns true only when SaveDocument succeeds; only then is the change state reset.
    /// </summary>
    private bool FileSave()
		{
      if (this.m_filename == null)
        return FileSaveAs();

      bool fSuccess = false;
      Bahnplan.WaitCursorOn();
      if (SaveDocument(m_filename))
      {
        // Geometrische Daten gesichert und abgeschlossen (setzt den Änderungsstand zurück)
        BplIgnoreChanges();
        fSuccess = true;
      }
      Bahnplan.WaitCursorOff();

      return fSuccess;
		}


    /// <summary>
    ///  Fragt nach einem Dateinamen und speichert den Gleisplan
    /// </summary>
    private bool FileSaveAs()
    {
      try
      {
        SaveFileDialog saveFileDialog = new SaveFileDialog();
        saveFileDialog.Filter = FileFilter;
        saveFileDialog.AddExtension = true;
        saveFileDialog.RestoreDirectory = true;
        saveFileDialog.OverwritePrompt = true;
        // The dialog is filled with the current name only when its folder still exists.
        if (this.m_filename != null && Directory.Exists(Path.GetDirectoryName(this.m_filename)))
        {
          saveFileDialog.InitialDirectory = Path.GetDirectoryName(this.m_filename);
          saveFileDialog.FileName = Path.GetFileName(this.m_filename);
        }

        if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
        {
          this.m_filename = saveFileDialog.FileName;
          FindForm().Text = Path.GetFileName(this.m_filename);
          BplOptionen.SetRecentFilename(m_registryEntry, this.m_filename);

          // m_filename is set by now, so this call saves directly instead of asking again.
          return FileSave();
        }
      }
      catch (Exception ex)
      {
        // Errors are shown to the user and the method returns false.
        Windows.Utilities.FormUtilities.Alert(this, ex);
      }
      return false;
    }

    /// <summary>
    /// Loads a plan, announces its scale and rebuilds the index. It then links each track point to
    /// every other point found within 0.001, writing both directions. Unlike
    /// ErmittleAnschlussgleis, existing links are overwritten, and with several hits the last one
    /// wins. Selected tracks are reported through a "Selection" event. The repaint and m_dtmSaved
    /// run even when loading fails.
    /// </summary>
    private bool FileOpen(string filename)
    {
      bool fGeladen = OpenDocument(filename, m_bplUndoManager);
      if (fGeladen)
      {
        // With no subscriber, the null-conditional call does nothing.
        BplOnEvent?.Invoke(this, new BplEventArgs("Maßstabszahl", m_maßstabszahl));
        BplNewIndex();
        if (m_bplGleisliste != null)
        {
          List<BplGleis> selectedGleise = new List<BplGleis>();
          foreach (BplGleis bplGleis in m_bplGleisliste)
          {
            foreach (BplGleispunkt bplGleispunkt in bplGleis.BplGleispunkte)
            {
              var bplPunkte = m_bplGrafischerIndex.SucheNaechstenPunkt(bplGleispunkt.X, bplGleispunkt.Y, 0.001, bplGleis);
              if (bplPunkte != null)
              {
                foreach (BplPunkt naechsterPunkt in bplPunkte)
                {
                  if (naechsterPunkt != bplGleispunkt)
                  {
                    bplGleispunkt.BplAnschlussgleispunkt = naechsterPunkt as BplGleispunkt;
                    (naechsterPunkt as BplGleispunkt).BplAnschlussgleispunkt = bplGleispunkt;
                  }
                }
              }
            }
            if (bplGleis.Selected)
              selectedGleise.Add(bplGleis);
          }

          if (selectedGleise.Count > 0)
            BplOnEvent?.Invoke(this, new BplEventArgs("Selection", selectedGleise.ToArray()));
        }
      }
      pictureBoxDraw.Invalidate();
      m_dtmSaved = DateTime.Now;
      return fGeladen;
    }


    /// <summary>
    /// If no print parameters exist yet, the user is offered the setup dialog, and printing stops
    /// if there are still none afterwards. Printing runs only when the print dialog returns OK.
    /// </summary>
    private void FilePrint()
    {
      if (m_bplPrintManager == null || m_bplPrintManager.BplPrint == null)
      {
        if (Windows.Utilities.FormUtilities.OKCancel(this, "Es wurden noch keine Druckerparameter festgelegt. Richten Sie zunächst einen Drucker ein!", true))
          this.FilePrintSetup();
        if (m_bplPrintManager == null || m_bplPrintManager.BplPrint == null)
          return;
      }
      PrintDialog printDialog = new PrintDialog();
      printDialog.Document = m_bplPrintManager.BplPrint.PrintDocument;
      printDialog.UseEXDialog = true;
      if (printDialog.ShowDialog(this) == DialogResult.OK)
        printDialog.Document.Print();
      // Mono's dialog leaves its print controller on the document that the preview shares.
      printDialog.Document.PrintController = new StandardPrintController();
    }

    /// <summary>
    /// Needs a print object with margins. The margins are converted with BplPaperSize.MM2Inch100th
    /// and truncated by the int cast. For the time of the preview, the system default printer is
    /// switched to the configured one.
    /// </summary>
    private void FilePrintPreview()
    {
      BplPrint bplPrint = m_bplPrintManager?.BplPrint;
      if (bplPrint == null || bplPrint.Margins == null)
      {
        Windows.Utilities.FormUtilities.Alert(this, "Es wurden noch keine Druckerparameter festgelegt. Richten Sie zunächst einen Drucker ein!");
        return; 
      }

      PrintPreviewDialog printPreviewDialog = new PrintPreviewDialog();
      printPreviewDialog.Document = m_bplPrintManager.BplPrint.PrintDocument;
      string printerName = null;

      printPreviewDialog.Document.DefaultPageSettings.Margins = new Margins((int)(bplPrint.Margins.Left * BplPaperSize.MM2Inch100th), (int)(bplPrint.Margins.Right * BplPaperSize.MM2Inch100th), (int)(bplPrint.Margins.Top * BplPaperSize.MM2Inch100th), (int)(bplPrint.Margins.Bottom * BplPaperSize.MM2Inch100th));
      if (bplPrint != null)
      {
        // The default is switched only when the current default is known and differs from the
        // configured printer.
        printerName = PrintUtilities.BplGetDefaultPrinter();
        if (printerName != null && printerName != bplPrint.PrinterName)
          PrintUtilities.BplSetDefaultPrinter(bplPrint.PrinterName);
      }

      try
      {
        printPreviewDialog.Load += new System.EventHandler(PrintPreviewDialog_Load);
        printPreviewDialog.FormClosed += new System.Windows.Forms.FormClosedEventHandler(PrintPreviewDialog_FormClosed);

        printPreviewDialog.ShowDialog(this);
        // Mono's preview leaves its print controller on the document that printing shares.
        printPreviewDialog.Document.PrintController = new StandardPrintController();
      }
      finally
      {
        // Restores the previous default printer even if the dialog throws, then disposes of the
        // dialog.
        if (printerName != null && printerName != bplPrint.PrinterName)
          PrintUtilities.BplSetDefaultPrinter(printerName);
        printPreviewDialog.Dispose();
      }
    }

    /// <summary>
    /// Saves the preview window bounds as "x,y,width,height" under a key that ends in L for
    /// landscape or P for portrait, so each orientation keeps its own size.
    /// </summary>
    private void PrintPreviewDialog_FormClosed(object sender, FormClosedEventArgs e)
    {
      string registryValueSetName = @"Print\Preview\Bounds\" + (m_bplPrintManager.BplPrint.PrintDocument.DefaultPageSettings.Landscape ? "L" : "P");
      Rectangle rectangle = (sender as PrintPreviewDialog).DesktopBounds;
      m_registryEntry.SetValue(registryValueSetName, string.Format("{0},{1},{2},{3}", rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height));
    }

    private void PrintPreviewDialog_Load(object sender, System.EventArgs e)
    {
      PageSettings pageSettings = m_bplPrintManager.BplPrint.PrintDocument.DefaultPageSettings;
      string registryValueSetName = @"Print\Preview\Bounds\" + (pageSettings.Landscape ? "L" : "P");

      // These defaults apply when no value is stored or when the stored text does not split into
      // exactly four parts. A part that is not numeric makes int.Parse throw.
      int left = 20, top = 20, width = 400, height = 600;
      string bounds = m_registryEntry.GetValue(registryValueSetName, (string)null);
      if (Str.IsValid(bounds))
      {
        string[] boundsArray = bounds.Split(new char[] { ',' });
        if (boundsArray.Length == 4)
        {
          left = int.Parse(boundsArray[0]);
          top = int.Parse(boundsArray[1]);
          width = int.Parse(boundsArray[2]);
          height = int.Parse(boundsArray[3]);
        }
      }
      (sender as PrintPreviewDialog).SetDesktopBounds(left, top, width, height);
      (sender as Form).Icon = FindForm().Icon;
    }

    // 2. Dialogefeld zur Abfrage von Papierformat und Ausrichtung
    private void FilePrintSetup()
    {
      // Copies the current print settings into the page-setup dialog and copies them back only on
      // OK. The plan counts as changed only when the dialog reports changes. The dialog's requests
      // are answered by BplDlgDrucken_OnEvent.
      try
      {
        BplDlgPrintSeiteEinrichten frmPageSetup = new BplDlgPrintSeiteEinrichten(m_bplPrintManager);
        frmPageSetup.BplOnEvent += new BplEventHandler(BplDlgDrucken_OnEvent);
        frmPageSetup.BplPrint = m_bplPrintManager.BplPrint;
        frmPageSetup.BplAutoPreview = m_fPageSetupAutoPreview;
        frmPageSetup.BplMagnifier = m_fPageSetupLupe;
        frmPageSetup.BplMagnifierValue = m_iPageSetupLupeWert;
        frmPageSetup.BplRunden = m_dbPageSetupRunden;
        if (frmPageSetup.ShowDialog(this) == DialogResult.OK)
        {
          m_bplPrintManager.BplPrint = frmPageSetup.BplPrint;
          m_fPageSetupAutoPreview = frmPageSetup.BplAutoPreview;
          m_fPageSetupLupe = frmPageSetup.BplMagnifier;
          m_iPageSetupLupeWert = frmPageSetup.BplMagnifierValue;
          m_dbPageSetupRunden = frmPageSetup.BplRunden;
          if (frmPageSetup.BplChanges)
            this.m_dtmChanged = DateTime.Now;
        }
      }
      catch (Exception ex)
      {
        Windows.Utilities.FormUtilities.Alert(this, ex);
      }
    }

    /// <summary>
    /// Returns null and fills errorMessage instead of throwing, so the "Bitmap" request can pass
    /// the error back through the event.
    /// </summary>
    private System.Drawing.Image GetPrinterBitmap(BplPrint bplPrint, out string errorMessage)
    {
      errorMessage = null;
      try
      {
        if (m_bplPrintManager == null)
          throw new Exception("Interner Fehler: Der Print Manager ist nicht definiert.");

        return m_bplPrintManager.PrintToBitmap(bplPrint);
      }
      catch (Exception ex)
      {
        errorMessage = ex.Message;
      }
      return null;
    }

    // Reagiert auf Mitteilungen per BplEventHandler von bplDlgDrucken. Letzteres ist das 2. Dialogfeld zur Druckausgabe.
    private void BplDlgDrucken_OnEvent(object sender, BplEventArgs e)
    {
      // Answers the dialog's requests through e.Response, chosen by Kennung. "Ansicht" returns the
      // centre and the scale number as a two-element array. Unknown keys are ignored.
      switch (e.Kennung)
      {
        case "Center":
          e.Response = m_bplGraphTransform.Center;
          break;
        case "Ansicht":
          e.Response = new object[] { m_bplGraphTransform.Center, m_bplGraphTransform.ScaleNumber };
          break;
        case "Bitmap":
          string message;
          e.Response = GetPrinterBitmap(e.Value as BplPrint, out message);
          e.ErrorMessage = message;
          break;
        case "Message":
          Windows.Utilities.FormUtilities.Alert(this, e.Value as string);
          break;
      }
    }

    // Zeichnet für den Print Manager den Gleisplan in den Seitenbereich samt Fußzeile.
    private void PrintManager_OnEvent(object sender, BplEventArgs e)
    {
      switch (e.Kennung)
      {
        case "Draw":
          object[] args = e.Value as object[];
          // Object[] = { Graphics, BplGraphTransform, Rectangle, BplOptionen }
          BplGraphTransform graphTransform = args[1] as BplGraphTransform;
          System.Drawing.Graphics g = args[0] as System.Drawing.Graphics;
          System.Drawing.Rectangle rectangle = (Rectangle)args[2];
          g.SetClip(rectangle);
          BplDraw(g, graphTransform, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height, args[3] as BplOptionen);

          Font font = new Font(FontFamily.GenericSansSerif, 6, FontStyle.Regular);
          float bottom = (float)(rectangle.Bottom + 10);
          // Without this wider clip, the footer lying below the rectangle would be cut away.
          g.SetClip(new System.Drawing.RectangleF((float)rectangle.X, (float)rectangle.Y, (float)rectangle.Width, (float)rectangle.Height + 20));
          g.DrawString("© 1995-2023 gleisplaner.example", font, Brushes.Black, (float)rectangle.X, bottom, BplGrafik.SfmtLeft);
          g.DrawString(m_filename, font, Brushes.Black, (float)rectangle.Right, bottom, BplGrafik.SfmtRight);
          font.Dispose();
          break;
      }
    }

    /// <summary>
    /// Rückmeldungen von BplPrint. Zurzeit nicht verwendet.
    /// </summary>
    private void BplPrint_OnEvent(object sender, BplEventArgs e)
    {
      switch (e.Kennung)
      {
        case "":
          break;
      }
    }
    #endregion

    #region Interner Modus "Auswählbare Gleisplanobjekt"
    /// <summary>
    /// Nicht auswählbare Kandidaten werden definiert (Editor).
    /// </summary>
    private void AuswaehlbareObjektarten(Pair<string, bool>[] pairsOfAuswaehlbareObjektarten)
		{
      // Clears the table, then stores an entry for each type whose flag is false. A null list
      // therefore leaves every type selectable.
      this.m_hashtableNichtAuswaehlbareObjektarten.Clear();
      if (pairsOfAuswaehlbareObjektarten != null)
      {
        foreach (Pair<string, bool> pair in pairsOfAuswaehlbareObjektarten)
        {
          if (!pair.Second)
            m_hashtableNichtAuswaehlbareObjektarten[BplObjektartname.GetArt(pair.First)] = 1;
        }
      }
    }

    private Pair<string, bool>[] AuswaehlbareObjektartenliste()
    {
      string[] objektenArten = BplObjektartname.GetNamensliste();
      List<Pair<string, bool>> pairsOfAuswaehlbareObjektarten = new List<Pair<string, bool>>();
      foreach (string name in objektenArten)
        pairsOfAuswaehlbareObjektarten.Add(new Pair<string, bool>(name, m_hashtableNichtAuswaehlbareObjektarten[BplObjektartname.GetArt(name)] == null));
      return pairsOfAuswaehlbareObjektarten.ToArray();
    }

    /// <summary>
    /// Builds the current list, shows it in the dialog, and applies the result only on OK.
    /// </summary>
    private void AuswaehlbareObjektartenFestlegen()
    {
      try
      {
        Pair<string, bool>[]pairsOfAuswaehlbareObjektarten = AuswaehlbareObjektartenliste();
        BplDlgAuswaehlbareObjektarten bplDlg = new BplDlgAuswaehlbareObjektarten(pairsOfAuswaehlbareObjektarten);

        if (bplDlg.ShowDialog(this) == DialogResult.OK)
          AuswaehlbareObjektarten(bplDlg.BplResult());
      }
      catch (Exception ex)
      {
        Windows.Utilities.FormUtilities.Alert(this, ex);
      }
    }
    #endregion

    public void BplUpdateWindows()
    {
      try
      {
        // The view scale is the screen resolution divided by the scale number; for example, a
        // resolution of 100 with a scale number of 50 gives 2.
        m_bplGraphTransform.Scale = Bpl.ScreenResolution / m_maßstabszahl;
        m_fDrawGraphIndex = this.BahnplanData.ShowGrafischerIndex;
        BplMenuRequest("Ansicht/Teileliste", m_fShowTeileliste);
        BplMenuRequest("Ansicht/Gleislängen", m_fDrawLaengen);
        this.BplNewIndex();
      }
      catch (Exception ex)
      {
        Windows.Utilities.FormUtilities.Alert(this, ex);
      }
    }

    /// <summary>
    /// Nur für Prüfalgorithmusunterstützung
    /// </summary>
    private BplGleispunkt SucheStartpunkt()
    {
      // Returns the point of the first track that equals the start point in X, Y and H with exact
      // floating-point equality and no tolerance. Returns null when the list is empty or no point
      // matches.
      if (m_bplGleisliste.Count > 0)
      {
        double x = m_bplStartpunkt.X;
        double y = m_bplStartpunkt.Y;
        double h = m_bplStartpunkt.H;

        BplGleis firstGleis = m_bplGleisliste[0];
        BplGleispunkt[] gleispunkte = firstGleis.BplGleispunkte;
        for (int i = 0; i < gleispunkte.Length; i++)
        {
          BplGleispunkt gleispunkt =gleispunkte[i];
          if (gleispunkt.X == x && gleispunkt.Y == y && gleispunkt.H == h)
            return gleispunkt;
        }
      }
      return null;
    }
  }
}
