using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVex.Bahnplan
{
  /// <summary>
  /// Spatial index over all points of the plan (track points, centroids, text centres, object
  /// points, labels, markers). The box given to NewIndex is one cell; a cell holding more than
  /// maxProZelle points is divided into teilung x teilung cells, as long as the new cells are not
  /// smaller than minZellengroesse (metres). Points outside the box go into the nearest edge
  /// cell, and searches are clamped the same way, so they are still found.
  /// </summary>
  public class BplGrafischerIndex
  {
    /// <summary>
    /// A cell of the index. ItemList holds the points of a leaf; it is null once the cell is
    /// divided.
    /// </summary>
    public class Cell
    {
      public double XMin, YMin, XMax, YMax;
      public ArrayList ItemList = new ArrayList();
      internal Cell[] Teilzellen;

      internal Cell(double xMin, double yMin, double xMax, double yMax)
      {
        XMin = xMin;
        YMin = yMin;
        XMax = xMax;
        YMax = yMax;
      }
    }

    private readonly List<BplPunkt> m_punkte = new List<BplPunkt>();
    private readonly Dictionary<BplPunkt, Cell> m_zelleVonPunkt = new Dictionary<BplPunkt, Cell>();
    private readonly double m_minZellengroesse;
    private readonly int m_maxProZelle;
    private readonly int m_teilung;
    private Cell m_wurzel;

    public BplGrafischerIndex(ArrayList items, double minZellengroesse, int maxProZelle, int teilung)
    {
      foreach (BplPunkt bplPunkt in items)
        if (bplPunkt != null)
          m_punkte.Add(bplPunkt);
      m_minZellengroesse = minZellengroesse;
      m_maxProZelle = maxProZelle;
      m_teilung = teilung;
      m_wurzel = new Cell(0, 0, 0, 0);
    }

    /// <summary>
    /// Builds the index over the given box from the points given to the constructor.
    /// </summary>
    public void NewIndex(double xMin, double yMin, double xMax, double yMax)
    {
      m_wurzel = new Cell(xMin, yMin, xMax, yMax);
      m_zelleVonPunkt.Clear();
      foreach (BplPunkt bplPunkt in m_punkte)
        Einordnen(bplPunkt);
    }

    public void AddGleis(BplGleis bplGleis)
    {
      foreach (BplGleispunkt bplGleispunkt in bplGleis.BplGleispunkte)
        AddPunkt(bplGleispunkt);
      AddPunkt(bplGleis.BplGleisschwerpunkt);
      AddPunkt(bplGleis.BplTextmittelpunkt);
    }

    public void AddPunkt(BplPunkt bplPunkt)
    {
      if (bplPunkt == null)
        return;
      m_punkte.Add(bplPunkt);
      Einordnen(bplPunkt);
    }

    /// <summary>
    /// Removes every point of the track, also points the track has replaced since it was added.
    /// </summary>
    public void Delete(BplGleis bplGleis)
    {
      foreach (BplPunkt bplPunkt in m_punkte.Where(p => GleisVon(p) == bplGleis).ToList())
        Entfernen(bplPunkt);
    }

    /// <summary>
    /// Re-indexes the track after its points were recalculated.
    /// </summary>
    public void Update(BplGleis bplGleis)
    {
      Delete(bplGleis);
      AddGleis(bplGleis);
    }

    /// <summary>
    /// The text centre replaces the one of its track (it may be the same object, moved).
    /// </summary>
    public void UpdateTextmittelpunkt(BplTextmittelpunkt bplTextmittelpunkt)
    {
      foreach (BplPunkt bplPunkt in m_punkte.Where(p => p == bplTextmittelpunkt ||
        (p is BplTextmittelpunkt t && t.BplGleis == bplTextmittelpunkt.BplGleis)).ToList())
        Entfernen(bplPunkt);
      AddPunkt(bplTextmittelpunkt);
    }

    /// <summary>
    /// All points within the radius. The Tag of each point found is set to its distance.
    /// </summary>
    public ArrayList FindBplBaseItems(double x, double y, double radius)
    {
      ArrayList list = new ArrayList();
      foreach (KeyValuePair<BplPunkt, double> treffer in Suche(x, y, radius))
      {
        treffer.Key.Tag = treffer.Value;
        list.Add(treffer.Key);
      }
      return list;
    }

    /// <summary>
    /// The leaf cells that overlap the box.
    /// </summary>
    public Cell[] FindCells(double xMin, double yMin, double xMax, double yMax)
    {
      List<Cell> zellen = new List<Cell>();
      SammleZellen(m_wurzel, Math.Max(xMin, m_wurzel.XMin), Math.Max(yMin, m_wurzel.YMin),
        Math.Min(xMax, m_wurzel.XMax), Math.Min(yMax, m_wurzel.YMax), zellen);
      return zellen.ToArray();
    }

    public BplPunkt[] SucheNaechstenPunkt(double x, double y, double radius)
    {
      return SucheNaechstenPunkt(x, y, radius, null);
    }

    /// <summary>
    /// All points within the radius, the nearest first, without the points of the excluded
    /// track; null when there are none.
    /// </summary>
    public BplPunkt[] SucheNaechstenPunkt(double x, double y, double radius, BplGleis bplGleisAusgenommen)
    {
      BplPunkt[] punkte = Suche(x, y, radius)
        .Where(t => bplGleisAusgenommen == null || GleisVon(t.Key) != bplGleisAusgenommen)
        .OrderBy(t => t.Value).Select(t => t.Key).ToArray();
      return punkte.Length == 0 ? null : punkte;
    }

    /// <summary>
    /// Points of other tracks within the distance that lie ahead of the track end, in the
    /// direction its tangent leaves the track; null when there are none.
    /// </summary>
    public BplPunkt[] SucheNaechstenPunktEntlangTangente(double x, double y, double distance, BplGleispunkt bplGleispunkt)
    {
      // As in BplGleis.Draw: the direction angle runs clockwise from north, and at point 0 the
      // tangent is reversed so it points away from the piece.
      double alpha = bplGleispunkt.Richtungswinkel / Bpl.RHO;
      if (bplGleispunkt.Punktnummer == 0)
        alpha += Math.PI;
      double dx = Math.Sin(alpha);
      double dy = Math.Cos(alpha);
      BplPunkt[] punkte = Suche(x, y, distance)
        .Where(t => (t.Key is BplGleispunkt || t.Key is BplGleisschwerpunkt)
          && GleisVon(t.Key) != bplGleispunkt.BplGleis
          && (t.Key.X - x) * dx + (t.Key.Y - y) * dy > 0.0)
        .OrderBy(t => t.Value).Select(t => t.Key).ToArray();
      return punkte.Length == 0 ? null : punkte;
    }

    private static BplGleis GleisVon(BplPunkt bplPunkt)
    {
      if (bplPunkt is BplGleispunkt gleispunkt)
        return gleispunkt.BplGleis;
      if (bplPunkt is BplGleisschwerpunkt schwerpunkt)
        return schwerpunkt.BplGleis;
      if (bplPunkt is BplTextmittelpunkt textmittelpunkt)
        return textmittelpunkt.BplGleis;
      return null;
    }

    private List<KeyValuePair<BplPunkt, double>> Suche(double x, double y, double radius)
    {
      List<Cell> zellen = new List<Cell>();
      // The box is clamped into the index, like the points outside it.
      SammleZellen(m_wurzel,
        Klemmen(x - radius, m_wurzel.XMin, m_wurzel.XMax), Klemmen(y - radius, m_wurzel.YMin, m_wurzel.YMax),
        Klemmen(x + radius, m_wurzel.XMin, m_wurzel.XMax), Klemmen(y + radius, m_wurzel.YMin, m_wurzel.YMax), zellen);
      List<KeyValuePair<BplPunkt, double>> treffer = new List<KeyValuePair<BplPunkt, double>>();
      foreach (Cell zelle in zellen)
        foreach (BplPunkt bplPunkt in zelle.ItemList)
        {
          double d = Math.Sqrt((bplPunkt.X - x) * (bplPunkt.X - x) + (bplPunkt.Y - y) * (bplPunkt.Y - y));
          if (d <= radius)
            treffer.Add(new KeyValuePair<BplPunkt, double>(bplPunkt, d));
        }
      return treffer;
    }

    private static void SammleZellen(Cell zelle, double xMin, double yMin, double xMax, double yMax, List<Cell> zellen)
    {
      if (zelle.XMax < xMin || zelle.XMin > xMax || zelle.YMax < yMin || zelle.YMin > yMax)
        return;
      if (zelle.Teilzellen == null)
        zellen.Add(zelle);
      else
        foreach (Cell teilzelle in zelle.Teilzellen)
          SammleZellen(teilzelle, xMin, yMin, xMax, yMax, zellen);
    }

    private void Einordnen(BplPunkt bplPunkt)
    {
      Cell zelle = m_wurzel;
      double x = Klemmen(bplPunkt.X, m_wurzel.XMin, m_wurzel.XMax);
      double y = Klemmen(bplPunkt.Y, m_wurzel.YMin, m_wurzel.YMax);
      while (zelle.Teilzellen != null)
      {
        int i = (int)Klemmen((x - zelle.XMin) * m_teilung / (zelle.XMax - zelle.XMin), 0, m_teilung - 1);
        int j = (int)Klemmen((y - zelle.YMin) * m_teilung / (zelle.YMax - zelle.YMin), 0, m_teilung - 1);
        zelle = zelle.Teilzellen[j * m_teilung + i];
      }
      zelle.ItemList.Add(bplPunkt);
      m_zelleVonPunkt[bplPunkt] = zelle;
      if (zelle.ItemList.Count > m_maxProZelle &&
          Math.Max(zelle.XMax - zelle.XMin, zelle.YMax - zelle.YMin) / m_teilung >= m_minZellengroesse)
        Teilen(zelle);
    }

    private void Teilen(Cell zelle)
    {
      double w = (zelle.XMax - zelle.XMin) / m_teilung;
      double h = (zelle.YMax - zelle.YMin) / m_teilung;
      zelle.Teilzellen = new Cell[m_teilung * m_teilung];
      for (int j = 0; j < m_teilung; j++)
        for (int i = 0; i < m_teilung; i++)
          zelle.Teilzellen[j * m_teilung + i] = new Cell(zelle.XMin + i * w, zelle.YMin + j * h,
            zelle.XMin + (i + 1) * w, zelle.YMin + (j + 1) * h);
      ArrayList punkte = zelle.ItemList;
      zelle.ItemList = null;
      foreach (BplPunkt bplPunkt in punkte)
        Einordnen(bplPunkt);
    }

    private void Entfernen(BplPunkt bplPunkt)
    {
      m_punkte.Remove(bplPunkt);
      if (m_zelleVonPunkt.TryGetValue(bplPunkt, out Cell zelle))
      {
        zelle.ItemList.Remove(bplPunkt);
        m_zelleVonPunkt.Remove(bplPunkt);
      }
    }

    private static double Klemmen(double wert, double min, double max)
    {
      return Math.Max(min, Math.Min(max, wert));
    }
  }
}
