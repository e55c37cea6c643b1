/*
 * Builds a two-colour zone map with SkiaSharp, encodes it as a PNG, loads it through CR_PNG, and
 * checks that GetSoilTestPoints places points only in the zones whose colours appear, giving an
 * empty point list for a zone that is absent.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.Images;
using SkiaSharp;

namespace JalmeDor.Tests.GIS;

public class SoilTestPointsTests
{
    [Fact]
    public void AZoneMapWithoutSomeZonesGivesPointsForTheZonesItHas()
    {
        // Left half zone 1, right half zone 3; zones 2, 4 and 5 are not on the map.
        using var bitmap = new SKBitmap(new SKImageInfo(40, 40, SKColorType.Rgba8888, SKAlphaType.Unpremul));
        for (int x = 0; x < 40; x++)
        {
            for (int y = 0; y < 40; y++)
            {
                bitmap.SetPixel(x, y, x < 20 ? new SKColor(236, 52, 0) : new SKColor(255, 255, 0));
            }
        }
        using var data = bitmap.Encode(SKEncodedImageFormat.Png, 100);
        var png = new CR_PNG("zones.png", data.ToArray());

        var results = SoilTestPoints.GetSoilTestPoints(png, 2, false, 3, 1);

        Assert.Equal(2, results.Single(r => r.ZoneName == "1").points.Count);
        // Zone 1 fills columns 0 to 19, so every point found for it must have an x below 20.
        Assert.All(results.Single(r => r.ZoneName == "1").points, p => Assert.True(p.Item1 < 20));
        Assert.Equal(2, results.Single(r => r.ZoneName == "3").points.Count);
        Assert.Empty(results.Single(r => r.ZoneName == "2").points);
    }
}
