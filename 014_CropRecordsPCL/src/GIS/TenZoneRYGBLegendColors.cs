/*
 * Supplies the fixed ten-entry legend palette as SkiaSharp colors.
 */
using SkiaSharp;
using System.Collections.Generic;

namespace CropRecordsPCL.GIS
{
    public class TenZoneRYGBLegendColors
    {
        public static List<SKColor> SKColorList()
        {
            // A new list is built on every call, so a caller may modify or reorder its copy
            // without affecting other callers.
            return new List<SKColor> { new SKColor(0x99, 0x00, 0x00),
                new SKColor(0xD9, 0x00, 0x00),
                new SKColor(0xFF, 0x2B, 0x00),
                new SKColor(0xFF, 0x95, 0x00),
                new SKColor(0xFF, 0xFF, 0x00),
                new SKColor(0x76, 0xCA, 0x00),
                new SKColor(0x0C, 0x8B, 0x00),
                new SKColor(0x13, 0x85, 0x3E),
                new SKColor(0x40, 0x80, 0x80),
                new SKColor(0x3F, 0x2F, 0x9E) };
        }
    }
}
