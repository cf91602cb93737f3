using System;
using System.Globalization;

namespace SoldeVex.Bahnplan
{
    /// <summary>
    /// One point of a track piece type as the configuration file defines it: its kind and its value list
    /// in mm in the piece's local frame (layout per kind as BplGleisGrafik.Create reads it).
    /// Written in the file as &lt;Punkt Typ="RBOGEN"&gt;30, 360&lt;/Punkt&gt;; a point without a connection
    /// (a buffer stop) gets "Endpunkt" after the kind: Typ="GERADE Endpunkt".
    /// </summary>
    public class BplPunktart
    {
        private const string c_endpunkt = "Endpunkt";
        private readonly BplPunktarten m_punktart;
        private readonly double[] m_werteliste;
        private readonly bool m_fKeinEndpunkt;

        private BplPunktart(BplPunktarten punktart, double[] werteliste, bool fKeinEndpunkt)
        {
            m_punktart = punktart;
            m_werteliste = werteliste;
            m_fKeinEndpunkt = fKeinEndpunkt;
        }

        public BplPunktarten Punktart { get => m_punktart; }
        public double[] Werteliste { get => m_werteliste; }
        /// <summary>
        /// True if another piece can be joined at this point, false for an end piece.
        /// </summary>
        public bool KeinEndpunkt { get => m_fKeinEndpunkt; }

        /// <summary>
        /// Parses the content (numbers separated by commas, '.' as decimal point) and the kind; returns
        /// null for an unknown kind, a number that does not parse or a value count the kind does not take.
        /// </summary>
        public static BplPunktart Create(string innerXml, string typ)
        {
            if (string.IsNullOrWhiteSpace(typ) || string.IsNullOrWhiteSpace(innerXml)) return null;
            string[] typTeile = typ.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (typTeile.Length > 2 || (typTeile.Length == 2 && typTeile[1] != c_endpunkt)) return null;
            BplPunktarten punktart;
            if (!Enum.TryParse(typTeile[0], false, out punktart) || !Enum.IsDefined(typeof(BplPunktarten), punktart)) return null;

            string[] werte = innerXml.Split(',');
            double[] werteliste = new double[werte.Length];
            for (int i = 0; i < werte.Length; i++)
                if (!double.TryParse(werte[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out werteliste[i])) return null;

            bool fAnzahlRichtig;
            switch (punktart)
            {
                case BplPunktarten.RKLOTH:
                case BplPunktarten.LKLOTH:
                    // Odd count: angle, two values, then x/y pairs from index 3; even count: the length at
                    // index 3 and pairs from index 4. At least the end pair is needed.
                    fAnzahlRichtig = werteliste.Length >= 5;
                    break;
                case BplPunktarten.KREUZG:
                    fAnzahlRichtig = werteliste.Length == 4;
                    break;
                default:
                    fAnzahlRichtig = werteliste.Length == 2;
                    break;
            }
            if (!fAnzahlRichtig) return null;
            return new BplPunktart(punktart, werteliste, typTeile.Length == 1);
        }

        public override string ToString()
        {
            return m_fKeinEndpunkt ? m_punktart.ToString() : m_punktart.ToString() + " " + c_endpunkt;
        }
    }
}
