/*
 * Serves as a base for weather services. It loads a month of raw hourly observations for one
 * station and lays them out as one 26-slot array per day. Each day's array holds the previous
 * day's 23:00, that day's 24 hours and the next day's 00:00. Reflection helpers read and write
 * numeric properties as nullable doubles. Derived classes share the raw data service given to the
 * constructor, a private memory cache whose entries expire ten minutes after being added, and a
 * station-and-date value type.
 */
using System.Reflection;
using CropRecordsPCL.Models;
using Microsoft.Extensions.Caching.Memory;

namespace CropRecordsPCL.QualeVex.WeatherDetails;

public class WeatherServiceBase
{
    /// <summary>
    /// Lists property names that are treated as numeric measurements; it mixes lowercase names with
    /// double-underscore unit names.
    /// </summary>
    protected List<string> numericWeatherMeasurements = new()
    {
        "temp_degc",
        "dew_point_temp_degc",
        "rel_humidity_percent",
        "precip_amount_mm",
        "wind_dir_deg",
        "wind_spd_kmh",
        "visibility_km",
        "stn_press_kpa",
        "HighTemp__degC",
        "LowTemp__degC",
        "SolarRadiation__w_per_m2",
    };
    
    /// <summary>
    /// Widens double and int values to double; any other type returns null, including float, as
    /// does a null value.
    /// </summary>
    protected static double? GetPropertyValue(PropertyInfo propertyInfo, WeatherData hourlyObservation)
    {
        var rawValue = propertyInfo.GetValue(hourlyObservation);
        return rawValue switch
        {
            null => null,
            double d => d,
            int i => i,
            _ => null
        };
    }

    /// <summary>
    /// Writes a double straight to a double? property. For an int? property it rounds with
    /// Math.Round's default to-even rule, so 2.5 becomes 2 and 3.5 becomes 4. A non-null value for
    /// any other property type throws. A null value is written to the property whatever its type.
    /// </summary>
    protected void SetPropertyValue(PropertyInfo propertyInfo, object targetObject, double? value)
    {
        switch (value)
        {
            case not null when propertyInfo.PropertyType == typeof(double?):
                propertyInfo.SetValue(targetObject, value.Value);
                break;

            case not null when propertyInfo.PropertyType == typeof(int?):
            {
                var intValue = (int)Math.Round(value.Value);
                propertyInfo.SetValue(targetObject, intValue);
                break;
            }
            case not null:
                throw new InvalidOperationException("Unsupported property type");
            default:
                propertyInfo.SetValue(targetObject, null);
                break;
        }
    }

    /// <summary>
    /// These are slot indices into each day's array and match the layout described on
    /// QueryServerAsync.
    /// </summary>
    protected const int ElementYesterday2300 = 0;
    protected const int ElementToday0000 = 1;
    protected const int ElementToday2300 = 24;
    protected const int ElementTomorrow0000 = 25;
    protected const int ElementCount = 26;

    protected readonly MemoryCacheEntryOptions _cacheEntryOptions = new()
    {
        AbsoluteExpirationRelativeToNow = TimeSpan.FromMinutes(10),
    };

    /// <summary>
    /// The cache is created here rather than injected, so each service instance has its own.
    /// </summary>
    protected readonly IMemoryCache _rawMonthlyObservationsCache = new MemoryCache(new MemoryCacheOptions());

    /// <summary>
    /// Value equality on station and date lets two keys with the same fields compare equal.
    /// </summary>
    protected readonly record struct WeatherStationDate(string WeatherStation, DateOnly Date);

    protected readonly IWeatherRawDataService bsi;

    public WeatherServiceBase(IWeatherRawDataService weatherRawDataService)
    {
        bsi = weatherRawDataService;
    }

    /// <summary>
    /// returns an array of hourly weather observations for every date in a month
    /// the array ia 26 elements indexed as follows
    ///  0     = yesterday at 2300
    ///  1 - 24   = today at 0000 - 2300
    ///  25 = tomorrow at 0000
    /// </summary>
    /// <param name="weatherStationDate"></param>
    /// <returns></returns>
    protected async Task<List<WeatherData[]>> QueryServerAsync(WeatherStationDate weatherStationDate)
    {
        // Fetches the whole month containing the date, whichever day of the month is asked for.
        var queryDate = weatherStationDate.Date;
        var firstDayOfMonth = new DateOnly(queryDate.Year, queryDate.Month, 1);
        var lastDayOfMonth = new DateOnly(
            queryDate.Year,
            queryDate.Month,
            DateTime.DaysInMonth(queryDate.Year, queryDate.Month)
        );

        var observations = await bsi.LoadRawServerDataAsync(weatherStationDate.WeatherStation, firstDayOfMonth, lastDayOfMonth);
        // Sorting by time means a later observation within the same hour overwrites an earlier one
        // in its slot.
        observations = observations.OrderBy(o => o.observation_dt).ToList();

        var monthlyObservations = new List<WeatherData[]>();
        // Creates one array per calendar day, for example 28 for a non-leap February.
        for (var day = 0; day < lastDayOfMonth.Day; day++)
            monthlyObservations.Add(new WeatherData[ElementCount]);

        for (var index = 0; index < observations.Count; index++)
        {
            var observation = observations[index];
            var observationDate = CropRecordsPCL.Helper.Date.ToDateOnly(observation.observation_dt);
            var hour = observation.observation_dt.Hour;
            var day = observationDate.Day - 1;
            // A midnight reading is also copied into the previous day's slot 25. The first day of
            // the month has no previous day in the list, so it is skipped there.
            if (hour == 0)
            {
                if (observationDate != firstDayOfMonth)
                    monthlyObservations[day - 1][ElementTomorrow0000] = observation;
            }
            else if (hour == 23)
            {
                // A 23:00 reading is also copied into slot 0 of the next day. As a result, day 1's
                // slot 0 and the last day's slot 25 always stay null.
                if (observationDate != lastDayOfMonth)
                    monthlyObservations[day + 1][0] = observation;
            }

            // Each reading lands in its own day at slot hour + 1. A reading on the 5th at 23:00
            // fills index 4, slot 24, and also index 5, slot 0.
            monthlyObservations[day][1 + hour] = observation;
        }

        return monthlyObservations;
    }
}
