/*
 * Round-trips plan items through their XML form. Each test builds a track or object, writes it
 * with its own Serialize via Write, and feeds the root element of the resulting document to
 * Deserialize on a fresh instance, then compares the two. The track test first appends its group
 * to the static Bahnplan.Gleisgruppen, because the track read back must come with that very type
 * instance. The object tests cover several object parts, point heights, selection and point
 * connections.
 */
using System.IO;
using System.Linq;
using System.Xml;
using SoldeVex.Bahnplan;
using Xunit;
using XmlWriter = SoldeVex.Utilities.XmlWriter;

namespace SoldeVex.Tests
{
  public class ModelTests
  {
    /// <summary>
    /// Writes through the item's own Serialize and returns the element it wrote.
    /// </summary>
    private static XmlNode Write(System.Action<XmlWriter> serialize)
    {
      var sw = new StringWriter();
      serialize(new XmlWriter(sw));
      var doc = new XmlDocument();
      // LoadXml needs exactly one root element, so Serialize must write a single element.
      doc.LoadXml(sw.ToString());
      return doc.DocumentElement;
    }

    [Fact]
    public void TrackSurvivesWriteAndRead()
    {
      var gruppe = new BplGleisgruppe(null, "Test", "Model", 5, "Test", "Testgleise");
      var typ = BplGleisTyp.Create(gruppe, "<Gleis Nummer=\"T9611\"><Punkt Typ=\"ANFANG\">0, 0</Punkt>" +
        "<Punkt Typ=\"GERADE\">0, 188.3</Punkt><Punkt Typ=\"LBOGEN\">24.3, 437.5</Punkt></Gleis>");
      // The type is made with the group before the group's type list exists, so the list is set
      // afterwards.
      gruppe.BplGleisTypen = new[] { typ };
      // The list is appended to rather than replaced, which keeps any catalogue already loaded by
      // other tests.
      Bahnplan.Bahnplan.Gleisgruppen = Bahnplan.Bahnplan.Gleisgruppen.Concat(new[] { gruppe }).ToArray();
      var gleis = new BplGleis(null, typ, new BplPunkt(1.5, 2.25, 0.1), 0) { Selected = true };

      var gelesen = new BplGleis(null);
      gelesen.Deserialize(Write(gleis.Serialize));

      // The type read back is the same instance, not a copy.
      Assert.Same(typ, gelesen.BplGleisTyp);
      Assert.True(gelesen.Selected);
      // Markiert is expected to come back false.
      Assert.False(gelesen.Markiert);
      // The three points follow the type's three Punkt entries: start, straight and left curve.
      Assert.Equal(3, gelesen.BplGleispunkte.Length);
      for (int i = 0; i < 3; i++)
      {
        BplGleispunkt a = gleis.BplGleispunkte[i], b = gelesen.BplGleispunkte[i];
        Assert.Same(gelesen, b.BplGleis);
        Assert.Equal(i, b.Punktnummer);
        // Values pass through text, so positions are compared to five decimals, heights to three
        // and direction angles to six.
        Assert.Equal(a.X, b.X, 5);
        Assert.Equal(a.Y, b.Y, 5);
        Assert.Equal(a.H, b.H, 3);
        Assert.Equal(a.Richtungswinkel, b.Richtungswinkel, 6);
      }
      Assert.Equal(gleis.BplGleisschwerpunkt.X, gelesen.BplGleisschwerpunkt.X, 5);
      Assert.Equal(gleis.BplTextmittelpunkt.Y, gelesen.BplTextmittelpunkt.Y, 5);
    }

    [Fact]
    public void ObjectWithPartSurvivesWriteAndRead()
    {
      var objekt = new BplObjekt(null) { Objektart = BplObjektart.Hauswand };
      objekt.Objektname.Text = "Haus";
      objekt.AddPoint(0, 0, 0);
      objekt.AddPoint(2, 0, 0.5);
      // NeuesObjektteil starts a second part, and the Radius and AddPoint that follow apply to
      // that part, as the asserts on part 1 show.
      objekt.NeuesObjektteil().Objektteilname.Text = "Mast.01";
      objekt.Radius = 0.25;
      objekt.AddPoint(1, 1, 0).Selected = true;
      // Text positions are worked out before writing, so the name position of part 1 can be
      // compared after reading.
      objekt.ErmittleTextpositionen();

      var gelesen = new BplObjekt(null);
      gelesen.Deserialize(Write(objekt.Serialize));

      Assert.Equal("Haus", gelesen.Objektname.Text);
      Assert.Equal(BplObjektart.Hauswand, gelesen.Objektart);
      // Only a point was selected, and the object read back reports itself as selected.
      Assert.True(gelesen.Selected);
      Assert.Equal(2, gelesen.Objektteile.Count);
      Assert.Equal(new[] { 0d, 2d }, gelesen.Objektteile[0].Objektpunkte.Select(p => p.X));
      Assert.Equal(0.5, gelesen.Objektteile[0].Objektpunkte[1].H);
      BplObjekt.Objektteil teil = gelesen.Objektteile[1];
      Assert.Equal("Mast.01", teil.Objektteilname.Text);
      Assert.Equal(0.25, teil.Radius);
      // Each point read back refers to the part that holds it.
      Assert.Same(teil, teil.Objektpunkte[0].BplObjektteil);
      Assert.True(teil.Objektpunkte[0].Selected);
      Assert.Equal(objekt.Objektteile[1].Objektteilname.Objektpunkt.X, teil.Objektteilname.Objektpunkt.X, 3);
    }

    [Fact]
    public void ConnectionOfAnObjectPointSurvivesWriteAndRead()
    {
      var objekt = new BplObjekt(null);
      objekt.AddPoint(0, 0, 0);
      // The connection values alternate name and value and mix string, double and int.
      objekt.AddPoint(1, 1, 0, new BplVerbindung(BplVerbindungstyp.Kreisbogen, new object[] { "alpha", 45.5, "num", 3 }));

      var gelesen = new BplObjekt(null);
      gelesen.Deserialize(Write(objekt.Serialize));

      // A point without a connection reads back with null.
      Assert.Null(gelesen.Objektteile[0].Objektpunkte[0].BplVerbindung);
      BplVerbindung verbindung = gelesen.Objektteile[0].Objektpunkte[1].BplVerbindung;
      Assert.NotNull(verbindung);
      Assert.Equal(BplVerbindungstyp.Kreisbogen, verbindung.BplVerbindungstyp);
      // Equal on object arrays compares element types too, so 45.5 must come back as a double and
      // 3 as an int.
      Assert.Equal(new object[] { "alpha", 45.5, "num", 3 }, verbindung.Values);
    }
  }
}
