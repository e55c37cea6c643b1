/*
 * Parses strings into numbers and maps null or empty input to markers: NaN for doubles and
 * long.MinValue for longs.
 */
using System;

namespace CropRecordsPCL.Helper
{
	public class ConvertNumbers
	{
		public ConvertNumbers()
		{
		}

		public static double GetDoubleOrNanIfNull(string number)
		{
			if (String.IsNullOrEmpty(number))
				return double.NaN;
			// Non-numeric text throws FormatException instead of giving NaN.
			return Convert.ToDouble(number);
		}

		public static long GetLongOrMinValueIfNull(string number)
		{
			if (String.IsNullOrEmpty(number))
				return long.MinValue;
			return Convert.ToInt64(number);
		}

		public static bool IsPositiveDecimal(string value)
		{
			decimal x;
			// Text that does not parse, and zero, both give false.
			return decimal.TryParse(value, out x) && x > decimal.Zero;
		}


	}
}
