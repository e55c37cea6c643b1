/*
 * Round-trips GIS feature collections through the shapefile exporter and importer, and turns an
 * exported shapefile into KML. TwoZones builds zone 1 as an outer ring with a hole and zone 2 as a
 * square sharing its eastern edge. The first tests check that rings, coordinates and ZoneID
 * attributes come back and that a diagonal edge gains no vertex from a neighbour's corner. The
 * last checks that the KML holds a placemark and a style per zone. Each test works in its own
 * temporary folder, which Dispose deletes.
 */
using System.Xml.Linq;
using CropRecordsPCL;
using JalmeDor.Core.GIS.Features;
using JalmeDor.Core.GIS.KML;
using JalmeDor.Core.GIS.NTS;
using NetTopologySuite.Features;
using SkiaSharp;

namespace JalmeDor.Tests.GIS;

public class ShapefileAndKmlTests : IDisposable
{
    /// <summary>
    /// KML 2.2 elements live in this namespace, so every element lookup below must be qualified
    /// with it.
    /// </summary>
    private static readonly XNamespace Kml = "http://www.opengis.net/kml/2.2";
    private readonly string folder = Directory.CreateTempSubdirectory("gis").FullName;

    public void Dispose() => Directory.Delete(folder, true);

    /// <summary>
    /// Two zones side by side in longitude/latitude: zone 1 a square with a square hole, zone 2 a
    /// plain square east of it.
    /// </summary>
    private static GISFeatureCollection TwoZones()
    {
        // Corners run south-west, north-west, north-east, south-east and back to the first point,
        // which closes the ring; z is 0.
        static GISPolygon Ring(double west, double south, double east, double north) => new()
        {
            Points = [new(west, south, 0), new(west, north, 0), new(east, north, 0), new(east, south, 0), new(west, south, 0)]
        };

        static GISFeature Zone(int zoneID, params GISPolygon[] rings) => new()
        {
            Attribute = new AttributesTable { { "ZoneID", zoneID } },
            Polygons = rings.ToList()
        };

        return new GISFeatureCollection
        {
            AttributeNames = ["ZoneID"],
            FeatureList =
            [
                Zone(1, Ring(-97.010, 49.000, -97.000, 49.010), Ring(-97.006, 49.004, -97.004, 49.006)),
                Zone(2, Ring(-97.000, 49.000, -96.990, 49.010))
            ]
        };
    }

    [Fact]
    public void FeaturesExportedToAShapefileComeBackWithTheirRingsAndZones()
    {
        string path = Path.Combine(folder, "zones.shp");

        GISFeatureCollectionShapeFileExporter.ExportToShapefile(TwoZones(), path);
        GISFeatureCollection imported = GISFeatureCollectionShapeFileImporter.Import(path);

        Assert.Equal(["ZoneID"], imported.AttributeNames);
        Assert.Equal(2, imported.FeatureList.Count);
        GISFeature zone1 = imported.FeatureList.Single(f => Convert.ToInt32(f.Attribute["ZoneID"]) == 1);
        // Zone 1 comes back as two polygons, the outer ring and the hole. The hole keeps its
        // corner (-97.006, 49.004) to within 1e-9 degrees.
        Assert.Equal(2, zone1.Polygons.Count);
        Assert.Contains(zone1.Polygons[1].Points, p => Math.Abs(p.X + 97.006) < 1e-9 && Math.Abs(p.Y - 49.004) < 1e-9);
        GISFeature zone2 = imported.FeatureList.Single(f => Convert.ToInt32(f.Attribute["ZoneID"]) == 2);
        // Zone 2's eastern edge stays at -96.990 to nine decimals.
        Assert.Equal(-96.990, zone2.Polygons[0].Points.Max(p => p.X), 9);
    }

    [Fact]
    public void ADiagonalEdgeIsNotSplitAtANeighboursCornerOffTheEdge()
    {
        string path = Path.Combine(folder, "fields.shp");
        static GISFeature Field(int zoneID, params (double X, double Y)[] ring) => new()
        {
            Attribute = new AttributesTable { { "ZoneID", zoneID } },
            Polygons = [new GISPolygon { Points = ring.Select(p => new SRVectorD3(p.X, p.Y, 0)).ToList() }]
        };
        // A square whose north-east corner shares the triangle's west X, halfway up its diagonal
        // edge but not on it.
        var fields = new GISFeatureCollection
        {
            AttributeNames = ["ZoneID"],
            FeatureList =
            [
                Field(1, (-97.010, 49.000), (-97.010, 49.005), (-97.000, 49.005), (-97.000, 49.000), (-97.010, 49.000)),
                Field(2, (-97.000, 49.000), (-96.990, 49.010), (-96.990, 49.000), (-97.000, 49.000))
            ]
        };

        GISFeatureCollectionShapeFileExporter.ExportToShapefile(fields, path);
        GISFeatureCollection imported = GISFeatureCollectionShapeFileImporter.Import(path);

        GISFeature triangle = imported.FeatureList.Single(f => Convert.ToInt32(f.Attribute["ZoneID"]) == 2);
        // Three corners plus the repeated first point make four. A fifth point would mean the
        // diagonal was split at the square's corner (-97.000, 49.005).
        Assert.Equal(4, triangle.Polygons[0].Points.Count);
    }

    [Fact]
    public void SwatMapShapefileBecomesAKmlDocumentWithAPlacemarkAndStylePerZone()
    {
        string shapePath = Path.Combine(folder, "zones.shp");
        string kmlPath = Path.Combine(folder, "zones.kml");
        GISFeatureCollectionShapeFileExporter.ExportToShapefile(TwoZones(), shapePath);
        // StandardZones supplies a colour per zone group; zoneGroups[1] is the group whose colour
        // style "2" must carry.
        var zoneGroups = SwatZoneGroupSetFactory.CreateSwatZoneGroupSet(SwatZoneGroupSetFactory.SwatZoneGroups.StandardZones);

        GoogleKMLGenerator.CreateSwatMapKml(shapePath, zoneGroups, true, new SKColor(18, 52, 86), kmlPath);

        XElement document = XDocument.Load(kmlPath).Root!.Element(Kml + "Document")!;
        Assert.Equal(["Legend", "Copyright"], document.Elements(Kml + "ScreenOverlay").Select(o => o.Element(Kml + "name")!.Value));
        var placemarks = document.Elements(Kml + "Placemark").ToList();
        Assert.Equal(["Zone 1", "Zone 2"], placemarks.Select(p => p.Element(Kml + "name")!.Value));
        // Each placemark's styleUrl points to the style whose id is its zone number.
        Assert.Equal(["#1", "#2"], placemarks.Select(p => p.Element(Kml + "styleUrl")!.Value));

        // Coordinates are written longitude first; zone 1 keeps its hole.
        XElement zone1 = placemarks[0].Element(Kml + "Polygon")!;
        Assert.Single(zone1.Elements(Kml + "innerBoundaryIs"));
        string outer = zone1.Element(Kml + "outerBoundaryIs")!.Value.Trim();
        // The outer ring's text begins with longitude -97.01, with no trailing zero, and then
        // latitude 49.
        Assert.StartsWith("-97.01,49", outer);

        // Styles: KML colours are alpha, blue, green, red; the shared outline is 18, 52, 86.
        var styles = document.Elements(Kml + "Style").ToDictionary(s => (string)s.Attribute("id")!);
        Assert.Equal(["1", "2"], styles.Keys.Order());
        SKColor zone2Color = zoneGroups[1].Color;
        // KML writes colours as aabbggrr hex: for zone 2, the alpha, blue, green and red bytes of
        // its group colour, in that order.
        Assert.Equal($"{zone2Color.Alpha:x2}{zone2Color.Blue:x2}{zone2Color.Green:x2}{zone2Color.Red:x2}",
            styles["2"].Element(Kml + "PolyStyle")!.Element(Kml + "color")!.Value);
        // The colour (18, 52, 86) is red 0x12, green 0x34 and blue 0x56 at full alpha, so in KML
        // order it reads ff 56 34 12.
        Assert.Equal("ff563412", styles["1"].Element(Kml + "LineStyle")!.Element(Kml + "color")!.Value);
    }
}
