/*
 * Bundles weather observation records, flags saying whether observation and rainfall data are
 * present, and rainfall totals for the last hour and the last 24 hours.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public class QualeVexIOTDashboardData
{
    public List<WeatherObservationRecord> Observations { get; set; } = new();
    public bool HasObservationData { get; set; }
    public bool HasRainfallData { get; set; }
    public double RainfallLastHour { get; set; }
    public double RainfallLast24Hours { get; set; }
}
