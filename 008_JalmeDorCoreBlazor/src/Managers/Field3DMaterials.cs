using Blazor3D.Materials;
using Blazor3D.Textures;
using CropRecordsPCL.TD;
using ReactiveUI;
using SkiaSharp;

namespace JalmeDor.Core.Blazor.Managers;

/// <summary>
/// Builds the surface and side materials for the 3D field; Surface and Sides stay null until Build
/// or Update runs.
/// </summary>
public class Field3DMaterials
{
    public MeshStandardMaterial? Surface { get; private set; }
    public MeshBasicMaterial? Sides { get; private set; }
    public byte[] SurfaceBytes { get; private set; } = [];
    public string SurfaceDataUrl { get; private set; } = string.Empty;

    public async Task Build(LayerSet layerSet)
    {
        Sides = null;
        Surface = null;

        // Both materials are nulled first so a failure while building the surface leaves no stale
        // side material from an earlier field.
        await Update(layerSet, true, true);
    }

    public async Task Update(LayerSet layerSet, bool recreateSurface = true, bool recreateSides = true)
    {
        // When a flag is false the existing material is kept as is, so Update with both flags
        // false changes nothing.
        Surface = recreateSurface ? CreatFieldSurfaceMaterial(layerSet) : Surface;
        Sides = recreateSides ? await CreateFieldSidesMaterial() : Sides;
    }

    private MeshStandardMaterial CreatFieldSurfaceMaterial(LayerSet layerSet)
    {
        Texture texture = CreateSurfaceTexture(layerSet);

        return new MeshStandardMaterial { Color = "white", Map = texture };
    }
    private async Task<MeshBasicMaterial> CreateFieldSidesMaterial()
    {
        var texture = new Texture { TextureUrl = Field3DAssets.LightMap };

        return new MeshBasicMaterial { Color = "white", Map = texture };
    }
    private Texture CreateSurfaceTexture(LayerSet layerSet)
    {
        // Override the 'contour opacity' setting to respect transparent areas of the image
        // and treat them as transparent (if they were eg at the edge of the field polygon)
        layerSet.PreserveOpacity = true;

        ImageBuffer image = layerSet.CreateLayeredSurfaceImage();
        SKBitmap skBitmap = image.CreateSKBitmap();

        // SurfaceDataUrl is captured before the white-fill pass, so it keeps the transparent areas
        // of the layered image.
        SurfaceDataUrl = image.CreateDataUrl(skBitmap); 

        // Must run after SurfaceDataUrl is set; it rewrites the bitmap pixels that the texture URL
        // below is made from.
        TransformTextureForThreeJs(ref skBitmap);

        var dataUrl = image.CreateDataUrl(skBitmap);

        return new Texture { TextureUrl = dataUrl };
    }
    private static void TransformTextureForThreeJs(ref SKBitmap skBitmap)
    {
        /*
            Each pixel in the texture needs to be one of:
            - Transparent
            - A (r, g, b) equivalent to #ffffff (white), so that the color for each
                vertex is controlled by the material (ie the standard mesh material
                the texture is applied to).
         */
        SKColor[] pixelData = skBitmap.Pixels;

        // Only pixels with alpha exactly 0 become white; a partly transparent pixel keeps its
        // colour and alpha.
        for (var i = 0; i < pixelData.Length; i++)
        {
            var pixel = pixelData[i];

            // Leave any pixel not 'transparent', since we want to preserve the areas
            // where we overlaid satellite and cultivar zone maps.
            if (pixel.Alpha != 0)
                continue;

            // Convert any completely transparent pixel to white.
            pixelData[i] = SKColors.White;
        }

        // Pixels returns a copy of the data, so the edited array has to be written back or the
        // bitmap stays unchanged.
        skBitmap.Pixels = pixelData;
    }
}
