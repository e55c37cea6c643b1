/*
 * Reads a colour map's raw bytes as red, green, blue, alpha groups and returns them as SKColor
 * values.
 */
using SkiaSharp;

namespace CropRecordsPCL.GIS.SurferGrid;

public static class GridColTabColorMap_ToListOfSKColorsConverter
{
    public static List<SKColor> ToListOfSKColors(this GridColTabColorMap gridColTabColorMap)
    {
        var results = new List<SKColor>();
        var numberOfRecords = gridColTabColorMap.ColorMapBytes.Length / 4;
        // Starting at 1 skips bytes 0 to 3, and trailing bytes short of a full group are dropped.
        // So 10 bytes give 2 groups and only one colour.
        for (int i = 1; i < numberOfRecords; i++)
        {
            byte red = gridColTabColorMap.ColorMapBytes[(i * 4)];
            byte green = gridColTabColorMap.ColorMapBytes[(i * 4) + 1];
            byte blue = gridColTabColorMap.ColorMapBytes[(i * 4) + 2];
            byte alpha = gridColTabColorMap.ColorMapBytes[(i * 4) + 3];

            var skColor = new SKColor(red, green, blue, alpha);
            results.Add(skColor);
        }

        return results;
    }
}
