/*
 * Builds a drawable coordinate record for a whole plan object or for one of its parts. Each point
 * is wrapped with two polar values measured from an optional start coordinate. Both public
 * constructors copy the name and kind, place the label point if one exists, and then hand their
 * parts to BerechneObjektkoordinaten. That method fills the per-part point lists, the bounding-box
 * centre and size, and the azimuth toward the end coordinate.
 */
using System;
using System.Collections.Generic;

namespace SoldeVex.Bahnplan
{

  public class BplObjektkoordinaten
  {
    public string Objektname;
    public BplObjektart Objektart;
    public Hybridkoordinaten Textposition;
    public List<List<Hybridkoordinaten>> Koordinatenliste;
    public Koordinaten KoordVon;
    public Koordinaten KoordNach;
    public Koordinaten KoordinatenCenter;
    // ReSharper disable once IdentifierTypo
    public double Width, Height, Azimut;
    public object Tag;

    /// <summary>
    /// Passes null for both end coordinates, so every polar pair stays (0, 0) and Azimut stays 0.
    /// </summary>
    public BplObjektkoordinaten(BplObjekt bplObjekt) : this(bplObjekt, null, null)
    {

    }

    public BplObjektkoordinaten(BplObjekt bplObjekt, Koordinaten koordVon, Koordinaten koordNach)
    {
      Objektname = bplObjekt.Objektname.Text;
      Objektart = bplObjekt.Objektart;
      if (bplObjekt.Objektname.Objektpunkt != null)
      {
        var x = bplObjekt.Objektname.Objektpunkt.X;
        var y = bplObjekt.Objektname.Objektpunkt.Y;
        Koordinaten koord = new Koordinaten(x, y);
        double r = 0, e = 0;
        // With a null koordVon the call is skipped, so r and e keep their initial 0.
        koordVon?.RichtungswinkelUndEntfernung(koord, out r, out e);
        Textposition = new Hybridkoordinaten(koord, r, e);
      }
      BerechneObjektkoordinaten(bplObjekt.Objektteile.ToArray(), koordVon, koordNach);
    }

    public BplObjektkoordinaten(BplObjekt.Objektteil bplObjektteil, Koordinaten koordVon, Koordinaten koordNach)
    {
      Objektname = bplObjektteil.Objektteilname.Text;
      Objektart = bplObjektteil.Objektteilart;
      if (bplObjektteil.Objektteilname.Objektpunkt != null)
      {
        var x = bplObjektteil.Objektteilname.Objektpunkt.X;
        var y = bplObjektteil.Objektteilname.Objektpunkt.Y;
        Koordinaten koord = new Koordinaten(x, y);
        double r = 0, e = 0;
        koordVon?.RichtungswinkelUndEntfernung(koord, out r, out e);
        Textposition = new Hybridkoordinaten(koord, r, e);
      }
      // Wraps the single part in an array so it takes the same path as a whole object.
      BerechneObjektkoordinaten(new[] { bplObjektteil }, koordVon, koordNach);
    }

    /// <summary>
    /// Each inner list holds one part's points followed by exactly one extra slot for that part's
    /// name point. The bounding box uses only the regular points, never the name points.
    /// </summary>
    private void BerechneObjektkoordinaten(BplObjekt.Objektteil[] objektteile, Koordinaten koordVon, Koordinaten koordNach)
    {
      int i = 0;
      double xMin = 0;
      double yMin = 0, xMax = 0, yMax = 0;
      Koordinatenliste = new List<List<Hybridkoordinaten>>();
      foreach (BplObjekt.Objektteil objektteil in objektteile)
      {
        List<Hybridkoordinaten> koordinaten = new List<Hybridkoordinaten>();
        Koordinatenliste.Add(koordinaten);
        foreach (BplObjektpunkt objektpunkt in objektteil.Objektpunkte)
        {
          var x = objektpunkt.X;
          var y = objektpunkt.Y;
          Koordinaten koord = new Koordinaten(x, y);
          double r = 0, e = 0;
          koordVon?.RichtungswinkelUndEntfernung(koord, out r, out e);
          koordinaten.Add(new Hybridkoordinaten(koord, r, e));
          // i counts across all parts, so only the very first point of the whole object seeds the
          // bounds. With no points at all, the centre is (0, 0) and Width and Height are 0.
          if (i++ == 0)
          {
            xMin = xMax = x;
            yMin = yMax = y;
          }
          else
          {
            xMin = System.Math.Min(xMin, x);
            xMax = System.Math.Max(xMax, x);
            yMin = System.Math.Min(yMin, y);
            yMax = System.Math.Max(yMax, y);
          }
        }

        if (objektteil.Objektteilname.Objektpunkt != null)
        {
          Koordinaten namenskoordinaten = objektteil.Objektteilname.Objektpunkt.Koordinaten;
          double r = 0, e = 0;
          koordVon?.RichtungswinkelUndEntfernung(namenskoordinaten, out r, out e);
          koordinaten.Add(new Hybridkoordinaten(namenskoordinaten, r, e));
        }
        else koordinaten.Add(null);
      }

      KoordVon = koordVon;
      KoordNach = koordNach;
      // For points (2,5) and (6,1), the centre is (4,3), Width is 4 and Height is 4.
      KoordinatenCenter = new Koordinaten((xMin + xMax) / 2, (yMin + yMax) / 2);
      Width = xMax - xMin;
      Height = yMax - yMin;
      // koordVon is dereferenced here, so koordVon must be non-null whenever koordNach is given.
      // Without koordNach, Azimut keeps 0.
      if (koordNach!=null) Azimut = koordVon.Azimut(koordNach) * Bpl.RHO;
    }
  }
}
