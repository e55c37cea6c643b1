/*
 * Holds one 8-bit RGBA pixel and packs it into an int with alpha in the top byte and red, green
 * and blue below it.
 */
using System;

namespace CropRecordsPCL.Images
{
    public struct CR_PNG_Pixel
    {
        public byte R;
        public byte G;
        public byte B;
        public byte A;

        public int ToArgb()
        {
            byte[] array = new byte[4] { A, R, G, B };

            if (BitConverter.IsLittleEndian)
                Array.Reverse(array);
            return BitConverter.ToInt32(array, 0);
        }

        /// <summary>
        /// BitConverter reads in the machine's byte order, so this gives that layout only when the
        /// flag matches the machine.
        /// </summary>
        public int ToArgb(bool isLittleEndian)
        {
            if (isLittleEndian)
            {
                byte[] array = new byte[4] { B, G, R, A };
                return BitConverter.ToInt32(array, 0);
            }
            else
            {
                byte[] array = new byte[4] { A, R, G, B };
                return BitConverter.ToInt32(array, 0);
            }
        }
    }
}
