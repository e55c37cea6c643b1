/*
 * Swaps the byte order of a 32-bit integer, so 0x12345678 becomes 0x78563412.
 */
using SkiaSharp;

namespace CropRecordsPCL.GIS;

internal class ShapeFileUtilityFunctions
{
    public static int swapEndianness(int x)
    {
        // Unsigned shifts keep the top byte from sign-extending.
        uint ux = (uint)x;
        return (int)(((ux & 0x000000FF) << 24) +
                    ((ux & 0x0000FF00) << 8) +
                    ((ux & 0x00FF0000) >> 8) +
                    ((ux & 0xFF000000) >> 24));
    }
}
