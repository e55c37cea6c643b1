/*
 * Holds a start and end DateTime, both defaulting to the current UTC time, with checks for
 * equality, the years covered and length.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.Helper;

public class DateRange
{
    public DateRange()
    {
    }

    public DateRange(System.DateTime startDate, System.DateTime endDate)
    {
        StartDate = startDate;
        EndDate = endDate;
    }

    public System.DateTime StartDate = System.DateTime.UtcNow;

    public System.DateTime EndDate = System.DateTime.UtcNow;

    public static bool EqualRanges(DateRange range1, DateRange range2)
    {
        if (range1?.StartDate != range2?.StartDate) return false;
        return range1?.EndDate == range2?.EndDate;
    }

    public HashSet<int> Years()
    {
        var year = StartDate.Year;
        var rv = new HashSet<int>();
        while (year <= EndDate.Year) rv.Add(year++);
        return rv;
    }

    public static bool Exceeds(DateRange range, long ticks)
    {
        if (range == null) return false;
        // A null range never exceeds; otherwise the span must be strictly longer than the given
        // ticks.
        return range.EndDate.Ticks - range.StartDate.Ticks > ticks;
    }
}
