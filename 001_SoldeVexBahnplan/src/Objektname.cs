using System.Collections;
using System.Collections.Generic;

namespace SoldeVex.Bahnplan {
//-----------------------------------------------------------------------------
// Bahnplan
// Text-Namen

	/// <summary>
	/// Verwaltung von Namen für Objektarten
	/// </summary>
	public class BplObjektartname {
		/// <summary>
		/// Filled once in the static constructor and never changed afterwards, so the shared reads
		/// below see a fixed table.
		/// </summary>
		private readonly static Hashtable m_hashtable;

		static BplObjektartname() {
			// Hashtabelle mit den Objektarten und ihren Namen füllen
			m_hashtable = new Hashtable();
			m_hashtable[BplObjektart.Unbestimmt] = "Unbestimmt";
			m_hashtable[BplObjektart.Hauswand] = "Hauswand";
			m_hashtable[BplObjektart.Innenwand] = "Innenwand";
			m_hashtable[BplObjektart.Fenster] = "Fenster";
			m_hashtable[BplObjektart.Tür] = "Tür";
			m_hashtable[BplObjektart.Bodenfliesen] = "Bodenfliesen";
			m_hashtable[BplObjektart.Bodenfliese] = "Bodenfliese";
			m_hashtable[BplObjektart.MöbelFest] = "Möbel, fest";
			m_hashtable[BplObjektart.MöbelBeweglich] = "Möbel, beweglich";
			m_hashtable[BplObjektart.Bahnsteuerung] = "Bahnsteuerung";
			m_hashtable[BplObjektart.Bahnmodellbau] = "Bahnmodellbau";
		}

		/// <summary>
		/// Namen für eine Objektart-Id lesen
		/// </summary>
		/// <param name="bplObjektart">Objektart, deren Namen gesucht ist</param>
		public static string GetName(BplObjektart bplObjektart) {
			// An object kind missing from the table gives null instead of throwing.
			return m_hashtable[bplObjektart] as string;
		}

		/// <summary>
		/// Objektart für einen Namen lesen
		/// </summary>
		/// <param name="name">Name der Objektart, deren ObjektId gesucht ist</param>
		public static BplObjektart GetArt(string name) {
			// A linear reverse lookup with exact, case-sensitive comparison. An unknown or null
			// name falls back to Unbestimmt, so that result does not tell a real match from a
			// miss.
			foreach(BplObjektart bplObjektart in m_hashtable.Keys) if(m_hashtable[bplObjektart] as string == name) return bplObjektart;
			return BplObjektart.Unbestimmt;
		}

		/// <summary>
		/// Array aller benutzten Objektarten-Namen
		/// </summary>
		public static string[] GetNamensliste() {
			List<string> objektartenListe = new List<string>();
			// Hashtable order is not defined, so the list does not follow enum order; callers that
			// need a fixed order have to sort it.
			foreach(string objektart in m_hashtable.Values) objektartenListe.Add(objektart);
			return objektartenListe.ToArray();
		}
	}

	/// <summary>
	/// Text-Namen
	/// </summary>
	public class BplObjektname {
		public string Text;										// Name
		public BplObjektpunkt Objektpunkt;						// Objektpunkt dafür
		public double Drehwinkel;								// Drehwinkel
	}

	/// <summary>
	/// Text-Namen für Objektteile
	/// </summary>
	public class BplObjektteilname : BplObjektname { }
}
