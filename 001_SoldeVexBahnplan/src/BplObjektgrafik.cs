using System.Drawing;

namespace SoldeVex.Bahnplan {
//-----------------------------------------------------------------------------
// Bahnplan
// Grafik-Klasse für Objektbilder

	/// <summary>
	/// Grafik-Klasse für Objektbilder
	/// </summary>
	public class BplObjektgrafik : BplGrafik {
		private readonly Pen m_penObjekte;									// Pen für bplObjekte
		private readonly Pen m_penPoints;									// Pen für bplPoints
		private readonly Color m_colorSelection;							// Color für selektierte Objekte
		private readonly Color m_colorMarked;								// Color für markierte Objekte
		private readonly Color m_colorHilfszeichnungen;						// Color für Tangenten, usw.
		private readonly Color m_colorSonderbar;							// Color für Sonderbehandlung CheckBox Sonderbar
		private readonly Font m_fontObjektname;								// Font für Objektnamen
		private readonly Font m_fontObjektteilname;							// Font für Namen der Objektteile
		private readonly BplOptionen m_bplOptionen;							// Grafikoptionen

		/// <summary>
		/// Konstruktor
		/// </summary>
		public BplObjektgrafik(Graphics graphics, float flDpiFaktor, Pen objektePen, Pen penPoints, Color colorSelection, Color colorMarked, Color colorHilfszeichnungen, Color colorSonderbar, BplOptionen optionen) : base(graphics) {
			// Zeichenstift mit Linienfaktor zoomabhängig vergrößern
			m_penObjekte = (optionen.Linienfaktor == 1 ? objektePen : new Pen(objektePen.Brush, optionen.Linienfaktor * objektePen.Width));
			// The point pen is taken over unscaled, unlike the object pen.
			m_penPoints = penPoints;								// Pen für bplPoint
			m_colorSelection = colorSelection;						// Color für selektierte Objekte
			m_colorMarked = colorMarked;							// Color für markierte Objekte
			m_colorHilfszeichnungen = colorHilfszeichnungen;		// Color für Tangenten, usw.
			m_colorSonderbar = colorSonderbar;						// Color für Sonderbehandlung CheckBox Sonderbar
			// Fonts
			float flFontSize = flDpiFaktor * optionen.SchriftfaktorObjekte * optionen.ObjekteSchriftSize;
			// Both fonts share this family and the object font factor and differ only in base size
			// and style.
			FontFamily fontFamily = (optionen.ObjekteSchriftSerifen ? FontFamily.GenericSerif : FontFamily.GenericSansSerif);
			// A size of zero or less throws here, so the options must keep the factor and the
			// sizes positive. Example: DPI 1.0 * factor 1.2 * size 10 gives 12 points, in bold.
			m_fontObjektname = new Font(fontFamily, flFontSize, FontStyle.Bold);	// Schriftart für Objektnamen

			// The same scale is reused with the part-name base size; for example 1.0 * 1.2 * 8
			// gives 9.6 points.
			flFontSize = flDpiFaktor * optionen.SchriftfaktorObjekte * optionen.ObjektteileSchriftSize;
			m_fontObjektteilname = new Font(fontFamily, flFontSize, FontStyle.Regular);	// Schriftart für Namen der Objektteile

			m_bplOptionen = optionen;
		}

		public BplOptionen Optionen { get { return m_bplOptionen; } }

		/// <summary>
		/// Zeichenstift für bplObjekte
		/// </summary>
		public Pen ObjektePen { get { return m_penObjekte; } }

		/// <summary>
		/// Zeichenstift für bplPoints
		/// </summary>
		public Pen PenPoints { get { return m_penPoints; } }

		/// <summary>
		/// Color für selektierte Objekte
		/// </summary>
		public Color ColorSelection { get { return m_colorSelection; } }

		/// <summary>
		/// Color für markierte Objekte
		/// </summary>
		public Color ColorMarked { get { return m_colorMarked; } }

		/// <summary>
		/// Color für Tangenten, usw.
		/// </summary>
		public Color ColorHilfszeichnungen { get { return m_colorHilfszeichnungen; } }

		/// <summary>
		/// Color für Sonderbehandlung CheckBox Sonderbar
		/// </summary>
		public Color ColorSonderbar { get { return m_colorSonderbar; } }

		/// <summary>
		/// Schriftart für Objektnamen
		/// </summary>
		public Font FontObjektname { get { return m_fontObjektname; } }

		/// <summary>
		/// Schriftart für Namen der Objektteile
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
