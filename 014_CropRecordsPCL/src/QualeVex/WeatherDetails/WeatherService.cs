/*
 * Fills gaps in hourly weather observations for a station and day, one calendar month at a time.
 * On a cache miss it gathers raw data for the month before, the month of and the month after the
 * date, then handles every day of the requested month in two passes. The first pass fills each
 * missing hourly value from the same hour on nearby days, or from a fallback station reached
 * through another IWeatherService. The second pass blends values from present hours earlier and
 * later in the same day. Each finished day is stored in a per-instance memory cache keyed by
 * station and date, and the requested day is read back from there; day arrays have 26 slots, with
 * clock hours 0–23 at indices 1–24.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.QualeVex.WeatherDetails;
using Microsoft.Extensions.Caching.Memory;
using System.Reflection;

namespace CropRecordsPCL.QualeVex.WeatherDetails;

/// <summary>
/// Uses the raw monthly cache, cache entry options and property helpers it inherits, and keeps its
/// own cache for finished days, so raw months and interpolated days are cached separately.
/// </summary>
public class WeatherService : WeatherServiceBase, IWeatherService
{
    /// <summary>
    /// Keyed by WeatherStationDate for single days; each entry is a 26-slot array written by
    /// InterpolateMonthAsync. It is created in the constructor, so every instance has its own
    /// cache.
    /// </summary>
    private readonly IMemoryCache _interpolatedDailyObservationsCache;
    private readonly IWeatherRawDataService _weatherRawDataService;
    /// <summary>
    /// Called with the fallback station as both its station and its fallback; its days supply
    /// values when the primary station has none nearby.
    /// </summary>
    private readonly IWeatherService _weatherFallbackService;

    /// <summary>
    /// The raw data service is also passed to the base class. The interpolated cache is created
    /// here with default options.
    /// </summary>
    public WeatherService(
        IWeatherRawDataService weatherRawDataService,
        IWeatherService weatherFallbackService)
        : base(weatherRawDataService)
    {
        _weatherRawDataService = weatherRawDataService;
        _weatherFallbackService = weatherFallbackService;

        _interpolatedDailyObservationsCache = new MemoryCache(new MemoryCacheOptions());
    }

    /// <summary>
    /// Returns the cached day if there is one; otherwise interpolates the whole month containing
    /// date and returns that day. A miss for one day therefore fills the cache for every day of its
    /// month, so later calls for other days in that month hit the cache while the entries last.
    /// </summary>
    public async Task<WeatherData[]> GetWeatherDataAsync(
        string weatherStation,
        string? fallbackWeatherStation,
        DateOnly date)
    {
        WeatherStationDate weatherStationDate = new WeatherStationDate(weatherStation, date);
        // The key holds only the station and the day. fallbackWeatherStation is not part of it, so
        // a cached day is returned whatever fallback the caller passes.
        if (!_interpolatedDailyObservationsCache.TryGetValue(weatherStationDate, out WeatherData[]? dayObservations))
        {
            // Three months are needed because the day-to-day pass searches up to five days before
            // and after each day, and that window can cross into the neighbouring months.
            var threeMonthsOfRawData = await GetThreeMonthsOfRawDataAsync(weatherStationDate);

            dayObservations = await GetInterpolatedDataForDateAsync(
                threeMonthsOfRawData,
                weatherStation,
                fallbackWeatherStation,
                date);
        }

        return dayObservations;
    }

    /// <summary>
    /// Builds a per-day dictionary, keyed by station and day, for the month before, the month of
    /// and the month after the given date. Raw data comes a month at a time from the inherited raw
    /// cache and is queried from the server only on a miss. For a date in March, the dictionary
    /// holds one entry for every day of February, March and April.
    /// </summary>
    private async Task<Dictionary<WeatherStationDate, WeatherData[]>> GetThreeMonthsOfRawDataAsync(WeatherStationDate weatherStationDate)
    {
        DateOnly firstDayOfMonth = new DateOnly(
            weatherStationDate.Date.Year,
            weatherStationDate.Date.Month,
            1);

        var weatherData = new Dictionary<WeatherStationDate, WeatherData[]>();

        // Offsets -1, 0 and 1 select the previous, current and next month. AddMonths handles year
        // boundaries, so a date in January also loads December of the year before.
        int monthOffset = -1;
        while (monthOffset <= 1)
        {
            DateOnly cacheDate = firstDayOfMonth.AddMonths(monthOffset);

            //Get raw data from cache or server
            var weatherStationCacheDate = new WeatherStationDate(weatherStationDate.WeatherStation, cacheDate);

            // The raw cache key uses the first day of each month, so one entry serves every day of
            // that month.
            if (!_rawMonthlyObservationsCache.TryGetValue(weatherStationCacheDate, out List<WeatherData[]>? cacheValue))
            {
                // Query data from web.
                cacheValue = await QueryServerAsync(weatherStationCacheDate);
                _rawMonthlyObservationsCache.Set(weatherStationCacheDate, cacheValue, _cacheEntryOptions);
            }

            // The monthly list is read at indices 0 to daysInMonth - 1, one array per day. A
            // shorter list makes cacheValue[index] throw.
            var daysInMonth = DateTime.DaysInMonth(cacheDate.Year, cacheDate.Month);
            //Add raw data to weatherData
            for (int index = 0; index < daysInMonth; index++)
            {
                // List index is day of month minus one: index 0 is the 1st.
                var weatherStationDateObservations = cacheValue[index];
                var observationDate = new DateOnly(
                    cacheDate.Year,
                    cacheDate.Month,
                    index + 1);

                var weatherStationDateIndexer = new WeatherStationDate(weatherStationDate.WeatherStation, observationDate);
                // Add throws on a duplicate key. The keys stay unique because each month
                // contributes distinct days for a single station.
                weatherData.Add(weatherStationDateIndexer, weatherStationDateObservations);
            }

            monthOffset++;
        }

        return weatherData;
    }

    /// <summary>
    /// Gets the fallback service's finished day for the fallback station, passing that same station
    /// as its own fallback.
    /// </summary>
    private async Task<WeatherData[]?> GetFallbackObservationsAsync(string? fallbackWeatherStation, DateOnly date)
    {
        var weatherData = await _weatherFallbackService.GetWeatherDataAsync(fallbackWeatherStation, fallbackWeatherStation, date);

        return weatherData;
    }

    /// <summary>
    /// Runs the month interpolation, then reads the requested day back from the interpolated cache
    /// rather than using a return value. A missing entry, a null entry or an array whose length is
    /// not 26 raises InvalidDataException.
    /// </summary>
    private async Task<WeatherData[]> GetInterpolatedDataForDateAsync(
        Dictionary<WeatherStationDate, WeatherData[]> threeMonthsOfRawData,
        string weatherStation,
        string? fallbackWeatherStation,
        DateOnly date)
    {
        await InterpolateMonthAsync(threeMonthsOfRawData, weatherStation, fallbackWeatherStation, date);

        var weatherStationDate = new WeatherStationDate(weatherStation, date);
        if (!_interpolatedDailyObservationsCache.TryGetValue(weatherStationDate, out WeatherData[]? dayObservations) ||
            dayObservations is null || dayObservations.Length != 26)
        {
            throw new InvalidDataException("Values were interpolated, but are missing");
        }

        return dayObservations;
    }

    /// <summary>
    /// Interpolates the missing values for a month
    /// </summary>
    /// <param name="threeMonthsOfRawData">Dictionary of WeatherStationDate and weather data (containing month before, month of and month after date in WeatherStationDate) indexed by day</param>
    /// <param name="weatherStation">Weather station identifier</param>
    /// <param name="date">Date to interpolate the values for</param>
    private async Task InterpolateMonthAsync(
        Dictionary<WeatherStationDate, WeatherData[]> threeMonthsOfRawData,
        string weatherStation,
        string? fallbackWeatherStation,
        DateOnly date)
    {
        // The loop covers every calendar day of the month, from the 1st to the last. DaysInMonth
        // accounts for February in leap years.
        var interpolationDate = new DateOnly(date.Year, date.Month, 1);
        var lastDayOfMonth = new DateOnly(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month));

        while (interpolationDate <= lastDayOfMonth)
        {
            var weatherStationInterpolationDate = new WeatherStationDate(
                weatherStation,
                interpolationDate);
            WeatherData[]? dayObservations;
            // A day with no raw data gets an empty 26-slot array, and InterpolateDayToDayAsync
            // then creates every hourly row in it. That new array is not added to
            // threeMonthsOfRawData, so neighbouring days never search it.
            if (!threeMonthsOfRawData.TryGetValue(weatherStationInterpolationDate, out dayObservations))
            {
                dayObservations = new WeatherData[26];
            }

            // Order matters: the day-to-day pass creates the hourly rows and returns which hour
            // and measurement cells were null on entry. The hour-to-hour pass needs both the rows
            // and those flags.
            var numericalWeatherObservationIsNull = await InterpolateDayToDayAsync(
                threeMonthsOfRawData,
                weatherStation,
                fallbackWeatherStation,
                interpolationDate,
                dayObservations);

            InterpolateHourToHour(dayObservations, numericalWeatherObservationIsNull);

            // Each day is cached with the inherited entry options as soon as both passes finish,
            // which is what GetInterpolatedDataForDateAsync later reads.
            _interpolatedDailyObservationsCache.Set(weatherStationInterpolationDate, dayObservations, _cacheEntryOptions);
            dayObservations = null;

            interpolationDate = interpolationDate.AddDays(1);
        }
    }

    /// <summary>
    /// For each measurement, revisits only the hours flagged as null before the day-to-day pass. It
    /// blends three sources: the carried value of the nearest present hour before, the carried
    /// value of the nearest present hour after, and the day-to-day value now in the row.
    /// </summary>
    private void InterpolateHourToHour(WeatherData[] dayObservations, bool[,] isHourPropertyNull)
    {
        for (int numericalWeatherId = 0; numericalWeatherId < numericWeatherMeasurements.Count; numericalWeatherId++)
        {
            string propertyName = numericWeatherMeasurements[numericalWeatherId];

            var propertyInfo = typeof(WeatherData).GetProperty(propertyName);

            // The forward arrays come from CalculateInterpolationForwardValuesAndWeighting, whose
            // upward scan carries values from earlier hours. The backward arrays come from the
            // downward scan and carry values from later hours. Both are built at the first flagged
            // hour of a measurement and reused for the rest of the day.
            double?[]? forwardInterpolationValues = null;
            double?[]? forwardInterpolationWeighting = null;
            double?[]? backwardInterpolationValues = null;
            double?[]? backwardInterpolationWeighting = null;

            for (int hourElement = 1; hourElement <= 24; hourElement++)
            {
                // Hours that had a value on entry are left untouched; their values only act as
                // anchors in the carried arrays.
                if (isHourPropertyNull[hourElement, numericalWeatherId])
                {
                    //Calculate interpolation arrays and keep them available for next values until day is over
                    if (forwardInterpolationValues == null)
                    {
                        (forwardInterpolationValues, forwardInterpolationWeighting) = CalculateInterpolationForwardValuesAndWeighting(dayObservations, isHourPropertyNull, numericalWeatherId, propertyInfo);
                    }
                    if (backwardInterpolationValues == null)
                    {
                        (backwardInterpolationValues, backwardInterpolationWeighting) = CalculateInterpolationBackwardValuesAndWeighting(dayObservations, isHourPropertyNull, numericalWeatherId, propertyInfo);
                    }

                    // This row is non-null for hours 1 to 24 because the day-to-day pass created
                    // and stored every such row.
                    var weatherData = dayObservations[hourElement];

                    var weatherDataValue = GetPropertyValue(propertyInfo, weatherData);

                    //Augment weighted value from both interpolation directions
                    double? weatherValue = null;
                    // weatherValue accumulates each value times its weight, and sumOfFactors the
                    // weights. Both stay null when neither direction has a carried value for this
                    // hour.
                    double? sumOfFactors = null;
                    if (forwardInterpolationValues[hourElement] != null && forwardInterpolationWeighting[hourElement] != null)
                    {
                        if (!weatherValue.HasValue)
                        {
                            weatherValue = 0;
                            sumOfFactors = 0;
                        }

                        weatherValue += forwardInterpolationValues[hourElement]!.Value * forwardInterpolationWeighting[hourElement]!.Value;
                        sumOfFactors += forwardInterpolationWeighting[hourElement]!.Value;
                    }

                    if (backwardInterpolationValues[hourElement] != null && backwardInterpolationWeighting[hourElement] != null)
                    {
                        if (!weatherValue.HasValue)
                        {
                            weatherValue = 0;
                            sumOfFactors = 0;
                        }

                        weatherValue += backwardInterpolationValues[hourElement]!.Value * backwardInterpolationWeighting[hourElement]!.Value;
                        sumOfFactors += backwardInterpolationWeighting[hourElement]!.Value;
                    }

                    //Calculate weighted average based on NWS present value count
                    if (weatherDataValue.HasValue && weatherValue != null)
                    {
                        // When the row already has a day-to-day value, it receives the leftover
                        // weight, 1 - sumOfFactors. Flagged hours only get carried weights of at
                        // most 0.5 from each side, so the leftover is not negative. Example: an
                        // earlier value 10 at weight 0.5, a later value 20 at weight 0.4 and a
                        // day-to-day value 16 give 5 + 8 + 16 × 0.1 = 14.6.
                        var weightedNwsValue = weatherDataValue.Value;
                        double forwardBackwardWeighting = 1 - sumOfFactors!.Value;
                        var weightedForwardBackwardValue = weightedNwsValue * forwardBackwardWeighting;
                        weatherValue += weightedForwardBackwardValue;

                        weatherData.hourly_interpolation_count++;
                    }
                    else if (weatherDataValue.HasValue)
                    {
                        // No carried values exist, so the day-to-day value stands and
                        // hourly_interpolation_count is not incremented.
                        weatherValue = weatherDataValue;
                    }
                    else if (weatherValue != null)
                    {
                        // No day-to-day value exists, so dividing by the weight sum gives a
                        // weighted mean of the carried values. Example: 10 at weight 0.3 and 20 at
                        // weight 0.1 give (3 + 2) / 0.4 = 12.5.
                        weatherValue = weatherValue / sumOfFactors;
                        weatherData.hourly_interpolation_count++;
                    }

                    // When all three sources are missing, weatherValue is null and the property is
                    // set to null.
                    SetPropertyValue(propertyInfo, weatherData, weatherValue);
                }
            }
        }
    }

    /// <summary>
    /// Returns two arrays of interpolation values and their weights for the given isHourPropertyNull to the left of a dayOfmonth object
    /// </summary>
    /// <param name="dayObservations">Observations of a single daa</param>
    /// <param name="isHourPropertyNull">Indicates whether the numericalWeatherMeasurementId for a specific day and hour was NULL</param>
    /// <param name="numericalWeatherMeasurementId">Index of the numerical weather measurement being sought in the dayObservation</param>
    /// <param name="propertyInfo">Property for the weather measurement being sought</param>
    /// <returns>Interpolation values and their weights for the given isHourPropertyNull to the left of a dayOfmonth object</returns>
    private static (double?[] forwardInterpolationValues, double?[] forwardInterpolationWeighting) CalculateInterpolationBackwardValuesAndWeighting(
        WeatherData[] dayObservations,
        bool[,] isHourPropertyNull,
        int numericalWeatherMeasurementId,
        PropertyInfo propertyInfo)
    {
        //Interpolate face based on following values
        double?[] forwardInterpolationValues = new double?[26];
        double?[] forwardInterpolationWeighting = new double?[26];

        // Scans indices 25 down to 1, carrying values from later hours toward earlier ones. A
        // present cell gets weight 1 and restarts the carry at 0.5; each null cell after it in
        // scan order takes the carried value at the current weight, which then drops by 0.1.
        double? interpolatedForwardValue = null;
        // Starting at -1 fails the weight check, so null cells met before the first present cell
        // in scan order keep null entries.
        double forwardWeighting = -1;
        for (int hourElement = dayObservations.Length - 1; hourElement > 0; hourElement--)
        {
            var hour = dayObservations[hourElement];
            // Null rows are skipped without using up any weight.
            if (hour != null)
            {
                var weatherDataValue = GetPropertyValue(propertyInfo, hour);

                // Indices 0 and 25 are never flagged by the day-to-day pass. Any non-null row
                // there is therefore treated as present, even if its property value is null; null
                // carried values are ignored when the hour-to-hour pass combines them.
                if (!isHourPropertyNull[hourElement, numericalWeatherMeasurementId])
                {
                    //Calculate new forward value and set the weighting for preceding hours to 0.5, then 0.4, 0.3 and so forth
                    interpolatedForwardValue = weatherDataValue;
                    forwardInterpolationWeighting[hourElement] = 1;
                    forwardWeighting = 0.5;
                    forwardInterpolationValues[hourElement] = weatherDataValue;
                }
                else
                {
                    // The check against -double.Epsilon admits a weight of zero or the float
                    // remainder near it. After a present cell, null cells get 0.5, 0.4, 0.3, 0.2,
                    // 0.1 and then about zero, after which the carry stops until the next present
                    // cell.
                    if (forwardWeighting > -double.Epsilon)
                    {
                        forwardInterpolationValues[hourElement] = interpolatedForwardValue;
                        forwardInterpolationWeighting[hourElement] = forwardWeighting;
                        forwardWeighting -= 0.1;
                    }
                }
            }
        }

        return (forwardInterpolationValues, forwardInterpolationWeighting);
    }

    /// <summary>
    /// Returns the arrays of interpolation values and their weights for the given isHourPropertyNull to the right of dayOfmonth object
    /// </summary>
    /// <param name="dayObservations">Observations of a single day</param>
    /// <param name="isHourPropertyNull">Indicates whether the numericalWeatherMeasurementId for a specific day and hour was NULL</param>
    /// <param name="numericalWeatherMeasurementId">Index of the numerical weather measurement being sought in the dayObservation</param>
    /// <param name="propertyInfo">Property for the weather measurement being sought</param>
    private static (double?[] backwardInterpolationValues, double?[] backwardInterpolationWeighting) CalculateInterpolationForwardValuesAndWeighting(
        WeatherData[] dayObservations,
        bool[,] isHourPropertyNull,
        int numericalWeatherMeasurementId,
        PropertyInfo propertyInfo)
    {
        //Interpolate face based on preceeding values
        double?[] backwardInterpolationValues = new double?[26];
        double?[] backwardInterpolationWeighting = new double?[26];

        double? interpolatedBackwardValue = null;
        double backwardWeighting = -1;
        // Scans indices 0 up to 24, since Length - 1 excludes the last slot, carrying values from
        // earlier hours toward later ones.
        for (int hourElement = 0; hourElement < dayObservations.Length-1; hourElement++)
        {
            var hour = dayObservations[hourElement];
            if (hour != null)
            {
                var weatherDataValue = GetPropertyValue(propertyInfo, hour);

                if (!isHourPropertyNull[hourElement, numericalWeatherMeasurementId])
                {
                    //Calculate new backward value and set the weighting for following hours to 0.5, then 0.4, 0.3 and so forth
                    interpolatedBackwardValue = weatherDataValue;
                    backwardInterpolationWeighting[hourElement] = 1;
                    backwardWeighting = 0.5;
                    backwardInterpolationValues[hourElement] = weatherDataValue;
                }
                else
                {
                    // Same cutoff as the downward scan: five null hours after a present one get
                    // 0.5 down to 0.1, the sixth about zero, and the rest nothing.
                    if (backwardWeighting > -double.Epsilon)
                    {
                        backwardInterpolationValues[hourElement] = interpolatedBackwardValue;
                        backwardInterpolationWeighting[hourElement] = backwardWeighting;
                        backwardWeighting -= 0.1;
                    }
                }
            }
        }

        return (backwardInterpolationValues, backwardInterpolationWeighting);
    }

    /// <summary>
    /// Fills each day's hourly rows measurement by measurement. For a null value at hour h, it
    /// searches the same hour on earlier days and on later days, trying the fallback station when
    /// the primary has none. It then uses the fallback station's own value, a time-weighted
    /// interpolation, or a copy of the one side found. It returns a [26, measurement count] grid
    /// flagging which cells were null on entry.
    /// </summary>
    private async Task<bool[,]> InterpolateDayToDayAsync(
        Dictionary<WeatherStationDate, WeatherData[]> threeMonthsOfRawData,
        string weatherStation,
        string? fallbackWeatherStation,
        DateOnly date,
        WeatherData[] dayObservations)
    {
        // Rows 0 and 25 are never visited, so their flags stay false.
        var isHourPropertyNull = new bool[26, numericWeatherMeasurements.Count];

        for (int numericalWeatherMeasurementId = 0;
            numericalWeatherMeasurementId < numericWeatherMeasurements.Count;
            numericalWeatherMeasurementId++)
        {
            var measurement = numericWeatherMeasurements[numericalWeatherMeasurementId];
            var propertyInfo = typeof(WeatherData).GetProperty(measurement);

            for (int hourElement = 1;
                        hourElement <= 24;
                        hourElement++)
            {
                // Slot hourElement holds clock hour hourElement - 1, so hour 0 is at index 1 and
                // hour 23 at index 24.
                int hour = hourElement - 1;

                var hourlyObservation = dayObservations[hourElement];
                // A missing row is created on the first measurement and stored at the end of the
                // loop body, so later measurements reuse the same row. is_daily_interpolation
                // makes GetValidObservation ignore the row when another day's search reaches this
                // array.
                if (hourlyObservation == null)
                {
                    hourlyObservation = new WeatherData();
                    hourlyObservation.observation_dt = date
                        .ToDateTime(new TimeOnly(hour, 0));
                    hourlyObservation.is_daily_interpolation = true;
                }

                var measurement_value = GetPropertyValue(propertyInfo, hourlyObservation);
                // A cell that already has a value keeps it and stays unflagged.
                if (measurement_value == null)
                {
                    //Measurement is missing, need to determine if we can interpolation it.
                    isHourPropertyNull[hourElement, numericalWeatherMeasurementId] = true;

                    //Get most recent and next hourly observations
                    DateOnly beforeMonthDate = date.AddDays(-1);
                    (WeatherData[]?, bool) mostRecentHourlyObservationResult = await GetMostRecentHourlyObservationWithFallback(
                        threeMonthsOfRawData,
                        weatherStation,
                        fallbackWeatherStation,
                        beforeMonthDate,
                        measurement,
                        hour);
                    // The earlier search starts from the day before date and the later search from
                    // the day after, so the day being filled is never its own source.
                    WeatherData[]? mostRecentHourlyObservation = mostRecentHourlyObservationResult.Item1;

                    DateOnly afterMonthDate = date.AddDays(1);
                    (WeatherData[]?, bool) nextHourlyObservationResult = await GetNextHourlyObservationWithFallback(
                        threeMonthsOfRawData,
                        weatherStation,
                        fallbackWeatherStation,
                        afterMonthDate,
                        measurement,
                        hour);
                    WeatherData[]? nextHourlyObservation = nextHourlyObservationResult.Item1;

                    // The result counts as fallback-based when either neighbour came from the
                    // fallback station. Up to three fallback lookups can happen for one missing
                    // cell: the day before, the day after and the same day.
                    bool isFallback = mostRecentHourlyObservationResult.Item2 || nextHourlyObservationResult.Item2;

                    if (hourlyObservation == null)
                    {
                        hourlyObservation = new WeatherData();
                        hourlyObservation.observation_dt = date
                        .ToDateTime(new TimeOnly(hour, 0));
                    }

                    WeatherData[]? fallbackObservations = null;

                    if (isFallback)
                    {
                        fallbackObservations = await GetFallbackObservationsAsync(
                            fallbackWeatherStation,
                            date);
                    }

                    // The fallback station's own value for this day and hour is used directly, but
                    // only when that row's fallbacks list is empty. In that case neither counter
                    // nor this row's fallbacks list changes.
                    if (fallbackObservations != null &&
                        fallbackObservations[hourElement] != null &&
                        fallbackObservations[hourElement].fallbacks.Count == 0)
                    {
                        //Fallback weather station has this measurement
                        var weatherStationMeasurement = GetPropertyValue(propertyInfo, fallbackObservations[hourElement]);
                        SetPropertyValue(propertyInfo, hourlyObservation, weatherStationMeasurement);
                    }
                    else if (mostRecentHourlyObservation != null && nextHourlyObservation != null)
                    {
                        //We have a most recent and a next value for this measurement
                        if (isFallback)
                        {
                            // The measurement name is recorded on the row whenever a neighbour
                            // came from the fallback station.
                            hourlyObservation.fallbacks.Add(measurement);
                        }

                        //Calculate the time between most recent and next hourly observation
                        var nextToMostRecentMinutes = (nextHourlyObservation[hourElement].observation_dt - mostRecentHourlyObservation[hourElement].observation_dt)
                            .TotalMinutes;

                        // Linear interpolation in time between the two neighbours at the same
                        // slot, using their observation_dt values. Example: 10 one day back and 20
                        // one day ahead give 1440 / 2880 = 0.5 and thus 15. If the earlier value
                        // were three days back, 4320 / 5760 = 0.75 gives 17.5.
                        var hourlyToMostRecentMinutes = (hourlyObservation.observation_dt - mostRecentHourlyObservation[hourElement].observation_dt)
                            .TotalMinutes;

                        var fromValue = GetPropertyValue(propertyInfo, mostRecentHourlyObservation[hourElement]);
                        var toValue = GetPropertyValue(propertyInfo, nextHourlyObservation[hourElement]);
                        var deltaValue = toValue - fromValue;
                        var percentage = hourlyToMostRecentMinutes / nextToMostRecentMinutes;
                        var increaseValue = deltaValue * percentage;
                        var interpolateValue = fromValue + increaseValue;

                        SetPropertyValue(propertyInfo, hourlyObservation, interpolateValue);

                        hourlyObservation.daily_interpolation_count++;
                    }
                    else if (mostRecentHourlyObservation != null)
                    {
                        //Next value doesn't exist, copy most recent observed value
                        if (isFallback)
                        {
                            hourlyObservation.fallbacks.Add(measurement);
                        }

                        // Only an earlier day was found, so its value is copied and counted as a
                        // propagation rather than an interpolation.
                        var copyValue = GetPropertyValue(propertyInfo, mostRecentHourlyObservation[hourElement]);
                        SetPropertyValue(propertyInfo, hourlyObservation, copyValue);

                        hourlyObservation.daily_propagation_count++;
                    }
                    else if (nextHourlyObservation != null)
                    {
                        //Most recent value doesn't exist, copy next observed value
                        if (isFallback)
                        {
                            hourlyObservation.fallbacks.Add(measurement);
                        }

                        // Only a later day was found, so its value is copied the same way.
                        var copyValue = GetPropertyValue(propertyInfo, nextHourlyObservation[hourElement]);
                        SetPropertyValue(propertyInfo, hourlyObservation, copyValue);

                        hourlyObservation.daily_propagation_count++;
                    }
                    else
                    {
                        //Neither two exist, previous and future days don't exist, skip this day, set value to null
                        SetPropertyValue(propertyInfo, hourlyObservation, null);
                    }
                }

                // Storing the row back makes created rows part of dayObservations for the
                // remaining measurements and for InterpolateHourToHour.
                dayObservations[hourElement] = hourlyObservation;
            }
        }

        return isHourPropertyNull;
    }

    /// <summary>
    /// Searches the primary station backward from date. With no match, it asks the fallback service
    /// for its finished day at date and accepts that whole array only if slot hour + 1 exists and
    /// has a non-null value for measurement. The bool reports whether the fallback array was
    /// returned.
    /// </summary>
    private async Task<(WeatherData[]?, bool)> GetMostRecentHourlyObservationWithFallback(
        Dictionary<WeatherStationDate, WeatherData[]> threeMonthsOfRawData,
        string weatherStation,
        string? fallbackWeatherStation,
        DateOnly date,
        string measurement, int hour)
    {
        bool usedFallback = false;

        var weatherStationDate = new WeatherStationDate(weatherStation, date);
        var mostRecentHourlyObservation = GetMostRecentHourlyObservations(
            threeMonthsOfRawData,
            weatherStationDate,
            hour,
            measurement);

        if (mostRecentHourlyObservation is null)
        {
            //Try fallback weather station
            var fallbackObservations = await GetFallbackObservationsAsync(
            fallbackWeatherStation,
            date);

            // Unlike the primary search, the fallback is tried for this single day only.
            if (fallbackObservations != null &&
                fallbackObservations[hour + 1] is not null)
            {
                var fallbackMeasurement = GetPropertyValue(
                    typeof(WeatherData).GetProperty(measurement),
                    fallbackObservations[hour + 1]);
                if (fallbackMeasurement != null)
                {
                    mostRecentHourlyObservation = fallbackObservations;
                    usedFallback = true;
                }
            }
        }

        return (mostRecentHourlyObservation, usedFallback);
    }

    /// <summary>
    /// Mirrors the method above, searching the primary station forward from date before trying the
    /// fallback for that one day.
    /// </summary>
    private async Task<(WeatherData[]?, bool)> GetNextHourlyObservationWithFallback(
        Dictionary<WeatherStationDate, WeatherData[]> threeMonthsOfRawData,
        string weatherStation,
        string? fallbackWeatherStation,
        DateOnly date,
        string measurement,
        int hour)
    {
        bool usedFallback = false;

        var weatherStationDate = new WeatherStationDate(weatherStation, date);
        var nextHourlyObservation = GetNextHourlyObservations(
            threeMonthsOfRawData,
            weatherStationDate,
            hour,
            measurement);

        if (nextHourlyObservation is null)
        {
            //Try fallback weather station
            var fallbackObservations = await GetFallbackObservationsAsync(
            fallbackWeatherStation,
            date);

            if (fallbackObservations != null &&
                fallbackObservations[hour + 1] is not null)
            {
                var fallbackMeasurement = GetPropertyValue(
                    typeof(WeatherData).GetProperty(measurement),
                    fallbackObservations[hour + 1]);
                if (fallbackMeasurement != null)
                {
                    nextHourlyObservation = fallbackObservations;
                    usedFallback = true;
                }
            }
        }

        return (nextHourlyObservation, usedFallback);
    }

    /// <summary>
    /// Checks date and the four days after it, five days in all, and returns the first day array
    /// with a usable value at hourToFind. The caller already passes the day after the day being
    /// filled.
    /// </summary>
    private static WeatherData[]? GetNextHourlyObservations(
        Dictionary<WeatherStationDate, WeatherData[]> threeMonthsOfRawData,
        WeatherStationDate weatherStationDate,
        int hourToFind,
        string measurement)
    {
        WeatherData[]? nextHourlyObservation = null;

        var currentDate = weatherStationDate.Date;
        // Days being filled lie in the middle of the three loaded months, and every month has at
        // least 28 days, so this window stays inside the dictionary. A day absent from it simply
        // gives no match.
        for (DateOnly date = currentDate;
            date <= currentDate.AddDays(4);
            date = date.AddDays(1))
        {
            //See if observations are available with a valid value for specific measurement
            var searchWeatherStationDate = new WeatherStationDate(weatherStationDate.WeatherStation, date);

            nextHourlyObservation = GetValidObservation(threeMonthsOfRawData, hourToFind, measurement, searchWeatherStationDate);
            if (nextHourlyObservation != null)
            {
                break;
            }
        }

        return nextHourlyObservation;
    }

    /// <summary>
    /// Runs the same search backward over date and the four days before it.
    /// </summary>
    private static WeatherData[]? GetMostRecentHourlyObservations(
        Dictionary<WeatherStationDate, WeatherData[]> threeMonthsOfRawData,
        WeatherStationDate weatherStationDate,
        int hourToFind,
        string measurement)
    {
        //Search going backward for dates before
        WeatherData[]? mostRecentHourlyObservation = null;

        var currentDate = weatherStationDate.Date;
        for (DateOnly date = currentDate;
            date >= currentDate.AddDays(-4);
            date = date.AddDays(-1))
        {
            //See if observations are available with a valid value for specific measurement
            var searchWeatherStationDate = new WeatherStationDate(weatherStationDate.WeatherStation, date);

            mostRecentHourlyObservation = GetValidObservation(threeMonthsOfRawData, hourToFind, measurement, searchWeatherStationDate);
            if (mostRecentHourlyObservation != null)
            {
                break;
            }
        }

        return mostRecentHourlyObservation;
    }

    /// <summary>
    /// Returns the whole day array for searchWeatherStationDate, but only if its row at hourToFind
    /// + 1 exists, was not created by the day-to-day pass, and has a value for measurement;
    /// otherwise it returns null. Callers then read the row at that same slot from the returned
    /// array.
    /// </summary>
    private static WeatherData[]? GetValidObservation(
        Dictionary<WeatherStationDate, WeatherData[]> threeMonthsOfRawData,
        int hourToFind, string measurement, WeatherStationDate searchWeatherStationDate)
    {
        WeatherData[]? hourlyMonthObservation = null;

        if (threeMonthsOfRawData.TryGetValue(searchWeatherStationDate, out WeatherData[]? observations))
        {
            var observation = observations[hourToFind + 1];
            if (observation != null && !observation.is_daily_interpolation)
            {
                var value = GetPropertyValue(typeof(WeatherData).GetProperty(measurement), observation);
                if (value.HasValue)
                {
                    hourlyMonthObservation = observations;
                }
            }
        }

        return hourlyMonthObservation;
    }
}
