/*
 * Holds one placed track piece: its catalogue type, per-point geometry (end bars and helper
 * polylines), the track points with their direction angles, a centroid, a label anchor and
 * optional outline polygons. The attaching constructor calls BplBerechneGleisdaten, which scales
 * the type's millimetre coordinates to plan units, rotates them by the direction angle and moves
 * them to the base point, then links the new and existing track points to each other. Verschieben
 * and Drehen change every stored coordinate in place, and Draw and DrawBild render them through a
 * BplGraphTransform. Serialize and Deserialize round-trip the same data through XML. Index i of
 * m_gleisdaten matches index i of m_bplGleispunkte.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

using SoldeVex.Utilities;

namespace SoldeVex.Bahnplan
{
	/// <summary>
	///     Klasse für ein Gleis. Das BplGleis-Objekt enthält die Geometrie-Daten für die graphische Darstellung.
	/// </summary>
	public class BplGleis : BplBaseItem
	{
		/// <summary>
		/// Geometry for one track point in plan units. Either array may be null when the type
		/// defines nothing for that point.
		/// </summary>
		private class Gleisdaten
		{
			/// <summary>
			/// Draw uses only the first two points of this array, as one line.
			/// </summary>
			public PointF[] Abschlussbalken;
			/// <summary>
			/// Polyline drawn as the track line. When the geometry is computed, its last point
			/// becomes the position of the matching track point.
			/// </summary>
			public PointF[] Hilfspunktliste;
		}

		/// <summary>
		/// Source of all computed geometry; BplBerechneGleisdaten reads the point kinds, helper
		/// lists, end bars and outlines from it.
		/// </summary>
		private BplGleisTyp m_bplGleisTyp;
		/// <summary>
		/// One entry per track point, in the same order as m_bplGleispunkte.
		/// </summary>
		private Gleisdaten[] m_gleisdaten;
		private BplGleispunkt[] m_bplGleispunkte;
		/// <summary>
		/// Arithmetic mean of all transformed helper points. It moves with the track but has no
		/// direction.
		/// </summary>
		private BplGleisschwerpunkt m_bplGleisschwerpunkt;
		/// <summary>
		/// Anchor for the track number label; recomputing the geometry resets it to the centroid.
		/// </summary>
		private BplTextmittelpunkt m_bplTextmittelpunkt;
		/// <summary>
		/// Outline polygons drawn closed with the sleeper pen. Stays null when the type defines
		/// none.
		/// </summary>
		private PointF[][] m_hilfslinien = null;
		/// <summary>
		///     Erzeugt ein neues BplGleis-Objekt aus einem Gleisanschlusspunkt.
		/// </summary>
		/// <param name="bplUndoManager">Undo-Manager</param>
		/// <param name="bplGleisTyp">Gleisbauform</param>
		/// <param name="bplAnschlusspunkt">Anschlusspunkt (von vorhandenem Gleis oder Basispunkt.</param>
		/// <param name="punktnummer">Nummer des anzuschließenden Gleispunkts (0 oder 1)</param>
		public BplGleis(BplUndoManager bplUndoManager, BplGleisTyp bplGleisTyp, BplPunkt bplAnschlusspunkt, int punktnummer) : base (bplUndoManager)
		{
			// The direction t is the angle at the base point in degrees. A plain point has no
			// direction, so 90 is used. For a track point, the angle of its point 0 points the
			// other way, so 180 is added. Example: attaching to point 0 with Richtungswinkel 30
			// gives t = 210.
			m_bplGleisTyp = bplGleisTyp;
			BplPunkt bplPunkt;
			double t;
			BplGleispunkt bplGleispunkt = bplAnschlusspunkt as BplGleispunkt;
			if (bplGleispunkt == null)
			{
				bplPunkt = new BplPunkt(bplAnschlusspunkt.X, bplAnschlusspunkt.Y, bplAnschlusspunkt.H);
				t = 90;
			}
			else
			{
				bplPunkt = bplGleispunkt;
				t = bplGleispunkt.Richtungswinkel;
				if (bplGleispunkt.Punktnummer == 0)
					t += 180;
			}
			// Places this track so that its point `punktnummer` lies on bplPunkt.
			BplBerechneGleisdaten(bplPunkt, punktnummer, t);
			if (bplGleispunkt != null)
			{
				// The links are set in both directions so each side knows its partner. Delete
				// relies on this pairing to unlink neighbours.
				m_bplGleispunkte[punktnummer].BplAnschlussgleispunkt = bplGleispunkt;
				bplGleispunkt.BplAnschlussgleispunkt = m_bplGleispunkte[punktnummer];
			}
		}

		/// <summary>
		/// Konstruktor für zu deserialisierendes Gleis (aus XML-Datei)
		/// </summary>
		/// <param name="bplUndoManager">Undo-Manager</param>
		public BplGleis(BplUndoManager bplUndoManager) : base(bplUndoManager)
		{
		}

		/// <summary>
		///  Konstruktor für Gleis aus BplGleistyp (Laufzeit: Vorgabe für neues Gleis im Vorlagenfeld von "Gleise").
		/// </summary>
		/// <param name="bplUndoManager">Undo-Manager</param>
		/// <param name="bplGleisTyp">Gleisbauform</param>
		public BplGleis(BplUndoManager bplUndoManager, BplGleisTyp bplGleisTyp) : base(bplUndoManager)
		{
			m_bplGleisTyp = bplGleisTyp;
		}
		/// <summary>
		///     Kopier-Konstruktor für BplGleis
		/// </summary>
		/// <param name="bplGleis">Objekt, aus dem der Duplikation erstellt wird</param>
		/// <param name="fAnschlusspunkte">Anschlusspunkte kopieren (etwa für Gleis-Klone)</param>
		public BplGleis(BplGleis bplGleis, bool fAnschlusspunkte = false) : base(bplGleis.m_bplUndoManager)
		{
			// Deep copy. Every PointF array is rebuilt element by element, so moving or rotating
			// the copy leaves the source geometry unchanged.
			this.m_bplGleisTyp = bplGleis.m_bplGleisTyp;
			int n = bplGleis.m_gleisdaten.Length;
			m_gleisdaten = new Gleisdaten[n];
			for (int i = 0; i < m_gleisdaten.Length; i++)
			{
				Gleisdaten gleisdaten0 = bplGleis.m_gleisdaten[i];
				m_gleisdaten[i] = new Gleisdaten();
				if (gleisdaten0.Hilfspunktliste != null)
				{
					n = gleisdaten0.Hilfspunktliste.Length;
					m_gleisdaten[i].Hilfspunktliste = new PointF[n];
					for (int k = 0; k < n; k++)
						m_gleisdaten[i].Hilfspunktliste[k] = new PointF(
							gleisdaten0.Hilfspunktliste[k].X, gleisdaten0.Hilfspunktliste[k].Y);
				}
				if (gleisdaten0.Abschlussbalken != null)
				{
					n = gleisdaten0.Abschlussbalken.Length;
					m_gleisdaten[i].Abschlussbalken = new PointF[n];
					for (int k = 0; k < n; k++)
						m_gleisdaten[i].Abschlussbalken[k] = new PointF(
							gleisdaten0.Abschlussbalken[k].X, gleisdaten0.Abschlussbalken[k].Y);
				}
			}
			// The track points are copied through the BplGleispunkt copy constructor.
			// fAnschlusspunkte is passed on to decide whether partner links are carried over.
			n = bplGleis.BplGleispunkte.Length;
			m_bplGleispunkte = new BplGleispunkt[n];
			for (int i = 0; i < n; i++)
				m_bplGleispunkte[i] = new BplGleispunkt(bplGleis.m_bplGleispunkte[i], fAnschlusspunkte);
			m_bplGleisschwerpunkt = new BplGleisschwerpunkt(bplGleis.m_bplGleisschwerpunkt);
			m_bplTextmittelpunkt = new BplTextmittelpunkt(bplGleis.m_bplTextmittelpunkt);
			// The null check goes through the Hilfslinien property, which returns the same field
			// as m_hilfslinien.
			if (bplGleis.Hilfslinien != null)
			{
				n = bplGleis.m_hilfslinien.Length;
				m_hilfslinien = new PointF[n][];
				for(int i=0; i<m_hilfslinien.Length; i++) {
					n = bplGleis.m_hilfslinien[i].Length;
					m_hilfslinien[i] = new PointF[n];
					for (int j = 0; j < n; j++)
						m_hilfslinien[i][j] = new PointF(bplGleis.m_hilfslinien[i][j].X, bplGleis.m_hilfslinien[i][j].Y);
				}
			}
		}

		/// <summary>
		///     Text für ein BplGleis
		/// </summary>
		/// <returns>Text für BplGleis</returns>
		public override string ToString()
		{
			// `??` binds looser than `+`, so this is Bezeichnung ?? (Nummer + Zusatz). Example:
			// with no Bezeichnung, Nummer "5106" and Zusatz null, it returns "5106", because
			// concatenating null adds nothing.
			return m_bplGleisTyp.Bezeichnung ?? m_bplGleisTyp.Nummer + m_bplGleisTyp.Zusatz;
		}
		#region Laufzeit-Temporär
		/// <summary>
		/// Berechnet die Gleisdaten neu
		/// </summary>
		/// <param name="bplPunkt">Basispunkt</param>
		/// <param name="punktnummer">Punktnummer des Basispunkt-Gleispunkts</param>
		/// <param name="t">Richtungswinkel am Basispunkt-Gleispunkt</param>
		public void BplBerechneGleisdaten(BplPunkt bplPunkt, int punktnummer, double t)
		{
			// Every array is sized by the number of point kinds of the type. Existing track point
			// objects are kept and updated, so partner links that point at them stay valid.
			// m_gleisdaten is always rebuilt.
			int nPunktarten = m_bplGleisTyp.BplPunktarten.Length;
			if (m_bplGleispunkte == null)
				m_bplGleispunkte = new BplGleispunkt[nPunktarten];
			m_gleisdaten = new Gleisdaten[nPunktarten];
			// Basisgleispunkt: Position und Ausrichtungswinkel
			float x = (float)bplPunkt.X;
			float y = (float)bplPunkt.Y;
			if(punktnummer!=0) {
				BplPunktart bplPunktart = m_bplGleisTyp.BplPunktarten[punktnummer];
				BplPunktarten bplPunktarten = bplPunktart.Punktart;
				// The last helper point of the branch is its far end, given relative to the origin
				// in millimetres.
				PointF[] hilfspunktliste = m_bplGleisTyp.GetHilfspunktliste(punktnummer);
				int iLast = hilfspunktliste.Length - 1;
				PointF pt = hilfspunktliste[iLast];
				// Hilfspunkte are stored in millimetres in the catalogue type and divided by M2mm
				// to get plan units. The last point is the far end of this branch, seen from point
				// 0.
				float xH = pt.X / (float)Bpl.M2mm;
				float yH = pt.Y / (float)Bpl.M2mm;
				// rh is the straight distance from origin to branch end, and ph is its angle from
				// the local y-axis in degrees (Bpl.RHO converts radians to degrees). Example: an
				// end at (0, L) gives rh = L and ph = 0, so the origin moves by L along direction
				// t.
				double rh = Math.Sqrt(xH * xH + yH * yH);
				double ph = Math.Asin(xH / rh) * Bpl.RHO;
				double m = (t - ph) / Bpl.RHO;
				x += (float)(rh * Math.Sin(m));
				y += (float)(rh * Math.Cos(m));
				// The direction at the origin is the reverse of t, turned by the branch angle
				// Werteliste[0]. Right-hand curve kinds subtract it and the other kinds add it.
				// Example: RBOGEN with Werteliste[0] = 30 and t = 90 gives t = 240. Crossings skip
				// this step.
				if (bplPunktarten != BplPunktarten.KREUZG)
				{
					t += 180 + ((bplPunktarten==BplPunktarten.RKLOTH || bplPunktarten==BplPunktarten.RBOGEN) ?
						-1 : 1) * bplPunktart.Werteliste[0];
				}
				// Once t is known, the branch end is transformed again with the final rotation,
				// and the origin is shifted by the remaining gap so the end lands exactly on
				// bplPunkt.
				if (bplPunktarten == BplPunktarten.RKLOTH || bplPunktarten == BplPunktarten.LKLOTH)
				{
					// Nach Drehung prüfen und ggf. Position so verschieben, dass Kloben verbunden ist
					float xx = hilfspunktliste[iLast].X / (float)Bpl.M2mm;
					float yy = hilfspunktliste[iLast].Y / (float)Bpl.M2mm;
					double b = t / Bpl.RHO;
					float sinb = (float)Math.Sin(b);
					float cosb = (float)Math.Cos(b);
					// This is the rotation used throughout the class. Local y points along
					// direction b. Example: at b = 90°, sin is 1 and cos is 0, so local (0,1) maps
					// to (x+1, y), along +x.
					float ax = x + sinb * yy + cosb * xx;
					float ay = y + cosb * yy - sinb * xx;
					x += (float)bplPunkt.X - ax;
					y += (float)bplPunkt.Y - ay;
				}
				else if (bplPunktarten == BplPunktarten.KREUZG)
				{
					float xx = hilfspunktliste[iLast].X / (float)Bpl.M2mm;
					float yy = hilfspunktliste[iLast].Y / (float)Bpl.M2mm;
					t += bplPunktart.Werteliste[2];
					if (bplPunktart.Werteliste[3] > 0)
						t += 180;
					double b = t / Bpl.RHO;
					float sinb = (float)Math.Sin(b);
					float cosb = (float)Math.Cos(b);
					float ax = x + sinb * yy + cosb * xx;
					float ay = y + cosb * yy - sinb * xx;
					x += (float)bplPunkt.X - ax;
					y += (float)bplPunkt.Y - ay;
				}
			}
			// From here on, t and (x, y) are the final origin pose, and every point of the type is
			// transformed with them.
			double ht = t / Bpl.RHO;
			float sint = (float)Math.Sin(ht);
			float cost = (float)Math.Cos(ht);
			// These accumulate all helper points of all branches for the centroid.
			int ncnt = 0;
			float sumx = 0;
			float sumy = 0;
			for (int i = 0; i < nPunktarten; i++)
			{
				BplPunktarten bplPunktarten;
				float xx, yy;
				double tt = t;
				// End bars are transformed with the same rotation as the helper points. An entry
				// is created only if the type returns a non-null array.
				PointF[] abschlussbalken = m_bplGleisTyp.GetAbschlussbalken(i);
				if (abschlussbalken != null)
				{
					m_gleisdaten[i] = new Gleisdaten();
					m_gleisdaten[i].Abschlussbalken = new PointF[abschlussbalken.Length];
					for (int k = 0; k < abschlussbalken.Length; k++)
					{
						xx = abschlussbalken[k].X / (float)Bpl.M2mm;
						yy = abschlussbalken[k].Y / (float)Bpl.M2mm;
						float xxGr = x + sint * yy + cost * xx;
						float yyGr = y + cost * yy - sint * xx;
						m_gleisdaten[i].Abschlussbalken[k] = new PointF(xxGr, yyGr);
					}
				}
				double xEnd, yEnd;
				// The helper polyline fixes the track point's position (its last point). The
				// branch kind fixes its direction: left kinds subtract Werteliste[0], right kinds
				// add it. For a crossing, a negative Werteliste[3] adds 180 and then Werteliste[2]
				// is subtracted.
				PointF[] hilfspunktliste = m_bplGleisTyp.GetHilfspunktliste(i);
				if (hilfspunktliste != null)
				{
					Gleisdaten gldat = m_gleisdaten[i];
					if (gldat == null)
						m_gleisdaten[i] = gldat = new Gleisdaten();
					gldat.Hilfspunktliste = new PointF[hilfspunktliste.Length];
					for (int k = 0; k < hilfspunktliste.Length; k++)
					{
						xx = hilfspunktliste[k].X / (float)Bpl.M2mm;
						yy = hilfspunktliste[k].Y / (float)Bpl.M2mm;
						float xxGr = x + sint * yy + cost * xx;
						float yyGr = y + cost * yy - sint * xx;
						gldat.Hilfspunktliste[k] = new PointF(xxGr, yyGr);
						// Im Schwerpunkt das arithm. Mittel der Hilfspunktliste nehmen
						sumx += xxGr;
						sumy += yyGr;
						ncnt++;
					}
					PointF pt = gldat.Hilfspunktliste[hilfspunktliste.Length - 1];
					xEnd = pt.X;
					yEnd = pt.Y;
					bplPunktarten = m_bplGleisTyp.BplPunktarten[i].Punktart;
					switch (bplPunktarten)
					{
						case BplPunktarten.LBOGEN:
							tt -= m_bplGleisTyp.BplPunktarten[i].Werteliste[0];
							break;
						case BplPunktarten.RBOGEN:
							tt += m_bplGleisTyp.BplPunktarten[i].Werteliste[0];
							break;
						case BplPunktarten.LKLOTH:
							tt -= m_bplGleisTyp.BplPunktarten[i].Werteliste[0];
							break;
						case BplPunktarten.RKLOTH:
							tt += m_bplGleisTyp.BplPunktarten[i].Werteliste[0];
							break;
						case BplPunktarten.KREUZG:
							double w = m_bplGleisTyp.BplPunktarten[i].Werteliste[2];
							double wFlip = m_bplGleisTyp.BplPunktarten[i].Werteliste[3];
							if (wFlip < 0) tt += 180;
							tt -= w;
							break;
					}
				}
				else
				{
					// A point without a helper list sits at the origin and keeps direction t, as
					// point 0 does.
					xEnd = x;
					yEnd = y;
				}
				while (tt < 0) tt += 360;
				while (tt > 360) tt -= 360;
				// Existing objects are updated in place rather than replaced, so references held
				// by neighbouring tracks stay valid.
				if (m_bplGleispunkte[i] == null)
					m_bplGleispunkte[i] = new BplGleispunkt(this, i, xEnd, yEnd, bplPunkt.H, tt);
				else
				{
					m_bplGleispunkte[i].X = xEnd;
					m_bplGleispunkte[i].Y = yEnd;
					m_bplGleispunkte[i].H = bplPunkt.H;
					m_bplGleispunkte[i].Richtungswinkel = tt;
				}
			}
			// This is a float division: if the type has no helper points, ncnt is 0 and the
			// centroid becomes NaN. Height is set to 0 here, not taken from bplPunkt.
			m_bplGleisschwerpunkt = new BplGleisschwerpunkt(this, sumx / ncnt, sumy / ncnt, 0);
			// Any earlier label position is dropped, and the label returns to the centroid.
			m_bplTextmittelpunkt = new BplTextmittelpunkt(this, m_bplGleisschwerpunkt.X, m_bplGleisschwerpunkt.Y,
				m_bplGleisschwerpunkt.H);
			// Outlines use the same transform. If the type has none, m_hilfslinien keeps whatever
			// it held before.
			PointF[][] hilfsl = m_bplGleisTyp.Hilfslinien;
			if (hilfsl != null)
			{
				List<PointF[]> hilfslinien = new List<PointF[]>();
				foreach (PointF[] hilf in hilfsl)
				{
					List<PointF> hilfs = new List<PointF>();
					foreach (PointF pfHilf in hilf)
					{
						float xxGr = pfHilf.X / (float)Bpl.M2mm;
						float yyGr = pfHilf.Y / (float)Bpl.M2mm;
						float xx = x + sint * yyGr + cost * xxGr;
						float yy = y + cost * yyGr - sint * xxGr;
						hilfs.Add(new PointF(xx, yy));
					}
					hilfslinien.Add(hilfs.ToArray());
				}
				m_hilfslinien = hilfslinien.ToArray();
			}
			// Timestamp field from the base class, updated on every geometry change.
			m_lastChanges = DateTime.Now;
		}
        /// <summary>
        /// Zusätzliche Daten denormalisieren (Textmittelpunkt)
        /// </summary>
        /// <param name="bplTextmittelpunkt">Textmittelpunkt</param>
        public void SetAdditionalData(BplTextmittelpunkt bplTextmittelpunkt)
        {
            // Replaces the label anchor as given, without copying it.
            m_bplTextmittelpunkt = bplTextmittelpunkt;
            m_lastChanges = DateTime.Now;
        }
		/// <summary>
		/// Zusätzliche Daten denormalisieren (Abschlussbalken, Hilfspunktliste)
		/// </summary>
		/// <param name="abschlussbalken">Abschlussbalken</param>
		/// <param name="hilfspunktliste">Hilfspunktliste</param>
		private void SetAdditionalData(PointF[] abschlussbalken, PointF[] hilfspunktliste)
		{
			// Appends exactly one entry per call. Deserialize calls this once per Gleispunkt
			// element, so entry i lines up with the i-th track point read. On a fresh instance
			// m_gleisdaten starts null, so the first call creates index 0.
			if (m_gleisdaten == null)
				m_gleisdaten = new Gleisdaten[1];
			else
			{
				// Growing makes new Gleisdaten objects, but they share the existing point arrays
				// rather than copying them.
				Gleisdaten[] gleisdaten = new Gleisdaten[m_gleisdaten.Length + 1];
				for (int i = 0; i < m_gleisdaten.Length; i++)
				{
					gleisdaten[i] = new Gleisdaten()
					{
						Abschlussbalken = m_gleisdaten[i].Abschlussbalken,
						Hilfspunktliste = m_gleisdaten[i].Hilfspunktliste
					};
				}
				m_gleisdaten = gleisdaten;
			}
            // An empty helper list is stored as null, so Draw, DrawBild and Serialize skip it. The
            // argument itself must not be null, because its Length is read.
            int iLast = m_gleisdaten.Length - 1;
            m_gleisdaten[iLast] = new Gleisdaten()
            {
                Abschlussbalken = abschlussbalken,
                Hilfspunktliste = (hilfspunktliste.Length == 0) ? null : hilfspunktliste
            };
            m_lastChanges = DateTime.Now;
        }
		#endregion
		/// <summary>
		/// Gleisbauform
		/// </summary>
		public BplGleisTyp BplGleisTyp { get { return m_bplGleisTyp; } }
		/// <summary>
		/// This is the live array, not a copy; changes made through it change this track.
		/// </summary>
		public BplGleispunkt[] BplGleispunkte { get { return m_bplGleispunkte; } }
		public BplGleisschwerpunkt BplGleisschwerpunkt { get { return m_bplGleisschwerpunkt; } }
		public BplTextmittelpunkt BplTextmittelpunkt { get { return m_bplTextmittelpunkt; } }
		/// <summary>
		/// Returns null for an index outside the array. m_gleisdaten itself must already be set.
		/// </summary>
		public PointF[] GetAbschlussbalken(int index)
		{
			if (0 <= index && index<m_gleisdaten.Length)
				return m_gleisdaten[index].Abschlussbalken;
			else
				return null;
		}
		public PointF[] GetHilfspunktliste(int index)
		{
			if (0 <= index && index < m_gleisdaten.Length)
				return m_gleisdaten[index].Hilfspunktliste;
			else
				return null;
		}
		/// <summary>
		/// The setter stores the given array as is, without copying.
		/// </summary>
		public PointF[][] Hilfslinien
		{
			get
			{
				return m_hilfslinien;
			}
			set
			{
				m_hilfslinien = value;
			}
		}
		/// <summary>
		///     Gleis an andere Position verschieben.
		/// </summary>
		/// <param name="x">Delta-x</param>
		/// <param name="y">Delta-y</param>
		/// <param name="h">Delta-h</param>
		public void Verschieben(double x, double y, double h)
		{
			// Returns early if the track has no points, and in that case nothing else is moved
			// either.
			if (m_bplGleispunkte == null) return;
			foreach (BplGleispunkt bplGleispunkt in m_bplGleispunkte)
			{
				if (bplGleispunkt != null)
				{
					bplGleispunkt.X += x;
					bplGleispunkt.Y += y;
					bplGleispunkt.H += h;
				}
			}
			if (m_bplGleisschwerpunkt != null)
			{
				m_bplGleisschwerpunkt.X += x;
				m_bplGleisschwerpunkt.Y += y; 
				m_bplGleisschwerpunkt.H += h;
			}
			// The PointF arrays hold floats, so the deltas are narrowed once here.
			float xx = (float)x;
			float yy = (float)y;
			if (m_gleisdaten != null)
			{
				foreach (var daten in m_gleisdaten)
				{
					PointF[] pfa = daten.Abschlussbalken;
					if (pfa != null)
					{
						for (int i = 0; i < pfa.Length; i++)
						{
							// Array elements are variables, so the struct fields can be changed in
							// place here. The loop below instead copies each value, changes it and
							// stores it back, with the same effect.
							pfa[i].X += xx;
							pfa[i].Y += yy;
						}
					}
					pfa = daten.Hilfspunktliste;
					if (pfa != null)
					{
						for (int i = 0; i < pfa.Length; i++)
						{
							pfa[i].X += xx;
							pfa[i].Y += yy;
						}
					}
				}
			}

			if (m_hilfslinien != null)
			{
				foreach (var pfarr in m_hilfslinien)
				{
					for (int i = 0; i < pfarr.Length; i++)
					{
						PointF pf = pfarr[i];
						pf.X += xx;
						pf.Y += yy;
						pfarr[i] = pf;
					}
				}
			}
			// Height changes for track points, centroid and label, but not for the 2D point
			// arrays.
			if (m_bplTextmittelpunkt != null)
			{
				m_bplTextmittelpunkt.X += x;
				m_bplTextmittelpunkt.Y += y;
				m_bplTextmittelpunkt.H += h;
			}
		}
		/// <summary>
		///     Gleis drehen.
		/// </summary>
		/// <param name="x">x-Wert des Drehpunkts</param>
		/// <param name="y">y-Wert des Drehpunkts</param>
		/// <param name="w">Winkel</param>
		/// <param name="sint">Winkelfunktion</param>
		/// <param name="cost">Winkelfunktion</param>
		public void Drehen(double x, double y, double w, double sint, double cost)
		{
			// Rotates about (x, y). The caller supplies sint and cost for angle w, and they must
			// match w, because only w is added to the directions. Example: sint = 1 and cost = 0
			// (w = 90) take relative (0,1) to (x+1, y). The added angles are not brought back into
			// 0..360.
			if (m_bplGleispunkte == null) return;
			foreach (BplGleispunkt bplGleispunkt in m_bplGleispunkte)
			{
				if (bplGleispunkt != null)
				{
					double xx = bplGleispunkt.X - x;
					double yy = bplGleispunkt.Y - y;
					bplGleispunkt.X = x + sint * yy + cost * xx;
					bplGleispunkt.Y = y + cost * yy - sint * xx;
					bplGleispunkt.Richtungswinkel += w;
				}
			}
			// Centroid and label are rotated in X and Y only; their heights are unchanged.
			if (m_bplGleisschwerpunkt != null)
			{
				double xx = m_bplGleisschwerpunkt.X - x;
				double yy = m_bplGleisschwerpunkt.Y - y;
				m_bplGleisschwerpunkt.X = x + sint * yy + cost * xx;
				m_bplGleisschwerpunkt.Y = y + cost * yy - sint * xx;
			}
			if(m_bplTextmittelpunkt != null)
			{
				double xx = m_bplTextmittelpunkt.X - x;
				double yy = m_bplTextmittelpunkt.Y - y;
				m_bplTextmittelpunkt.X = x + sint * yy + cost * xx;
				m_bplTextmittelpunkt.Y = y + cost * yy - sint * xx;
			}

			// The arithmetic is done in double, and only the result is narrowed to float around
			// the float pivot.
			float xxx = (float)x;
			float yyy = (float)y;
			if (m_gleisdaten != null)
			{
				foreach (var daten in m_gleisdaten)
				{
					PointF[] pfa = daten.Abschlussbalken;
					if (pfa != null)
					{
						for (int i = 0; i < pfa.Length; i++)
						{
							double xx = pfa[i].X - x;
							double yy = pfa[i].Y - y;
							pfa[i].X = xxx + (float)(sint * yy + cost * xx);
							pfa[i].Y = yyy + (float)(cost * yy - sint * xx);
						}
					}
					pfa = daten.Hilfspunktliste;
					if (pfa != null)
					{
						for (int i = 0; i < pfa.Length; i++)
						{
							double xx = pfa[i].X - x;
							double yy = pfa[i].Y - y;
							pfa[i].X = xxx + (float)(sint * yy + cost * xx);
							pfa[i].Y = yyy + (float)(cost * yy - sint * xx);
						}
					}
				}
			}

			if (m_hilfslinien != null)
			{
				foreach (var pfarr in m_hilfslinien)
				{
					for (int i = 0; i < pfarr.Length; i++)
					{
						PointF pf = pfarr[i];
						double xx = pf.X - x;
						double yy = pf.Y - y;
						pf.X = xxx + (float)(sint * yy + cost * xx);
						pf.Y = yyy + (float)(cost * yy - sint * xx);
						pfarr[i] = pf;
					}
				}
			}
		}
		/// <summary>
		///     Gleis zeichnen.
		/// </summary>
		/// <param name="bplGleisgrafik">Gleisgrafik</param>
		/// <param name="bplGraphTransform">Skalierung.</param>
		public void Draw(BplGleisgrafik bplGleisgrafik, BplGraphTransform bplGraphTransform)
		{
			// Gleisnummern mit ":" im Zusatz als Sondergleise darstellen
			Graphics g = bplGleisgrafik.Graphics;
			// Pen order of precedence: a Kw note first, then special tracks (Zusatz containing
			// ':'), then normal. Within each group, Selected beats Markiert, which beats the
			// group's base pen.
			Pen gleisestift;
			Pen schwellenstift;
			if (m_fKwVermerk)
			{
				gleisestift = Selected ? bplGleisgrafik.GleisePenSelected :
					(Markiert ? bplGleisgrafik.GleisePenMarked : bplGleisgrafik.GleisePenKwVermerk);
				schwellenstift = Selected ? bplGleisgrafik.BalkenPenSelected :
					(Markiert ? bplGleisgrafik.BalkenPenMarked : bplGleisgrafik.BalkenPenKwVermerk);
			}
			else if (m_bplGleisTyp.Zusatz != null && m_bplGleisTyp.Zusatz.Contains(":"))
			{
				gleisestift = Selected ? bplGleisgrafik.GleisePenSelected :
					(Markiert ? bplGleisgrafik.GleisePenMarked : bplGleisgrafik.GleisePenSondergleis);
				schwellenstift = Selected ? bplGleisgrafik.BalkenPenSelected :
					(Markiert ? bplGleisgrafik.BalkenPenMarked : bplGleisgrafik.BalkenPenSondergleis);
			}
			else
			{
				gleisestift = Selected ? bplGleisgrafik.GleisePenSelected : (Markiert ? bplGleisgrafik.GleisePenMarked :
					bplGleisgrafik.GleisePen);
				schwellenstift = Selected ? bplGleisgrafik.BalkenPenSelected : (Markiert ? bplGleisgrafik.BalkenPenMarked :
					bplGleisgrafik.BalkenPen);
			}
			// The lines are skipped only when image-priority mode is on, the pen is an
			// unhighlighted normal or special pen, and the type has an image. Selected, marked or
			// noted tracks still get lines in that mode.
			bool fDrawBox = !(bplGleisgrafik.Bildvorrangmodus && (gleisestift ==
				bplGleisgrafik.GleisePen || gleisestift == bplGleisgrafik.GleisePenSondergleis))
				|| (m_bplGleisTyp.BplBildTyp == null);
			BplOptionen bplopt = bplGleisgrafik.Optionen;
			// Schriftverkleinerung aus dem Schriftfaktor der Gleisnummern
			int verkl = (int)Math.Max(1, bplopt.SchriftfaktorGleisnummern * 2);
			// Abschlussbalken, Gleislinien und Hilfslinien zeichnen
			if (fDrawBox)
			{
				for (int i = 0; i < m_gleisdaten.Length; i++)
				{
					PointF[] pt = m_gleisdaten[i].Abschlussbalken;
					if (pt != null)
					{
						PointF ptDraw0 = bplGraphTransform.Scaled(pt[0].X, pt[0].Y);
						PointF ptDraw1 = bplGraphTransform.Scaled(pt[1].X, pt[1].Y);
						g.DrawLine(schwellenstift, ptDraw0, ptDraw1);
					}
					pt = m_gleisdaten[i].Hilfspunktliste;
					if (pt != null)
					{
						PointF[] pts = new PointF[pt.Length];
						for (int j = 0; j < pt.Length; j++)
							pts[j] = bplGraphTransform.Scaled(pt[j].X, pt[j].Y);
						g.DrawLines(gleisestift, pts);
					}
				}
				// Each outline is drawn as a closed polygon with the sleeper pen.
				if (m_hilfslinien != null)
				{
					foreach (PointF[] hilfsl in m_hilfslinien)
					{
						List<PointF> hilpt = new List<PointF>();
						foreach (PointF pf in hilfsl)
							hilpt.Add(bplGraphTransform.Scaled(pf.X, pf.Y));
						g.DrawPolygon(schwellenstift, hilpt.ToArray());
					}
				}
			}

			// Bei ausgewählten Gleisgeraden die Gleisgeradenkomponenten anzeigen.
			// Gleise ohne Anschließer bekommen eine Tangente.
			if (m_fSelected)
			{
				// Only free points that are not terminal points get a tangent 5 plan units long.
				// Point 0 is turned by π so its tangent points outward. Example: point 1 at 90°
				// draws from (X, Y) to (X+5, Y).
				foreach (BplGleispunkt pt in m_bplGleispunkte)
				{
					if (pt.BplAnschlussgleispunkt == null && pt.KeinEndpunkt)
					{
						double len = 5;
						double alpha = pt.Richtungswinkel / Bpl.RHO;
						if (pt.Punktnummer == 0) alpha += Math.PI;
						double x1 = pt.X;
						double y1 = pt.Y;
						PointF ptDraw0 = bplGraphTransform.Scaled(x1, y1);
						x1 = x1 + len * Math.Sin(alpha);
						y1 = y1 + len * Math.Cos(alpha);
						PointF ptDraw1 = bplGraphTransform.Scaled(x1, y1);
						g.DrawLine(bplGleisgrafik.TangentePen, ptDraw0, ptDraw1);
						// Gleiszahlen anzeigen.
						List<object[]> gsl = Tag as List<object[]>;
						if (gsl != null)
						{
							if (bplGraphTransform.ScaleNumber <= bplopt.GleistangenteAnzeigenAb)
							{
								foreach (object[] gleisstrecke in gsl)
								{
                                    if ((double)gleisstrecke[2] > 0.001 && (gleisstrecke[5] as BplGleispunkt) == pt)
									{
										double dstr = Math.Abs((double)gleisstrecke[3]);
										double dabw = Math.Abs((double)gleisstrecke[4]);
										BplGleispunkt gp1 = gleisstrecke[5] as BplGleispunkt;
										BplGleispunkt gp2 = gleisstrecke[6] as BplGleispunkt;
										// If slot 3 is at most 0.001, slot 2 is printed at
										// position (slot 0, slot 1). Otherwise "slot3/slot4" is
										// printed midway between the two track points, each value
										// to four decimals.
										bool fgerade = (dstr <= 0.001);
										PointF ptl = fgerade ? bplGraphTransform.Scaled((double)gleisstrecke[0],
											(double)gleisstrecke[1]) :
											bplGraphTransform.Scaled(0.5 * (gp1.X + gp2.X), 0.5 * (gp1.Y + gp2.Y));
										string slabel = fgerade ?
                                        $"{(double)gleisstrecke[2]:F4}" :
                                        $"{dstr:F4}/{dabw:F4}";
										bplGleisgrafik.DrawString(slabel, bplGleisgrafik.NummerFont,
											Brushes.Black, ptl, BplGrafik.SfmtCenter, verkl);
									}
								}
							}
						}
					}
				}
			}
			// Am Textmittelpunkt Gleisnummer eintragen. Evtl. Rahmen drum.
			if (bplGraphTransform.ScaleNumber <= bplopt.GleisnummernAnzeigenAb)
			{
				// Kurz holds 1-based character positions into Nummer. Example: Nummer "24130" with
				// Kurz {3,4,5} gives "130". Nummer must be at least as long as the largest
				// position.
				string s = m_bplGleisTyp.Nummer;
				// Kurzform verwenden?
				int[] kurz = m_bplGleisTyp.BplGleisgruppe.Kurz;
				if (bplGraphTransform.ScaleNumber >= bplopt.GleisnummernKurznameBis && kurz != null)
				{
					string sKurz = null;
					foreach (int ichar in kurz)
						sKurz += s.Substring(ichar - 1, 1);
					s = sKurz;
				}
				// Zusatz einhängen?
				if (bplGraphTransform.ScaleNumber <= bplopt.GleisnummernZusatzAb)
					s += m_bplGleisTyp.Zusatz;
				PointF ptD = bplGraphTransform.Scaled(m_bplTextmittelpunkt.X, m_bplTextmittelpunkt.Y);
				bplGleisgrafik.DrawString(s, bplGleisgrafik.NummerFont, Brushes.Black, ptD,
					BplGrafik.SfmtCenter, verkl);
				if (bplGleisgrafik.GleisnummernVerschieben)
				{
					// When the font factor is not 1, a widened copy of the frame pen is made and
					// disposed afterwards. The shared FramePen itself is never disposed here.
					Pen stift = bplGleisgrafik.FramePen;
					if (bplopt.SchriftfaktorGleisnummern != 1)
					{
						stift = new Pen(stift.Color, bplopt.SchriftfaktorGleisnummern * stift.Width);
						stift.DashStyle = bplGleisgrafik.FramePen.DashStyle;
					}
					g.DrawRectangles(stift, new RectangleF[] { BplGrafik.CenteredRectangle(ptD,
						g.MeasureString(s, bplGleisgrafik.NummerFont), 2) });
					if (stift != bplGleisgrafik.FramePen)
						stift.Dispose();
				}
				// Längen optional anzeigen
				if (bplGleisgrafik.DrawLaengen)
				{
					foreach (BplGleispunkt pt in m_bplGleispunkte)
					{
						double gl = pt.Gleislaenge;
						if (gl != 0)
						{
							PointF pfd = bplGraphTransform.Scaled(pt.X, pt.Y);
							// The length is divided by 10 and printed with two decimals and a dot
							// as separator, whatever the culture. Example: 188.3 gives "18.83".
							s = (gl  / 10.0).ToString("F2").Replace(',', '.');
							bplGleisgrafik.DrawString(s, bplGleisgrafik.NummerFont, Brushes.Blue, pfd,
								BplGrafik.SfmtLeft, verkl);
						}
					}
				}
			}
		}

		/// <summary>
		/// Maps the type's image onto the track with DrawImage and three target corners
		/// (upper-left, upper-right, lower-left). The two image reference pixels Bildpunkte[0] and
		/// [1] are placed on two screen anchors taken from the helper polylines.
		/// </summary>
		public void DrawBild(BplGleisgrafik bplGrafik, BplGraphTransform bplGraphTransform)
		{
			BplBildTyp bplBildTyp = m_bplGleisTyp.BplBildTyp;
			if (bplBildTyp != null)
			{
				// Anchors collect the end of each helper polyline. For index 1, if nothing has
				// been collected yet, its start comes first. At least two anchors are needed.
				List<PointF> xGrGl = new List<PointF>();
				for (int i = 0; i < m_gleisdaten.Length; i++)
				{
					PointF[] pt = m_gleisdaten[i].Hilfspunktliste;
					if (pt != null)
					{
						PointF[] ptd = new PointF[2];
						int j = 0;
						ptd[0] = bplGraphTransform.Scaled(pt[j].X, pt[j].Y);
						j = pt.Length - 1;
						ptd[1] = bplGraphTransform.Scaled(pt[j].X, pt[j].Y);
						if (i == 1 && xGrGl.Count == 0)
							xGrGl.Add(ptd[0]);
						xGrGl.Add(ptd[1]);
					}
				}
				float xdx = xGrGl[1].X - xGrGl[0].X;
				float xdy = xGrGl[1].Y - xGrGl[0].Y;
				float xlen = (float)Math.Sqrt(xdx * xdx + xdy * xdy);
				PointF[] bd = bplBildTyp.Bildpunkte;
				float bdx = bd[1].X - bd[0].X;
				float bdy = bd[1].Y - bd[0].Y;
				float blen = (float)Math.Sqrt(bdx * bdx + bdy * bdy);
				// Screen pixels per image pixel: the anchor distance divided by the distance
				// between the two reference pixels.
				float scale = xlen/blen;
				PointF[] xGrGlBild = new PointF[3];
				// Image x runs along the direction of point 0 plus the view rotation; the
				// 90-degree offset turns this angle convention into screen axes.
				double angle = m_bplGleispunkte[0].Richtungswinkel + bplGraphTransform.Drehwinkel;
				float x1 = scale * bd[0].X;
				float y1 = scale * bd[0].Y;
				double phi = (angle - 90) / Bpl.RHO;
				float sinp = (float)Math.Sin(phi);
				float cosp = (float)Math.Cos(phi);
				// Upper-left corner: from the first anchor, step back by the reference pixel's
				// scaled x along the track and by its y across it.
				xGrGlBild[0].X = xGrGl[0].X - cosp * x1 + sinp * y1;
				xGrGlBild[0].Y = xGrGl[0].Y - sinp * x1 - cosp * y1;
				// Upper-right corner: from the second anchor, step forward by the scaled image
				// width left after Bildpunkte[1].
				float x2 = scale * (bplBildTyp.Image.Width - bd[1].X);
				float y2 = scale * bd[1].Y;
				xGrGlBild[1].X = xGrGl[1].X + cosp * x2 + sinp * y2;
				xGrGlBild[1].Y = xGrGl[1].Y + sinp * x2 - cosp * y2;
				// Lower-left corner: from the first anchor, step across by the scaled image height
				// below Bildpunkte[0].
				y1 = scale * (bplBildTyp.Image.Height - bd[0].Y);
				xGrGlBild[2].X = xGrGl[0].X - cosp * x1 - sinp * y1;
				xGrGlBild[2].Y = xGrGl[0].Y - sinp * x1 + cosp * y1;
				bplGrafik.Graphics.DrawImage(bplBildTyp.Image, xGrGlBild);
			}
		}
		/// <summary>
		/// Gleis löschen durch Entkopplung von Gleispunkten 
		/// </summary>
		/// <param name="bplGleis">zu löschendes Gleis</param>
		public static void Delete(BplGleis bplGleis)
		{
			// Only the partners' back links are cleared, and only where they point to this track
			// or are already null. A partner now linked to another track keeps its link. The
			// deleted track's own links are left unchanged.
			foreach (BplGleispunkt gleispunkt in bplGleis.m_bplGleispunkte)
			{
				BplGleispunkt gleispunktPartner = gleispunkt.BplAnschlussgleispunkt;
				if (gleispunktPartner != null &&
					(gleispunktPartner.BplAnschlussgleispunkt == null ||
					gleispunktPartner.BplAnschlussgleispunkt.BplGleis == bplGleis))
					gleispunktPartner.BplAnschlussgleispunkt = null;
			}
		}

        /// <summary>
        /// Gleis serialisieren
        /// </summary>
        /// <param name="xmlWriter">XmlWriter</param>
        public void Serialize(SoldeVex.Utilities.XmlWriter xmlWriter)
        {
			// Objekt schreibt seine Daten in den XmlWriter
			xmlWriter.OpenTag("Gleis", "typ", m_bplGleisTyp.Nummer, "zusatz", m_bplGleisTyp.Zusatz,
				"selected", m_fSelected ? 1 : 0, "marked", m_fMarkiert ? 1 : 0);
			// Positions are written with 5 decimals and heights with 3, through the shared
			// database number format.
			string x = Str.DoubleToDatabase(m_bplGleisschwerpunkt.X, 5);
			string y = Str.DoubleToDatabase(m_bplGleisschwerpunkt.Y, 5);
			string h = Str.DoubleToDatabase(m_bplGleisschwerpunkt.H, 3);
			xmlWriter.Output("Gleisschwerpunkt", "x", x, "y", y, "h", h);
			x = Str.DoubleToDatabase(m_bplTextmittelpunkt.X, 5);
			y = Str.DoubleToDatabase(m_bplTextmittelpunkt.Y, 5);
			h = Str.DoubleToDatabase(m_bplTextmittelpunkt.H, 3);
			xmlWriter.Output("Textmittelpunkt", "x", x, "y", y, "h", h);
			// One Gleispunkt element per point, in array order. Deserialize rebuilds m_gleisdaten
			// in this same order.
			for (int i=0; i<m_bplGleispunkte.Length; i++)
			{
				BplGleispunkt bplGleispunkt = m_bplGleispunkte[i];
				xmlWriter.OpenTag("Gleispunkt", "punktnummer", bplGleispunkt.Punktnummer);
				x = Str.DoubleToDatabase(bplGleispunkt.X, 5);
				y = Str.DoubleToDatabase(bplGleispunkt.Y, 5);
				h = Str.DoubleToDatabase(bplGleispunkt.H, 3);
				string t = Str.DoubleToDatabase(bplGleispunkt.Richtungswinkel, 6);
				xmlWriter.Output("Koordinaten", "x", x, "y", y, "h", h, "t", t);
				PointF[] plist = GetAbschlussbalken(i);
				if (plist != null)
				{
					// Builds ",x/y,x/y" and then drops the leading comma with Substring(1).
					// Deserialize splits on ',' and '/' to read it back.
					string sp = null;
					foreach (PointF pl in plist)
						sp = sp + "," + Str.DoubleToDatabase(pl.X, 4) + "/" + Str.DoubleToDatabase(pl.Y, 4);
					xmlWriter.InlineTag("Abschlussbalken", sp.Substring(1));
				}
				plist = GetHilfspunktliste(i);
				if (plist != null)
				{
					string sp = null;
					foreach (PointF pl in plist)
						sp = sp + "," + Str.DoubleToDatabase(pl.X, 4) + "/" + Str.DoubleToDatabase(pl.Y, 4);
					xmlWriter.InlineTag("Hilfspunkte", sp.Substring(1));
				}
				double dlaenge = bplGleispunkt.Gleislaenge;
				if (dlaenge != 0)
					xmlWriter.InlineTag("Länge", (dlaenge).ToString("F3").Replace(',', '.'));
				xmlWriter.CloseTag();
			}
			// Outline polygons are written after all points, as children of the Gleis element.
			if(m_hilfslinien != null)
			{
				foreach(var hilfslinie in m_hilfslinien)
				{
					string sp = null;
					foreach (PointF pl in hilfslinie)
						sp = sp + "," + Str.DoubleToDatabase(pl.X, 4) + "/" + Str.DoubleToDatabase(pl.Y, 4);
					xmlWriter.InlineTag("Hilfslinie", sp.Substring(1));
				}
			}
			xmlWriter.CloseTag();
		}
		/// <summary>
		/// Deserialisieren: Objekt liest sich aus XmlNode
		/// </summary>
		/// <param name="xmlNode">Knoten in der XML-Datei</param>
		/// <exception cref="Exception">Bei fehlender Pflichtknoten, Zuordnungsfehlern.</exception>
		public void Deserialize(XmlNode xmlNode)
		{
			// The typ attribute is required. If zusatz is missing, the lookup runs with null.
			string gtyp = xmlNode.Attributes["typ"].Value;
			string gzus = xmlNode.Attributes["zusatz"]?.Value;
			BplGleisTyp bgtyp;
			m_bplGleisTyp = bgtyp = Bahnplan.GetGleistyp(gtyp, gzus);
			// Als Fallback: C-Gleisnummer ohne Zusatz suchen.
			if (bgtyp is null)
			{
				BplGleisTyp bgtypC = Bahnplan.GetGleistyp(gtyp, null);
				// When the exact type is missing, the entry without a suffix is used only if it
				// belongs to the one named group. Otherwise the load stops with an exception.
				if (bgtypC?.BplGleisgruppe?.Gleisgruppenname == "Märklin.C")
					m_bplGleisTyp = bgtyp = bgtypC;
				if (bgtyp is null)
				{
					throw new Exception("Kein Gleistyp für Nummer \"" + gtyp + "\" und Zusatz \"" + gzus + "\"." +
						Environment.NewLine + "Es fehlt zudem ein Basiseintrag für die C-Gleisnummer (ohne Zusatz).");
				}
			}
			// selected is required; marked is optional and defaults to false.
			m_fSelected = (xmlNode.Attributes["selected"].Value == "1");
			var attMarked = xmlNode.Attributes["marked"];
			m_fMarkiert = (attMarked is null) ? false : attMarked.Value == "1";
			XmlNode elb, elp;
			XmlNodeList elExp;
			double x, y, h, t;
			// Gleisschwerpunkt is required. Textmittelpunkt is optional and falls back to the
			// centroid.
			XmlNode elg = xmlNode.SelectSingleNode("Gleisschwerpunkt");
			x = Str.ToDouble(elg.Attributes["x"].Value);
			y = Str.ToDouble(elg.Attributes["y"].Value);
			h = Str.ToDouble(elg.Attributes["h"].Value);
			m_bplGleisschwerpunkt = new BplGleisschwerpunkt(this, x, y, h);
			if ((elg = xmlNode.SelectSingleNode("Textmittelpunkt")) != null)
			{
				x = Str.ToDouble(elg.Attributes["x"].Value);
				y = Str.ToDouble(elg.Attributes["y"].Value);
				h = Str.ToDouble(elg.Attributes["h"].Value);
				m_bplTextmittelpunkt = new BplTextmittelpunkt(this, x, y, h);
			}
			else
				// Mittelpunkt gleich Schwerpunkt
				m_bplTextmittelpunkt = new BplTextmittelpunkt(this, m_bplGleisschwerpunkt.X, m_bplGleisschwerpunkt.Y,
					m_bplGleisschwerpunkt.H);
			elExp = xmlNode.SelectNodes("Gleispunkt");
			// Fewer than two Gleispunkt elements is rejected before any point is built.
			if (elExp == null || elExp.Count < 2)
				throw new Exception("Ein Gleis muss mindestens zwei Gleispunkte ausweisen.");
			List<BplGleispunkt> bplGleispunkte = new List<BplGleispunkt>();
			foreach (XmlNode elGp in elExp)
			{
				// The stored punktnummer goes into the point, but the array position comes only
				// from the element order.
				int punktNummer = Str.ToInt32(elGp.Attributes["punktnummer"].Value);
				elg = elGp.SelectSingleNode("Koordinaten");
				x = Str.ToDouble(elg.Attributes["x"].Value);
				y = Str.ToDouble(elg.Attributes["y"].Value);
				h = Str.ToDouble(elg.Attributes["h"].Value);
				t = Str.ToDouble(elg.Attributes["t"].Value);
				BplGleispunkt bplGleispunkt = new BplGleispunkt(this, punktNummer, x, y, h, t);
				List<PointF> abschlussBalken = new List<PointF>();
				elb = elGp.SelectSingleNode("Abschlussbalken");
				if (elb != null)
				{
					// The stored coordinates are already in plan units, so unlike
					// BplBerechneGleisdaten no M2mm scaling is applied.
					string sCoo = elb.InnerText;
					string[] spCoos = sCoo.Split(',');
					foreach (string spCoo in spCoos)
					{
						string[] xycoo = spCoo.Split('/');
						x = Str.ToDouble(xycoo[0]);
						y = Str.ToDouble(xycoo[1]);
						abschlussBalken.Add(new PointF((float)x, (float)y));
					}
				}
				List<PointF> hilfsPunkte = new List<PointF>();
				elp = elGp.SelectSingleNode("Hilfspunkte");
				if (elp != null)
				{
					string sCoo = elp.InnerText;
					string[] spCoos = sCoo.Split(',');
					foreach (string spCoo in spCoos)
					{
						string[] xycoo = spCoo.Split('/');
						x = Str.ToDouble(xycoo[0]);
						y = Str.ToDouble(xycoo[1]);
						hilfsPunkte.Add(new PointF((float)x, (float)y));
					}
				}
				List<PointF[]> hilfsLinien = new List<PointF[]>();
				// Outline elements are read from the Gleis element, not from the point.
				// m_hilfslinien is set only when at least one exists.
				elExp = xmlNode.SelectNodes("Hilfslinie");
				foreach(XmlNode elh in elExp) {
					List<PointF> hilfsLinie = new List<PointF>();
					string sCoo = elh.InnerText;
					string[] spCoos = sCoo.Split(',');
					foreach (string spCoo in spCoos)
					{
						string[] xycoo = spCoo.Split('/');
						x = Str.ToDouble(xycoo[0]);
						y = Str.ToDouble(xycoo[1]);
						hilfsLinie.Add(new PointF((float)x, (float)y));
					}
					hilfsLinien.Add(hilfsLinie.ToArray());
				}
				if(hilfsLinien.Count>0)
					m_hilfslinien = hilfsLinien.ToArray();
				// Gleislaenge. Optional.
				double dlaenge = 0;
				elg = elGp.SelectSingleNode("Länge");
				if (elg != null) dlaenge = Str.ToDouble(elg.InnerText);
				bplGleispunkt.Gleislaenge = dlaenge;
				// Adds the geometry entry for this point; an empty end-bar list is passed as null.
				// Partner links between tracks are not restored here.
				SetAdditionalData(abschlussBalken.Count == 0 ? null : abschlussBalken.ToArray(),
					hilfsPunkte.ToArray());
				bplGleispunkte.Add(bplGleispunkt);
			}
			// Points are stored only once all of them have parsed, so a failure partway leaves the
			// earlier m_bplGleispunkte in place.
			m_bplGleispunkte = bplGleispunkte.ToArray();
		}
	}
}
