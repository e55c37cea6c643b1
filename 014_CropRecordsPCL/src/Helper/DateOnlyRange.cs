/*
 * Pairs two DateOnly values, both defaulting to today's UTC date, and compares ranges by both
 * ends.
 */
using System;

namespace CropRecordsPCL.Helper;

public class DateOnlyRange
{
    public DateOnlyRange()
    {
    }

    public DateOnlyRange(DateOnly startDate, DateOnly endDate)
    {
        StartDate = startDate;
        EndDate = endDate;
    }

    public DateOnly StartDate = DateTime.UtcNow.ToDateOnly();

    public DateOnly EndDate = DateTime.UtcNow.ToDateOnly();

    public static bool EqualRanges(DateOnlyRange range1, DateOnlyRange range2)
    {
        // Two null ranges count as equal, and a null range never equals a non-null one.
        if (range1?.StartDate != range2?.StartDate) return false;
        return range1?.EndDate == range2?.EndDate;
    }
}
