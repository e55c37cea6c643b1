using System;

namespace RenraTec.Models.QualeVex.QualeVexIOT.QualeVexIOTRainfallAnalytics;

public class QualeVexIOTRainfallAnalyticsDto
{
    public int QualeVexIOTSystemSerialNumber { get; set; }

    /// <summary>
    /// Ticks of the last recorded rainfall event (based on set delta).
    /// </summary>
    public long LastRainfallTicks { get; set; }

    public double RainfallValue { get; set; }

    /// <summary>
    /// Delta defining a rainfall event (e.g. 0.005, 0.1, 1.0).
    /// </summary>
    public double RainfallDelta { get; set; }

    /// <summary>
    /// Convenience accessor to the last rainfall event as DateTime.
    /// </summary>
    public DateTime LastRainfallDateTime => new(LastRainfallTicks);

    /// <summary>
    /// Both tick values should come from the same clock kind, as DateTime subtraction ignores Kind.
    /// </summary>
    public double GetDaysSinceRainfall(long asOfTicks) =>
        (new DateTime(asOfTicks) - LastRainfallDateTime).TotalDays;

    /// <summary>
    /// Measured against UtcNow, so LastRainfallTicks should hold UTC ticks or the result is off by
    /// the zone offset.
    /// </summary>
    public double DaysSinceLastRainfall =>
        (DateTime.UtcNow - LastRainfallDateTime).TotalDays;
}
