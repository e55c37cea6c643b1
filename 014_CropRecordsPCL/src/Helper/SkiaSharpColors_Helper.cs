/*
 * Converts hex color strings to SkiaSharp colors, and converts between SkiaSharp colors and a
 * packed 32-bit integer color.
 */
using System;
using SkiaSharp;

namespace CropRecordsPCL.Helper
{


    public static class SkiaSharpColors_Helper
    {
        public static SKColor[] HexColorsToSKColors(string[] hexColors)
        {
            // Null or empty input returns null, not an empty array; SKColor.Parse throws on any
            // entry it cannot read.
            if (hexColors == null)
            {
                return null;
            }

            if (hexColors.Length == 0)
            {
                return null;
            }

            int colorCount = hexColors.Length;
            var results = new SKColor[colorCount];

            for (var i = 0; i < colorCount; i++)
            {
                results[i] = SKColor.Parse(hexColors[i]);
            }

            return results;
        }

        public static SKColor FromWebSnapColor(this string webSnapColor)
        {
            int thisInt = 0;
            // A non-numeric string leaves 0, which becomes black.
            _ = int.TryParse(webSnapColor, out thisInt);
            return FromWebSnapColor(thisInt);
        }

        // Used for getting the SKColor from WebSnap's Int32 / ARGB /Little Endian format for colors
        public static SKColor FromWebSnapColor(this int webSnapColor)
        {
            // On little-endian hardware 0x00112233 gives bytes [0x33,0x22,0x11,0x00], so red is
            // 0x33 and blue 0x11; the high byte is dropped, and the color is fully opaque.
            var bytes = BitConverter.GetBytes(webSnapColor);
            return new SKColor(bytes[0], bytes[1], bytes[2]);
        }

        // Used for getting WebSnap's Int32 / ARGB /Little Endian format for colors
        public static int ToWebSnapColor(SKColor skColor)
        {
            return (skColor.Alpha << 24) | (skColor.Red << 16) | (skColor.Green << 8) | skColor.Blue;
        }
    }

}
