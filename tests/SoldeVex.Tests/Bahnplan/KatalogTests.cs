/*
 * Checks loading of the shipped track catalogue and the parsing of track types from their XML
 * definitions. Laden reads the catalogue through the same configuration path as the program, and
 * loading also fills the static Bahnplan.Gleisgruppen, so tests that look types up by number call
 * it first. Further tests cover what happens to an unknown addition when a saved track is read
 * back, the rejection of malformed point entries, and the Endpunkt flag.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Xml;
using SoldeVex.Bahnplan;
using SoldeVex.Windows.Utilities;
using Xunit;
using BahnplanKatalog = SoldeVex.Bahnplan.Bahnplan;

namespace SoldeVex.Tests
{
  public class KatalogTests
  {
    // As the program does it: the configuration path (here its last fallback, the folder of the 001 assembly).
    private static BplGleisgruppe[] Laden()
    {
      return BahnplanKatalog.LoadGleisgruppen(BplOptionen.GetBahnplanConfigPath(new RegistryEntry("SoldeVex.Tests.Katalog")));
    }

    [Fact]
    public void ShippedCatalogueGivesTheThreeTabsWithTheirTypes()
    {
      BplGleisgruppe[] gruppen = Laden();
      Assert.Equal(new[] { "Märklin.M", "Märklin.C", "Märklin.K" }, gruppen.Select(g => g.Gleisgruppenname));
      Assert.Equal(new[] { "5106,5100", "24188,24130,24611", "2200,2210" },
        gruppen.Select(g => string.Join(",", g.BplGleisTypen.Select(t => t.Nummer))));
      // Loading stores the very array it returns as the static group list.
      Assert.Same(gruppen, BahnplanKatalog.Gleisgruppen);
      BplGleisTyp weiche = BahnplanKatalog.GetGleistyp("24611", null);
      Assert.Equal(new[] { BplPunktarten.ANFANG, BplPunktarten.GERADE, BplPunktarten.LBOGEN }, weiche.BplPunktarten.Select(p => p.Punktart).ToArray());
      // The expected length is the straight 188.3 plus the arc length π·437.5·24.3/180, about
      // 185.55, so about 373.85 in total.
      Assert.Equal(188.3 + Math.PI * 437.5 * 24.3 / 180, weiche.GetGleisgesamtlaenge(), 3);
      Assert.NotNull(BahnplanKatalog.GetGleistyp("24188", null).BplBildTyp.Image);

      // A type of one's own with its start off the origin and curves shorter than one point spacing: every
      // branch line ends in the middle of its end bar, the straight one at its given point.
      BplGleisTyp dreiweg = BplGleisTyp.Create(null, "<Gleis Nummer='1'><Punkt Typ='ANFANG'>10, 20</Punkt>" +
        "<Punkt Typ='GERADE'>10, 200</Punkt><Punkt Typ='RBOGEN'>3, 360</Punkt><Punkt Typ='LBOGEN'>3, 360</Punkt></Gleis>");
      // Branch 1 is the straight one, and its helper points end exactly at its given point
      // (10,200).
      Assert.Equal(new PointF(10, 200), dreiweg.GetHilfspunktliste(1).Last());
      // Branches 1 to 3 are the straight branch and the two curves.
      for (int i = 1; i < 4; i++)
      {
        PointF[] balken = dreiweg.GetAbschlussbalken(i);
        PointF ende = dreiweg.GetHilfspunktliste(i).Last();
        // The end of each branch's helper points must sit at the midpoint of its end bar, to three
        // decimals.
        Assert.Equal((balken[0].X + balken[1].X) / 2, ende.X, 3);
        Assert.Equal((balken[0].Y + balken[1].Y) / 2, ende.Y, 3);
      }
    }

    [Fact]
    public void UnknownZusatzFallsBackToTheCNumberOnly()
    {
      Laden();
      // A direct lookup with the unknown addition "X" finds nothing. Reading a saved 24188 track
      // with it still yields the plain 24188 type, while a 5106 track with it throws, and the
      // message names both number and addition.
      Assert.Null(BahnplanKatalog.GetGleistyp("24188", "X"));
      Assert.Equal("24188", Deserialisiert("24188", "X").BplGleisTyp.Nummer);
      Assert.Contains("\"5106\" und Zusatz \"X\"", Assert.Throws<Exception>(() => Deserialisiert("5106", "X")).Message);
    }

    private static BplGleis Deserialisiert(string typ, string zusatz)
    {
      XmlDocument document = new XmlDocument();
      // A minimal saved track: its two points lie 0.18 apart along y, and the type and addition
      // are pasted into the attributes.
      document.LoadXml("<Gleis typ='" + typ + "' zusatz='" + zusatz + "' selected='0'><Gleisschwerpunkt x='0' y='0' h='0'/>" +
        "<Gleispunkt punktnummer='0'><Koordinaten x='0' y='0' h='0' t='0'/></Gleispunkt>" +
        "<Gleispunkt punktnummer='1'><Koordinaten x='0' y='0.18' h='0' t='0'/></Gleispunkt></Gleis>");
      // The cast picks the constructor overload that takes an undo manager.
      BplGleis bplGleis = new BplGleis((BplUndoManager)null);
      bplGleis.Deserialize(document.DocumentElement);
      return bplGleis;
    }

    /// <summary>
    /// Each case breaks the definition of the second point; the thrown message must quote that
    /// entry.
    /// </summary>
    [Theory]
    [InlineData("<Punkt Typ='BOGEN'>30, 360</Punkt>")]
    [InlineData("<Punkt Typ='RBOGEN'>30; 360</Punkt>")]
    [InlineData("<Punkt Typ='RBOGEN'>30</Punkt>")]
    [InlineData("<Punkt Typ='KREUZG'>0, 100, 22.5</Punkt>")]
    [InlineData("<Punkt Typ='GERADE Ende'>0, 180</Punkt>")]
    [InlineData("<Punkt>0, 180</Punkt>")]
    public void MalformedPointRejectsTheType(string punkt)
    {
      Exception e = Assert.Throws<Exception>(() =>
        BplGleisTyp.Create(null, "<Gleis Nummer='1'><Punkt Typ='ANFANG'>0, 0</Punkt>" + punkt + "</Gleis>"));
      // The message is expected to show the entry with double quotes, so the single quotes of the
      // input are swapped before comparing.
      Assert.Contains(punkt.Replace('\'', '"'), e.Message);
    }

    [Fact]
    public void EndpunktMarksAPointWithoutConnection()
    {
      // The Endpunkt word after the point type turns KeinEndpunkt off; without it KeinEndpunkt is
      // true.
      Assert.False(BplPunktart.Create("0, 180", "GERADE Endpunkt").KeinEndpunkt);
      Assert.True(BplPunktart.Create("0, 180", "GERADE").KeinEndpunkt);
    }
  }
}
