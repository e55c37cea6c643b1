using SkiaSharp;

namespace JalmeDor.Core.GIS.Models.Polygrids;

public static class PolygridCellConvertors
{
    /// <summary>
    /// Red, green and blue become the zone, watershed and landform; alpha is dropped.
    /// </summary>
    public static PolygridCell[] FromSKColors(SKColor[] colors)
    {
        return colors.Select(color => new PolygridCell(color.Red, color.Green, color.Blue)).ToArray();
    }
}
