namespace SoldeVex.Bahnplan
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using static SoldeVex.Mathematics.Coordinates;
    using SoldeVex.Utilities;
    using SoldeVex.Windows.Utilities;

    /// <summary>
    /// Realisierung eines UserControl für die Bedienung des SoldeVex-Bahnplans.
    /// </summary>
    public partial class UserControlBahnplan : System.Windows.Forms.UserControl, SoldeVex.Utilities.IExtendedChild
    {
        /// <summary>
        /// Verschiebt ein ganzes Gleismodell.
        /// </summary>
        private void GleisbildVerschieben()
        {
            try
            {
                BplDlgGleisbildVerschieben dlg = new BplDlgGleisbildVerschieben();
                ((SoldeVex.Utilities.IExtendedChild)dlg).RegistryEntry = this.m_registryEntry;
                dlg.BplOnEvent += new BplEventHandler(OnGleisbildVerschieben);
                m_koordGleisbildCenter = new Koordinaten(0, 0, 0); // Wie verschoben wird, soll das Event handeln
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    Koordinaten bplResult = dlg.BplResult;
                    double x = bplResult.X;
                    double y = bplResult.Y;
                    double h = bplResult.H;
                    // The offset is applied to every track in the list, not only to selected ones.
                    foreach (BplGleis bplGleis in this.m_bplGleisliste)
                        bplGleis.Verschieben(x, y, h);
                    // The index is rebuilt after the coordinates change.
                    BplNewIndex();
                }
                this.pictureBoxDraw.Invalidate();
            }
            finally
            {
                // Resetting to null makes later dialog events ignore the offset fields. It also
                // means a value from the last dialog never carries over.
                m_koordGleisbildCenter = null;
            }
        }

		/// <summary>
		/// Wird durch den Dialog <see cref="BplDlgGleisbildVerschieben"/> gesetzt.
		/// Die Belegung von e.Value ist immer decimal, in cm.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnGleisbildVerschieben(object sender, BplEventArgs e)
        {
            switch (e.Kennung)
            {
                case "X":
                    if (this.m_koordGleisbildCenter != null)
                        this.m_koordGleisbildCenter.X = (double)(decimal)e.Value / 100;
                    break;
                case "Y":
                    if (this.m_koordGleisbildCenter != null)
						this.m_koordGleisbildCenter.Y = (double)(decimal)e.Value / 100;
					break;
			}
			this.pictureBoxDraw.Invalidate();
		}

		/// <summary>
		/// Dreht ein ganzes Gleismodell.
		/// </summary>
        private void GleisbildDrehen()
        {
            try
            {
                List<BplGleis> selectedgleise = new List<BplGleis>();
                foreach (BplGleis bplGleis in this.m_bplGleisliste)
                    if (bplGleis.Selected) selectedgleise.Add(bplGleis);
                if (selectedgleise.Count == 1)
                {
                    BplGleis bplGleis = selectedgleise[0];
                    // The first point of the only selected track is the pivot. The track must have
                    // at least one point.
                    BplGleispunkt bplGleispunkt = bplGleis.BplGleispunkte[0];
                    this.m_gleisbildDrehenParameter = new Hybridkoordinaten(new Koordinaten(bplGleispunkt.X, bplGleispunkt.Y, bplGleispunkt.H));
                }
                else if (selectedgleise.Count == 2)
                {
                    foreach (BplGleispunkt p1 in selectedgleise[0].BplGleispunkte)
                    {
                        foreach (BplGleispunkt p2 in selectedgleise[1].BplGleispunkte)
                            if (Math.Abs(p1.X - p2.X) < 0.01 && Math.Abs(p1.Y - p2.Y) < 0.01)
                            {
                                this.m_gleisbildDrehenParameter = new Hybridkoordinaten(new Koordinaten(p1.X, p1.Y, p1.H));
                                // break leaves only the inner loop. The outer loop goes on, so a
                                // later shared point of the first track replaces one found
                                // earlier.
                                break;
                            }
                    }
                    // This test relies on the field being null on entry. The finally block sets it
                    // back to null after every call.
                    if (this.m_gleisbildDrehenParameter == null)
                    {
                        SoldeVex.Windows.Utilities.FormUtilities.Alert(this, "Es sind zwei Gleise selektiert, die aber nicht zusammenstoßen. Der Grenzwert für Abstände beträgt 1,4 cm.");
                        return;
                    }
                }
                else if (selectedgleise.Count > 2)
                {
                    if (!SoldeVex.Windows.Utilities.FormUtilities.OKCancel(this, "Es sind mehr als zwei Gleise selektiert. Wenn sie fortfahren, werden die Objekte auf einen einzigen selektierten Objektpunkt untersucht.", true))
                        return;
                }	
                // This is reached when no single track or shared joint gave a pivot: with no track
                // selected, more than two selected, or one track with no match handled before. A
                // single selected object point is then used instead.
                if (this.m_gleisbildDrehenParameter == null)
                {
                    BplObjekt objekt = ErmittleSelektiertesObjekt(false);
                    if (objekt != null)
                    {
						BplObjektpunkt[] objektpunkteSelected = objekt.ObjektpunkteSelected;
						if (objektpunkteSelected.Length == 1)
							this.m_gleisbildDrehenParameter = new Hybridkoordinaten(objektpunkteSelected[0].Koordinaten);
						else if (objektpunkteSelected.Length == 0)
                            SoldeVex.Windows.Utilities.FormUtilities.Alert(this, "Es ist ein Objekt ausgewählt aber kein Objektpunkt. Das ist seltsam.");
                        else
                            SoldeVex.Windows.Utilities.FormUtilities.Alert(this, "Es ist mehr als ein Objektpunkt ausgewählt. Sorgen Sie zunächst für eine eindeutige Auswahl.");
                    }	
                }
                // This is the last fallback: the centre of the current view, used only if the user
                // confirms.
                if (this.m_gleisbildDrehenParameter == null)
                {
                    if (SoldeVex.Windows.Utilities.FormUtilities.OKCancel(this, "Sie haben keinen Drehpunkt angegeben. Daher erfolgt die Drehung um den Mittelpunkt der aktuellen Anzeige.", true))
                        this.m_gleisbildDrehenParameter = new Hybridkoordinaten(this.m_bplGraphTransform.Center);
                    else
                        return;
                }
				// The pivot is now set, so the view is redrawn before the dialog opens and the
				// pivot can be shown.
				this.pictureBoxDraw.Invalidate();
				BplDlgGleisbildDrehen dlg = new BplDlgGleisbildDrehen();
                ((SoldeVex.Utilities.IExtendedChild)dlg).RegistryEntry = this.m_registryEntry;
                dlg.BplOnEvent += new BplEventHandler(OnGleisbildDrehen);
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    double x = this.m_gleisbildDrehenParameter.X;
                    double y = this.m_gleisbildDrehenParameter.Y;
                    double drehwinkel = dlg.BplResult;
                    // Bpl.RHO is degrees per radian, so this turns the dialog's degrees
                    // into radians. Sine and cosine are worked out once here and handed to every
                    // track, so the loop does no trigonometry. For example, 90° gives 1.5708 rad,
                    // sin 1 and cos 0.
                    double bogen = drehwinkel / Bpl.RHO;
                    double sinus = Math.Sin(bogen);
                    double cosinus = Math.Cos(bogen);
                    // Every track is rotated, not only the selected ones.
                    foreach (BplGleis bplGleis in this.m_bplGleisliste)
                        bplGleis.Drehen(x, y, drehwinkel, sinus, cosinus);
                    BplNewIndex();
                }
                this.pictureBoxDraw.Invalidate();
            }
            finally
            {
                // Wir verlassen die Drehtransformation mit dem Drehen
                this.m_gleisbildDrehenParameter = null;
            }
        }

		/// <summary>
		/// Wird von einem Objekt der Klasse <see cref="BplDlgGleisbildDrehen"/> gesetzt.
		/// Name und Belegung des Identifikators (<see cref="BplEventArgs.Kennung"/>):
		/// <list type="table">
		/// <listheader>
		/// <term>Identifikator</term>
		/// <description>Wert</description>
		/// </listheader>
		/// <item>
		/// <term>Drehwinkel</term>
		/// <description> -180 °&lt;= double &lt;= +180 °</description>
		/// </item>
		/// </list>
		/// </summary>
		/// <param name="sender">Originator des Events.</param>
		/// <param name="e">Parameter des Handlers.</param>
		private void OnGleisbildDrehen(object sender, BplEventArgs e)
        {
            switch (e.Kennung)
            {
                case "Drehwinkel":
                    // The handler writes the angle into the pivot's T while the dialog is open, so
                    // the drawing can preview the rotation. It needs m_gleisbildDrehenParameter to
                    // be non-null, which holds only between its assignment above and the finally
                    // block.
                    this.m_gleisbildDrehenParameter.P.T = (double)(decimal)e.Value;
                    break;
            }
            this.pictureBoxDraw.Invalidate();
        }

        /// <summary>
        /// Legt ein neues Objekt an.
        /// </summary>
        /// <param name="bplObjekt">Zu verwendende Objektinstanz</param>
        private void ObjektNeu(out BplObjekt bplObjekt)
        {
			// Initialisierung eines zu erzeugenden BplObjekt
			bplObjekt = null;
			// Basisdaten êrfassen
			BplDlgObjektNeu dlg = new BplDlgObjektNeu(BplObjektartname.GetNamensliste());

			dlg.RegistryEntry = this.m_registryEntry;
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				// The object is tied to the undo manager, so its changes are recorded there.
				bplObjekt = new BplObjekt(this.m_bplUndoManager);
				bplObjekt.Objektname.Text = dlg.BplObjektname;
				bplObjekt.Objektteile[0].Objektteilname.Text = dlg.BplObjektteilname;
				bplObjekt.Objektart = BplObjektartname.GetArt(dlg.BplObjektartname);
				bplObjekt.Objektteile[0].Objektteilart = bplObjekt.Objektart;
				this.DevelopersAid["ObjektNeu"] = bplObjekt;

				// The object is listed before any geometry is captured, so clicks can add points
				// to it and a cancel can remove it again.
				this.m_bplObjektListe.Add(bplObjekt);

				// Geometrie erfassen
				string sxMessage = "Sie befinden sich im Modus OBJEKT NEU erfassen." + Environment.NewLine;
				string geometrietyp = dlg.BplGeometrietyp;
				this.DevelopersAid["ObjektNeu.Geometrietyp"] = geometrietyp;
				if (geometrietyp == "Kreis")
				{
					bplObjekt.Radius = dlg.BplRadius;
					sxMessage += "Klicken Sie auf den Mittelpunkte der kreisförmigen Geometrie, die erzeugt werden soll!"+ Environment.NewLine;
				}
				else
					sxMessage += "Klicken Sie nacheinander auf die Punkte, die erzeugt und verbunden werden sollen!"+ Environment.NewLine;
				sxMessage += "Klicken Sie auf OK, um die Daten zu übernehmen und Abbrechen, um die Erfassung zu verwerfen!";
				BplDlgToolTipOkCancel dlgToolTip = new BplDlgToolTipOkCancel();
				dlgToolTip.BplOnEvent += new BplEventHandler(ObjektNeu_OnEvent);
				dlgToolTip.Text = sxMessage;
				// Der ToolTip-Dlg-Kasten soll oben rechts angezeigt werden (fast)
				Point ptTemp = new Point(pictureBoxDraw.Left + 200, pictureBoxDraw.Top + 200);
				dlgToolTip.StartPosition = FormStartPosition.Manual;
				dlgToolTip.Location = pictureBoxDraw.PointToScreen(ptTemp);
				dlgToolTip.Show(this); // Modeless
				this.DevelopersAid["ObjektNeu.ToolTip"] = dlgToolTip;

				this.m_mouseButtonDownHandler = new UserControlBahnplan.BplMouseButtonDownHandler(ObjektNeuMouseButtonDown);
				this.m_mouseMoveHandler = new UserControlBahnplan.BplMouseMoveHandler(ObjektNeuMouseMove);
				this.m_mouseButtonUpHandler = new UserControlBahnplan.BplMouseButtonUpHandler(ObjektNeuMouseButtonUp);
				this.pictureBoxDraw.Cursor = Cursors.Cross;
			}
		}

        /// <summary>
        /// Behandelt die Rückmeldung der Dlg. ObjektNeu mit den Identifikator <see cref="BplEventArgs.Kennung"/>.
        /// </summary>
        /// <param name="sender">Sender des Events (die Dlg.)</param>
        /// <param name="e">Ergebnis, String-Name "OK" oder "CANCEL".</param>
        private void ObjektNeu_OnEvent(object sender, BplEventArgs e)
        {
            BplDlgToolTipOkCancel dlg = sender as BplDlgToolTipOkCancel;
            // A modeless dialog does not close itself on OK or Cancel, so it is closed here before
            // the result is handled.
            dlg.Close(); // Modeless Dlg muss von außen geschlossen werden

            // Ergebnisverarbeitung	
            if (e.Kennung == "Result")
            {
                // Without a pending new object there is nothing to finish. A second event after
                // cleanup is ignored.
                if (this.DevelopersAid["ObjektNeu"] != null)
                {
                    BplObjekt bplObjekt = this.DevelopersAid["ObjektNeu"] as BplObjekt;
                    if ((e.Value as string) == "OK")
                    {
                        bplObjekt.ErmittleTextpositionen();
						BplNewIndex();
                    }
                    else if (this.DevelopersAid["ObjektteilNeu"] != null)
                    {
                        bplObjekt.ObjektteilLoeschen(this.DevelopersAid["ObjektteilNeu"] as BplObjekt.Objektteil);
                    }
                    else
                    {
                        this.m_bplObjektListe.Remove(bplObjekt);
                    }
                    this.DevelopersAid.Remove("ObjektteilNeu");
                    this.DevelopersAid.Remove("ObjektNeu");
                    this.DevelopersAid.Remove("ObjektNeu.Geometrietyp");
                    this.DevelopersAid.Remove("ObjektNeu.ToolTip");
                    // Clearing the handlers returns mouse handling to the default behaviour.
                    m_mouseButtonDownHandler = null;
                    m_mouseMoveHandler = null;
                    m_mouseButtonUpHandler = null;
                    this.pictureBoxDraw.Cursor = Cursors.Default;
                    this.pictureBoxDraw.Invalidate();
                }
            }
        }

		/// <summary>
		/// Sucht den nâchstgelegenen Objektpunkt auf das anzeigefeste Geraden-Mittelpunkt-Lotsegment.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <returns></returns>
		private bool ObjektPunktEinfügenMouseButtonDown(object sender, MouseEventArgs e)
		{
			Koordinaten koordMouse = this.m_bplGraphTransform.Scaled(e.X, e.Y);
			// 100000 marks "nothing found". A perpendicular distance of that size or more is never
			// accepted, and the test after the loops checks for this same value.
			double hMin = 100000;
			double streckenlänge = 0;
			double tFußpunkt = 0;
			BplObjekt.Objektteil bplObjektteil = null;
			int iPoint = 0;

			// The search runs over every segment of every part, which can take noticeable time.
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			foreach (BplObjekt bplObjekt in this.m_bplObjektListe)
			{
				foreach (BplObjekt.Objektteil bplObjektteil1 in bplObjekt.Objektteile)
				{
					List<BplObjektpunkt> bplObjektpunkte = bplObjektteil1.Objektpunkte;
					for (int j = 1; j < bplObjektpunkte.Count; j++)
					{
						Koordinaten koordA = bplObjektpunkte[j-1].Koordinaten;
						Koordinaten koordB = bplObjektpunkte[j].Koordinaten;
						double[] hAndFHoehen = Koordinaten.HoeheUndHoehenfusspunkt(new Koordinaten[]{koordA, koordB, koordMouse});
						// A segment counts only if the foot of the perpendicular falls strictly
						// inside it. Index 1 is the distance of the foot from point A, and it must
						// lie between 0 and the segment length in index 0. Index 2 is the
						// perpendicular distance to the click, and the smallest one wins. A null
						// result means the segment is skipped.
						if (hAndFHoehen != null && hAndFHoehen[2] < hMin && 0 < hAndFHoehen[1] && hAndFHoehen[1] < hAndFHoehen[0])
						{
							hMin = hAndFHoehen[2];
							tFußpunkt = hAndFHoehen[1];
							streckenlänge = hAndFHoehen[0];
							bplObjektteil = bplObjektteil1;
							iPoint = j-1;
						}
					}
				}
			}
			if (hMin < 100000)
			{
				System.Collections.Generic.List<BplObjektpunkt> objektpunkte = bplObjektteil.Objektpunkte;
				BplObjektpunkt koordOld = objektpunkte[iPoint];
				BplObjektpunkt koordNext = objektpunkte[iPoint+1];
				// r is the fraction of the way along the segment. The height is interpolated with
				// the same fraction. For example, a foot 0.3 along a segment 1.2 long gives r =
				// 0.25, so the new point lies a quarter of the way from koordOld to koordNext.
				double r = tFußpunkt / streckenlänge;
				double x = koordOld.X + r * (koordNext.X - koordOld.X);
				double y = koordOld.Y + r * (koordNext.Y - koordOld.Y);
				double h = koordOld.H + r * (koordNext.H - koordOld.H);
				// The new point goes in directly after the segment's start point, so the outline
				// keeps its order.
				objektpunkte.Insert(iPoint+1, new BplObjektpunkt(x, y, h, bplObjektteil));
			}
			System.Windows.Forms.Cursor.Current = Cursors.Default;

			// Ende Handling
			m_mouseButtonDownHandler = null;
			m_mouseMoveHandler = null;
			// The insert mode ends after one click, whether or not a segment was found.
			m_fMouseIsDown = false;
			BplNewIndex();
			this.pictureBoxDraw.Invalidate();
			return true;
		}

		/// <summary>
		/// Mausbewegung beim Einfügen eines Objektpunktes; sie wird nicht verarbeitet.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <returns></returns>
        private bool ObjektPunktEinfügenMouseMove(object sender, MouseEventArgs e)
        {
            return false;
        }

        /// <summary>
        /// Bedient die Erzeugung eines neuen Objektes, 
        /// solange der Handler m_mouseButtonDownHandler für die Bedienung zuständig ist.
        /// </summary>
        /// <param name="sender">Pictureobjekt</param>
        /// <param name="e">Ereignisparameter</param>
        /// <returns><para>true: Verarbeitung durch Aufrufer beenden.</para><para>false: Verarbeitung durch Aufrufer fortsetzen.</para></returns>
        private bool ObjektNeuMouseButtonDown(object sender, MouseEventArgs e)
        {
            // A right click is passed on to the caller, so it does not add points.
            if (e.Button == MouseButtons.Right)
                return false;
            BplObjekt bplObjekt;
            if ((bplObjekt = this.DevelopersAid["ObjektNeu"] as BplObjekt) != null)
            {
                Koordinaten koordinates = this.m_bplGraphTransform.Scaled(e.Location, 4);
                // New points start with height 0.
                BplObjektpunkt punkt = bplObjekt.AddPoint(koordinates.X, koordinates.Y, 0.0);
                this.m_bplGrafischerIndex.AddPunkt(punkt);
                // A circle needs only its centre, so the first click confirms the capture at once.
                if ((this.DevelopersAid["ObjektNeu.Geometrietyp"] as string) != "Kreis")
                {
                    PointF newvalue = new PointF((float)e.X, (float)e.Y);
                    PointF oldvalue;
                    if (this.DevelopersAid["ObjektNeu.LastPoint"] is PointF)
                    {
                        oldvalue = (PointF)this.DevelopersAid["ObjektNeu.LastPoint"];
                        int x = (int)System.Math.Min(oldvalue.X, newvalue.X);
                        int y = (int)System.Math.Min(oldvalue.Y, newvalue.Y);
                        int width = (int)System.Math.Abs(oldvalue.X - newvalue.X);
                        int height = (int)System.Math.Abs(oldvalue.Y - newvalue.Y);
                        (sender as Control).Invalidate(new Rectangle(x - 5, y - 5, width + 10, height + 10));
                    }
                    else
                        (sender as Control).Invalidate(new Rectangle((int)newvalue.X - 5, (int)newvalue.Y - 5, 10, 10));
                    // The click is remembered so the next segment's redraw area can be computed
                    // from it.
                    this.DevelopersAid["ObjektNeu.LastPoint"] = newvalue;
                }
                else
                {
                    (this.DevelopersAid["ObjektNeu.ToolTip"] as BplDlgToolTipOkCancel).PerformOK();
                }
            }
            else
            {
                // If no new object is pending, the handler removes itself and the cursor is reset.
                this.m_mouseButtonDownHandler = null;
                this.m_mouseMoveHandler = null;
                this.m_mouseButtonUpHandler = null;
                this.pictureBoxDraw.Cursor = Cursors.Default;
            }
            return true;
        }


        /// <summary>
		/// Verarbeitet die Mausbewegungen für die Erzeugung neuer Koordinaten eines neuen Objektes.
        /// </summary>
        /// <param name="sender">Pictureobjekt</param>
        /// <param name="e">Ereignisparameter</param>
        /// <returns><para>true: Verarbeitung durch Aufrufer beenden.</para><para>false: Verarbeitung durch Aufrufer fortsetzen.</para></returns>
        private bool ObjektNeuMouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
                return false;
            return true;
        }

        /// <summary>
        /// Verarbeitet die Mausauslösung für die Erzeugung neuer Koordinaten eines neuen Objektes.
		/// </summary>
		/// <param name="sender">Pictureobjekt</param>
		/// <param name="e">Ereignisparameter</param>
		/// <returns><para>true: Verarbeitung durch Aufrufer beenden.</para><para>false: Verarbeitung durch Aufrufer fortsetzen.</para></returns>
		private bool ObjektNeuMouseButtonUp(object sender, MouseEventArgs e)
		{
			return true;
		}

		/// <summary>
        /// Bedient die Mausverschiebungen für die Verschiebung eines Objektteil- oder Objektnamens.
        /// Das zu bearbeitende Objekt wird dazu im HashTable <see cref="DevelopersAid"/> zwischengespeichert.
        /// Bei gedrückter Ctrl-Taste wird der Name stattdessen gedreht.
        /// </summary>
		/// <param name="sender">Pictureobjekt</param>
		/// <param name="e">Ereignisparameter</param>
		/// <returns><para>true: Verarbeitung durch Aufrufer beenden.</para><para>false: Verarbeitung durch Aufrufer fortsetzen.</para></returns>
        private bool ObjektnameMouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
                return false;
            // This needs exactly Ctrl. Ctrl together with Shift or Alt moves the label instead of
            // rotating it.
            bool controlKeycompression = (Control.ModifierKeys == Keys.Control);
			// Ziel des Verschiebens
			Koordinaten koordDestination = this.m_bplGraphTransform.Scaled(e.X, e.Y);
            // If both keys are set, the object name takes precedence over the part name.
            BplObjektpunkt obPunkt = this.DevelopersAid["MoveObjektname"] as BplObjektpunkt ?? this.DevelopersAid["MoveObjektteilname"] as BplObjektpunkt;
            if (obPunkt != null)
            {
                if (controlKeycompression)
                {
                    RUEResult rue = obPunkt.Koordinaten.RichtungswinkelUndEntfernung(koordDestination);
                    // Below 0.005 (5 mm) the direction from the label point to the cursor would
                    // jump with every tiny move, so nothing is rotated. The label angle is the
                    // bearing minus 90. C#'s % keeps the sign, so a bearing of 30 gives -60.
                    if (rue.Strecke > 0.005 )  // 5 mm
                        if (DevelopersAid["MoveObjektname"] != null)
                            obPunkt.BplObjektteil.BplObjekt.Objektname.Drehwinkel = (rue.Grad - 90) % 360;
                        else
                            obPunkt.BplObjektteil.Objektteilname.Drehwinkel = (rue.Grad - 90) % 360;
                }
                else
                {
					obPunkt.X = koordDestination.X;
					obPunkt.Y = koordDestination.Y;
                }
                this.pictureBoxDraw.Invalidate();
                Cursor.Current = controlKeycompression ? Cursors.PanEast : Cursors.Cross;	
                return true;
            }
            else
                return false;
        }

		/// <summary>
        /// Verarbeitet die Mausauslösung für die Verschiebung von Objektteiltext bzw. Objektname.
        /// Das zu bearbeitende Objekt wird dazu im HashTable <see cref="DevelopersAid"/> zwischengespeichert.
        /// </summary>
		/// <param name="sender">Pictureobjekt</param>
		/// <param name="e">Ereignisparameter</param>
		/// <returns><para>true: Verarbeitung durch Aufrufer beenden.</para><para>false: Verarbeitung durch Aufrufer fortsetzen.</para></returns>
		private bool ObjektnameMouseButtonUp(object sender, MouseEventArgs e)
        {
			if (e.Button == MouseButtons.Right)
				return false;
			// Ziel des Verschiebens
			Koordinaten koordDestination = this.m_bplGraphTransform.Scaled(e.X, e.Y);
            BplObjektpunkt obPunkt = this.DevelopersAid["MoveObjektname"] as BplObjektpunkt ?? this.DevelopersAid["MoveObjektteilname"] as BplObjektpunkt;
			if (obPunkt != null)
			{
				// The keys are removed first so that any further move events find no label and
				// return false.
				this.DevelopersAid.Remove("MoveCenter");
				this.DevelopersAid.Remove("MoveObjektname");
				this.DevelopersAid.Remove("MoveObjektteilname");
				m_fMouseIsDown = false;
				// Verschieben beendet,
                if (!(Control.ModifierKeys == Keys.Control))
                {
					obPunkt.X = koordDestination.X;
					obPunkt.Y = koordDestination.Y;
				}
				BplNewIndex();
				this.pictureBoxDraw.Invalidate();
			}
			m_mouseMoveHandler = null;
			m_mouseButtonUpHandler = null;
			return true;
        }

		/// <summary>
		/// Verschiebt den Punkt, der im Key MovePunkt benannt ist.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <returns></returns>
		private bool PunktMouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
				return false;
			Koordinaten koordDestination = this.m_bplGraphTransform.Scaled(e.X, e.Y);
			// The handler expects "MovePunkt" to hold a BplPunkt. It is only installed while that
			// key is set.
			BplPunkt bplPunkt = DevelopersAid["MovePunkt"] as BplPunkt;
			bplPunkt.X = koordDestination.X;
			bplPunkt.Y = koordDestination.Y;
			System.Windows.Forms.Cursor.Current = Cursors.Hand;
			this.pictureBoxDraw.Invalidate();
			return true;
		}

		/// <summary>
		/// Verschiebt den Punkt, der im Key MovePunkt benannt ist.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <returns></returns>
		private bool PunktMouseButtonUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
				return false;
			// The index is rebuilt only if a point was actually dragged.
			if (DevelopersAid["MovePunkt"] is BplPunkt)
			{
				BplNewIndex();
			}
			this.DevelopersAid.Remove("MovePunkt");
			m_mouseMoveHandler = null;
			m_mouseButtonUpHandler = null;
			return true;
		}

        /// <summary>
		/// Die Anzahl der selektierten Objekte muss 1 sein. Ggf. gibt es eine Meldung.
        /// </summary>
        /// <returns>Das Objekt</returns>
        private BplObjekt ErmittleSelektiertesObjekt()
        {
            return ErmittleSelektiertesObjekt(true);
        }

        /// <summary>
		/// Die Anzahl der selektierten Objekte muss 1 sein.
        /// </summary>
        /// <param name="fAlertOnMissingObject"></param>
        /// <returns>Das Objekt</returns>
        private BplObjekt ErmittleSelektiertesObjekt(bool fAlertOnMissingObject)
        {
            BplObjekt bplObjekt = null;
            foreach (BplObjekt objekt in this.m_bplObjektListe)
                if (objekt.Selected)
                {
                    if (bplObjekt == null)
                        bplObjekt = objekt;
                    else
                    {
                        SoldeVex.Windows.Utilities.FormUtilities.Alert(this, "Es ist mehr als ein Objekt selektiert. Deselektieren Sie zunächst alle anderen Objekte!");
                        // A second selected object always raises an alert, whatever
                        // fAlertOnMissingObject says, and the result is null.
                        return null;
                    }
                }
            // The single & evaluates both operands. With bools the result is the same as &&.
            if (bplObjekt == null & fAlertOnMissingObject)
                SoldeVex.Windows.Utilities.FormUtilities.Alert(this, "Es wurde kein Objekt spezifiziert. Selektieren Sie zunächst genau ein Objekt durch Anklicken eines Eckpunktes!");
            return bplObjekt;
        }

        /// <summary>
        /// Liefert alle selektierten Objekte.
        /// </summary>
        /// <returns></returns>
		private BplObjekt[] ErmittleSelektierteObjekte(bool fAlert=true)
		{
			List<BplObjekt> bplObjekte = new List<BplObjekt>();
			foreach (BplObjekt bplObjekt in this.m_bplObjektListe)
				if (bplObjekt.Selected)
					bplObjekte.Add(bplObjekt);
			if (bplObjekte.Count == 0 & fAlert)
				SoldeVex.Windows.Utilities.FormUtilities.Alert(this, "Es wurden keine Objekte spezifiziert. Selektieren Sie zunächst mindestens ein Objekt durch Anklicken eines Eckpunktes!");
			// No selection yields null, not an empty array, so callers test for null.
			return bplObjekte.Count > 0 ? bplObjekte.ToArray() : null;
		}

		/// <summary>
		/// Liefert alle selektierten Objektteile.
		/// </summary>
		/// <returns></returns>
		private BplObjekt.Objektteil[] ErmittleSelektierteObjektteile(bool fAlert=true)
		{
			List<BplObjekt.Objektteil> bplObjektteile = new List<BplObjekt.Objektteil>();
			foreach (BplObjekt bplObjekt in this.m_bplObjektListe)
			{
				foreach (BplObjekt.Objektteil objektteil in bplObjekt.Objektteile)
					foreach (BplObjektpunkt bplObjektpunkt in objektteil.Objektpunkte)
						if (bplObjektpunkt.Selected)
						{
							bplObjektteile.Add(objektteil);
							// break stops after the first selected point, so each part is listed
							// only once.
							break;
						}
			}
			if (bplObjektteile.Count == 0 & fAlert)
				SoldeVex.Windows.Utilities.FormUtilities.Alert(this, "Es wurden keine Objektteile spezifiziert. Selektieren Sie zunächst mindestens ein Objektteil durch Anklicken eines Eckpunktes!");
			return bplObjektteile.Count > 0 ? bplObjektteile.ToArray() : null;
		}

        /// <summary>
        /// Vereinheitlicht die Bildung eines neuen Objektteiles, welche auch von vorhandenen BplObjekten oder
        /// direkt aus der Menüstrucktur beaufträgt wird.
        /// </summary>
        /// <param name="bplObjekt">Das zu bearbeitende Objekt</param>
        private void ObjektNeuesObjektteil(BplObjekt bplObjekt)
        {
            if (bplObjekt == null)
                if ((bplObjekt = this.ErmittleSelektiertesObjekt()) == null)
                    return;
            BplDlgObjektNeu dlgObjektNeu = new BplDlgObjektNeu(BplObjektartname.GetNamensliste());
			dlgObjektNeu.RegistryEntry = this.m_registryEntry;
            dlgObjektNeu.BplObjektname = bplObjekt.Objektname.Text;
			// The last object type chosen is remembered per object name in the registry and
			// offered as the default the next time.
			dlgObjektNeu.BplObjektartname = this.m_registryEntry.GetValue("Objekte\\NeuesObjektteil\\" + bplObjekt.Objektname.Text, "");
            dlgObjektNeu.SetObjektReadOnly();
            if (dlgObjektNeu.ShowDialog(this) != DialogResult.OK) 
                return;
            this.DevelopersAid["ObjektNeu"] = bplObjekt;
            // The new part is stored so that a cancel in ObjektNeu_OnEvent deletes just this part.
            this.DevelopersAid["ObjektteilNeu"] = bplObjekt.NeuesObjektteil();
            (this.DevelopersAid["ObjektteilNeu"] as BplObjekt.Objektteil).Objektteilname.Text = dlgObjektNeu.BplObjektteilname;
            (this.DevelopersAid["ObjektteilNeu"] as BplObjekt.Objektteil).Objektteilart = BplObjektartname.GetArt(dlgObjektNeu.BplObjektartname);
			this.m_registryEntry.SetValue("Objekte\\NeuesObjektteil\\" + bplObjekt.Objektname.Text, dlgObjektNeu.BplObjektartname);

			// Geometrie erfassen
			string sxMessage = "Sie befinden sich im Modus OBJEKT - NEUES OBJEKTTEIL erfassen." + Environment.NewLine;
			string geometrietyp = dlgObjektNeu.BplGeometrietyp;
			this.DevelopersAid["ObjektNeu.Geometrietyp"] = geometrietyp;
			if (geometrietyp == "Kreis")
			{
				bplObjekt.Radius = dlgObjektNeu.BplRadius;
				sxMessage += "Klicken Sie auf den Mittelpunkte der kreisförmigen Geometrie, die erzeugt werden soll!"+ Environment.NewLine;
			}
			else
				sxMessage += "Klicken Sie nacheinander auf die Punkte, die erzeugt und verbunden werden sollen!"+ Environment.NewLine;
			sxMessage += "Klicken Sie auf OK, um die Daten zu übernehmen und Abbrechen, um die Erfassung zu verwerfen!";
			BplDlgToolTipOkCancel dlg = new BplDlgToolTipOkCancel();
			dlg.BplOnEvent += new BplEventHandler(ObjektNeu_OnEvent);
			dlg.Text = sxMessage;
			// Der ToolTip-Dlg-Kasten soll oben rechts angezeigt werden (fast)
			Point ptTemp = new Point(pictureBoxDraw.Left + 200, pictureBoxDraw.Top + 200);
			dlg.StartPosition = FormStartPosition.Manual;
			dlg.Location = pictureBoxDraw.PointToScreen(ptTemp);
			dlg.Show(this); // Modeless
			this.DevelopersAid["ObjektNeu.ToolTip"] = dlg;

			m_mouseButtonDownHandler = new BplMouseButtonDownHandler(ObjektNeuMouseButtonDown);
			m_mouseMoveHandler = new UserControlBahnplan.BplMouseMoveHandler(ObjektNeuMouseMove);
			m_mouseButtonUpHandler = new BplMouseButtonUpHandler(ObjektNeuMouseButtonUp);
			this.pictureBoxDraw.Cursor = Cursors.Cross;
		}

		/// <summary>
		/// Erzeugt eine verschobene Kopie eines Objektteiles.
		/// Die Methode kann auch von der Pflege des ROP3-Bahnplans aufgerufen werden. Es ist daher nicht
		/// sichergestellt, das ein Obkjektpunkt im Objektteil selektiert ist.
		/// </summary>
		/// <param name="bplObjekt">Zu kopierendes Objekt</param>
		private void ObjektNeuesObjektteilAlsKopie(BplObjekt bplObjekt)
		{
			if (bplObjekt == null)
				if ((bplObjekt = this.ErmittleSelektiertesObjekt()) == null)
					return; // No Objekt
			// es sollte genau ein Objektteil selektiert sein
			BplObjekt.Objektteil[] objektteile = this.ErmittleSelektierteObjektteile();
			// Null from the lookup means no part is selected; the lookup has already said so.
			if (objektteile == null)
				return; // No Objektteil
			if (objektteile?.Length == 1)
			{
				// Einmal selektiertes Objektteil
				BplObjekt.Objektteil quelleObjektteil = objektteile[0];
				BplObjektpunkt bplObjektpunkt = quelleObjektteil.Objektpunkte[0];
				double xMax = bplObjektpunkt.X;
				double xMin = xMax;
				double yMax = bplObjektpunkt.Y;
				double yMin = yMax;
				double hMax = bplObjektpunkt.H;
				double hMin = hMax;
				// -1 means no point of the part is selected. If several are selected, the last one
				// wins.
				int iSelected = bplObjektpunkt.Selected ? 0 : -1;
				for (int i = 1; i < quelleObjektteil.Objektpunkte.Count; i++)
				{
					bplObjektpunkt = quelleObjektteil.Objektpunkte[i];
					if (bplObjektpunkt.Selected)
						iSelected = i;
					double x = bplObjektpunkt.X;
					xMax = Math.Max(xMax, x);
					xMin = Math.Min(xMin, x);
					double y = bplObjektpunkt.Y;
					yMax = Math.Max(yMax, y);
					yMin = Math.Min(yMin, y);
					double h = bplObjektpunkt.H;
					hMax = Math.Max(hMax, h);
					hMin = Math.Min(hMin, h);
				}
				string sName = quelleObjektteil.Objektteilname.Text;
				// A part without a name aborts the copy with an exception, before anything is
				// added to the object.
				if (string.IsNullOrEmpty(sName)) 
					throw new Exception("Das zu kopierende Objektteil hat keinen Namen. Vergeben Sie zunächst einen Namen!");
				// Kopie benennen, solange der Name mit 2 digits endet wird er fortlaufend geändert,
				// das dritte Zeichen wird künftig nicht geändert.
				if (sName.Length>2)
				{
					string str=sName.Substring(0, sName.Length - 2);
					int nr;
					if (int.TryParse(sName.Substring(sName.Length - 2), out nr))
					{
						nr++;
						sName = str + string.Format("{0:D2}", nr);
					}
					else
						sName = str + string.Format("{0:D2}", BplObjekt.Objektteil.Folgenummer++);
				}
				else
					sName += string.Format("{0:D2}", BplObjekt.Objektteil.Folgenummer++);
				// Identische Kopie
				BplObjekt.Objektteil zielObjektteil = new BplObjekt.Objektteil(bplObjekt, quelleObjektteil, sName);
				// Einhängen in das Hostobjekt
				bplObjekt.Objektteile.Add(zielObjektteil);

				double xScale = 1; // unverändert
				// The Y offset is negated, so the copy is placed toward decreasing Y.
				double yScale = -1; // Gleisbildachsenrichtung Ost nach Nord spiegeln
				double hScale = 1; // unverändert

				Koordinaten koordinaten = (iSelected == -1) ? null : quelleObjektteil.Objektpunkte[iSelected].Koordinaten;
				// With a selected point, the copy is shifted so that the selected point lands at
				// the source's minimum X and is mirrored past its maximum Y. For example, xMin 10
				// and a selected X of 12 give xGap -2. The 0.005 added to the Y term keeps the
				// copy just clear of the source. Without a selected point, the shift is 0.25 in X
				// and -0.255 in Y, with no change in height.
				double xGap = xScale * ((koordinaten == null) ? 0.25 : xMin - koordinaten.X);
				double yGap = yScale * (((koordinaten == null) ? 0.25 : yMax - koordinaten.Y) + 0.005);
				double hGap = hScale * ((koordinaten == null) ? 0 : hMin - koordinaten.H);

				// Translation: Parallelverschiebung des Objektes mit der Differenz des angeklickten Objektpunktes und dem Eckpunkt
				foreach (BplObjektpunkt objektpunkt in zielObjektteil.Objektpunkte)
				{
					objektpunkt.Move(xGap, yGap, hGap);
				}
				// The label point is not among Objektpunkte, so it has to be shifted on its own to
				// stay with the copy.
				zielObjektteil.Objektteilname.Objektpunkt.Move(xGap, yGap, hGap);
				BplNewIndex();
				this.pictureBoxDraw.Invalidate();
				return;
			}
			SoldeVex.Windows.Utilities.FormUtilities.Alert(this, "Es ist mehr als ein Objektteil selektiert. Sorgen Sie zunächst für eine eindeutige Auswahl!");
		}

		/// <summary>
		/// Schließt jede Objektumfangslinie im Objekt.
		/// </summary>
        /// <param name="bplObjekt">An welchem Objekt wird's gemacht?</param>
		private void ObjektUmringeSchließen(BplObjekt bplObjekt)
		{
			if (bplObjekt == null)
				if ((bplObjekt = this.ErmittleSelektiertesObjekt()) == null)
					return; // No Objekt
			foreach (BplObjekt.Objektteil objektteil in bplObjekt.Objektteile)
			{
				int colCount = objektteil.Objektpunkte.Count;
				// Only outlines with more than two points are closed. The last point is
				// overwritten with the first; no point is added. An outline of two points would
				// otherwise collapse onto one spot.
				if (colCount > 2)
				{
					BplObjektpunkt bplObjektpunktStart = objektteil.Objektpunkte[0];
					BplObjektpunkt bplObjektpunktEnd = objektteil.Objektpunkte[colCount - 1];
					bplObjektpunktEnd.X = bplObjektpunktStart.X;
					bplObjektpunktEnd.Y = bplObjektpunktStart.Y;
					bplObjektpunktEnd.H = bplObjektpunktStart.H;
				}		
			}
			BplNewIndex();
			this.pictureBoxDraw.Invalidate();
		}

		/// <summary>
		/// Benötigt das zu bearbeitende Objekt.
		/// Nimmt die Methode ErmittleTextpositionen mit dem Parameter TRUE (forceMove) vor.
		/// </summary>
		/// <param name="bplObjekt">Das zu bearbeitende Objekt</param>
		private void ObjektTextpositionenNeuErmitteln(BplObjekt bplObjekt)
		{
			BplObjekt[] objekte;
			if (bplObjekt != null)
				objekte = new BplObjekt[]{bplObjekt};
			else
				if ((objekte = this.ErmittleSelektierteObjekte()) == null)
					return;
			string sText;
			if (objekte.Length == 1)
				sText = " ein Objekt";
			else
				sText = string.Concat(" ", objekte.Length.ToString(), " Objekte");
			// If the user declines, no text positions are changed.
			if (!SoldeVex.Windows.Utilities.FormUtilities.Ask(this, "Wollen Sie für" + sText + " die Textpositionen neu bestimmen und die aktuellen Positionen überschreiben?", true)) return;
			foreach (BplObjekt bplObjektX in objekte)
				bplObjektX.ErmittleTextpositionen(true);
			BplNewIndex();
			this.pictureBoxDraw.Invalidate();
		}

		/// <summary>
		/// Benötigt das zu bearbeitende Objekt.
		/// </summary>
		/// <param name="bplObjekt">Zu bearbeitendes Objekt</param>
		private void ObjektKoordinatenÄndern(BplObjekt bplObjekt)
		{
			if (bplObjekt == null)
				if((bplObjekt = ErmittleSelektiertesObjekt()) == null)
					return;
			int countDiffs = 0;
			List<BplObjektpunkt> pSelecteds = new List<BplObjektpunkt>();
			// Zählt die selektierten Punkte, die von der Koordinate des ersten selektierten Punktes abweichen.
			foreach(BplObjekt.Objektteil objektteil in bplObjekt.Objektteile)
			{
				foreach(BplObjektpunkt objektpunkt in objektteil.Objektpunkte)
					if (objektpunkt.Selected)
					{
						if (pSelecteds.Count > 0)
						{
							// Weil mehr als ein Objektpunkt im Objekt selektiert ist, 
							// kann es unterschiedliche Koordinaten geben
							double distance = pSelecteds[0].Koordinaten.Distance3D(objektpunkt.Koordinaten);
							// 0.0009 is the 3D distance above which two selected points count as
							// different, so coincident points such as a shared joint do not
							// trigger the question.
							if (distance > 0.0009)
								countDiffs++;
						}
						pSelecteds.Add(objektpunkt);
					}
			}
			if (countDiffs > 0)	
            {// Ein bemerkenswerter Punktabstand bei den zu verändernden Punkten bewirkt Rückmeldung.
                if (!SoldeVex.Windows.Utilities.FormUtilities.OKCancel(this, "Es ist mehr als ein Objektpunkt selektiert mit abweichenden Koordinaten. Bestätigen Sie zunächst die Änderungen!", true))
					return; 
			}
			if (pSelecteds.Count > 0)
			{
				// Zielpunktermittlung gekapselt
				BplObjektpunkt pZielpunkt = null;
				if (m_bplGrafischerIndex != null)
				{
					BplObjektpunkt bplObjektpunktAusgangspunkt = pSelecteds[0];
					Koordinaten koordAusgangspunkt = new Koordinaten(bplObjektpunktAusgangspunkt.X, bplObjektpunktAusgangspunkt.Y);
					// Candidate target points are searched within 0.25 of the first selected
					// point, using X and Y only.
					ArrayList punkte = this.m_bplGrafischerIndex.FindBplBaseItems(koordAusgangspunkt.X, koordAusgangspunkt.Y, 0.25);
					if (punkte.Count > 0)
					{
						// 1. Punkte die selektiert wurden fallenlassen
						// 2. Punkte des gleichen Objektteiles fallenlassen
						// 3. nächsten Punkt bestimmen.
						List<BplObjektpunkt> bplZielpunkte = new List<BplObjektpunkt>();
						foreach (object item in punkte)
						{
							BplObjektpunkt bplObjektpunkt = item as BplObjektpunkt;
							if (bplObjektpunkt != null)
							{
								// Points being edited and points of the same part are excluded, so
								// the target can only be a neighbouring part's point.
								if(pSelecteds.Contains(bplObjektpunkt))
									continue;
								if (bplObjektpunktAusgangspunkt.BplObjektteil == bplObjektpunkt.BplObjektteil)
									continue;
								bplZielpunkte.Add(bplObjektpunkt);
							}
						}
						if (bplZielpunkte.Count > 0)
						{
							pZielpunkt = bplZielpunkte[0];
							double distance = koordAusgangspunkt.Distance3D(pZielpunkt.Koordinaten);
							for (int i=1; i < bplZielpunkte.Count; i++)
							{
								double distanceTmp = koordAusgangspunkt.Distance3D(bplZielpunkte[i].Koordinaten);
								if (distanceTmp <  distance)
								{ 
									distance = distanceTmp;
									pZielpunkt = bplZielpunkte[i];
								}
							}
						}
					}
				}
				// The snapshot is taken before the dialog opens, because the dialog's event
				// handler may change coordinates live. Cancelling restores the state from this
				// snapshot.
				BplObjektkoordinaten oldkoord = new BplObjektkoordinaten(bplObjekt);
				BplDlgKoordinatenÄndern dlgKoordinaten = new BplDlgKoordinatenÄndern(pSelecteds.ToArray(), oldkoord, pZielpunkt);
				dlgKoordinaten.BplOnEvent += new BplEventHandler(OnObjektKoordinatenÄndern);
				((SoldeVex.Utilities.IExtendedChild)dlgKoordinaten).RegistryEntry = this.m_registryEntry;
				// ...und an den Dialog geben, falls sie bei ONEvent gebraucht wird
				dlgKoordinaten.BplSetUserData(new object[]{bplObjekt, oldkoord, pSelecteds.ToArray(), 0});
				if (dlgKoordinaten.ShowDialog(this) == DialogResult.OK)
				{
					BplNewIndex();
				}
				else
				{
					KoordinatenRestaurieren(bplObjekt, oldkoord);
				}
			}
			this.pictureBoxDraw.Invalidate();
		}

		/// <summary>
		/// Stellt die durch die Änderung der Objektkoordinaten überschriebenen Koordinaten wieder her.
		/// </summary>
		/// <param name="bplObjekt">Das zu bearbeitende Objekt</param>
		/// <param name="bplObjektkoordinaten">Die alten Koordinaten einschließlich der Objektname-Koordinaten des zuvor angegebenen Objektes</param>
		private void KoordinatenRestaurieren(BplObjekt bplObjekt, BplObjektkoordinaten bplObjektkoordinaten)
		{
			KoordinatenRestaurieren(bplObjekt.Objektteile.ToArray(), bplObjektkoordinaten);
			if (bplObjekt.Objektname.Objektpunkt != null)
			{
				bplObjekt.Objektname.Objektpunkt.X = bplObjektkoordinaten.Textposition.X;
				bplObjekt.Objektname.Objektpunkt.Y = bplObjektkoordinaten.Textposition.Y;
			}
		}

		/// <summary>
		/// Stellt die durch die Änderung der Objektkoordinaten überschriebenen Koordinaten wieder her.
		/// </summary>
		/// <param name="bplObjektteile">Das zu bearbeitende Objekte</param>
		/// <param name="bplObjektkoordinaten">Die Koordinaten einschließlich der Objektname-Koordinaten des zuvor angegebenen Objektteiles</param>
		private void KoordinatenRestaurieren(BplObjekt.Objektteil[] bplObjektteile, BplObjektkoordinaten bplObjektkoordinaten)
		{
			List<List<Hybridkoordinaten>> koordinatenliste = bplObjektkoordinaten.Koordinatenliste;
			// The snapshot holds one list per part, in the same order as Objektteile. Each list
			// contains the point coordinates followed by one extra entry for the label. The parts
			// and their point counts must not have changed since the snapshot was taken.
			for (int i = 0; i<koordinatenliste.Count; i++)
			{
				List<Hybridkoordinaten> objektteilpunkte = koordinatenliste[i];
				BplObjekt.Objektteil objektteil = bplObjektteile[i];
				int j = 0;
				for (; j<objektteil.Objektpunkte.Count; j++)
				{
					BplObjektpunkt objektpunkt = objektteil.Objektpunkte[j];
					objektpunkt.X = objektteilpunkte[j].X;
					objektpunkt.Y = objektteilpunkte[j].Y;
					objektpunkt.H = objektteilpunkte[j].H;
				}
				// After the loop, j equals the point count, so this entry is the label position
				// stored after the points.
				Hybridkoordinaten objektnamepunkt = objektteilpunkte[j++];
				// A part without a label point still uses up its entry in the snapshot, but
				// nothing is written back for it.
				if (objektteil.Objektteilname.Objektpunkt != null)
				{
					BplObjektpunkt bplObjektpunkt = objektteil.Objektteilname.Objektpunkt;
					bplObjektpunkt.X = objektnamepunkt.X;
					bplObjektpunkt.Y = objektnamepunkt.Y;
					bplObjektpunkt.H = objektnamepunkt.H;
				}
			}
		}
    }
}
