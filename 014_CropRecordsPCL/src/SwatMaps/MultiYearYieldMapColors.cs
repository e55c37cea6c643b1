/*
 * Supplies the ten colors for multi-year yield maps, once as hex strings and once as SkiaSharp
 * colors. Both methods build a new array on every call, so callers may alter the result.
 */
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;

namespace CropRecordsPCL.SwatMaps
{
    public static class MultiYearYieldMapColors
    {
        public static string[] MultiYearYieldMapHexColors()
        {
            return new string[] { "#990000", "#D90000", "#FF2B00", "#FF9500", "#FFFF00", "#76CA00", "#0C8B00", "#13855A", "#408080", "#1F62C7" };
        }

        public static SKColor[] MultiYearYieldMapSkColors()
        {
            return new List<SKColor> { new SKColor(153, 0, 0), new SKColor(217, 0, 0), new SKColor(255, 43, 0), new SKColor(252, 149, 0), new SKColor(255, 255, 0), new SKColor(118, 202, 0), new SKColor(12, 139, 0), new SKColor(19, 133, 90), new SKColor(64, 128, 128), new SKColor(31, 98, 199), }.ToArray();
        }
    }
}
