using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;

namespace CropRecordsPCL.Helper.Daymet;

public sealed class DaymetClient
{
    /// <summary>
    /// Case-insensitive names and numbers sent as strings both let the same row type read either
    /// response shape.
    /// </summary>
    private static readonly JsonSerializerOptions JsonOpts = new()
    {
        PropertyNameCaseInsensitive = true,
        NumberHandling = JsonNumberHandling.AllowReadingFromString
    };

    private const string BaseUrl = "https://daymet.ornl.gov/single-pixel/api/data";
    /// <summary>
    /// Only days 1 to 365 get a normal, so rows for day 366 in leap years are never averaged.
    /// </summary>
    private const int DaysPerYear = 365;
    
    private readonly HttpClient _http;
    private readonly string? _bearer;

    /// <summary>
    /// A null or whitespace token is stored as null, so no Authorization header is set.
    /// </summary>
    public DaymetClient(HttpClient httpClient, string? earthdataBearerToken = null)
    {
        _http = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
        _bearer = string.IsNullOrWhiteSpace(earthdataBearerToken) ? null : earthdataBearerToken;
        ConfigureHttpClient();
    }
    
    /// <summary>
    /// This changes the default headers of the HttpClient that was passed in, so every other
    /// request made with that client gets them too. Each new instance adds another Accept entry.
    /// </summary>
    private void ConfigureHttpClient()
    {
        if (!string.IsNullOrWhiteSpace(_bearer))
        {
            _http.DefaultRequestHeaders.Authorization = 
                new AuthenticationHeaderValue("Bearer", _bearer);
        }
        
        _http.DefaultRequestHeaders.Accept.Add(
            new MediaTypeWithQualityHeaderValue("application/json"));
    }
    
    /// <summary>
    /// Coordinates are written with six decimals and dates as yyyy-MM-dd. For example, 40.5, -88.25
    /// gives lat=40.500000&amp;lon=-88.250000.
    /// </summary>
    private static string BuildApiUrl(double lat, double lon, string variables, DateTime start, DateTime end)
    {
        return FormattableString.Invariant($"{BaseUrl}?lat={lat:F6}&lon={lon:F6}&vars={variables}&start={start:yyyy-MM-dd}&end={end:yyyy-MM-dd}&format=json");
    }
    
    /// <summary>
    /// Malformed JSON in the wrapped form is caught here, but the fallback parse that follows can
    /// still throw. A valid response in neither shape gives an empty list.
    /// </summary>
    private static List<DaymetRow> ParseDaymetResponse(string json)
    {
        // Normalize to List<DaymetRow> depending on two possible shapes
        // 1) An object with { "data": [ ... ] }
        // 2) A raw array 
        try
        {
            var wrapper = JsonSerializer.Deserialize<DaymetPointResponse>(json, JsonOpts);
            if (wrapper?.Data is not null)
                return wrapper.Data.ToRowList();
        }
        catch
        {
            
        }

        // fallback to array of rows
        using var doc = JsonDocument.Parse(json);
        if (doc.RootElement.ValueKind == JsonValueKind.Array)
        {
            return JsonSerializer.Deserialize<List<DaymetRow>>(json, JsonOpts) ?? new List<DaymetRow>();
        }

        if (doc.RootElement.TryGetProperty("data", out var dataNode) &&
            dataNode.ValueKind == JsonValueKind.Array)
        {
            return JsonSerializer.Deserialize<List<DaymetRow>>(dataNode.GetRawText(), JsonOpts) ?? new List<DaymetRow>();
        }

        return new List<DaymetRow>();
    }
    
    /// <summary>
    /// Rows without precipitation are dropped, so the result can be shorter than the requested
    /// range.
    /// </summary>
    private static IReadOnlyList<DaymetPrecip> ConvertToPrecipitationData(List<DaymetRow> rows)
    {
        var series = new List<DaymetPrecip>(rows.Count);
        foreach (var r in rows)
        {
            if (r.Precipitation is null) continue;
            series.Add(new DaymetPrecip(r.Date, r.Precipitation.Value));
        }
        return series;
    }
    
    /// <summary>
    /// Filters Daymet rows that have complete climate data for potential evaporation calculation.
    /// </summary>
    /// <param name="allRows">All rows from the Daymet API response</param>
    /// <returns>Rows that have all required climate variables</returns>
    private static List<DaymetRow> FilterRowsWithRequiredClimateData(List<DaymetRow> allRows)
    {
        // All six variables must be present, so CalculateClimateNormal can use Value without null
        // checks.
        return allRows.Where(r => 
            r.Precipitation.HasValue && 
            r.TemperatureMin.HasValue && 
            r.TemperatureMax.HasValue && 
            r.ShortWaveRadiation.HasValue && 
            r.VapourPressure.HasValue && 
            r.DayLength.HasValue)
            .ToList();
    }
    
    /// <summary>
    /// Calculates climate normals for a specific day of year using historical data.
    /// </summary>
    /// <param name="yday">Day of year (1-365)</param>
    /// <param name="dayData">Historical data for this day from multiple years</param>
    /// <returns>Climate normal data including averaged precipitation, temperature, and calculated potential evaporation</returns>
    private static DaymetClimateNormal CalculateClimateNormal(int yday, List<DaymetRow> dayData)
    {
        // A day of year with no complete rows gives a zero normal rather than leaving a gap. This
        // keeps the list at exactly 365 entries.
        if (dayData.Count == 0)
        {
            return new DaymetClimateNormal(yday, 0, 0, 0, 0);
        }
        
        // Calculate averages for this day of year over all years
        var averagePrecipitation = dayData.Average(r => r.Precipitation!.Value);
        // Each variable is averaged across the years before the evaporation formula runs. The
        // formula is not linear, so this differs from averaging the daily evaporation values.
        var averageSolarRadiation = dayData.Average(r => r.ShortWaveRadiation!.Value);
        var averageMinTemperature = dayData.Average(r => r.TemperatureMin!.Value);
        var averageMaxTemperature = dayData.Average(r => r.TemperatureMax!.Value);
        var averageVaporPressure = dayData.Average(r => r.VapourPressure!.Value);
        var averageDayLength = dayData.Average(r => r.DayLength!.Value);

        // Calculate potential evaporation using averaged climate data
        var potentialEvaporation = DaymetPotentialEvaporationHelper.CalcPotentialEvap(
            averageSolarRadiation, averageMinTemperature, averageMaxTemperature, 
            averageVaporPressure, averageDayLength);
        
        // Argument order follows the record, which puts the high temperature before the low.
        return new DaymetClimateNormal(yday, averagePrecipitation, potentialEvaporation, 
            averageMaxTemperature, averageMinTemperature);
    }
    
    public async Task<IReadOnlyList<DaymetPrecip>> GetPrecipAsync(double lat, double lon, DateTime start, DateTime end)
    {
        var apiUrl = BuildApiUrl(lat, lon, "prcp", start, end);
        var apiResponse = await this._http.GetStringAsync(apiUrl);
        var allRows = ParseDaymetResponse(apiResponse);
        return ConvertToPrecipitationData(allRows);
    }
    
    public async Task<IReadOnlyList<DaymetClimateNormal>> GetClimateNormalsAsync(double lat, double lon, DateTime start, DateTime end)
    {
        // Build API URL and fetch Daymet data including potential evaporation calculation requirements
        var apiUrl = BuildApiUrl(lat, lon, "prcp,tmin,tmax,srad,vp,dayl", start, end);
        var apiResponse = await this._http.GetStringAsync(apiUrl);
        var allRows = ParseDaymetResponse(apiResponse);
        
        // Pre-filter rows that have complete data for climate normals calculation
        var completeDataRows = FilterRowsWithRequiredClimateData(allRows);
        
        // Group by day of year (1-365) and calculate climate normals for each day
        var climateNormals = new List<DaymetClimateNormal>();
        
        // This scans every row once per day, about 365 times the row count. The list holds one
        // entry per day in day order.
        for (var yday = 1; yday <= DaysPerYear; yday++)
        {
            var dayData = completeDataRows.Where(r => r.Yday == yday).ToList();
            var climateNormal = CalculateClimateNormal(yday, dayData);
            climateNormals.Add(climateNormal);
        }
        
        return climateNormals;
    }
}
