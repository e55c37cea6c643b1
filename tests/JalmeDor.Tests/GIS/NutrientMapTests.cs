/*
 * Checks the polygrid nutrient map. CreateMaps gives each landform polygon a value from the
 * samples on that landform, predicts landforms that have no samples and tags each polygon with its
 * zone. It writes the result to ConsolidatedNutrientMap.shp, with one attribute per nutrient key.
 * Polygons are built in longitude/latitude from UTM zone 14N squares, while the sample points are
 * given in UTM metres.
 */
using CropRecordsPCL.GIS;
using JalmeDor.Core.GIS.MapCreators.NutrientMap;
using JalmeDor.Core.GIS.PolygridsCatena.Models;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using NetTopologySuite.Geometries.Prepared;
using NetTopologySuite.IO.Esri;
using PointData = JalmeDor.Core.GIS.MapCreators.NutrientMap.PointData;

namespace JalmeDor.Tests.GIS;

public class NutrientMapTests
{
    private static readonly LatLngUTMConverter Converter = new();

    /// <summary>
    /// A 100 m square in UTM zone 14N, given in longitude/latitude.
    /// </summary>
    private static Polygon Square(double easting, double northing, double size = 100)
    {
        Coordinate Corner(double e, double n)
        {
            // Easting, northing, zone 14 and true for the northern hemisphere. The result is
            // stored longitude first, as X.
            CRLatLon latLon = Converter.convertUtmToLatLng(e, n, 14, true);
            return new Coordinate(latLon.Lon, latLon.Lat);
        }

        // Repeating the first corner closes the ring, as an NTS linear ring requires.
        return new GeometryFactory().CreatePolygon(
        [
            Corner(easting, northing), Corner(easting, northing + size), Corner(easting + size, northing + size),
            Corner(easting + size, northing), Corner(easting, northing)
        ]);
    }

    /// <summary>
    /// Each polygon carries an LMCode and a LandFormID, and the asserts find the output polygons by
    /// LandFormID.
    /// </summary>
    private static Feature Landform(double easting, double northing, int lmCode, string landform) =>
        new(Square(easting, northing), new AttributesTable { { "LMCode", lmCode }, { "LandFormID", landform } });

    [Fact]
    public void EachLandformPolygonGetsItsNutrientValueAndZoneAndAnUnsampledLandformIsPredicted()
    {
        string folder = Directory.CreateTempSubdirectory("nutrientmap").FullName;
        // The first polygon has no landform: it gets no value, and the others keep their own.
        List<Feature> landforms =
        [
            Landform(600_200, 5_500_000, 0, ""), Landform(600_000, 5_500_000, 4, "BSL"), Landform(600_100, 5_500_000, 1, "LCR"),
            Landform(600_000, 5_500_100, 15, "DEP"), Landform(600_100, 5_500_100, 11, "TSL")
        ];
        // The union of the five squares covers 300 m of the southern row and 200 m of the northern
        // one.
        Geometry field = new GeometryFactory().BuildGeometry(landforms.Select(f => f.Geometry)).Union();
        // One 300 m zone covers the whole field, so every output polygon should carry ZoneID 3.
        List<Feature> zones = [new(Square(600_000, 5_500_000, 300), new AttributesTable { { "ZoneID", "3" } })];

        // TSL has no samples; the others are sampled in their own square.
        List<PointData> samples =
        [
            new() { Landform = "BSL", X = 600_020, Y = 5_500_020, Value = 10 }, new() { Landform = "BSL", X = 600_080, Y = 5_500_020, Value = 14 },
            new() { Landform = "BSL", X = 600_050, Y = 5_500_080, Value = 12 },
            new() { Landform = "LCR", X = 600_120, Y = 5_500_020, Value = 6 }, new() { Landform = "LCR", X = 600_180, Y = 5_500_050, Value = 8 },
            new() { Landform = "LCR", X = 600_150, Y = 5_500_080, Value = 7 },
            new() { Landform = "DEP", X = 600_050, Y = 5_500_150, Value = 30 }
        ];
        // The key P_ppm names both the output attribute and the prefix of the deviation grid file
        // checked below.
        var nutrients = new Dictionary<string, NutrientData> { ["P_ppm"] = new(samples, new List<CentroidData>()) };

        PolygridsNutrientMapGenerator.CreateMaps(landforms, PreparedGeometryFactory.Prepare(field), nutrients, 10, folder, zones);

        var map = Shapefile.ReadAllFeatures(Path.Combine(folder, "ConsolidatedNutrientMap.shp"));
        Assert.Equal(5, map.Length);
        double Value(string landform) => Convert.ToDouble(map.Single(f => f.Attributes["LandFormID"].ToString() == landform).Attributes["P_ppm"]);
        // -1 marks the polygon with no landform, which gets no value.
        Assert.Equal(-1, Value(""));
        // BSL's samples are 10, 14 and 12, so any blend of them lies between 10 and 14; LCR's fall
        // between 6 and 8, and DEP's single 30 is kept exactly.
        Assert.InRange(Value("BSL"), 10, 14);
        Assert.InRange(Value("LCR"), 6, 8);
        Assert.Equal(30, Value("DEP"), 6);
        // TSL: the mean of the sampled landform means, shifted by the deviations of its nearest
        // sampled neighbours in the catena.
        Assert.NotEqual(-1, Value("TSL"));
        Assert.All(map, f => Assert.Equal("3", f.Attributes["ZoneID"].ToString()));
        // The prediction for TSL also leaves a deviation grid under SurferGrids.
        Assert.True(File.Exists(Path.Combine(folder, "SurferGrids", "P_ppm_TSL_deviation.grd")));
        Directory.Delete(folder, true);
    }

    [Fact]
    public void AnUnsampledLandformFollowsTheCatenaFitOfSixSampledOnes()
    {
        string folder = Directory.CreateTempSubdirectory("nutrientmap").FullName;
        // Each sampled landform's value is 10 x elevation + 2 x profile + plan + 3, so TSL (3, 2, 2)
        // fits to 39, while the mean of the sampled means is about 30.8.
        (string Code, double Value)[] sampled = [("LCR", 20), ("DSH", 16), ("BSL", 29), ("SAD", 30), ("FAN", 38), ("DEP", 52)];
        // Six sampled 100 m squares in a row from easting 600 000, then TSL at 600 600 with LMCode
        // 11.
        List<Feature> landforms = sampled.Select((s, i) => Landform(600_000 + 100 * i, 5_500_000, 0, s.Code)).Append(Landform(600_600, 5_500_000, 11, "TSL")).ToList();
        Geometry field = new GeometryFactory().BuildGeometry(landforms.Select(f => f.Geometry)).Union();
        List<Feature> zones = [new(field, new AttributesTable { { "ZoneID", "1" } })];
        // One sample at the centre of each sampled square, 50 m in from its south-west corner.
        List<PointData> samples = sampled.Select((s, i) => new PointData { Landform = s.Code, X = 600_050 + 100 * i, Y = 5_500_050, Value = s.Value }).ToList();
        var nutrients = new Dictionary<string, NutrientData> { ["P_ppm"] = new(samples, new List<CentroidData>()) };

        PolygridsNutrientMapGenerator.CreateMaps(landforms, PreparedGeometryFactory.Prepare(field), nutrients, 10, folder, zones);

        var map = Shapefile.ReadAllFeatures(Path.Combine(folder, "ConsolidatedNutrientMap.shp"));
        // Getting 39 to three decimals, rather than about 30.8, shows that with six sampled
        // landforms the prediction follows the catena fit and not the plain mean.
        Assert.Equal(39, Convert.ToDouble(map.Single(f => f.Attributes["LandFormID"].ToString() == "TSL").Attributes["P_ppm"]), 3);
        Directory.Delete(folder, true);
    }
}
