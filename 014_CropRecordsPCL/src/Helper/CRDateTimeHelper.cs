/*
 * Extension helpers that snap a DateTime to the start or end of its day or year, format it, and
 * relabel or convert its kind. The boundary methods share one rule. An Unspecified value keeps its
 * own calendar fields and stays Unspecified. A Utc or Local value is first converted to local
 * time, so the result is Local and uses the local date.
 */
using System;

namespace CropRecordsPCL.Helper;

public static class CRDateTimeHelper
{
    public static string ToCRDateAndTimeString(this DateTime dateTime)
    {
        // Gives millisecond precision on a 24-hour clock, formatted as the value stands with no
        // kind conversion.
        return dateTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
    }

    public static DateTime StartOfDay(this DateTime dateTime)
    {
        if (dateTime.Kind == DateTimeKind.Unspecified)
            return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, 0, 0, 0,
                DateTimeKind.Unspecified);
        var localDT = dateTime.ToLocalTime();

        return new DateTime(localDT.Year, localDT.Month, localDT.Day, 0, 0, 0, DateTimeKind.Local);
    }

    public static DateTime StartOfYear(this DateTime dateTime)
    {
        if (dateTime.Kind == DateTimeKind.Unspecified)
            return new DateTime(dateTime.Year, 1, 1, 0, 0, 0, DateTimeKind.Unspecified);
        return new DateTime(dateTime.ToLocalTime().Year, 1, 1, 0, 0, 0, DateTimeKind.Local);
    }

    public static DateTime EndOfDay(this DateTime dateTime)
    {
        if (dateTime.Kind == DateTimeKind.Unspecified)
            return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, 23, 59, 59,
                DateTimeKind.Unspecified);
        var localDT = dateTime.ToLocalTime();

        // The day ends at 23:59:59 with zero milliseconds, while EndOfYear and EndOfDayInvariant
        // end at .999.
        return new DateTime(localDT.Year, localDT.Month, localDT.Day, 23, 59, 59, DateTimeKind.Local);
    }

    public static DateTime EndOfYear(this DateTime dateTime)
    {
        if (dateTime.Kind == DateTimeKind.Unspecified)
            return new DateTime(dateTime.Year, 12, 31, 23, 59, 59, 999, DateTimeKind.Unspecified);
        return new DateTime(dateTime.ToLocalTime().Year, 12, 31, 23, 59, 59, 999, DateTimeKind.Local);
    }

    public static DateTime EndOfDayInvariant(this DateTime dateTime)
    {
        // AddDays and Date keep the Kind, so nothing is converted. For example, 2024-03-05 14:00
        // becomes 2024-03-06 00:00, and one millisecond less is 2024-03-05 23:59:59.999.
        var nextDay = dateTime.AddDays(1).Date;
        return nextDay.AddMilliseconds(-1);
    }

    public static bool IsToday(this DateTime dateTime)
    {
        return dateTime.Date == DateTime.Today;
    }

    public static DateTime ChangeKind(this DateTime dateTime, DateTimeKind kind)
    {
        // Keeps the same ticks under a new label, so the clock time is not shifted.
        return new DateTime(dateTime.Ticks, kind);
    }

    public static DateTime UtcTicksToLocalDateTime(long utcTicks)
    {
        var date = new DateTime(utcTicks, DateTimeKind.Utc);
        return date.ToLocalTime();
    }

    public static int ToDayOfYear365(DateTime date)
    {
        var doy = date.DayOfYear;
        // Maps leap-year days onto a 365-day calendar. Feb 29 shares 59 with Feb 28, March 1 (day
        // 61) becomes 60 as in a common year, and Dec 31 gives 365.
        if (DateTime.IsLeapYear(date.Year))
        {
            if (date.Month == 2 && date.Day == 29)
                return 59;
            if (doy >= 60)
                doy--;
        }

        return doy;
    }
}
