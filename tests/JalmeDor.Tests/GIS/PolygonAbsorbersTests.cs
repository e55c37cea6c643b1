using CropRecordsPCL.GIS;
using NetTopologySuite.Geometries;

namespace JalmeDor.Tests.GIS;

public class PolygonAbsorbersTests
{
    [Fact]
    public void ZonesWithNoNeighbourToAbsorbThemAreKeptInsteadOfLoopingForever()
    {
        // Two zone polygons of a field in two separate parts, capped below their count, as the
        // multi-grid prescription export passes them.
        var factory = new GeometryFactory();
        static Coordinate[] Square(double x, double y) =>
            [new(x, y), new(x, y + 10), new(x + 10, y + 10), new(x + 10, y), new(x, y)];
        var polygons = new List<ContourPolygon>
        {
            new() { ZoneValue = 1, Geometry = factory.CreatePolygon(Square(0, 0)), FileName = "a" },
            new() { ZoneValue = 2, Geometry = factory.CreatePolygon(Square(100, 0)), FileName = "a" },
        };

        var absorbing = Task.Run(() => PolygonAbsorbers.AbsorbPolygons(polygons, 1));

        Assert.True(absorbing.Wait(TimeSpan.FromSeconds(20)), "absorbing did not finish");
        Assert.Equal(2, absorbing.Result.Count);
    }
}
