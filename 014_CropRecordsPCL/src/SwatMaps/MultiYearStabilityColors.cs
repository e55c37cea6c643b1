/*
 * Supplies the ten-color palette for multi-year stability maps in two forms, hex strings and
 * SkiaSharp colors. Both lists hold matching values in the same order, running from grey shades to
 * orange.
 */
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;

namespace CropRecordsPCL.SwatMaps
{
    public static class MultiYearStabilityColors
    {
        public static string[] MultiYearStabilityHexColors()
        {
            return new string[] { "#818181", "#9B9B9B", "#B4B4B4", "#CCCCCC", "#E5E5E5", "#FFFFFE", "#FDE5CC", "#FACA9A", "#F7B067", "#F59534" };
        }

        public static SKColor[] MultiYearStabilitySkColors()
        {
            // Each call builds a new array, so callers can change the result freely.
            return new List<SKColor> { new SKColor(129, 129, 129), new SKColor(155, 155, 155), new SKColor(180, 180, 180), new SKColor(204, 204, 204), new SKColor(229, 229, 229), new SKColor(255, 255, 254), new SKColor(253, 229, 204), new SKColor(250, 202, 154), new SKColor(247, 176, 103), new SKColor(245, 149, 52), }.ToArray();
        }
    }
}
