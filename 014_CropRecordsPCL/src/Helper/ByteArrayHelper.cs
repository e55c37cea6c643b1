/*
 * Converts between hexadecimal text and byte arrays, two characters per byte, with lowercase
 * output.
 */
using System.Linq;

namespace CropRecordsPCL.Helper
{
	public static class ByteArrayHelper
	{
		public static byte[] StringToByteArray(string hex)
		{
			// Parses the two characters at each even index in base 16, so "0aFF" gives 0x0A, 0xFF;
			// an odd length makes the last Substring throw.
			return Enumerable.Range(0, hex.Length)
				 .Where(x => x % 2 == 0)
				 .Select(x => System.Convert.ToByte(hex.Substring(x, 2), 16))
				 .ToArray();
		}

		public static string ByteArrayToString(byte[] ba)
		{
			System.Text.StringBuilder hex = new System.Text.StringBuilder(ba.Length * 2);
			foreach (byte b in ba)
				hex.AppendFormat("{0:x2}", b);
			return hex.ToString();
		}
	}
}
