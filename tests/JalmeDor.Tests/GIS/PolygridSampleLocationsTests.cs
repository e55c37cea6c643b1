using CropRecordsPCL.Models.Rasters;
using JalmeDor.Core.GIS.EsriTools;
using JalmeDor.Core.GIS.Models.Polygrids;
using JalmeDor.Core.GIS.Models.Rasters;
using JalmeDor.Core.GIS.SamplePointsCreators;
using JalmeDor.Core.GIS.SamplePointsCreators.Polygrids;
using NetTopologySuite.IO.Esri;

namespace JalmeDor.Tests.GIS;

public class PolygridSampleLocationsTests : IDisposable
{
    private readonly string folder = Directory.CreateTempSubdirectory("polygrid").FullName;

    public void Dispose() => Directory.Delete(folder, true);

    /// <summary>
    /// A 50 x 50 polygrid of 10 m cells in UTM zone 14N with an empty 3-cell margin: five zones in
    /// columns, four landforms in rows (LCR, BSL, SAD, TSL: ids 1, 4, 8, 11) and four watersheds
    /// in quarters.
    /// </summary>
    private static GeoRaster<PolygridCell> Field()
    {
        var raster = new Raster<PolygridCell>(50, 50);
        uint[] landforms = [1, 4, 8, 11];
        for (int y = 3; y < 47; y++)
        {
            for (int x = 3; x < 47; x++)
            {
                raster[x, y] = new PolygridCell((uint)(1 + (x - 3) / 9), (uint)(1 + x / 25 + 2 * (y / 25)), landforms[(y - 3) / 11]);
            }
        }

        return new GeoRaster<PolygridCell>(raster, 5_500_500, 5_500_000, 600_000, 600_500);
    }

    [Fact]
    public void SampleLocationsAreWrittenAsAPointShapefileInsideTheField()
    {
        GeoRaster<PolygridCell> polygrid = Field();
        MapCoordinateConverter converter = PolygridSampleLocationsCreator.GetCoordinateConverter(polygrid, 14, true);

        PolygridSampleLocationsCreator.CreateSamplingLocations(false, folder, "Test", 8, 4, polygrid, converter);

        string output = Path.Combine(folder, "SampleLocations");
        Assert.True(new FileInfo(Path.Combine(output, "SamplesSummary.png")).Length > 0);
        var points = Shapefile.ReadAllFeatures(Path.Combine(output, "Polygrid_Test_Samples.shp"));
        Assert.InRange(points.Length, 3, 8);
        Assert.Equal(Enumerable.Range(1, points.Length).Select(i => i.ToString()), points.Select(p => p.Attributes["AUTO_ID"].ToString()));

        // UTM 14N easting 600 000 to 600 500, northing 5 500 000 to 5 500 500 lies near 97.6 W, 49.6 N.
        var corner = new CropRecordsPCL.GIS.LatLngUTMConverter().convertUtmToLatLng(600_000, 5_500_000, 14, true);
        Assert.All(points, p =>
        {
            Assert.InRange(p.Geometry.Coordinate.X, corner.Lon, corner.Lon + 0.01);
            Assert.InRange(p.Geometry.Coordinate.Y, corner.Lat, corner.Lat + 0.01);
        });
    }

    [Fact]
    public void TheLargestSampleRegionOfABlockSpansItsWidth()
    {
        GeoRaster<PolygridCell> polygrid = Field();

        var regions = SampleRegionFinder.GetSampleRegions(polygrid, true);

        // Zone 1, watershed 1, landform LCR is a block 9 cells wide and 11 tall: a circle 9 cells
        // across fits, and Size holds half of that.
        Assert.Equal(4, regions.Where(r => polygrid.Raster[r.Location.X, r.Location.Y] == new PolygridCell(1, 1, 1)).Max(r => r.Size));
    }
}
