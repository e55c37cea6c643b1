/*
 * Rounding, clamping and NaN helpers for double. The nearest-10/50/100 methods pass through an int
 * cast. For example, 123.4 rounds up to 130, 150 and 200, and rounds down to 100 by 50.
 */
using System;

namespace CropRecordsPCL.Helper
{
    public static class DoubleHelper
    {
        public static double RoundUpToNearest10(this double d) => (int)(Math.Ceiling(d / 10.0) * 10);

        public static double RoundUpToNearest50(this double d) => (int)(Math.Ceiling(d / 50.0) * 50);

        public static double RoundDownToNearest50(this double d) => (int)(Math.Floor(d / 50.0) * 50);

        public static double RoundUpToNearest100(this double d) => (int)(Math.Ceiling(d / 100.0) * 100);

        /// <summary>
        /// Rounds up to the next multiple of 0.05 by scaling by 20; for example, 1.01 becomes 1.05.
        /// </summary>
        public static double RoundUpToNearestPointZeroFive(this double d) => Math.Ceiling(d * 20) / 20;

        public static double Clamp(this double value, double min, double max)
        {
            // min is tested first, so when min is greater than max the result is min.
            return (value < min) ? min : (value > max) ? max : value;
        }
        public static double ZeroIfNaN(this double value)
        {
            return (double.IsNaN(value)) ? 0 : value;
        }
    }
}
