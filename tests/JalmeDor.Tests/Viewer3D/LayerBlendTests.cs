/*
 * Builds tiny in-memory textures, layers and a GeoTIFF to check three things: that bilinear
 * sampling at the left edge returns the edge pixel, that stacking blends a half-opaque layer once
 * even when an untextured layer lies above it, and that the GeoTIFF decoder throws on a tiled
 * file.
 */
using BitMiracle.LibTiff.Classic;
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
        // A 2 x 1 image: an opaque grey pixel, then an opaque black one.
        var image = new ImageBuffer(new byte[] { 200, 200, 200, 255, 0, 0, 0, 255 }, 2, 1);

        Assert.Equal(new byte[] { 200, 200, 200, 255 }, image.GetPixelBilinear(0f, 0f));
    }

    [Fact]
    public void AHalfOpaqueTopLayerBelowAnUntexturedLayerIsBlendedOnce()
    {
        var red = Textured(255, 0, 100);
        var green = Textured(0, 255, 50);
        var markers = new Layer(new List<CRGIS_Image>());
        var set = new LayerSet(new List<Layer> { red, green, markers }, 13, true, reverseLayerOrder: false);

        var image = set.CreateLayeredSurfaceImage();

        Assert.Same(green, set.TopLayer);
        // Green at half opacity over opaque red gives about 255 / 2 = 127 in each of R and G.
        Assert.Equal(new byte[] { 127, 127, 0, 255 }, image.GetPixel(0, 0));
    }

    [Fact]
    public void ATiledGeoTiff_IsRefused_NotDecodedBlank()
    {
        var stream = new MemoryStream();
        using (var tiff = Tiff.ClientOpen("tiled", "w", stream, new TiffStream()))
        {
            // LibTiff has no built-in GeoTIFF tags, so they are registered as custom fields before
            // they are set.
            tiff.MergeFieldInfo(new[] { GeoTag(TiffTag.GEOTIFF_MODELPIXELSCALETAG), GeoTag(TiffTag.GEOTIFF_MODELTIEPOINTTAG) }, 2);
            tiff.SetField(TiffTag.IMAGEWIDTH, 16);
            tiff.SetField(TiffTag.IMAGELENGTH, 16);
            // Tile sizes make the file tiled rather than stored in strips.
            tiff.SetField(TiffTag.TILEWIDTH, 16);
            tiff.SetField(TiffTag.TILELENGTH, 16);
            tiff.SetField(TiffTag.SAMPLESPERPIXEL, 1);
            tiff.SetField(TiffTag.BITSPERSAMPLE, 8);
            tiff.SetField(TiffTag.PHOTOMETRIC, Photometric.MINISBLACK);
            tiff.SetField(TiffTag.GEOTIFF_MODELPIXELSCALETAG, 3, new double[] { 1, 1, 0 });
            tiff.SetField(TiffTag.GEOTIFF_MODELTIEPOINTTAG, 6, new double[] { 0, 0, 0, 500000, 5600000, 0 });
            // One 16 x 16 tile of 8-bit grey 200, 256 bytes.
            tiff.WriteEncodedTile(0, Enumerable.Repeat((byte)200, 256).ToArray(), 256);
        }

        Assert.Throws<Exception>(() => GeoTIFFHelper.DecodeGeoTIFF(new MemoryStream(stream.ToArray())));
    }

    /// <summary>
    /// Counts of -1 let the tag hold an array of any length.
    /// </summary>
    static TiffFieldInfo GeoTag(TiffTag tag) => new(tag, -1, -1, TiffType.DOUBLE, FieldBit.Custom, false, true, tag.ToString());

    /// <summary>
    /// Every layer covers the same latitude and longitude box, so one-pixel textures stack pixel
    /// for pixel.
    /// </summary>
    static Layer Textured(byte r, byte g, uint opacity) => new Layer(new List<CRGIS_Image>())
    {
        TextureImage = new ImageBuffer(new byte[] { r, g, 0, 255 }, 1, 1),
        Opacity = opacity,
        LatitudeNorth = 51, LatitudeSouth = 50, LongitudeWest = -105, LongitudeEast = -104,
    };
}
