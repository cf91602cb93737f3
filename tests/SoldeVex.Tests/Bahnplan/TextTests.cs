/*
 * Round-trips measurements and labels through their XML form with the same Write helper as
 * ModelTests, and checks that measuring points snap to nearby indexed points. The name and text
 * contain ampersands, angle brackets, quotes and a line break, which must come back unchanged.
 */
using System.Collections;
using System.IO;
using System.Linq;
using System.Xml;
using SoldeVex.Bahnplan;
using Xunit;
using XmlWriter = SoldeVex.Utilities.XmlWriter;

namespace SoldeVex.Tests
{
  public class TextTests
  {
    /// <summary>
    /// Writes through the item's own Serialize and returns the element it wrote.
    /// </summary>
    private static XmlNode Write(System.Action<XmlWriter> serialize)
    {
      var sw = new StringWriter();
      serialize(new XmlWriter(sw));
      var doc = new XmlDocument();
      doc.LoadXml(sw.ToString());
      return doc.DocumentElement;
    }

    [Fact]
    public void MeasurementSurvivesWriteAndRead()
    {
      // Visible is set to false so the test shows the flag is stored.
      var messung = new BplMessung(null, "Bahnsteig & Gleis 2") { Visible = false };
      messung.AddPoint(new BplMesspunkt(messung, new Koordinaten(1.2345, -0.5, 0.1)));
      messung.AddPoint(new BplMesspunkt(messung, new Koordinaten(4.2345, 3.5, 0)));

      // Both arguments are null; the name must come from the XML.
      var gelesen = new BplMessung(null, null);
      gelesen.Deserialize(Write(messung.Serialize));

      Assert.Equal("Bahnsteig & Gleis 2", gelesen.Name);
      Assert.False(gelesen.Visible);
      Assert.Equal(new[] { 1.2345, 4.2345 }, gelesen.Points.Select(p => p.X));
      Assert.Equal(new[] { -0.5, 3.5 }, gelesen.Points.Select(p => p.Y));
      Assert.Equal(0.1, gelesen.Points[0].H);
      Assert.All(gelesen.Points, p => Assert.Same(gelesen, p.BplMessung));
    }

    [Fact]
    public void LabelSurvivesWriteAndRead()
    {
      var beschriftung = new BplBeschriftung(12.5, -3.25) { Text = "Bahnhof <Nord> & \"Süd\"\nGleis 1-3" };

      // The starting position differs from the stored one, which proves Deserialize overwrites it.
      var gelesen = new BplBeschriftung(100.2, 100.2);
      gelesen.Deserialize(Write(beschriftung.Serialize));

      Assert.Equal(12.5, gelesen.X);
      Assert.Equal(-3.25, gelesen.Y);
      Assert.Equal("Bahnhof <Nord> & \"Süd\"\nGleis 1-3", gelesen.Text);
    }

    [Fact]
    public void MeasuringPointSnapsOnlyOntoNearTrackOrObjectPoints()
    {
      var objektpunkt = new BplObjekt(null).AddPoint(1.0, 1.0, 0.2);
      var beschriftung = new BplBeschriftung(2.0, 1.0);
      // The index holds one object point at (1,1) and one label at (2,1).
      var index = new BplGrafischerIndex(new ArrayList { objektpunkt, beschriftung }, 0.2, 10, 2);
      index.NewIndex(0, 0, 3, 3);
      var messung = new BplMessung(index, "M");

      // This point is 0.005 from (1,1), since the square root of 0.004² plus 0.003² is 0.005, so
      // it snaps there and takes the object point's height 0.2.
      messung.AddPoint(new BplMesspunkt(messung, new Koordinaten(1.004, 0.997, 0)));
      // This point lies near the label only and keeps its own coordinates, so labels are not snap
      // targets.
      messung.AddPoint(new BplMesspunkt(messung, new Koordinaten(2.004, 1.0, 0)));
      // This point is 0.02 from the object point and stays where it was put.
      messung.AddPoint(new BplMesspunkt(messung, new Koordinaten(1.02, 1.0, 0)));

      BplMesspunkt[] punkte = messung.Points;
      Assert.Equal(new[] { 1.0, 1.0, 0.2 }, new[] { punkte[0].X, punkte[0].Y, punkte[0].H });
      Assert.Equal(2.004, punkte[1].X);
      Assert.Equal(1.02, punkte[2].X);
    }
  }
}
