/*
 * Converts a stat to a DateTime at the start of the period it covers.
 */
using System.Numerics;

namespace CropRecordsPCL.Stat;

public static class SimpleStatExtensions
{
    public static DateTime AsDate<T>(this ISimpleStat<T> stat) where T : INumberBase<T>
    {
        // Daily must be tested first, because a daily stat also passes the monthly and yearly
        // tests.
        if (stat is DailyStatDto<T> d) { return new DateTime(d.Year, d.Month, d.Day); }

        if (stat is MonthlyStatDto<T> m) { return new DateTime(m.Year, m.Month, 1); }

        if (stat is YearlyStatDto<T> y) { return new DateTime(y.Year, 1, 1); }

        throw new NotSupportedException(stat.GetType().Name);
    }
}
