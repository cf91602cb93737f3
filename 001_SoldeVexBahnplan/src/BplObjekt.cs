/*
 * Models a plan object made of one or more parts, each holding an ordered list of points, and
 * handles its label placement, drawing and XML round trip. The constructor creates a first part,
 * and each later NeuesObjektteil call makes the new part the target that AddPoint and the Radius
 * setter write into. Callers therefore build an object by starting a part and then adding its
 * points in order. ErmittleTextpositionen derives label points from point averages, and Draw
 * renders lines or circles, helper lines, point markers, lengths and labels against a transform
 * and the display options. Serialize and Deserialize write and read the same element layout, and
 * Deserialize fills the part made by the constructor before it adds more.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using static SoldeVex.Mathematics.Coordinates;
using SoldeVex.Utilities;
using SoldeVex.Windows.Utilities;

namespace SoldeVex.Bahnplan
{
	public class BplObjekt : BplBaseItem
	{
		/// <summary>
		/// All parts of the object, in creation order. Drawing, serialization and the neighbour
		/// lookups walk them in this order, and the first entry owns the object-name label point.
		/// </summary>
		private readonly List<Objektteil> m_bplObjektteile = new List<Objektteil>();
		/// <summary>
		/// The part most recently created by NeuesObjektteil, never null after construction. Every
		/// AddPoint overload and the Radius setter write into it, and Deserialize fills it as it
		/// reads each part element.
		/// </summary>
		private Objektteil m_lastBplObjektteil = null;

		/// <summary>
		/// Extra line segments given as start and end coordinates. Draw renders them with a thin
		/// pen before the parts, independent of any part.
		/// </summary>
		public List<SoldeVex.Utilities.Pair<Koordinaten, Koordinaten>> Hilfslinien = new List<SoldeVex.Utilities.Pair<Koordinaten, Koordinaten>>();
		public BplObjektname Objektname = new BplObjektname();
		public BplObjektart Objektart = BplObjektart.Unbestimmt;
		public Color Color = Color.Black;

		public BplObjekt(BplUndoManager bplUndoManager)
			: base(bplUndoManager)
		{
			// Ensures an object always has at least one target part, so AddPoint can be called
			// right after construction and Deserialize can fill this part for the first part
			// element.
			NeuesObjektteil();
		}

		/// <summary>
		/// Appends a new empty part and makes it the target for the following AddPoint and Radius
		/// calls.
		/// </summary>
		public Objektteil NeuesObjektteil()
		{
			Objektteil bplObjektteil = m_lastBplObjektteil = new Objektteil(this);
			m_bplObjektteile.Add(bplObjektteil);
			return bplObjektteil;
		}

		/// <summary>
		/// Returns false when the part is not in the list. The AddPoint target field is not changed
		/// by the removal.
		/// </summary>
		public bool ObjektteilLoeschen(Objektteil objektteil)
		{
			return m_bplObjektteile.Remove(objektteil);
		}

		public List<Objektteil> Objektteile
		{
			get { return m_bplObjektteile; }
		}

		/// <summary>
		/// Searches all parts for the point, comparing with ==. Returns the point before it within
		/// the same part, or null when it is the first point of its part or is not found. The
		/// search never crosses into a previous part.
		/// </summary>
		public BplObjektpunkt ObjektpunktPrev(BplObjektpunkt bplObjektpunkt)
		{
			foreach (Objektteil bplObjektteil in m_bplObjektteile)
			{
				for (int i = 0; i < bplObjektteil.Objektpunkte.Count; i++)
					if (bplObjektteil.Objektpunkte[i] == bplObjektpunkt)
						return i > 0 ? bplObjektteil.Objektpunkte[i - 1] : null;
			}
			return null;
		}
		/// <summary>
		/// Mirror of ObjektpunktPrev. Returns null for the last point of a part or for an unknown
		/// point.
		/// </summary>
		public BplObjektpunkt ObjektpunktNext(BplObjektpunkt bplObjektpunkt)
		{
			foreach (Objektteil bplObjektteil in m_bplObjektteile)
			{
				for (int i = 0; i < bplObjektteil.Objektpunkte.Count; i++)
					if (bplObjektteil.Objektpunkte[i] == bplObjektpunkt)
						return i < (bplObjektteil.Objektpunkte.Count - 1) ? bplObjektteil.Objektpunkte[i + 1] : null;
			}
			return null;
		}

		/// <summary>
		/// Write-only, and applies only to the current target part. A nonzero radius makes Draw
		/// show that part as a circle around its first point.
		/// </summary>
		public double Radius
		{
			set { m_lastBplObjektteil.Radius = value; }
		}

		public BplObjektpunkt AddPoint(BplPunkt bplPunkt)
		{
			return m_lastBplObjektteil.AddObjektpunkt(bplPunkt);
		}
		public BplObjektpunkt AddPoint(double x, double y, double h)
		{
			return m_lastBplObjektteil.AddObjektpunkt(x, y, h);
		}

		public BplObjektpunkt AddPoint(BplPunkt bplPunkt, BplVerbindung bplVerbindung)
		{
			return m_lastBplObjektteil.AddObjektpunkt(bplPunkt, bplVerbindung);
		}
		public BplObjektpunkt AddPoint(double x, double y, double h, BplVerbindung bplVerbindung)
		{
			return m_lastBplObjektteil.AddObjektpunkt(x, y, h, bplVerbindung);
		}

		/// <summary>
		/// Sets label points only where none exist yet.
		/// </summary>
		public void ErmittleTextpositionen()
		{
			ErmittleTextpositionen(false);
		}

		public void ClearSelection()
		{
			foreach (Objektteil bplObjektteil in m_bplObjektteile)
			{
				foreach (BplObjektpunkt bplObjektpunkt in bplObjektteil.Objektpunkte)
					bplObjektpunkt.Selected = false;
			}
		}
		/// <summary>
		/// Builds a new array on each access, with points in part order and then point order.
		/// </summary>
		public BplObjektpunkt[] ObjektpunkteSelected
		{
			get
			{
				List<BplObjektpunkt> bplObjektpunkte = new List<BplObjektpunkt>();
				foreach (Objektteil bplObjektteil in m_bplObjektteile)
				{
					foreach (BplObjektpunkt bplObjektpunkt in bplObjektteil.Objektpunkte)
						if (bplObjektpunkt.Selected)
							bplObjektpunkte.Add(bplObjektpunkt);
				}
				return bplObjektpunkte.ToArray();
			}
		}

		/// <summary>
		/// Each part's label goes at the mean of all its points except the last, taken over n-1
		/// points. For (0,0), (2,0), (2,2) this gives x=(0+2)/2=1 and y=0, so (1,0). A single point
		/// is its own label. The object label is the mean over the same points of all parts. With
		/// fForced true, existing label points are replaced.
		/// </summary>
		public void ErmittleTextpositionen(bool fForced)
		{
			double xsum = 0;
			double ysum = 0;
			int nSumme = 0;

			foreach (Objektteil bplObjektteil in m_bplObjektteile)
			{
				if (bplObjektteil.Objektpunkte.Count > 0)
				{
					BplObjektpunkt bplObjektpunkt = bplObjektteil.Objektpunkte[0];
					double x = bplObjektpunkt.X;
					double y = bplObjektpunkt.Y;

					xsum += bplObjektpunkt.X;
					ysum += bplObjektpunkt.Y;
					nSumme++;

					int n = bplObjektteil.Objektpunkte.Count;
					if (n > 1)
					{
						// The loop stops before index n-1. The first point was already added, so
						// the n-1 summed points match the divisor below.
						for (int i = 1; i < n - 1; i++) // EndPunkt außenvor lassen
						{
							bplObjektpunkt = bplObjektteil.Objektpunkte[i];
							x += bplObjektpunkt.X;
							y += bplObjektpunkt.Y;

							xsum += bplObjektpunkt.X;
							ysum += bplObjektpunkt.Y;
							nSumme++;
						}
						x /= n - 1;
						y /= n - 1;
					}
					// The non-short-circuit | evaluates both sides, but the result equals ||. A
					// label point is set when none exists or when forcing.
					if (bplObjektteil.Objektteilname.Objektpunkt == null | fForced)
						bplObjektteil.Objektteilname.Objektpunkt = new BplObjektpunkt(x, y, 0, bplObjektteil);
				}
			}
			// The object label point is tied to the first part. It is skipped when all parts are
			// empty, which keeps the division free of a zero count.
			if (nSumme > 0 && (Objektname.Objektpunkt == null | fForced))
				Objektname.Objektpunkt = new BplObjektpunkt(xsum / nSumme, ysum / nSumme, 0, m_bplObjektteile[0]);
		}

		/// <summary>
		/// Draw skips objects whose kind name is in the hidden list. The pen colour is chosen in
		/// order: selected, marked, KwVermerk, floor tiles, then the object's own colour. Pens and
		/// brushes made here are disposed at the end by comparing them with the shared instances.
		/// </summary>
		public void Draw(BplObjektgrafik bplObjektgrafik, BplGraphTransform bplGraphTransform)
		{
			BplOptionen bplOptionen = bplObjektgrafik.Optionen;

			if (Str.IsOneOf(BplObjektartname.GetName(Objektart), bplOptionen.ObjektartenNichtAnzeigen))
				return;

			Graphics graphics = bplObjektgrafik.Graphics;
			Pen pen = bplObjektgrafik.ObjektePen;
			Brush brush = Brushes.Black;

			if (m_fSelected)
				pen = new Pen(bplObjektgrafik.ColorSelection, pen.Width);
			else if (m_fMarkiert)
				pen = new Pen(bplObjektgrafik.ColorMarked, pen.Width);
			else if (m_fKwVermerk)
				pen = new Pen(bplObjektgrafik.ColorHilfszeichnungen, pen.Width);
			else if (Objektart == BplObjektart.Bodenfliesen)
			{
				pen = new Pen(Color.LightGray, 1);
				brush = new SolidBrush(pen.Color);
			}
			else if (this.Color != pen.Color)
			{
				// Only when the own colour differs from the shared pen's. Otherwise the shared pen
				// and the black brush are kept and are not disposed.
				pen = new Pen(this.Color, pen.Width);
				brush = new SolidBrush(this.Color);
			}


			// Points and dimension texts are shown only while the scale number is at or below
			// their option thresholds, so they appear when the view is zoomed in far enough.
			float n = (float)bplGraphTransform.ScaleNumber;

			bool fObjektpunkteAnzeigen = bplOptionen.ObjektpunkteAnzeigen && n <= bplOptionen.ObjektpunkteAnzeigenAb;
			bool fBemaßungAnzeigen = bplOptionen.BemaßungAnzeigen && n <= bplOptionen.BemaßungAnzeigenAb;

			Pen penSelect = null;
			Pen objektpunktePen = bplObjektgrafik.PenPoints;
			// d is the marker radius in pixels and d2 the diameter. Selected markers use twice
			// both values.
			float d = 3f;
			float d2 = 2 * d;

			if (Hilfslinien.Count > 0)
			{
				// Helper lines use the shared objects pen unless a state colour applies, in which
				// case a new 1-pixel pen is made and disposed after the loop.
				Pen hilfspen = bplObjektgrafik.ObjektePen;
				if (m_fSelected)
					hilfspen = new Pen(bplObjektgrafik.ColorSelection, 1f);
				else if (m_fMarkiert)
					hilfspen = new Pen(bplObjektgrafik.ColorMarked, 1f);
				else if (m_fKwVermerk)
					hilfspen = new Pen(bplObjektgrafik.ColorHilfszeichnungen, 1f);

				foreach(SoldeVex.Utilities.Pair<Koordinaten, Koordinaten> kk in Hilfslinien)
				{
					PointF p1 = bplGraphTransform.Scaled(kk.First.X, kk.First.Y);
					PointF p2 = bplGraphTransform.Scaled(kk.Second.X, kk.Second.Y);
					graphics.DrawLine(hilfspen, p1, p2);
				}
				if (hilfspen != bplObjektgrafik.ObjektePen)
					hilfspen.Dispose();
			}

			// A line factor of 1 is raised to 2. Other values go through /2*2 and are truncated to
			// int before being passed to DrawString.
			int linienfaktor = bplOptionen.Linienfaktor == 1 ? 2 : (int)(bplOptionen.Linienfaktor / 2 * 2);

			foreach (Objektteil objektteil in m_bplObjektteile)
			{
				if (objektteil.Objektpunkte.Count > 0)
				{
					BplObjektpunkt bplObjektpunkt = objektteil.Objektpunkte[0];

					PointF p1 = bplGraphTransform.Scaled(bplObjektpunkt.X, bplObjektpunkt.Y);
					PointF p2, pTmp = p1;
					// For a circle part, the radius is converted to screen units by transforming a
					// point shifted by Radius along X and taking the absolute X distance. The
					// remaining points are not drawn as lines or markers.
					if (objektteil.Radius != 0.0)
					{
						PointF p1R = bplGraphTransform.Scaled(bplObjektpunkt.X - objektteil.Radius, bplObjektpunkt.Y);
						float r = Math.Abs(p1R.X - p1.X);
						graphics.DrawEllipse(pen, p1.X - r, p1.Y - r, 2 * r, 2 * r);
					}
					else
					{
						int nPunkte = objektteil.Objektpunkte.Count;
						if (nPunkte > 1)
						{
							// Each segment runs from the previous screen point pTmp to the next
							// one. The marker for point i is drawn here, and the first point's
							// marker is drawn after the loop.
							for (int i = 1; i < nPunkte; i++)
							{
								BplObjektpunkt bplObjektpunktNext = objektteil.Objektpunkte[i];

								p2 = bplGraphTransform.Scaled(bplObjektpunktNext.X, bplObjektpunktNext.Y);
								graphics.DrawLine(pen, pTmp, p2);

								if (fBemaßungAnzeigen)
								{
									RUEResult rüe = bplObjektpunkt.RichtungswinkelUndEntfernung(bplObjektpunktNext);
									string s = Str.ToString(rüe.Strecke * Bpl.M2mm, 1);
									// The text is turned perpendicular to the segment direction
									// and flipped by 180 degrees inside (90,270) so it stays
									// readable. For example, 120 degrees gives 210, which becomes
									// 390, the same as 30.
									float rw = (float)rüe.Grad + 90;
									if (90 < rw && rw < 270) rw += 180;

									bplObjektgrafik.DrawString(s, bplObjektgrafik.FontObjektteilname, brush,
										new PointF((pTmp.X + p2.X) / 2, (pTmp.Y + p2.Y) / 2), rw,
										linienfaktor);
								}

								if (bplObjektpunktNext.Selected)
								{
									// One selection pen is created lazily, shared across all
									// parts, and disposed once at the end.
									if (penSelect == null)
										penSelect = new Pen(bplObjektgrafik.ColorSelection, 2f * objektpunktePen.Width);
									float dAuswahl = 2f * d;
									float d2Auswahl = 2f * d2;
									graphics.DrawEllipse(penSelect, p2.X - dAuswahl, p2.Y - dAuswahl, d2Auswahl, d2Auswahl);
								}
								else if (fObjektpunkteAnzeigen)
									graphics.DrawEllipse(objektpunktePen, p2.X - d, p2.Y - d, d2, d2);

								pTmp = p2;
								bplObjektpunkt = bplObjektpunktNext;
							}
						}
					}
					// The first point's marker is handled here because the segment loop only marks
					// points from index 1 on. This also covers single-point and circle parts.
					if (objektteil.Objektpunkte[0].Selected)
					{
						if (penSelect == null)
							penSelect = new Pen(bplObjektgrafik.ColorSelection, 2f * objektpunktePen.Width);
						float dAuswahl = 2f * d;
						float d2Auswahl = 2f * d2;
						graphics.DrawEllipse(penSelect, p1.X - dAuswahl, p1.Y - dAuswahl, d2Auswahl, d2Auswahl);
					}
					else if (fObjektpunkteAnzeigen)
						graphics.DrawEllipse(objektpunktePen, p1.X - d, p1.Y - d, d2, d2);

					if (objektteil.Objektteilname.Objektpunkt != null)
					{
						PointF pt = bplGraphTransform.Scaled(
							objektteil.Objektteilname.Objektpunkt.X,
							objektteil.Objektteilname.Objektpunkt.Y);
						// Part labels have their own zoom threshold. Without a label point nothing
						// is drawn for the part.
						if (n <= bplOptionen.ObjektteilnamenAnzeigenAb)
							bplObjektgrafik.DrawString(objektteil.Objektteilname.Text, bplObjektgrafik.FontObjektteilname,
								brush, pt, (float)objektteil.Objektteilname.Drehwinkel, linienfaktor);
					}
				}
			}

			if (n <= bplOptionen.ObjektnamenAnzeigenAb)
			{
				if (Objektname.Objektpunkt != null)
				{
					PointF pt = bplGraphTransform.Scaled(
						Objektname.Objektpunkt.X,
						Objektname.Objektpunkt.Y);
					bplObjektgrafik.DrawString(Objektname.Text, bplObjektgrafik.FontObjektname,
						brush, pt, (float)Objektname.Drehwinkel, linienfaktor);
				}
			}
			if (pen != bplObjektgrafik.ObjektePen)
				pen.Dispose();
			if (brush != Brushes.Black)
				brush.Dispose();
			penSelect?.Dispose();
		}

		/// <summary>
		/// Writes an Objekt element with optional textposition and the colour, then one Objektteil
		/// element per part. Each part has optional textposition, unter, ueber and radius children,
		/// followed by one Punkt element per point. Numbers go out with three decimals, and radius
		/// only when it is nonzero.
		/// </summary>
		public void Serialize(SoldeVex.Utilities.XmlWriter xmlWriter)
		{
			xmlWriter.OpenTag("Objekt",
				"name", Objektname.Text, "art", BplObjektartname.GetName(Objektart));

			if (Objektname.Objektpunkt != null)
			{
				string x = Str.DoubleToDatabase(Objektname.Objektpunkt.X, 3);
				string y = Str.DoubleToDatabase(Objektname.Objektpunkt.Y, 3);
				string h = Str.DoubleToDatabase(Objektname.Objektpunkt.H, 3);
				string w = Str.DoubleToDatabase(Objektname.Drehwinkel, 3);
				xmlWriter.Output("textposition", "x", x, "y", y, "h", h, "w", w);
			}

			xmlWriter.Output("attr", "color", Colors.ToString(Color));

			foreach (Objektteil objektteil in m_bplObjektteile)
			{
				xmlWriter.OpenTag("Objektteil",
					"name", objektteil.Objektteilname.Text,
					"art", BplObjektartname.GetName(objektteil.Objektteilart));

				if (objektteil.Objektteilname.Objektpunkt != null)
				{
					string x = Str.DoubleToDatabase(objektteil.Objektteilname.Objektpunkt.X, 3);
					string y = Str.DoubleToDatabase(objektteil.Objektteilname.Objektpunkt.Y, 3);
					string h = Str.DoubleToDatabase(objektteil.Objektteilname.Objektpunkt.H, 3);
					string w = Str.DoubleToDatabase(objektteil.Objektteilname.Drehwinkel, 3);
					xmlWriter.Output("textposition", "x", x, "y", y, "h", h, "w", w);
				}

				if (objektteil.Durchfahrtshöhe.HasValue)
					xmlWriter.Output("unter", "wert", Str.DoubleToDatabase(objektteil.Durchfahrtshöhe.Value, 3));

				if (objektteil.Überführungshöhe.HasValue)
					xmlWriter.Output("ueber", "wert", Str.DoubleToDatabase(objektteil.Überführungshöhe.Value, 3));

				if (objektteil.Radius != 0.0)
					xmlWriter.Output("radius", "wert", Str.DoubleToDatabase(objektteil.Radius, 3));

				foreach (BplObjektpunkt bplObjektpunkt in objektteil.Objektpunkte)
				{
					string x = Str.DoubleToDatabase(bplObjektpunkt.X, 3);
					string y = Str.DoubleToDatabase(bplObjektpunkt.Y, 3);
					string h = Str.DoubleToDatabase(bplObjektpunkt.H, 3);

					xmlWriter.OpenTag("Punkt","x", x, "y", y, "h", h);

					BplVerbindung bplVerbindung = bplObjektpunkt.BplVerbindung;
					if (bplVerbindung != null)
					{
						// typ comes first. Deserialize skips the first attribute and reads the
						// rest as name/value pairs, so the Values are written in that alternating
						// order. Doubles use the plain database formatting.
						List<object> list = new List<object> { "typ", (int)bplVerbindung.BplVerbindungstyp };
						foreach (object wert in bplVerbindung.Values)
						{
							if (wert is double)
							{
								double d = (double)wert;
								list.Add(Str.DoubleToDatabase(d));
							}
							else
								list.Add(wert);
						}

						xmlWriter.Output("verbindung", list.ToArray());
					}

					// The selection state is stored per point. On loading, any selected point also
					// marks the whole object as selected.
					xmlWriter.Output("opts", "sel", bplObjektpunkt.Selected ? "1" : "0");

					xmlWriter.CloseTag();
				}
				xmlWriter.CloseTag();
			}
			xmlWriter.CloseTag();
		}

		/// <summary>
		/// Reads the layout written by Serialize. Missing name, art, textposition, attr and height
		/// elements leave the defaults in place, but a textposition, Punkt or verbindung element
		/// lacking x, y, h, typ or wert fails on the null attribute.
		/// </summary>
		public void Deserialize(XmlNode xmlNode)
		{
			if (xmlNode.Attributes["name"] != null)
				Objektname.Text = xmlNode.Attributes["name"].Value;
			if (xmlNode.Attributes["art"] != null)
				Objektart = BplObjektartname.GetArt(xmlNode.Attributes["art"].Value);

			XmlNode node = xmlNode.SelectSingleNode("textposition");
			if (node != null)
			{
				double x = Str.ToDouble(node.Attributes["x"].Value);
				double y = Str.ToDouble(node.Attributes["y"].Value);
				double h = Str.ToDouble(node.Attributes["h"].Value);
				// The object label point is attached to the current target part, which is the
				// constructor's first part when this runs on a new object.
				Objektname.Objektpunkt = new BplObjektpunkt(x, y, h, m_lastBplObjektteil);
				if (node.Attributes["w"] != null)
					Objektname.Drehwinkel = Str.ToDouble(node.Attributes["w"].Value);
			}

			node = xmlNode.SelectSingleNode("attr");
			if (node != null) 
				Color = SoldeVex.Windows.Utilities.Colors.ToColor(node.Attributes["color"].Value);

			int anzahlObjektteile = 0;
			foreach (XmlNode objektteilNode in xmlNode.SelectNodes("Objektteil"))
			{
				// The first part element fills the part the constructor created, and each further
				// one starts a new part first. For example, three elements give three parts, not
				// four.
				if (anzahlObjektteile++ > 0)
					NeuesObjektteil();

				if (objektteilNode.Attributes["name"] != null)
					m_lastBplObjektteil.Objektteilname.Text = objektteilNode.Attributes["name"].Value;
				if (objektteilNode.Attributes["art"] != null)
					m_lastBplObjektteil.Objektteilart = BplObjektartname.GetArt(objektteilNode.Attributes["art"].Value);

				node = objektteilNode.SelectSingleNode("textposition");
				if (node != null)
				{
					double x = Str.ToDouble(node.Attributes["x"].Value);
					double y = Str.ToDouble(node.Attributes["y"].Value);
					double h = Str.ToDouble(node.Attributes["h"].Value);
					m_lastBplObjektteil.Objektteilname.Objektpunkt = new BplObjektpunkt(x, y, h, m_lastBplObjektteil);
					if (node.Attributes["w"] != null)
						m_lastBplObjektteil.Objektteilname.Drehwinkel = Str.ToDouble(node.Attributes["w"].Value);
				}

				node = objektteilNode.SelectSingleNode("unter");
				if (node != null)
					m_lastBplObjektteil.Durchfahrtshöhe = Str.ToDouble(node.Attributes["wert"].Value);

				node = objektteilNode.SelectSingleNode("ueber");
				if (node != null)
					m_lastBplObjektteil.Überführungshöhe = Str.ToDouble(node.Attributes["wert"].Value);

				node = objektteilNode.SelectSingleNode("radius");
				if (node != null)
					m_lastBplObjektteil.Radius = Str.ToDouble(node.Attributes["wert"].Value);

				foreach (XmlNode punktNode in objektteilNode.SelectNodes("Punkt"))
				{
					BplObjektpunkt bplObjektpunkt = null;

					double x = Str.ToDouble(punktNode.Attributes["x"].Value);
					double y = Str.ToDouble(punktNode.Attributes["y"].Value);
					double h = Str.ToDouble(punktNode.Attributes["h"].Value);

					XmlNode node_verbindung = punktNode.SelectSingleNode("verbindung");
					if (node_verbindung != null)
					{
						BplVerbindungstyp typ = (BplVerbindungstyp)Str.ToInt32(node_verbindung.Attributes["typ"].Value);
						List<object> list = new List<object>();
						// Index 0 is taken to be typ. The remaining attributes become name/value
						// pairs: alpha and lau become doubles when parsable and otherwise stay
						// strings, num, nr and anz become ints with 0 as fallback, and all others
						// stay strings.
						for (int i = 1; i < node_verbindung.Attributes.Count; i++)
						{
							string name = node_verbindung.Attributes[i].Name;
							list.Add(name);

							string value = node_verbindung.Attributes[i].Value;
							if (Str.IsOneOf(name, "alpha", "lau"))
							{
								double? d = Str.ToDouble(value);
								if (d.HasValue)
									list.Add(d.Value);
								else
									list.Add(value);
							}
							else if (Str.IsOneOf(name, "num", "nr", "anz"))
								list.Add(Str.ToInt32(value, 0));
							else
								list.Add(value);
						}

						BplVerbindung verbindung = new BplVerbindung(typ, list.ToArray());
						// Points go into the current target part, which the loop above switched to
						// the part being read.
						bplObjektpunkt = AddPoint(x, y, h, verbindung);
					}
					else
						bplObjektpunkt = AddPoint(x, y, h);

					node_verbindung = punktNode.SelectSingleNode("opts");
					if (node_verbindung != null)
						bplObjektpunkt.Selected = node_verbindung.Attributes["sel"].Value == "1";
					if(bplObjektpunkt.Selected)
						base.Selected = true;
				}
			}
		}

		/// <summary>
		/// One connected run of points, or a circle when Radius is nonzero, with its own label,
		/// kind and optional clearance heights. Points hold a reference back to the part that
		/// created them.
		/// </summary>
		public class Objektteil
		{
			public BplObjekt BplObjekt;
			public double? Durchfahrtshöhe = null;
			public double? Überführungshöhe = null;
			public List<BplObjektpunkt> Objektpunkte = new List<BplObjektpunkt>();
			public double Radius = 0.0;
			public BplObjektteilname Objektteilname = new BplObjektteilname();
			public BplObjektart Objektteilart = BplObjektart.Unbestimmt;
			public Color Color = Color.Black;

			public Objektteil(BplObjekt bplObjekt)
			{
				BplObjekt = bplObjekt;
			}

			/// <summary>
			/// Copies a part under a new name. Without an explicit name the text before the first
			/// dot gets a two-digit suffix from the shared counter, e.g. "Mast.03" gives "Mast.01"
			/// on the first call. The source part must have a label position. Radius and color are
			/// not copied; the copied points and label point belong to the new part.
			/// </summary>
			public Objektteil(BplObjekt bplObjekt, Objektteil objektteil, string name = null)
			{
				BplObjekt = bplObjekt;

				Objektteilart = objektteil.Objektteilart;
				Objektteilname.Text = name != null ? name :
					objektteil.Objektteilname.Text.Split('.')[0] + string.Format(".{0:D2}", Folgenummer++);
				Objektteilname.Objektpunkt = new BplObjektpunkt(objektteil.Objektteilname.Objektpunkt, this, objektteil.Objektteilname.Objektpunkt.BplVerbindung);

				Durchfahrtshöhe = objektteil.Durchfahrtshöhe;
				Überführungshöhe = objektteil.Überführungshöhe;

				for (int i = 0; i < objektteil.Objektpunkte.Count; i++)
					Objektpunkte.Add(new BplObjektpunkt(objektteil.Objektpunkte[i], this, objektteil.Objektpunkte[i].BplVerbindung));
			}

			public BplObjektpunkt[] ObjektpunkteSelected
			{
				get
				{
					List<BplObjektpunkt> bplObjektpunkte = new List<BplObjektpunkt>();
					foreach (BplObjektpunkt bplObjektpunkt in Objektpunkte)
						if (bplObjektpunkt.Selected)
							bplObjektpunkte.Add(bplObjektpunkt);
					return bplObjektpunkte.ToArray();
				}
			}

			public BplObjektpunkt AddObjektpunkt(BplPunkt bplPunkt)
			{
				BplObjektpunkt bplObjektpunkt = new BplObjektpunkt(bplPunkt, this);
				Objektpunkte.Add(bplObjektpunkt);
				return bplObjektpunkt;
			}
			public BplObjektpunkt AddObjektpunkt(double x, double y, double h)
			{
				BplObjektpunkt bplObjektpunkt = new BplObjektpunkt(x, y, h, this);
				Objektpunkte.Add(bplObjektpunkt);
				return bplObjektpunkt;
			}

			public BplObjektpunkt AddObjektpunkt(BplPunkt bplPunkt, BplVerbindung bplVerbindung)
			{
				BplObjektpunkt bplObjektpunkt = new BplObjektpunkt(bplPunkt, this, bplVerbindung);
				Objektpunkte.Add(bplObjektpunkt);
				return bplObjektpunkt;
			}
			public BplObjektpunkt AddObjektpunkt(double x, double y, double h, BplVerbindung bplVerbindung)
			{
				BplObjektpunkt bplObjektpunkt = new BplObjektpunkt(x, y, h, this, bplVerbindung);
				Objektpunkte.Add(bplObjektpunkt);
				return bplObjektpunkt;
			}

			public BplObjektpunkt ObjektpunktPrev(BplObjektpunkt bplObjektpunkt)
			{
				for (int i = 0; i < Objektpunkte.Count; i++)
					if (Objektpunkte[i] == bplObjektpunkt)
						return i > 0 ? Objektpunkte[i - 1] : null;
				return null;
			}

			public BplObjektpunkt ObjektpunktNext(BplObjektpunkt bplObjektpunkt)
			{
				for (int i = 0; i < Objektpunkte.Count; i++)
					if (Objektpunkte[i] == bplObjektpunkt)
						return i < (Objektpunkte.Count - 1) ? Objektpunkte[i + 1] : null;
				return null;
			}
			/// <summary>
			/// Shared by all parts in the process. Each unnamed copy consumes one number, so
			/// suffixes keep rising across objects.
			/// </summary>
			public static int Folgenummer = 1;
		}
	}
}
