/*
 * Formats a SkiaSharp colour as uppercase two-digit hex, either RRGGBBAA without a hash or #RRGGBB
 * with alpha dropped.
 */
namespace CropRecordsPCL.GIS
{
    public static class SKColor_ToString
    {
        public static string ToHexRGBAString(this SkiaSharp.SKColor color)
        {
            return $"{color.Red:X2}{color.Green:X2}{color.Blue:X2}{color.Alpha:X2}";
        }

        public static string ToWebHex(this SkiaSharp.SKColor color)
        {
            return $"#{color.Red:X2}{color.Green:X2}{color.Blue:X2}";
        }
    }
}
