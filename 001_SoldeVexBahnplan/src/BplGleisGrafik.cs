/*
 * Computes the drawable geometry of one leg of a track piece: a short end bar across the leg's end
 * point, a polyline of helper points along it, its length and its bounding box. The factory taking
 * two BplPunktart values is the main entry. It reads the start from the first point and, by the
 * second point's type, builds a straight, a right or left arc, a right or left curve from listed
 * points, or a crossing leg. Each case first calls the angle-based factory for the end bar and
 * then adds the helper points. Both steps feed CalculateMaxMin, which widens one shared bounding
 * box across calls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace SoldeVex.Bahnplan
{
    public class BplGleisGrafik
    {
        /// <summary>
        /// Half the length of an end bar: Create(x, y, winkel) places its two points this far
        /// either side of (x, y), so a bar is 24 units long.
        /// </summary>
        public static float Balkenbreite = 12f;
        /// <summary>
        /// Spacing used to work out how many segments an arc is split into; see the arc cases in
        /// Create(pt1, pt2).
        /// </summary>
        public static float Punktabstand = 25f;
        private PointF[] m_abschlussbalken;
        private PointF[] m_hilfspunktliste;
        private double m_gleislaenge;
        private float m_xMin;
        private float m_yMin;
        private float m_xMax;
        private float m_yMax;
        /// <summary>
        /// Set by the first CalculateMaxMin call that gets points; until then the four bounds hold
        /// no data and GetExtremwerte reports zeros.
        /// </summary>
        private bool m_fInitialized = false;

        /// <summary>
        /// Builds a graphic holding only an end bar centred on (x, y), turned by winkel after it is
        /// divided by Bpl.RHO. With winkel 0, dx is 12 and dy is 0, so the bar runs from (x - 12,
        /// y) to (x + 12, y).
        /// </summary>
        public static BplGleisGrafik Create(float x, float y, double winkel)
        {
            BplGleisGrafik neu = new BplGleisGrafik();
            winkel /= Bpl.RHO;
            float dx = Balkenbreite * (float)Math.Cos(winkel);
            float dy = Balkenbreite * (float)Math.Sin(winkel);
            neu.m_abschlussbalken = new PointF[2];
            neu.m_abschlussbalken[0] = new PointF(x - dx, y + dy);
            neu.m_abschlussbalken[1] = new PointF(x + dx, y - dy);
            neu.CalculateMaxMin(neu.m_abschlussbalken);
            return neu;
        }

        /// <summary>
        /// Builds a graphic from a free list of helper points, copied into a new array so later
        /// changes to the caller's array do not reach it; a null argument leaves both point arrays
        /// null and the bounds uninitialised.
        /// </summary>
        public static BplGleisGrafik Create(params PointF[] pointFs)
        {
            BplGleisGrafik neu = new BplGleisGrafik();
            if (pointFs != null)
            {
                List<PointF> pointFliste = new List<PointF>(pointFs);
                neu.m_hilfspunktliste = pointFliste.ToArray();
                neu.CalculateMaxMin(neu.m_hilfspunktliste);
            }
            return neu;
        }

        /// <summary>
        /// Builds the graphic for the leg from the start point pt1 to pt2, choosing the shape by
        /// pt2.Punktart; the first two values of pt1.Werteliste give the start. Point types the
        /// switch does not handle leave the result null.
        /// </summary>
        public static BplGleisGrafik Create(BplPunktart pt1, BplPunktart pt2)
        {
            BplGleisGrafik bplGleisGrafik = null;
            float x, y;
            x = (float)pt1.Werteliste[0];
            y = (float)pt1.Werteliste[1];
            switch (pt2.Punktart)
            {
                case BplPunktarten.GERADE:
                    // The end point is given absolutely; (x1, y1) is its offset from the start and
                    // gives the length.
                    float x1 = (float)pt2.Werteliste[0] - x;
                    float y1 = (float)pt2.Werteliste[1] - y;
                    // x + x1 and y + y1 equal pt2's own coordinates; the end bar there lies at
                    // angle 0.
                    bplGleisGrafik = Create(x + x1, y + y1, 0d);
                    bplGleisGrafik.m_hilfspunktliste = new PointF[2];
                    bplGleisGrafik.m_hilfspunktliste[0] = new PointF(x, y);
                    bplGleisGrafik.m_hilfspunktliste[1] = new PointF(x + x1, y + y1);
                    // For example, start (10, 0) and end (10, 100) give x1 0, y1 100 and a length
                    // of 100.
                    bplGleisGrafik.m_gleislaenge = Math.Sqrt(x1 * x1 + y1 * y1);
                    bplGleisGrafik.CalculateMaxMin(bplGleisGrafik.m_hilfspunktliste);
                    break;

                case BplPunktarten.RBOGEN:
                    // alpha is the arc angle, treated as degrees by the length formula below, and
                    // r is the radius.
                    double alpha = pt2.Werteliste[0];
                    float r = (float)pt2.Werteliste[1];
                    double rbAlpha = alpha / Bpl.RHO;
                    // End point of a right arc: x moves by r(1 - cos) and y by r sin of the turned
                    // angle, so an alpha of 0 leaves the end on the start.
                    float x2 = x - r * (float)(Math.Cos(rbAlpha) - 1d);
                    float y2 = y + r * (float)Math.Sin(rbAlpha);
                    // The end bar is turned by the same alpha, so it stays across the track at the
                    // arc's end.
                    bplGleisGrafik = Create(x2, y2, alpha);
                    // alpha / pktwinkel works out to (alpha / Bpl.RHO) * r / Punktabstand, so the
                    // segment count grows with both radius and angle; if alpha / Bpl.RHO is 0.5
                    // and r is 100, that is 0.5 * 100 / 25 = 2 segments.
                    double pktwinkel = Punktabstand / r * Bpl.RHO;
                    // A curve shorter than one spacing still gets 1 segment, from start to end.
                    int anzAussen = Math.Max(1, (int)Math.Abs(alpha / pktwinkel));
                    bplGleisGrafik.m_hilfspunktliste = new PointF[anzAussen + 1];
                    bplGleisGrafik.m_hilfspunktliste[0] = new PointF(x, y);
                    // Per-segment angle: the points for i = 1..anzAussen step evenly along the
                    // arc, and the last one lands on the end point computed above.
                    rbAlpha = alpha / anzAussen / Bpl.RHO;
                    for (int i = 1; i <= anzAussen; i++)
                    {
                        double beta = i * rbAlpha;
                        x2 = x - r * (float)(Math.Cos(beta) - 1d);
                        y2 = y + r * (float)Math.Sin(beta);
                        bplGleisGrafik.m_hilfspunktliste[i] = new PointF(x2, y2);
                    }
                    // Arc length r times alpha in radians, from alpha in degrees: alpha 30 and r
                    // 360 give pi * 360 * 30 / 180, about 188.5.
                    bplGleisGrafik.m_gleislaenge = Math.PI * r * alpha / 180d;
                    bplGleisGrafik.CalculateMaxMin(bplGleisGrafik.m_hilfspunktliste);
                    break;

                case BplPunktarten.LBOGEN:
                    // The left arc negates alpha; since cos is even and sin is odd, the formulas
                    // below give the right arc's points mirrored in x, with the same y values.
                    alpha = -pt2.Werteliste[0];
                    r = (float)pt2.Werteliste[1];
                    rbAlpha = alpha / Bpl.RHO;
                    x2 = x + r * (float)(Math.Cos(rbAlpha) - 1d);
                    y2 = y - r * (float)Math.Sin(rbAlpha);
                    // The end bar uses the negated angle, mirroring the right arc's bar.
                    bplGleisGrafik = Create(x2, y2, alpha);
                    pktwinkel = Punktabstand / r * Bpl.RHO;
                    anzAussen = Math.Max(1, (int)Math.Abs(alpha / pktwinkel));
                    bplGleisGrafik.m_hilfspunktliste = new PointF[anzAussen + 1];
                    bplGleisGrafik.m_hilfspunktliste[0] = new PointF(x, y);
                    rbAlpha = alpha / anzAussen / Bpl.RHO;
                    for (int i = 1; i <= anzAussen; i++)
                    {
                        double beta = i * rbAlpha;
                        x2 = x + r * (float)(Math.Cos(beta) - 1d);
                        y2 = y - r * (float)Math.Sin(beta);
                        bplGleisGrafik.m_hilfspunktliste[i] = new PointF(x2, y2);
                    }
                    // The extra minus cancels the negated alpha, so the length equals that of a
                    // right arc with the same angle and radius.
                    bplGleisGrafik.m_gleislaenge = -Math.PI * r * alpha / 180d;
                    bplGleisGrafik.CalculateMaxMin(bplGleisGrafik.m_hilfspunktliste);
                    break;

                case BplPunktarten.RKLOTH:
                    // Werteliste layout as read here: index 0 is the end bar angle, the last two
                    // values are the end point's offset from the start, and pairs of offsets from
                    // index offset onward are helper points.
                    var anzKurvenpunkt = pt2.Werteliste.Length;
                    float endex = x + (float)pt2.Werteliste[anzKurvenpunkt - 2];
                    float endey = y + (float)pt2.Werteliste[anzKurvenpunkt - 1];
                    bplGleisGrafik = Create(endex, endey, pt2.Werteliste[0]);
                    int offset = 3;
                    // An odd count starts the helper pairs at index 3 and uses the fixed length
                    // 27; an even count reads the length from index 3 and starts the pairs at
                    // index 4. For 9 values, offset 3 gives (9 - 3) / 2 = 3 pairs at indices 3..8;
                    // for 10 values, offset 4 gives 3 pairs at 4..9. Either way the last pair is
                    // the end point.
                    if (anzKurvenpunkt % 2 == 0) offset++;
                    int anzHilfspunkt = (anzKurvenpunkt - offset) / 2;
                    bplGleisGrafik.m_hilfspunktliste = new PointF[anzHilfspunkt + 1];
                    bplGleisGrafik.m_hilfspunktliste[0] = new PointF(x, y);
                    for (int i = 0; i < anzHilfspunkt; i++)
                    {
                        endex = x + (float)pt2.Werteliste[2 * i + offset];
                        endey = y + (float)pt2.Werteliste[2 * i + offset + 1];
                        bplGleisGrafik.m_hilfspunktliste[i + 1] = new PointF(endex, endey);
                    }
                    bplGleisGrafik.m_gleislaenge = offset == 3 ? 27d : pt2.Werteliste[3];
                    bplGleisGrafik.CalculateMaxMin(bplGleisGrafik.m_hilfspunktliste);
                    break;

                case BplPunktarten.LKLOTH:
                    anzKurvenpunkt = pt2.Werteliste.Length;
                    // Left curve: the same layout, with the x offsets and the end bar angle
                    // negated, mirroring the right curve in x.
                    endex = x - (float)pt2.Werteliste[anzKurvenpunkt - 2];
                    endey = y + (float)pt2.Werteliste[anzKurvenpunkt - 1];
                    bplGleisGrafik = Create(endex, endey, -pt2.Werteliste[0]);
                    offset = 3;
                    if (anzKurvenpunkt % 2 == 0) offset++;
                    anzHilfspunkt = (anzKurvenpunkt - offset) / 2;
                    bplGleisGrafik.m_hilfspunktliste = new PointF[anzHilfspunkt + 1];
                    bplGleisGrafik.m_hilfspunktliste[0] = new PointF(x, y);
                    for (int i = 0; i < anzHilfspunkt; i++)
                    {
                        endex = x - (float)pt2.Werteliste[2 * i + offset];
                        endey = y + (float)pt2.Werteliste[2 * i + offset + 1];
                        bplGleisGrafik.m_hilfspunktliste[i + 1] = new PointF(endex, endey);
                    }
                    bplGleisGrafik.m_gleislaenge = offset == 3 ? 27d : pt2.Werteliste[3];
                    bplGleisGrafik.CalculateMaxMin(bplGleisGrafik.m_hilfspunktliste);
                    break;

                case BplPunktarten.KREUZG:
                    // Here x1 and y1 are pt2's coordinates relative to the start, and both helper
                    // points stay in that relative frame, without pt1 added back.
                    x1 = (float)pt2.Werteliste[0] - x;
                    y1 = (float)pt2.Werteliste[1] - y;
                    alpha = pt2.Werteliste[2];
                    float a1 = (float)pt2.Werteliste[3];
                    float sx1 = 1f;
                    float sy1 = 1f;
                    rbAlpha = alpha / Bpl.RHO;
                    // The leg runs a distance a1 from (x1, y1) at angle alpha, so the length below
                    // is |a1| up to rounding; for alpha 0 and a1 50, dx1 is 0 and dy1 is 50,
                    // putting the end at (x1, y1 + 50) with length 50.
                    float dx1 = sx1 * a1 * (float)Math.Sin(rbAlpha);
                    float dy1 = sy1 * a1 * (float)Math.Cos(rbAlpha);
                    float x3 = x1 - dx1;
                    float y3 = y1 + dy1;
                    // The end bar is turned by 180 - |alpha|, so right and left crossings get the
                    // same bar angle.
                    bplGleisGrafik = Create(x3, y3, 180d - Math.Abs(alpha));
                    bplGleisGrafik.m_hilfspunktliste = new PointF[2];
                    bplGleisGrafik.m_hilfspunktliste[0] = new PointF(x1, y1);
                    bplGleisGrafik.m_hilfspunktliste[1] = new PointF(x3, y3);
                    bplGleisGrafik.m_gleislaenge = Math.Sqrt(dx1 * dx1 + dy1 * dy1);
                    bplGleisGrafik.CalculateMaxMin(bplGleisGrafik.m_hilfspunktliste);
                    break;
            }
            return bplGleisGrafik;
        }

        public PointF[] Abschlussbalken { get => m_abschlussbalken; }
        public PointF[] Hilfspunktliste { get => m_hilfspunktliste; }
        public double Gleislaenge { get => m_gleislaenge; }

        /// <summary>
        /// Returns the bounding box collected so far, or four zeros when no points were ever added.
        /// </summary>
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

        /// <summary>
        /// Widens the shared bounds with the given points; the first non-empty call seeds them from
        /// points[0] and skips that point in the loop. Because the bounds persist, the two calls
        /// made in each case of Create(pt1, pt2), end bar first and then helper points, yield one
        /// box around both. Null or empty input changes nothing.
        /// </summary>
        private void CalculateMaxMin(PointF[] points)
        {
            if (points == null || points.Length == 0) return;
            int intStart = 0;
            if (!m_fInitialized)
            {
                m_xMin = m_xMax = points[0].X;
                m_yMin = m_yMax = points[0].Y;
                m_fInitialized = true;
                intStart++;
            }
            for (int i = intStart; i < points.Length; i++)
            {
                float x = points[i].X;
                float y = points[i].Y;
                m_xMin = Math.Min(x, m_xMin);
                m_yMin = Math.Min(y, m_yMin);
                m_xMax = Math.Max(x, m_xMax);
                m_yMax = Math.Max(y, m_yMax);
            }
        }
    }
}
