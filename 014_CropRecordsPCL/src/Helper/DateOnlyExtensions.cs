/*
 * Converts a DateOnly to the ticks of its midnight as an Unspecified DateTime.
 */
using System;

namespace CropRecordsPCL.Helper;

public static class DateOnlyExtensions
{
    public static long ToTicks(this DateOnly date)
    {
        return new DateTime(date.Year, date.Month, date.Day).Ticks;
    }
}
