/*
 * Holds the settings of one group of track types: its config file, Marke, name, titles, an
 * optional int array and the track types loaded for it. All values except the type list are fixed
 * in the constructor, and BplGleisTypen stays null until it is assigned.
 */
namespace SoldeVex.Bahnplan
{
    public class BplGleisgruppe
    {
        private readonly string m_configFilename;
        private readonly string m_marke;
        private readonly string m_name;
        private readonly int m_ziffern;
        private readonly string m_titel;
        private readonly string m_bezeichnung;
        /// <summary>
        /// Optional; null when the constructor is given no array.
        /// </summary>
        private readonly int[] m_kurz;
        private BplGleisTyp[] m_bplGleisTypen = null;

        public BplGleisgruppe(string configFilename, string marke, string name, int ziffern, string titel, string bezeichnung, int[] kurz = null)
        {
            m_configFilename = configFilename;
            m_marke = marke;
            m_name = name;
            m_ziffern = ziffern;
            m_titel = titel;
            m_bezeichnung = bezeichnung;
            m_kurz = kurz;
        }

        public BplGleisTyp[] BplGleisTypen { get => m_bplGleisTypen; set => m_bplGleisTypen = value; }
        public string ConfigFilename { get => m_configFilename; }
        /// <summary>
        /// Joins Marke and Name with a dot, so "A" and "B" give "A.B".
        /// </summary>
        public string Gleisgruppenname { get => m_marke + "." + m_name; }
        public string Marke { get => m_marke; }
        public string Name { get => m_name; }
        public int Ziffern { get => m_ziffern; }
        public string Titel { get => m_titel; }
        public string Bezeichnung { get => m_bezeichnung; }
        public int[] Kurz { get => m_kurz; }
    }
}
