/*
 * Computes growing degree days from a daily high and low, and rolls daily weather records up into
 * per-month results. Both monthly methods group records in a dictionary keyed by year and month,
 * so input order does not matter. Any NaN reading counts as zero. Results come back sorted by
 * year, then by month.
 */
using CropRecordsPCL.Stat;

namespace CropRecordsPCL.QualeVex.WeatherDetails.Calculator;

public class WeatherDataCalculator : IWeatherDataCalculator
{
    /// <summary>
    /// Maps NaN to zero so that one missing reading cannot turn a sum or an average into NaN.
    /// </summary>
    private float SafeFloatValue(float value) { return float.IsNaN(value) ? 0 : value; }

    private double SafeDoubleValue(double value) { return double.IsNaN(value) ? 0 : value; }

    public float CalculateGrowingDegreeDays(float tHigh, float tLow, float tCropBase)
    {
        // Takes the mean of high and low, minus the base, with no clamping. For example, high 20,
        // low 10 and base 5 give 15 − 5 = 10, while high 4, low 0 and base 5 give −3.
        return (SafeFloatValue(tHigh) + SafeFloatValue(tLow)) / 2 - SafeFloatValue(tCropBase);
    }

    public float CalculateGDD(float tHigh, float tLow, float tCropBase)
    {
        return CalculateGrowingDegreeDays(tHigh, tLow, tCropBase);
    }

    public IEnumerable<MonthlyStatDto<double>> GetMonthlyPrecipitation(IEnumerable<Sync.ServerSync_WeatherDetail_V2> source)
    {
        var resultMap = new Dictionary<string, MonthlyStatDto<double>>();
        foreach (var details in source)
        {
            var observationDate = details.ObservationDT;
            var key = $"{observationDate.Year}-{observationDate.Month}";
            if (!resultMap.TryGetValue(key, out var stat))
                stat = new MonthlyStatDto<double>
                {
                    Month = observationDate.Month,
                    Year = observationDate.Year,
                };
            stat.Stat += SafeFloatValue(details.Precipitation__mm);
            resultMap[key] = stat;
        }
        return resultMap.Values.OrderBy(s => s.Year).ThenBy(s => s.Month);
    }

    /// <summary>
    /// The base temperature defaults to 5.0 degrees when the caller passes none.
    /// </summary>
    public IEnumerable<MonthlyStatDto<int>> GetMonthlyGrowingDegreeDays(IEnumerable<Sync.ServerSync_WeatherDetail_V2> source, float cropBaseTemp = 5.0f)
    {
        var resultMap = new Dictionary<string, MonthlyStatDto<int>>();
        foreach (var details in source)
        {
            var observationDate = details.ObservationDT;
            var key = $"{observationDate.Year}-{observationDate.Month}";
            if (!resultMap.TryGetValue(key, out var stat))
                stat = new MonthlyStatDto<int>
                {
                    Month = observationDate.Month,
                    Year = observationDate.Year,
                };
            var tHigh = SafeFloatValue(details.HighTemp__degC);
            var tLow = SafeFloatValue(details.LowTemp__degC);
            var GDD = CalculateGDD(tHigh, tLow, cropBaseTemp);
            // Counts days rather than summing degrees: each record whose GDD is above zero adds
            // one. A month with 31 records, 12 of them with a mean above the base, yields Stat =
            // 12. Two records for the same day both count.
            stat.Stat += GDD > 0 ? 1 : 0;
            resultMap[key] = stat;
        }
        // OrderBy is deferred, so the sort runs each time the result is enumerated.
        return resultMap.Values.OrderBy(s => s.Year).ThenBy(s => s.Month);
    }
}
