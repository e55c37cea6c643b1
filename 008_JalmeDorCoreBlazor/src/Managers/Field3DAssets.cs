using JalmeDor.Core.Blazor.Services;
using SkiaSharp;

namespace JalmeDor.Core.Blazor.Managers;

/// <summary>
/// The viewer's images as data URLs: the light map of the field's sides and the touch buttons
/// that raise and lower the vertical scale. The art was not shipped, so each is a blank placeholder.
/// </summary>
public static class Field3DAssets
{
    public static readonly string LightMap = BlankImage(SKColors.White);
    public static readonly string TouchInputUp = BlankImage(SKColors.Transparent);
    public static readonly string TouchInputDown = BlankImage(SKColors.Transparent);

    private static string BlankImage(SKColor color)
    {
        using var bitmap = new SKBitmap(64, 64);
        bitmap.Erase(color);
        return new WebSafeTempFileService().CreateDataUrl(bitmap);
    }
}
