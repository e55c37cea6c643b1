/*
 * Two int extensions: Clamp bounds a value to [min, max], testing min first, and
 * GetNumberOfSetBits counts the one bits.
 */
namespace CropRecordsPCL.Helper;

public static class IntHelper
{
    public static int Clamp(this int value, int min, int max)
    {
        return (value < min) ? min : (value > max) ? max : value;
    }
    public static int GetNumberOfSetBits(this int value)
    {
        // Counts bits in parallel, first as sums per 2-bit pair, then per 4-bit nibble, then per
        // byte. Multiplying by 0x1010101 adds all the bytes into the top byte, which >> 24 reads
        // out. Example: 11, binary 1011, gives 3.
        value = value - ((value >> 1) & 0x55555555);
        value = (value & 0x33333333) + ((value >> 2) & 0x33333333);
        return (((value + (value >> 4)) & 0xF0F0F0F) * 0x1010101) >> 24;
    }
}
