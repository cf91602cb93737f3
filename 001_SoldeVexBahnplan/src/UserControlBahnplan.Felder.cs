using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Collections.Generic;

using SoldeVex.Utilities;

using SoldeVex.Windows.Utilities;
using log4net;

namespace SoldeVex.Bahnplan
{
    public partial class UserControlBahnplan : System.Windows.Forms.UserControl, IExtendedChild
	{
		public event BplEventHandler BplOnEvent = null;

		public readonly BplBahnplanData BahnplanData = new BplBahnplanData();

		private double m_maßstabszahl = 5.0;
		private string m_filename = null;

		private DateTime m_dtmChanged = DateTime.Now;
		private DateTime m_dtmSaved = DateTime.Now;

        private readonly Font m_panelFont = new Font("Arial", 11f, FontStyle.Bold);

        private readonly Pen m_penGleise = new Pen(Color.Black, 5);
        private readonly Pen m_penBalken = new Pen(Color.Black, 1);

        private readonly Color m_colorAuswahl = Color.Cyan;
        private readonly Color m_colorMarkiert = Color.Red;
        private readonly Color m_colorSondergleise = Color.DeepSkyBlue;
        private readonly Color m_colorHilfszeichnungen = Color.LightSkyBlue;

        /// <summary>
        /// Upper limit for the scale of the track type pictures in the panels.
        /// </summary>
        private readonly double m_maximumScale = 0.41;

        //--------------------------------------------------------------------------------

        private List<BplGleis> m_bplGleisliste = new List<BplGleis>();
        private List<BplObjekt> m_bplObjektListe = new List<BplObjekt>();

        private List<BplPunkt> m_bplPunktListe = new List<BplPunkt>();
        private List<BplBeschriftung> m_bplBeschriftungen = new List<BplBeschriftung>();
        private List<BplMessung> m_bplMessungen = new List<BplMessung>();

        /// <summary>
        /// Default start position for the first track, in the same place as the initial transform
        /// center.
        /// </summary>
        private readonly BplPunkt m_bplStartpunkt = new BplPunkt(100.0, 100.0, 0.0);

        private BplGleispunkt m_bplAnschlusspunkt = null;

        private BplGrafischerIndex m_bplGrafischerIndex = null;

        // Koordinaten beim Zeichnen des Gleisbild in Millimeter
        private Koordinaten m_koordGleisbildCenter = null;
        private Hybridkoordinaten m_gleisbildDrehenParameter = null;

        private bool m_fDrawFadenkreuz = false;
        private int m_gitternetzAbstand = 0;

        /// <summary>
        /// Merker es sollen die Gleislängen gezeichnet werden.
        /// </summary>
        private bool m_fDrawLaengen = false;
        /// <summary>
        /// Merker, ob die Teileliste auf dem Bildnschirm angezeigt werden soll.
        /// </summary>
        private bool m_fShowTeileliste = false;
        private bool m_fDrawGraphIndex = false;
        /// <summary>
        /// Merker, ob die Anzahl der Punkte im Gitternetz-Index angezeigt werden soll.
        ///   true=PointPerCell false=PointPerMillimeter
        /// </summary>
        private readonly bool m_fDrawGraphIndexCountPerCell = true;

		/// <summary>
		/// Merker, ob Gleise mit den mitgelieferten Bildern gezeichnet werden sollen.
		/// </summary>
		private bool m_fDrawGleiseAlsBilder = false;

        /// <summary>
        /// Merker, ob die Maßstabszahlen auf des Bildschirm gezeichnet werden sollen.
        /// </summary>
        private bool m_fMaßstabszahlAnzeigen = false;
        private BplText m_textMaßstabszahl = null;

        /// <summary>
        /// Merker, ob vorhandene Lücken zwischen Gleispunkten angezeigt werden.
        /// </summary>
        private bool m_fZeigeGleispunktluecken = false;

		/// <summary>
		/// Merker, ob die Gleisnummern auf der Zeichenfläche verschoben werden.
		/// </summary>
		private bool m_fGleisnummernVerschieben = false;

        //--------------------------------------------------------------------------------

        // Merker: Bei Auswahl von FileMenuPageSetupAutoPreview immer die Vorschau zeigen.
        private bool m_fPageSetupAutoPreview = false;

        // Merker: In der Vorschau Mouse-Pointer als Lupe darstellen.
        private bool m_fPageSetupLupe = false;

        // Gültige Werte liegen zwischen 1 und 100.
        private int m_iPageSetupLupeWert = 30;
        private double m_dbPageSetupRunden = 0.1;
        
        //--------------------------------------------------------------------------------

        // Nicht auswählbare Objekte: Wegen dark dotted line:

        private readonly Hashtable m_hashtableNichtAuswaehlbareObjektarten = new Hashtable();

        // Zeichenstift für die Bahnsteige, Verschubbereiche, ...
        private readonly Pen m_penObjekte = new Pen(Color.Black, 2);

        // Zeichenstift für die Markierung der Objektpunkte
        private readonly Pen m_penPoints = new Pen(Color.Cyan, 1);

        //--------------------------------------------------------------------------------

        public System.Collections.Hashtable DevelopersAid = new Hashtable();

        //--------------------------------------------------------------------------------

        // Bahnplan-Optionen (Einheit, Fonts, ...)
        private readonly BplOptionen m_bplOptionen = new BplOptionen("Screen");

        private readonly BplUndoManager m_bplUndoManager = new BplUndoManager();

        Koordinaten m_koordinatenAtStart = null;
		//**************************************************************

		BplTextmittelpunkt m_bplTextmittelpunkt = null;

	    bool m_fAlertedAnschluss = false;

		BplMessung m_bplMessung = null;
		BplBeschriftung m_bplBeschriftung = null;

		bool m_fMouseIsDown = false;

		BplMouseButtonDownHandler m_mouseButtonDownHandler = null;
		BplMouseHoverHandler m_mouseHoverHandler = null;
		BplMouseMoveHandler m_mouseMoveHandler = null;
		BplMouseButtonUpHandler m_mouseButtonUpHandler = null;

		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private IContainer components = null;

		public UserControlBahnplan()
		{
			// The picture box reports its size while the designer code lays it out, so the
			// transform must exist before.
			m_bplGraphTransform = new BplGraphTransform( Bpl.ScreenResolution )
			{
				Center = new Koordinaten(100, 100),
				ScaleNumber = 10
			};

			// Dieser Aufruf ist für den Designer erforderlich.
			InitializeComponent();
			// The print object needs its manager in its constructor, so the manager is created
			// first and then given its BplPrint.
			m_bplPrintManager = new BplPrintManager(null);

			m_bplPrintManager.BplPrint = new BplPrint( m_bplPrintManager );
			m_bplPrintManager.BplPrint.BplOnEvent += new BplEventHandler( BplPrint_OnEvent );
			m_bplPrintManager.BplOnEvent += new BplEventHandler( PrintManager_OnEvent );

			//++++++++++++++++++++++++++++++++++++++


			// The scale text is kept in the point list, so it is drawn, indexed and hit-tested
			// like any marker point.
			m_textMaßstabszahl = new BplMaßstabstext(100.2, 100.2, 15);
			m_bplPunktListe.Add(m_textMaßstabszahl);

			//++++++++++++++++++++++++++++++++++++++
			pictureBoxDraw.MouseWheel += new MouseEventHandler(PictureBoxDraw_MouseWheel);

			// Giving the picture box focus lets it receive wheel events straight away.
			pictureBoxDraw.Select();
		}

        /// <summary>
        /// Merker, ob die Gleise als Bitmap-Graphiken anhand der Koordinaten gezeigt werden.
        ///   true: Gleise als Bitmap   false: Gleise als Geraden
        /// </summary>
        public bool BplDrawGleiseAlsBilder
        {
            get => m_fDrawGleiseAlsBilder;
            set
            {
                // Every display option setter stamps m_dtmChanged only on a real change, so
                // setting the same value again does not look like an unsaved edit against
                // m_dtmSaved.
                if (m_fDrawGleiseAlsBilder != value)
                {
                    m_fDrawGleiseAlsBilder = value;
                    m_dtmChanged = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Merker, ob die Maßstabszahl als Text in der rechten oberen Ecke der Gleiszeichnung angezeigt wird.
        /// </summary>
        public bool BplMaßstabszahlAnzeigen
        {
            get => m_fMaßstabszahlAnzeigen;
            set
            {
                if (m_fMaßstabszahlAnzeigen != value)
                {
                    m_fMaßstabszahlAnzeigen = value;
                    m_dtmChanged = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Merker, ob die Gleislängen im Gleisbild eingezeichnet werden.
        /// </summary>
        public bool BplDrawGleislaengen
        {
            get => m_fDrawLaengen;
            set
            {
                if (m_fDrawLaengen != value)
                {
                    m_fDrawLaengen = value;
                    m_dtmChanged = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Merker für Anzeige der Teileliste.
        /// </summary>
        public bool BplShowTeileliste
        {
            get => m_fShowTeileliste;
            set
            {
                if (m_fShowTeileliste != value)
                {
                    m_fShowTeileliste = value;
                    m_dtmChanged = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Merker, ob die Lücke zwischen zwei Gleispunkten durch eine dunkelblaue Strecke gezeigt wird.
        /// </summary>
        public bool BplZeigeGleispunktluecken
        {
            get => m_fZeigeGleispunktluecken;
            set
            {
                if (m_fZeigeGleispunktluecken != value)
                {
                    m_fZeigeGleispunktluecken = value;
                    m_dtmChanged = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Merker, ob der Markierungspunkt im Gleisbild verschoben werden darf.
        /// </summary>
        public bool BplGleisnummernVerschieben => m_fGleisnummernVerschieben;

        /// <summary>
        /// Read-only Zugriff auf die Liste der Gleis-Objekte.
        /// </summary>
        public BplGleis[] BplGleisliste => m_bplGleisliste?.ToArray();

        public double BplScaleNumber => m_maßstabszahl;

        public void BplSetSplitterDistance(int distance)
		{
			// Only distances strictly between 50 and 1000 are applied; anything else is ignored
			// without notice.
			if (50 < distance && distance < 1000)
				splitContainerBahnplan.SplitterDistance = distance;
		}

		public void BplZeigeGleispunktentfernungen(bool fZeigeGleispunktluecken)
		{
			// The property setter only stamps the change time when the flag actually flips.
			BplZeigeGleispunktluecken = fZeigeGleispunktluecken;
			if (m_fZeigeGleispunktluecken)
			{
				// The bounds are in metres: 0.01 is 10 mm and 0.0001 is 0.1 mm, which is why the
				// message multiplies by 1000.
				double zehnMillimeter = 0.01;
				double hunderterMikrometer = 0.0001;
				Pair<BplGleis, double?[]>[] gleispunktluecken
					= ErmittleGleispunktentfernungen(zehnMillimeter, hunderterMikrometer);
				// Every search replaces the earlier results, so a search that finds no gaps draws none.
				BahnplanData.Gleispunktluecken = gleispunktluecken;
				if (gleispunktluecken.Length == 0)
					FormUtilities.Alert(this, string.Format(
					  "Es wurden keine Lücken im Gleisbild gefunden, die größer sind als {0:F1}mm und kleiner als {1:F1}mm.",
						 hunderterMikrometer * 1000, zehnMillimeter * 1000));
			}
			// Redraws in every case, so switching the display off also clears the drawn gaps.
			pictureBoxDraw.Invalidate();
		}

		public void BplNewIndex()
		{
			// The first point found, of any kind, seeds min and max through fStart, so no sentinel
			// values are needed and the order of the four loops does not change the box.
			ArrayList list = new ArrayList();

			bool fStart = false;
			double xMin = 0;
			double yMin = 0;

			double xMax = 0;
			double yMax = 0;

			// Each track adds its non-null points, then its centroid and text center, but only the
			// track points widen the bounding box; centroid and text center must lie inside it or
			// the index has to cope with them outside.
			foreach (BplGleis bplGleis in m_bplGleisliste)
			{
				BplGleispunkt[] bplGleispunkte = bplGleis.BplGleispunkte;
				foreach (BplGleispunkt bplGleispunkt in bplGleispunkte)
				{
					if (bplGleispunkt == null) continue;

					if (!fStart)
					{
						xMin = xMax = bplGleispunkt.X;
						yMin = yMax = bplGleispunkt.Y;

						fStart = true;
					}
					else
					{
						xMin = Math.Min(xMin, bplGleispunkt.X);
						xMax = Math.Max(xMax, bplGleispunkt.X);
						yMin = Math.Min(yMin, bplGleispunkt.Y);
						yMax = Math.Max(yMax, bplGleispunkt.Y);
					}

					list.Add(bplGleispunkt);
				}

				// These two are added without a null check, unlike the track points above.
				list.Add(bplGleis.BplGleisschwerpunkt);
				list.Add(bplGleis.BplTextmittelpunkt);
			}

			foreach (BplObjekt bplObjekt in m_bplObjektListe)
			{
				BplObjektpunkt objektpunkt = bplObjekt.Objektname.Objektpunkt;
				if (objektpunkt != null)
				{
					if (!fStart)
					{
						xMin = xMax = objektpunkt.X;
						yMin = yMax = objektpunkt.Y;

						fStart = true;
					}
					else
					{
						xMin = Math.Min(xMin, objektpunkt.X);
						xMax = Math.Max(xMax, objektpunkt.X);
						yMin = Math.Min(yMin, objektpunkt.Y);
						yMax = Math.Max(yMax, objektpunkt.Y);
					}

					list.Add(objektpunkt);
				}

				foreach (BplObjekt.Objektteil objektteil in bplObjekt.Objektteile)
				{
					objektpunkt = objektteil.Objektteilname.Objektpunkt;
					if (objektpunkt != null)
					{

						if (!fStart)
						{
							xMin = xMax = objektpunkt.X;
							yMin = yMax = objektpunkt.Y;

							fStart = true;
						}
						else
						{
							xMin = Math.Min(xMin, objektpunkt.X);
							xMax = Math.Max(xMax, objektpunkt.X);
							yMin = Math.Min(yMin, objektpunkt.Y);
							yMax = Math.Max(yMax, objektpunkt.Y);
						}

						list.Add(objektpunkt);
					}

					foreach (BplObjektpunkt bplObjektpunkt in objektteil.Objektpunkte)
					{
						if (bplObjektpunkt == null) continue;

						if (!fStart)
						{
							xMin = xMax = bplObjektpunkt.X;
							yMin = yMax = bplObjektpunkt.Y;

							fStart = true;
						}
						else
						{
							xMin = Math.Min(xMin, bplObjektpunkt.X);
							xMax = Math.Max(xMax, bplObjektpunkt.X);
							yMin = Math.Min(yMin, bplObjektpunkt.Y);
							yMax = Math.Max(yMax, bplObjektpunkt.Y);
						}

						list.Add(bplObjektpunkt);
					}
				}
			}

			// Labels and marker points are all counted; this list always holds at least the scale
			// text added in the constructor, so fStart is true once the constructor has run.
			foreach (BplText bplBeschriftung in m_bplBeschriftungen)
			{
				if (!fStart)
				{
					xMin = xMax = bplBeschriftung.X;
					yMin = yMax = bplBeschriftung.Y;

					fStart = true;
				}
				else
				{
					xMin = Math.Min(xMin, bplBeschriftung.X);
					xMax = Math.Max(xMax, bplBeschriftung.X);
					yMin = Math.Min(yMin, bplBeschriftung.Y);
					yMax = Math.Max(yMax, bplBeschriftung.Y);
				}

				list.Add(bplBeschriftung);
			}

			foreach (BplPunkt bplMarkierungspunkt in m_bplPunktListe)
			{
				if (!fStart)
				{
					xMin = xMax = bplMarkierungspunkt.X;
					yMin = yMax = bplMarkierungspunkt.Y;

					fStart = true;
				}
				else
				{
					xMin = Math.Min(xMin, bplMarkierungspunkt.X);
					xMax = Math.Max(xMax, bplMarkierungspunkt.X);
					yMin = Math.Min(yMin, bplMarkierungspunkt.Y);
					yMax = Math.Max(yMax, bplMarkierungspunkt.Y);
				}

				list.Add(bplMarkierungspunkt);
			}

			if (fStart)
			{
				// A flat set gets padding so the index box is never degenerate: a horizontal line
				// of width 40 gets height 40 (20 above and below), a single point gets a 2 x 2
				// box.
				double deltaX = xMax - xMin;
				double deltaY = yMax - yMin;
				// Exact zero comparisons suffice here, since the extents come straight from copied
				// coordinates, not from arithmetic.
				if (deltaX == 0.0 && deltaY == 0.0)
				{
					xMin--;
					xMax++;
					yMin--;
					yMax++;
				}
				else if (deltaX == 0.0)
				{
					xMin -= deltaY / 2;
					xMax += deltaY / 2;
				}
				else if (deltaY == 0.0)
				{
					yMin -= deltaX / 2;
					yMax += deltaX / 2;
				}

				m_bplGrafischerIndex = new BplGrafischerIndex(
					list, 0.2, 10, 2);
				m_bplGrafischerIndex.NewIndex(xMin, yMin, xMax, yMax);
			}
			else
			{
				m_bplGrafischerIndex = new BplGrafischerIndex(
					list, 0.2, 10, 2);
				m_bplGrafischerIndex.NewIndex(95, 95, 105, 105);
			}
		}

        /// <summary>
        /// Before any full index exists, the first track triggers a complete rebuild, which already
        /// contains that track, so it is not added a second time.
        /// </summary>
        public void BplAddToIndex(BplGleis bplGleis)
		{
			if (m_bplGrafischerIndex == null)
				BplNewIndex();
			else
				m_bplGrafischerIndex.AddGleis(bplGleis);
		}
	}
}
