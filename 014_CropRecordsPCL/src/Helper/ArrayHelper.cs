/*
 * Array utilities for filling an array with new instances, copying unmanaged values into raw
 * bytes, and testing an array for null or empty.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace CropRecordsPCL.Helper
{
    public static class ArrayHelper
    {
        /// <summary>
        /// Replaces every slot with a fresh instance and returns the same array, so the call can be
        /// chained.
        /// </summary>
        public static T[] InitializeArray<T>(this T[] array) where T : new()
        {
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = new T();
            }
            return array;
        }

        /// <summary>
        /// Each element is written at offset i × element size. For example, an int[3] gives 12
        /// bytes, with element 1 in bytes 4–7, in the machine's native byte order.
        /// </summary>
        public static byte[] ConvertArrayToByteArray<T>(T[] array) where T : unmanaged
        {
            int elementSize = Unsafe.SizeOf<T>();
            byte[] byteArray = new byte[array.Length * elementSize];
            Span<byte> byteSpan = byteArray;

            for (int i = 0; i < array.Length; i++)
            {
                if (!MemoryMarshal.TryWrite(byteSpan.Slice(i * elementSize, elementSize), in array[i]))
                {
                    throw new InvalidOperationException("Failed to write data.");
                }
            }

            return byteArray;
        }

        /// <summary>
        /// Because this is an extension method, calling it on a null array returns true instead of
        /// throwing.
        /// </summary>
        public static bool IsNullOrEmpty<T>(this T[] array)
        {
            return (array == null || array.Length == 0);
        }
    }
}
