using CropRecordsPCL.Images;

namespace JalmeDor.Tests.GIS;

/// <summary>
/// The ground overlay PNG that the soil test points are found in, read as SoilTestPoints_Manager
/// reads it.
/// </summary>
public class SoilTestOverlayPngTests
{
    /// <summary>
    /// A 2 x 1 palette PNG (red, green, blue) whose one row holds indices 1 and 2 under the Sub
    /// filter, as encoders write it.
    /// </summary>
    [Fact]
    public void PaletteOverlayWithAFilteredRow_GivesThePaletteColoursOfItsIndices()
    {
        var bytes = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAIAAAABCAMAAADD/I+4AAAACVBMVEX/AAAA/wAAAP8tSs2KAAAAC0lEQVR4nGNkZAQAAAkABC7EI8UAAAAASUVORK5CYII=");

        var png = new CR_PNG("overlay.png", bytes);

        var colours = new[] { png.pixels[0, 0], png.pixels[1, 0] }.Select(p => p.R << 16 | p.G << 8 | p.B);
        Assert.Equal(new[] { 0x00FF00, 0x0000FF }, colours);
    }
}
