/*
 * Builds a substitute day of hourly weather for a station and date by averaging the same calendar
 * day over the four preceding years. GetWeatherDataAsync asks GetRawDataAsync for each earlier
 * year. That helper loads a whole month of raw observations through the base class's
 * QueryServerAsync, keeps it in the shared _rawMonthlyObservationsCache, and splits it into one
 * entry per day. The averaged result is stored in this class's own _fallbackCache under the
 * requested station and date, so a repeat call skips both the queries and the averaging.
 */
using CropRecordsPCL.Models;
using Microsoft.Extensions.Caching.Memory;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.QualeVex.WeatherDetails;

public class WeatherFallbackService : WeatherServiceBase, IWeatherService
{
    /// <summary>
    /// Holds finished fallback days apart from the base class's raw monthly cache. It is created
    /// per instance, so results are not shared between service instances.
    /// </summary>
    private readonly IMemoryCache _fallbackCache;

    public WeatherFallbackService(IWeatherRawDataService weatherRawDataService) : base(weatherRawDataService)
    {
        _fallbackCache = new MemoryCache(new MemoryCacheOptions());
    }

    public async Task<WeatherData[]> GetWeatherDataAsync(string weatherStation, string fallbackWeatherStation, DateOnly date)
    {
        WeatherStationDate weatherStationDate = new WeatherStationDate(weatherStation, date);

        if (!_fallbackCache.TryGetValue(weatherStationDate, out WeatherData[] fallbackData))
        {
            // Slots 1 to 24 hold hours, and slots 0 and 25 stay null. This matches the 1-based
            // hour indexing used when the raw day arrays are read below.
            fallbackData = new WeatherData[26];

            for (int i = 1; i <= 24; i++)
            {
                fallbackData[i] = new WeatherData();
                // Slot i is stamped at hour i - 1 of the requested date, so slot 1 is 00:00 and
                // slot 24 is 23:00.
                fallbackData[i].observation_dt = weatherStationDate.Date.ToDateTime(new TimeOnly(i - 1, 0));
            }

            int lastYear = weatherStationDate.Date.Year - 1;
            // For a 2024 date this gives lastYear 2023 and firstYear 2020, so four earlier years
            // are averaged.
            int firstYear = lastYear - 3;

            List<WeatherData[]> fallbackObservations = new List<WeatherData[]>();

            for (int year = firstYear; year <= lastYear; year++)
            {
                DateOnly queryDate = Helper.Date.ToDateOnly(DateTime.MinValue);

                // February 29 falls back to February 28 because most earlier years have no 29th,
                // and the DateOnly constructor throws for a day that does not exist.
                if (weatherStationDate.Date.Month == 2 && weatherStationDate.Date.Day == 29)
                {
                    queryDate = new DateOnly(year, weatherStationDate.Date.Month, 28);
                }
                else
                {
                    queryDate = new DateOnly(year, weatherStationDate.Date.Month, weatherStationDate.Date.Day);
                }

                WeatherStationDate queryWeatherStationDate = new WeatherStationDate(weatherStationDate.WeatherStation, queryDate);
                var dailyObservations = await GetRawDataAsync(queryWeatherStationDate);

                // A year whose day is absent from the month set is skipped, so the average uses
                // fewer years instead of failing.
                if (dailyObservations.TryGetValue(queryWeatherStationDate, out WeatherData[] dayData))
                {
                    fallbackObservations.Add(dayData);
                }
            }

            // Each numeric measurement is averaged on its own. Values are read and written through
            // reflection, so one loop covers every property named in numericWeatherMeasurements.
            for (int i = 0; i < numericWeatherMeasurements.Count; i++)
            {
                var measurement = numericWeatherMeasurements[i];
                var propertyInfo = typeof(WeatherData).GetProperty(measurement);
                // Counts, per hour slot, how many years supplied a non-null value. A null never
                // raises the count, so it does not pull the average down.
                int[] rollingCount = new int[26];

                foreach (var observation in fallbackObservations)
                {
                    for (int j = 1; j <= 24; j++)
                    {
                        var obs = observation[j];
                        if (obs != null)
                        {
                            var value = GetPropertyValue(propertyInfo, obs);
                            if (value != null)
                            {
                                var fallback = GetPropertyValue(propertyInfo, fallbackData[j]);

                                // The first contributing year seeds the sum because the fallback
                                // slot starts empty.
                                if (fallback == null)
                                {
                                    fallback = value;
                                }
                                else
                                {
                                    fallback += value;
                                }
                                rollingCount[j]++;

                                SetPropertyValue(propertyInfo, fallbackData[j], fallback);
                            }
                        }
                    }
                }

                for (int j = 1; j <= 24; j++)
                {
                    var hourValue = GetPropertyValue(propertyInfo, fallbackData[j]);
                    // Example: values 10, 12 and 14 from three years sum to 36, and dividing by a
                    // count of 3 gives 12.
                    hourValue /= rollingCount[j];
                    SetPropertyValue(propertyInfo, fallbackData[j], hourValue);
                    // Records on this hour that the measurement was filled by averaging earlier
                    // years.
                    fallbackData[j].fallbacks.Add(measurement);
                }
            }

            _fallbackCache.Set(weatherStationDate, fallbackData, _cacheEntryOptions);
        }

        return fallbackData;
    }

    private async Task<Dictionary<WeatherStationDate, WeatherData[]>> GetRawDataAsync(WeatherStationDate weatherStationDate)
    {
        // Raw data is fetched and cached by month, keyed on the first day. Looking up 15 March for
        // a given year therefore loads all of that March once, and any other March date of the
        // same year reuses it.
        DateOnly cacheDate = new DateOnly(weatherStationDate.Date.Year, weatherStationDate.Date.Month, 1);
        WeatherStationDate weatherStationCacheDate = new WeatherStationDate(weatherStationDate.WeatherStation, cacheDate);

        if (!_rawMonthlyObservationsCache.TryGetValue(weatherStationCacheDate, out List<WeatherData[]> weatherObservations))
        {
            weatherObservations = await QueryServerAsync(weatherStationCacheDate);
            _rawMonthlyObservationsCache.Set(weatherStationCacheDate, weatherObservations, _cacheEntryOptions);
        }

        int daysInMonth = DateTime.DaysInMonth(cacheDate.Year, cacheDate.Month);

        Dictionary<WeatherStationDate, WeatherData[]> datesInSet = new Dictionary<WeatherStationDate, WeatherData[]>();

        // Example: February 2023 has 28 days, so entries 0 to 27 of the month list become the keys
        // 1 to 28 February. The list must hold at least that many day arrays.
        for (int i = 0; i < daysInMonth; i++)
        {
            var observations = weatherObservations[i];
            var dateInSet = new DateOnly(cacheDate.Year, cacheDate.Month, i + 1);
            WeatherStationDate dayWeatherStationDate = new WeatherStationDate(weatherStationDate.WeatherStation, dateInSet);

            datesInSet.Add(dayWeatherStationDate, observations);
        }

        return datesInSet;
    }
}
