/*
 * Carries a field's monthly precipitation and growing-degree-day series, together with the weather
 * sources behind them. Both series use the same year, month and value entries the calculator
 * produces. The sample class supplies one fixed, ready-made instance.
 */
using CropRecordsPCL.QualeVex.WeatherDetails.DTO;
using CropRecordsPCL.Stat;
using static CropRecordsPCL.SwatConstants;

namespace CropRecordsPCL.QualeVex.WeatherDetails.DTO;

public class MonthlyFieldWeatherStatsDto
{
    public MonthlyStatDto<double>[] Precipitation { get; set; } = Array.Empty<MonthlyStatDto<double>>();

    public MonthlyStatDto<int>[] GrowingDegreeDays { get; set; } = Array.Empty<MonthlyStatDto<int>>();

    /// <summary>
    /// Unlike the two empty series, this default is a one-element array holding the enum's default
    /// value.
    /// </summary>
    public Weather.DataSources[] Sources { get; set; } = new Weather.DataSources[1];
}

public static class MonthlyFieldWeatherStatsSamples
{
    /// <summary>
    /// The precipitation entries cover January to April 2000. The growing-degree-day entries run
    /// from November 2000 into February 2001, crossing a year boundary.
    /// </summary>
    public static MonthlyFieldWeatherStatsDto Sample1 = new()
    {
        Precipitation =
        [
            new MonthlyStatDto<double> { Stat = 10, Year = 2000, Month = 1 },
            new MonthlyStatDto<double> { Stat = 20, Year = 2000, Month = 2 },
            new MonthlyStatDto<double> { Stat = 25, Year = 2000, Month = 3 },
            new MonthlyStatDto<double> { Stat = 45, Year = 2000, Month = 4 },
        ],
        GrowingDegreeDays =
        [
            new MonthlyStatDto<int> { Stat = 10, Year = 2000, Month = 11 },
            new MonthlyStatDto<int> { Stat = 20, Year = 2000, Month = 12 },
            new MonthlyStatDto<int> { Stat = 25, Year = 2001, Month = 1 },
            new MonthlyStatDto<int> { Stat = 45, Year = 2001, Month = 2 },
        ],
        Sources = [Weather.DataSources.Pessl],
    };
}
