/*
 * Tells whether two colour ints are close, allowing each of three bytes to differ by at most
 * tolerance.
 */
using System;
using System.Text;

namespace CropRecordsPCL.Images
{
    public static class LooseColorComparer
    {
        public static bool LooseColorCompare(int argb1, int argb2, int tolerance)
        {
            byte[] argbbytes1 = BitConverter.GetBytes(argb1);
            byte[] argbbytes2 = BitConverter.GetBytes(argb2);

            // On little-endian machines bytes 0 to 2 are blue, green and red of an ARGB value, so
            // alpha is ignored; tolerance 12 accepts 200 against 212 but not 213.
            if (Math.Abs(argbbytes1[0] - argbbytes2[0]) <= tolerance &&
                Math.Abs(argbbytes1[1] - argbbytes2[1]) <= tolerance &&
                Math.Abs(argbbytes1[2] - argbbytes2[2]) <= tolerance)
            {
                return true;
            }
            return false;
        }
    }
}
