using System.Drawing;

namespace SoldeVex.Bahnplan {
//-----------------------------------------------------------------------------
// Bahnplan
// Grafik-Klasse fr Objektbilder

	/// <summary>
	/// Grafik-Klasse fr Objektbilder
	/// </summary>
	public class BplObjektgrafik : BplGrafik {
		private readonly Pen m_penObjekte;									// Pen fr bplObjekte
		private readonly Pen m_penPoints;									// Pen fr bplPoints
		private readonly Color m_colorSelection;							// Color fr selektierte Objekte
		private readonly Color m_colorMarked;								// Color fr markierte Objekte
		private readonly Color m_colorHilfszeichnungen;						// Color fr Tangenten, usw.
		private readonly Color m_colorSonderbar;							// Color fr Sonderbehandlung CheckBox Sonderbar
		private readonly Font m_fontObjektname;								// Font fr Objektnamen
		private readonly Font m_fontObjektteilname;							// Font fr Namen der Objektteile
		private readonly BplOptionen m_bplOptionen;							// Grafikoptionen

		/// <summary>
		/// Konstruktor
		/// </summary>
		public BplObjektgrafik(Graphics graphics, float flDpiFaktor, Pen objektePen, Pen penPoints, Color colorSelection, Color colorMarked, Color colorHilfszeichnungen, Color colorSonderbar, BplOptionen optionen) : base(graphics) {
			// Zeichenstift mit Linienfaktor zoomabhngig vergren
			m_penObjekte = (optionen.Linienfaktor == 1 ? objektePen : new Pen(objektePen.Brush, optionen.Linienfaktor * objektePen.Width));
			// The point pen is taken over unscaled, unlike the object pen.
			m_penPoints = penPoints;								// Pen fr bplPoint
			m_colorSelection = colorSelection;						// Color fr selektierte Objekte
			m_colorMarked = colorMarked;							// Color fr markierte Objekte
			m_colorHilfszeichnungen = colorHilfszeichnungen;		// Color fr Tangenten, usw.
			m_colorSonderbar = colorSonderbar;						// Color fr Sonderbehandlung CheckBox Sonderbar
			// Fonts
			float flFontSize = flDpiFaktor * optionen.SchriftfaktorObjekte * optionen.ObjekteSchriftSize;
			// Both fonts share this family and the object font factor and differ only in base size
			// and style.
			FontFamily fontFamily = (optionen.ObjekteSchriftSerifen ? FontFamily.GenericSerif : FontFamily.GenericSansSerif);
			// A size of zero or less throws here, so the options must keep the factor and the
			// sizes positive. Example: DPI 1.0 * factor 1.2 * size 10 gives 12 points, in bold.
			m_fontObjektname = new Font(fontFamily, flFontSize, FontStyle.Bold);	// Schriftart fr Objektnamen

			// The same scale is reused with the part-name base size; for example 1.0 * 1.2 * 8
			// gives 9.6 points.
			flFontSize = flDpiFaktor * optionen.SchriftfaktorObjekte * optionen.ObjektteileSchriftSize;
			m_fontObjektteilname = new Font(fontFamily, flFontSize, FontStyle.Regular);	// Schriftart fr Namen der Objektteile

			m_bplOptionen = optionen;
		}

		public BplOptionen Optionen { get { return m_bplOptionen; } }

		/// <summary>
		/// Zeichenstift fr bplObjekte
		/// </summary>
		public Pen ObjektePen { get { return m_penObjekte; } }

		/// <summary>
		/// Zeichenstift fr bplPoints
		/// </summary>
		public Pen PenPoints { get { return m_penPoints; } }

		/// <summary>
		/// Color fr selektierte Objekte
		/// </summary>
		public Color ColorSelection { get { return m_colorSelection; } }

		/// <summary>
		/// Color fr markierte Objekte
		/// </summary>
		public Color ColorMarked { get { return m_colorMarked; } }

		/// <summary>
		/// Color fr Tangenten, usw.
		/// </summary>
		public Color ColorHilfszeichnungen { get { return m_colorHilfszeichnungen; } }

		/// <summary>
		/// Color fr Sonderbehandlung CheckBox Sonderbar
		/// </summary>
		public Color ColorSonderbar { get { return m_colorSonderbar; } }

		/// <summary>
		/// Schriftart fr Objektnamen
		/// </summary>
		public Font FontObjektname { get { return m_fontObjektname; } }

		/// <summary>
		/// Schriftart fr Namen der Objektteile
		/// </summary>
		public Font FontObjektteilname { get { return m_fontObjektteilname; } }

		/// <summary>
		/// Gibt die Schriften und den hier skalierten Zeichenstift frei; der Stift des Aufrufers
		/// (Linienfaktor 1) bleibt.
		/// </summary>
		public void Dispose() {
			if(m_bplOptionen.Linienfaktor != 1) m_penObjekte.Dispose();
			m_fontObjektname.Dispose();
			m_fontObjektteilname.Dispose();
		}
	}
}
