using System.Drawing;
using System.Drawing.Drawing2D;

namespace SoldeVex.Bahnplan {
//-----------------------------------------------------------------------------
// Bahnplan
// Grafik-Klasse für Gleisbilder

	/// <summary>
	/// Grafik-Klasse für Gleisbilder
	/// </summary>
	public class BplGleisgrafik : BplGrafik {
		private readonly Pen m_gleisePen;							// Pen für Gleise
		private readonly Pen m_balkenPen;							// Pen für Balkenverbindungen
		private readonly Font m_nummerFont;							// Font für Gleisnummern
		private readonly Pen m_penGleiseSelected;					// Pen für Gleise im selektierten Zustand
		private readonly Pen m_penBalkenSelected;					// Pen für Balkenverbindungen im selektierten Zustand
		private readonly Pen m_penGleiseMarked;						// Pen für Gleise im markierten Zustand
		private readonly Pen m_penBalkenMarked;						// Pen für Balkenverbindungen im markierten Zustand
		private readonly Pen m_penGleiseKwVermerk;					// Pen für Gleise im Kreuzweiche-Vermerk
		private readonly Pen m_penBalkenKwVermerk;					// Pen für Balkenverbindungen im Kreuzweiche-Vermerk
		private readonly Pen m_penGleiseSondergleis;				// Pen für Gleise im Sondergleis-Vermerk
		private readonly Pen m_penBalkenSondergleis;				// Pen für Balkenverbindungen im Sondergleis-Vermerk
		private readonly Pen m_penHilfszeichnungen;					// Pen für Hilfszeichnungen
		private readonly Pen m_penFrame;							// Pen für Frame
		/// <summary>
		/// Set only in the constructor; the initializer value is always overwritten.
		/// </summary>
		private readonly bool m_fDrawLaengen = false;				// Gleislängen anzeigen
		private readonly BplOptionen m_bplOptionen;					// Grafikoptionen

		/// <summary>
		/// Public mutable fields that callers switch while editing; nothing in this class reads
		/// them.
		/// </summary>
		public bool Bildvorrangmodus = false;						// Bearbeitungsmodus: === Bildvorrang ===
		public bool GleisnummernVerschieben = false;				// Steuerung getrennter Mausmodus für Gleisnummern und Gleise

		/// <summary>
		/// Konstruktor
		/// </summary>
		public BplGleisgrafik(Graphics graphics, float flDpiFaktor, Pen penGleise, Pen penBalken, bool fDrawLaengen, Color colorSelection, Color colorMarked, Color colorHilfszeichnungen, Color colorSondergleise, BplOptionen optionen) : base(graphics) {
			// Zeichenstifte anlegen mit Linienfaktor zoomabhängig vergrößern
			if(optionen.Linienfaktor == 1) { m_gleisePen = penGleise; m_balkenPen = penBalken; }
			else{
				// Pens are only created here when the line factor is not 1; with factor 1 the
				// caller's pens are used as given, so state derived from them is shared with the
				// caller. Example: factor 1.5 on a 2-pixel pen gives 3 pixels.
				m_gleisePen = new Pen(penGleise.Color, optionen.Linienfaktor * penGleise.Width);
				m_balkenPen = new Pen(penBalken.Color, optionen.Linienfaktor * penBalken.Width);
			}

			m_fDrawLaengen = fDrawLaengen;								// Gleislängen anzeigen
			m_bplOptionen = optionen;									// Grafikoptionen

			// Font für Gleisnummern anlegen
			float flFontSize = flDpiFaktor * optionen.SchriftfaktorGleisnummern * optionen.GleiseSchriftSize;
			// Only a generic serif or sans-serif family is used, so the actual face depends on the
			// system's font mapping.
			FontFamily fontFamily = (optionen.GleiseSchriftSerifen ? FontFamily.GenericSerif : FontFamily.GenericSansSerif);
			// The size multiplies the DPI factor, the number font factor and the base size; for
			// example 1.25 * 0.8 * 10 gives 10 points. Font sizes must be greater than zero, so a
			// zero factor or size makes this constructor throw.
			m_nummerFont = new Font(fontFamily, flFontSize, FontStyle.Regular);

			// Farbwerte für weitere Zeichenstifte aus Selection- und Marked-Color ableiten
			m_penGleiseSelected = new Pen(colorSelection, m_gleisePen.Width);	// Pen für Gleise im selektierten Zustand
			m_penBalkenSelected = new Pen(colorSelection, m_balkenPen.Width);	// Pen für Balkenverbindungen im selektierten Zustand
			m_penGleiseMarked = new Pen(colorMarked, m_gleisePen.Width);		// Pen für Gleise im markierten Zustand
			m_penBalkenMarked = new Pen(colorMarked, m_balkenPen.Width);		// Pen für Balkenverbindungen im markierten Zustand
			m_penGleiseKwVermerk = new Pen(Color.DarkGray, m_gleisePen.Width);	// Pen für Gleise im Kreuzweiche-Vermerk
			m_penBalkenKwVermerk = new Pen(Color.DarkGray, m_balkenPen.Width);	// Pen für Balkenverbindungen im Kreuzweiche-Vermerk
			m_penGleiseSondergleis = new Pen(colorSondergleise, m_gleisePen.Width);	// Pen für Gleise im Sondergleis-Vermerk
			m_penBalkenSondergleis = new Pen(colorSondergleise, m_balkenPen.Width);	// Pen für Balkenverbindungen im Sondergleis-Vermerk

			// The auxiliary pen keeps a fixed width of 1 and ignores the line factor, so tangents
			// stay thin at any zoom.
			m_penHilfszeichnungen = new Pen(colorHilfszeichnungen, 1.0f);								// Pen für Hilfszeichnungen
			// The frame takes its width from the unscaled caller's beam pen, not from the scaled
			// one, so the line factor does not thicken it.
			m_penFrame = new Pen(Color.Goldenrod, penBalken.Width) {DashStyle = DashStyle.Dot};		// Pen für Frame
		}

		public BplOptionen Optionen { get { return m_bplOptionen; } }

		/// <summary>
		/// Zeichenstift für Gleise
		/// </summary>
		public Pen GleisePen { get { return m_gleisePen; } }

		/// <summary>
		/// Zeichenstift für Balkenverbindungen
		/// </summary>
		public Pen BalkenPen { get { return m_balkenPen; } }

		/// <summary>
		/// Zeichenstift für Gleise im selektierten Zustand
		/// </summary>
		public Pen GleisePenSelected { get { return m_penGleiseSelected; } }

		/// <summary>
		/// Zeichenstift für Balkenverbindungen im selektierten Zustand
		/// </summary>
		public Pen BalkenPenSelected { get { return m_penBalkenSelected; } }

		/// <summary>
		/// Zeichenstift für Gleise im markierten Zustand
		/// </summary>
		public Pen GleisePenMarked { get { return m_penGleiseMarked; } }

		/// <summary>
		/// Zeichenstift für Balkenverbindungen im markierten Zustand
		/// </summary>
		public Pen BalkenPenMarked { get { return m_penBalkenMarked; } }

		/// <summary>
		/// Zeichenstift für Gleise im Kreuzweiche-Vermerk
		/// </summary>
		public Pen GleisePenKwVermerk { get { return m_penGleiseKwVermerk; } }

		/// <summary>
		/// Zeichenstift für Balkenverbindungen im Kreuzweiche-Vermerk
		/// </summary>
		public Pen BalkenPenKwVermerk { get { return m_penBalkenKwVermerk; } }

		/// <summary>
		/// Zeichenstift für Gleise im Sondergleis-Vermerk
		/// </summary>
		public Pen GleisePenSondergleis { get { return m_penGleiseSondergleis; } }

		/// <summary>
		/// Zeichenstift für Balkenverbindungen im Sondergleis-Vermerk
		/// </summary>
		public Pen BalkenPenSondergleis { get { return m_penBalkenSondergleis; } }

		/// <summary>
		/// Zeichenstift für Tangenten, usw.
		/// </summary>
		public Pen TangentePen { get { return m_penHilfszeichnungen; } }

		/// <summary>
		/// Zeichenstift für Gleisbild-Rahmen
		/// </summary>
		public Pen FramePen { get { return m_penFrame; } }

		/// <summary>
		/// Gleislängen zeichnen true | false
		/// </summary>
		public bool DrawLaengen { get { return m_fDrawLaengen; } }

		/// <summary>
		/// Schriftart für Gleisnummern
		/// </summary>
		public Font NummerFont { get { return m_nummerFont; } }

		/// <summary>
		/// Gibt die hier angelegten Zeichenstifte und die Schrift frei; die Stifte des Aufrufers
		/// (Linienfaktor 1) bleiben.
		/// </summary>
		public void Dispose() {
			if(m_bplOptionen.Linienfaktor != 1) { m_gleisePen.Dispose(); m_balkenPen.Dispose(); }
			foreach(Pen pen in new[] { m_penGleiseSelected, m_penBalkenSelected, m_penGleiseMarked, m_penBalkenMarked, m_penGleiseKwVermerk,
				m_penBalkenKwVermerk, m_penGleiseSondergleis, m_penBalkenSondergleis, m_penHilfszeichnungen, m_penFrame })
				pen.Dispose();
			m_nummerFont.Dispose();
		}
	}
}
