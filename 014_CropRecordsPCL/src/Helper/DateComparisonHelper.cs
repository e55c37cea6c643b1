/*
 * Treats two DateTimes as equal when they differ by strictly less than the tolerance's magnitude,
 * so a zero tolerance never matches.
 */
using System;

namespace CropRecordsPCL.Helper
{
    public class DateComparisonHelper
    {
        public static bool DatesAreEqual(DateTime date1, DateTime date2, TimeSpan tolerance)
        {
            return (Math.Abs((date1 - date2).TotalMilliseconds) < Math.Abs(tolerance.TotalMilliseconds));
        }
    }
}
