using System.Windows.Forms;
using SoldeVex.Windows.Utilities;

namespace SoldeVex.Bahnplan
{
    /// <summary>
    /// Application-wide services: the registry root of the application, the wait cursor and the loaded
    /// track catalogue.
    /// </summary>
    public static class Bahnplan
    {
        /// <summary>
        /// Set by the program before the first control is built; BplOptionen reads it in its constructor.
        /// </summary>
        public static RegistryEntry RegistryEntry { get; set; }

        /// <summary>
        /// The track groups of the loaded catalogue, in the order of the palette tabs.
        /// </summary>
        public static BplGleisgruppe[] Gleisgruppen { get; set; } = new BplGleisgruppe[0];

        public static void WaitCursorOn()
        {
            Cursor.Current = Cursors.WaitCursor;
        }

        public static void WaitCursorOff()
        {
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Finds the track type with this number and addition (null: none) in the loaded catalogue, or null.
        /// </summary>
        public static BplGleisTyp GetGleistyp(string nummer, string zusatz)
        {
            foreach (BplGleisgruppe bplGleisgruppe in Gleisgruppen)
                foreach (BplGleisTyp bplGleisTyp in bplGleisgruppe.BplGleisTypen)
                    if (bplGleisTyp.Nummer == nummer && bplGleisTyp.Zusatz == zusatz)
                        return bplGleisTyp;
            return null;
        }
    }
}
