using System;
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
      Assert.Same(gruppen, BahnplanKatalog.Gleisgruppen);
      BplGleisTyp weiche = BahnplanKatalog.GetGleistyp("24611", null);
      Assert.Equal(new[] { BplPunktarten.ANFANG, BplPunktarten.GERADE, BplPunktarten.LBOGEN }, weiche.BplPunktarten.Select(p => p.Punktart).ToArray());
      Assert.Equal(188.3 + Math.PI * 437.5 * 24.3 / 180, weiche.GetGleisgesamtlaenge(), 3);
      Assert.NotNull(BahnplanKatalog.GetGleistyp("24188", null).BplBildTyp.Image);
    }

    [Fact]
    public void UnknownZusatzFallsBackToTheCNumberOnly()
    {
      Laden();
      Assert.Null(BahnplanKatalog.GetGleistyp("24188", "X"));
      Assert.Equal("24188", Deserialisiert("24188", "X").BplGleisTyp.Nummer);
      Assert.Contains("\"5106\" und Zusatz \"X\"", Assert.Throws<Exception>(() => Deserialisiert("5106", "X")).Message);
    }

    private static BplGleis Deserialisiert(string typ, string zusatz)
    {
      XmlDocument document = new XmlDocument();
      document.LoadXml("<Gleis typ='" + typ + "' zusatz='" + zusatz + "' selected='0'><Gleisschwerpunkt x='0' y='0' h='0'/>" +
        "<Gleispunkt punktnummer='0'><Koordinaten x='0' y='0' h='0' t='0'/></Gleispunkt>" +
        "<Gleispunkt punktnummer='1'><Koordinaten x='0' y='0.18' h='0' t='0'/></Gleispunkt></Gleis>");
      BplGleis bplGleis = new BplGleis((BplUndoManager)null);
      bplGleis.Deserialize(document.DocumentElement);
      return bplGleis;
    }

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
      Assert.Contains(punkt.Replace('\'', '"'), e.Message);
    }

    [Fact]
    public void EndpunktMarksAPointWithoutConnection()
    {
      Assert.False(BplPunktart.Create("0, 180", "GERADE Endpunkt").KeinEndpunkt);
      Assert.True(BplPunktart.Create("0, 180", "GERADE").KeinEndpunkt);
    }
  }
}
