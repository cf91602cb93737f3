/*
 * Describes one kind of track piece, read from an XML "Gleis" fragment or given directly as point
 * types. The XML factory parses the points, optional helper lines, an optional image with one
 * image point per track point, and an optional count, then hands them to the second factory. That
 * factory requires exactly one ANFANG point, moves it to the front and builds one BplGleisGrafik
 * per point. Index 0 is an end bar at the start and each other index is the leg from the start to
 * that point; their bounding boxes are merged. The index-based getters read from those graphics,
 * whose indices match the reordered points.
 */
using SoldeVex.Utilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;

namespace SoldeVex.Bahnplan
{
    public class BplGleisTyp
    {
        private string m_nummer;
        private string m_zusatz;
        private string m_bezeichnung;
        /// <summary>
        /// Count from the optional Anzahl element; it stays null when the element is missing or not
        /// an integer.
        /// </summary>
        private int? m_anzahl;
        /// <summary>
        /// True only for a piece of exactly two points whose second is GERADE.
        /// </summary>
        private bool m_fIstGerade = false;
        private BplGleisgruppe m_bplGleisgruppe;
        private BplPunktart[] m_bplPunktarten;
        /// <summary>
        /// Uses the same indices as m_bplPunktarten after ANFANG has been moved to index 0.
        /// </summary>
        private BplGleisGrafik[] m_bplGleisGrafiken;
        /// <summary>
        /// Stays null unless the XML had at least one Hilfslinie.
        /// </summary>
        private PointF[][] m_hilfslinien;
        private BplBildTyp m_bplBildTyp;
        private float m_xMin;
        private float m_yMin;
        private float m_xMax;
        private float m_yMax;
        private bool m_fInitialized = false;

        public string Nummer { get => m_nummer; }
        public string Zusatz { get => m_zusatz; }
        public string Bezeichnung { get => m_bezeichnung; }
        public int? Verfuegbar { get => m_anzahl; }
        public BplPunktart[] BplPunktarten { get => m_bplPunktarten; }
        public PointF[][] Hilfslinien { get => m_hilfslinien; }
        public BplBildTyp BplBildTyp { get => m_bplBildTyp; }
        public BplGleisgruppe BplGleisgruppe { get => m_bplGleisgruppe; }
        public bool IstGerade { get => m_fIstGerade; }

        #region Fabrikmethoden

        /// <summary>
        /// Returns null when the root lacks a non-empty Nummer attribute or has fewer than two
        /// Punkt children; throws when a Punkt cannot be recognised or an image is defined wrongly.
        /// </summary>
        public static BplGleisTyp Create(BplGleisgruppe bplGleisgruppe, string xmlFragment)
        {
            var xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(xmlFragment);
            var xmlNode = xmlDocument.SelectSingleNode("Gleis");
            var xmlNodeList = xmlNode.SelectNodes("Punkt");
            if (xmlNode.Attributes != null && xmlNode.Attributes.Count != 0 &&
                xmlNode.Attributes["Nummer"] != null && !string.IsNullOrEmpty(xmlNode.Attributes["Nummer"].Value) &&
                xmlNodeList != null && xmlNodeList.Count >= 2)
            {
                var nummer = xmlNode.Attributes["Nummer"].Value;
                var zusatz = xmlNode.Attributes["Zusatz"]?.Value;
                var bezeichnung = xmlNode.Attributes["Bezeichnung"]?.Value;
                List<BplPunktart> punktartenListe = new List<BplPunktart>();
                foreach (XmlNode node in xmlNodeList)
                {
                    // Each Punkt's inner XML and its optional Typ attribute go to
                    // BplPunktart.Create; a null result stops the whole load with an exception
                    // quoting the element.
                    var punktart = BplPunktart.Create(node.InnerXml, node.Attributes["Typ"]?.Value);
                    if (punktart == null)
                        throw new Exception("Die folgende Zeile kann nicht als Punkt erkannt werden: " + Environment.NewLine + node.OuterXml);
                    punktartenListe.Add(punktart);
                }
                List<PointF[]> hilfslinien = new List<PointF[]>();
                var xmlNodeListHilfslinien = xmlNode.SelectNodes("Hilfslinie");
                foreach (XmlNode node in xmlNodeListHilfslinien)
                {
                    // A Hilfslinie lists points separated by commas, each as x/y: "0/0,10/5"
                    // splits into "0/0" and "10/5", and each piece is then split at the slash into
                    // x and y.
                    var pointFStrings = node.InnerText.Split(',');
                    var hilfslinie = new PointF[pointFStrings.Length];
                    for (int i = 0; i < pointFStrings.Length; i++)
                    {
                        var values = pointFStrings[i].Split('/');
                        hilfslinie[i] = new PointF((float)Str.ToDouble(values[0]), (float)Str.ToDouble(values[1]));
                    }
                    hilfslinien.Add(hilfslinie);
                }

                BplBildTyp bplBildTyp = null;
                var xmlNodeBild = xmlNode.SelectSingleNode("Bild");
                if (xmlNodeBild != null)
                {
                    var nameBild = xmlNodeBild.Attributes["Name"].Value;
                    List<PointF> bildpunkteListe = new List<PointF>();
                    var xmlNodeListBildpunkte = xmlNodeBild.SelectNodes("Bildpunkt");
                    foreach (XmlNode node in xmlNodeListBildpunkte)
                    {
                        // Each Bildpunkt must yield exactly two numbers, split at a comma.
                        var values = Str.ToFloatArray(node.InnerXml, ',');
                        if (values.Length != 2) throw new Exception("Ein Bildpunkt ist falsch definiert: \"" + nameBild + "\".");
                        bildpunkteListe.Add(new PointF(values[0], values[1]));
                    }
                    // Image points pair one-to-one with track points, so their counts must match;
                    // the BplBildTyp constructor then loads the image file and throws if it is
                    // missing.
                    if (bildpunkteListe.Count != punktartenListe.Count) throw new Exception("Ein Bild ist falsch definiert: \"" + nameBild + "\". Die Anzahl der Bildpunkte entspricht nicht der Anzahl der Gleispunkte.");
                    bplBildTyp = new BplBildTyp(nameBild, bildpunkteListe.ToArray());
                }

                int? verfuegbar = null;
                var verfuegbarXml = xmlNode.SelectSingleNode("Anzahl");
                if (verfuegbarXml != null)
                {
                    int value;
                    // A non-numeric Anzahl is ignored rather than reported, leaving the count
                    // null.
                    if (int.TryParse(verfuegbarXml.InnerXml, out value)) verfuegbar = value;
                }
                var bplGleisTyp = Create(bplGleisgruppe, nummer, zusatz, bezeichnung, punktartenListe.ToArray(), bplBildTyp, verfuegbar);
                // Helper lines are attached only when the second factory returned a piece, since
                // it can return null.
                if (bplGleisTyp != null && hilfslinien.Count > 0) bplGleisTyp.m_hilfslinien = hilfslinien.ToArray();
                return bplGleisTyp;
            }
            return null;
        }

        /// <summary>
        /// Returns null for fewer than two points or when the number of ANFANG points is not
        /// exactly one. The ANFANG point is swapped to index 0 in the caller's array itself, which
        /// is also the array stored in m_bplPunktarten, so [GERADE, ANFANG] becomes [ANFANG,
        /// GERADE].
        /// </summary>
        public static BplGleisTyp Create(BplGleisgruppe bplGleisgruppe, string nummer, string zusatz, string bezeichnung, BplPunktart[] bplPunktarten, BplBildTyp bplBildTyp, int? anzahl)
        {
            if (bplPunktarten == null || bplPunktarten.Length < 2) return null;

            var bplGleisTyp = new BplGleisTyp()
            {
                m_bplGleisgruppe = bplGleisgruppe,
                m_nummer = nummer,
                m_zusatz = zusatz,
                m_bezeichnung = bezeichnung,
                m_bplPunktarten = bplPunktarten,
                m_anzahl = anzahl,
                m_bplBildTyp = bplBildTyp
            };

            int indexAnfang = -1;
            for (int i = 0; i < bplPunktarten.Length; i++)
                if (bplPunktarten[i].Punktart == SoldeVex.Bahnplan.BplPunktarten.ANFANG)
                {
                    // A second ANFANG makes the piece invalid.
                    if (indexAnfang != -1) return null;
                    indexAnfang = i;
                }
            if (indexAnfang == -1) return null;
            if (indexAnfang != 0) (bplPunktarten[0], bplPunktarten[indexAnfang]) = (bplPunktarten[indexAnfang], bplPunktarten[0]);

            bplGleisTyp.m_fIstGerade = bplPunktarten.Length == 2 && bplPunktarten[1].Punktart == SoldeVex.Bahnplan.BplPunktarten.GERADE;
            var pt1 = bplPunktarten[0];
            // The start's first two values are its position; every leg graphic below measures from
            // this same point.
            float x = (float)pt1.Werteliste[0];
            float y = (float)pt1.Werteliste[1];
            // Index 0 is only an end bar at the start, at angle 0, with length 0 since that
            // factory sets no length.
            List<BplGleisGrafik> bplGleisGrafiken = new List<BplGleisGrafik>{ BplGleisGrafik.Create(x, y, 0) };
            for (int i = 1; i < bplPunktarten.Length; i++) bplGleisGrafiken.Add(BplGleisGrafik.Create(bplPunktarten[0], bplPunktarten[i]));

            // Bounds start from graphic 0 and widen with each leg, so the piece's box covers every
            // end bar and helper point.
            bplGleisGrafiken[0].GetExtremwerte(out bplGleisTyp.m_xMin, out bplGleisTyp.m_yMin, out bplGleisTyp.m_xMax, out bplGleisTyp.m_yMax);
            for (int i = 1; i < bplGleisGrafiken.Count; i++)
            {
                float xMin, yMin, xMax, yMax;
                bplGleisGrafiken[i].GetExtremwerte(out xMin, out yMin, out xMax, out  yMax);
                bplGleisTyp.m_xMin = Math.Min(xMin, bplGleisTyp.m_xMin);
                bplGleisTyp.m_yMin = Math.Min(yMin, bplGleisTyp.m_yMin);
                bplGleisTyp.m_xMax = Math.Max(xMax, bplGleisTyp.m_xMax);
                bplGleisTyp.m_yMax = Math.Max(yMax, bplGleisTyp.m_yMax);
            }
            bplGleisTyp.m_bplGleisGrafiken = bplGleisGrafiken.ToArray();
            // Marks the bounds as valid; before this, GetExtremwerte returns zeros.
            bplGleisTyp.m_fInitialized = true;

            return bplGleisTyp;
        }

        public void GetExtremwerte(out float xMin, out float yMin, out float xMax, out float yMax)
        {
            if (m_fInitialized)
            {
                xMin = m_xMin;
                yMin = m_yMin;
                xMax = m_xMax;
                yMax = m_yMax;
            }
            else yMax = xMax = yMin = xMin = 0f;
        }

        #endregion Fabrikmethoden

        /// <summary>
        /// Out-of-range indices give null rather than throwing; the index follows the reordered
        /// points, with 0 being the start bar.
        /// </summary>
        public PointF[] GetAbschlussbalken(int i)
        {
            if (0 <= i && i < m_bplGleisGrafiken.Length) return m_bplGleisGrafiken[i].Abschlussbalken;
            return null;
        }

        public PointF[] GetHilfspunktliste(int i)
        {
            if (0 <= i && i < m_bplGleisGrafiken.Length) return m_bplGleisGrafiken[i].Hilfspunktliste;
            return null;
        }

        /// <summary>
        /// Out-of-range indices give 0.
        /// </summary>
        public double GetGleislaenge(int i)
        {
            if (0 <= i && i < m_bplGleisGrafiken.Length) return m_bplGleisGrafiken[i].Gleislaenge;
            return 0d;
        }

        /// <summary>
        /// Sums the lengths of all graphics, with index 0 adding 0: a straight of length 100 plus a
        /// right arc of about 188.5 totals about 288.5, even though both legs start at the same
        /// point.
        /// </summary>
        public double GetGleisgesamtlaenge()
        {
            double dbGesamtlaenge = 0d;
            foreach (BplGleisGrafik grafik in m_bplGleisGrafiken)
                dbGesamtlaenge += grafik.Gleislaenge;
            return dbGesamtlaenge;
        }

    }
}
