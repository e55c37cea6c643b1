using CropRecordsPCL.GIS;
using CropRecordsPCL.TD;

namespace JalmeDor.Tests.Viewer3D;

/// <summary>
/// Layer textures as the 3D view samples and stacks them. Buffers hold raw R, G, B, A bytes.
/// </summary>
public class LayerBlendTests
{
    [Fact]
    public void SamplingAtTheLeftEdgeGivesTheEdgePixelsColour()
    {
        var image = new ImageBuffer(new byte[] { 200, 200, 200, 255, 0, 0, 0, 255 }, 2, 1);

        // At u = 0 the sample must not wrap around and mix in the black pixel at the right edge.
        Assert.Equal(new byte[] { 200, 200, 200, 255 }, image.GetPixelBilinear(0f, 0f));
    }

    [Fact]
    public void AHalfOpaqueTopLayerBelowAnUntexturedLayerIsBlendedOnce()
    {
        var red = Textured(255, 0, 100);
        var green = Textured(0, 255, 50);
        var markers = new Layer(new List<CRGIS_Image>());
        // The marker layer has no texture, so green is the top textured layer.
        var set = new LayerSet(new List<Layer> { red, green, markers }, 13, true, reverseLayerOrder: false);

        var image = set.CreateLayeredSurfaceImage();

        Assert.Same(green, set.TopLayer);
        // Green at opacity 50 over opaque red gives 255 × 50 / 100 = 127.5, truncated to 127, in
        // both channels.
        Assert.Equal(new byte[] { 127, 127, 0, 255 }, image.GetPixel(0, 0));
    }

    static Layer Textured(byte r, byte g, uint opacity) => new Layer(new List<CRGIS_Image>())
    {
        TextureImage = new ImageBuffer(new byte[] { r, g, 0, 255 }, 1, 1),
        Opacity = opacity,
        LatitudeNorth = 51, LatitudeSouth = 50, LongitudeWest = -105, LongitudeEast = -104,
    };
}
