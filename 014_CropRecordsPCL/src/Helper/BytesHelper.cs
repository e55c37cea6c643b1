/*
 * Formats byte counts as readable sizes in steps of 1024, reverses the byte order of an int and
 * compares byte arrays element by element.
 */
using System;

namespace CropRecordsPCL.Helper
{
	public static class BytesHelper
	{
		/// <summary>
		/// Each unit starts at the next power of 1024, so 1536 gives "1.5 kB". GB keeps up to three
		/// decimals and the smaller units keep up to two.
		/// </summary>
		public static string BytesToFileSizeString(this long bytes)
		{
			string size = "0";
			double tempSize = 0f;

			if (bytes < 1024)
				size = bytes.ToString() + " B";
			else if (bytes < (1024 * 1024))
			{
				tempSize = (bytes / (1024f));
				size = tempSize.ToString("0.##") + " kB";
			}
			else if (bytes < (1024 * 1024 * 1024))
			{
				tempSize = (bytes / (1024f * 1024f));
				size = tempSize.ToString("0.##") + " MB";
			}
			else if (bytes >= (1024 * 1024 * 1024))
			{
				tempSize = (bytes / (1024f * 1024f * 1024f));
				size = tempSize.ToString("0.###") + " GB";
			}

			return size;
		}

		public static string BytesToFileSizeStringNoDecimalPlaces(long bytes)
		{
			string size = "0";
			double tempSize = 0f;

			if (bytes < 1024)
				size = bytes.ToString() + " B";
			else if (bytes < (1024 * 1024))
			{
				tempSize = (bytes / (1024f));
				// The "0" format rounds to a whole number, so 1800 bytes (about 1.76 kB) gives "2
				// kB".
				size = tempSize.ToString("0") + " kB";
			}
			else if (bytes < (1024 * 1024 * 1024))
			{
				tempSize = (bytes / (1024f * 1024f));
				size = tempSize.ToString("0") + " MB";
			}
			else if (bytes >= (1024 * 1024 * 1024))
			{
				tempSize = (bytes / (1024f * 1024f * 1024f));
				size = tempSize.ToString("0") + " GB";
			}

			return size;
		}

		public static string BytesToString(long byteCount)
		{
			string[] suf = { "B", "KB", "MB", "GB", "TB", "PB", "EB" }; //Longs run out around EB
			if (byteCount == 0)
				return "0" + suf[0];
			long bytes = Math.Abs(byteCount);
			// The unit index is the floor of the base-1024 logarithm. For 1536 that is 1, and 1536
			// / 1024 = 1.5 gives "1.5KB"; a negative count keeps its sign through Math.Sign.
			// Math.Abs throws OverflowException for long.MinValue.
			int place = System.Convert.ToInt32(Math.Floor(Math.Log(bytes, 1024)));
			double scaledSize = Math.Round(bytes / Math.Pow(1024, place), 1);
			return (Math.Sign(byteCount) * scaledSize).ToString() + suf[place];
		}

		public static int SwapEndianness(this int value)
		{
			// Each byte is taken out and put back at the mirrored position, so 0x11223344 becomes
			// 0x44332211.
			var b1 = (value >> 0) & 0xff;
			var b2 = (value >> 8) & 0xff;
			var b3 = (value >> 16) & 0xff;
			var b4 = (value >> 24) & 0xff;

			return b1 << 24 | b2 << 16 | b3 << 8 | b4 << 0;
		}

		/// <summary>
		/// Compares two byte arrays.
		/// </summary>
		/// <returns>True if equal, False if not</returns>
		/// <param name="a1">The first array.</param>
		/// <param name="a2">The second array.</param>
		public static bool ByteArrayCompare(byte[] a1, byte[] a2)
		{
			// Comparing the lengths first keeps every index in the loop valid for both arrays.
			if (a1.Length != a2.Length)
				return false;

			for (int i = 0; i < a1.Length; i++)
				if (a1[i] != a2[i])
					return false;

			return true;
		}


	}
}
