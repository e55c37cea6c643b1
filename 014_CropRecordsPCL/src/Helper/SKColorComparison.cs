/*
 * Compares two SkiaSharp colors one channel at a time (red, green, blue, alpha) and returns false
 * at the first difference. Colors that differ only in transparency therefore count as different.
 */
using SkiaSharp;

namespace CropRecordsPCL.Helper
{
    public static class SKColorComparison
    {
        public static bool IsIdenticalTo(this SKColor color, SKColor otherColor)
        {
            if (color.Red != otherColor.Red)
            {
                return false;
            }


            if (color.Green != otherColor.Green)
            {
                return false;
            }


            if (color.Blue != otherColor.Blue)
            {
                return false;
            }


            if (color.Alpha != otherColor.Alpha)
            {
                return false;
            }

            return true;
        }

    }
}
