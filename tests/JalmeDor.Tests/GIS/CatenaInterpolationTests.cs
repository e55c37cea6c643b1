/*
 * Checks both interpolation methods of the spatial interpolation service against samples of the
 * plane value = x + 2y, which Point builds.
 */
using JalmeDor.Core.GIS.PolygridsCatena.Models;
using JalmeDor.Core.GIS.PolygridsCatena.Services;

namespace JalmeDor.Tests.GIS;

public class CatenaInterpolationTests
{
    private static PointData Point(double x, double y, string landform = "BSL") => new() { X = x, Y = y, Value = x + 2 * y, Landform = landform };

    [Fact]
    public void TinInterpolationBetweenSamplesOfAPlaneGivesThePlane()
    {
        var service = new SpatialInterpolationService();
        List<PointData> samples = [Point(0, 0), Point(100, 0), Point(0, 100), Point(100, 100), Point(50, 40)];

        // A TIN interpolates linearly inside each triangle, so any point inside the samples' hull
        // returns the plane exactly: (40, 30) gives 40 + 60 = 100.
        Assert.Equal(40 + 2 * 30, service.InterpolatePointValue(samples, 40, 30), 6);
        Assert.Equal(90 + 2 * 70, service.InterpolatePointValue(samples, 90, 70), 6);
    }

    [Fact]
    public void IdwGridKeepsSampleValuesAtTheSamples()
    {
        List<PointData> samples = [Point(0, 0), Point(100, 0), Point(0, 100)];

        // An 11 by 11 grid over the samples' extent. Index 10 on the first axis is x = 100 and on
        // the second is y = 100; there IDW returns the sample's own value, 100 and 200.
        InterpolationResult result = new SpatialInterpolationService().InterpolateWithIDW(samples, 11);

        Assert.Equal(0, result.Values[0, 0]);
        Assert.Equal(100, result.Values[10, 0]);
        Assert.Equal(200, result.Values[0, 10]);
        Assert.InRange(result.Values[5, 5], 0, 200);
        Assert.Equal((0, 200), (result.MinValue, result.MaxValue));
    }
}
