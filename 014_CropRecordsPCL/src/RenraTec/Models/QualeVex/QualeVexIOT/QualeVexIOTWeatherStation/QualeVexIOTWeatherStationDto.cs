/*
 * QualeVexIOTWeatherStationDto carries the four interface properties, and the extensions copy them
 * both ways. QualeVexIOTWeatherStationOverviewDto is a separate summary shape holding names, a
 * message count and a last update time.
 */
using CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTWeatherStation;
namespace RenraTec.Models.QualeVex.QualeVexIOT.QualeVexIOTWeatherStation;

public class QualeVexIOTWeatherStationDto : IQualeVexIOTWeatherStationProperties
{
    public int QualeVexIOTWeatherStationSerialNumber { get; set; }
    public string DisplayName { get; set; } = string.Empty;
    public double Latitude { get; set; }
    public double Longitude { get; set; }
}

/// <summary>
/// This summary row does not implement IQualeVexIOTWeatherStationProperties, so the extensions
/// below do not apply to it.
/// </summary>
public class QualeVexIOTWeatherStationOverviewDto
{
    public int SerialNumber { get; set; }
    public string DisplayName { get; set; } = string.Empty;
    public string CurrentField { get; set; } = string.Empty;
    public string CurrentFarm { get; set; } = string.Empty;
    public long MessageCount { get; set; }
    public System.DateTime LastUpdate { get; set; }
}

public static class QualeVexIOTWeatherStationPropertiesExtensions
{
    public static QualeVexIOTWeatherStationDto ToDto(this IQualeVexIOTWeatherStationProperties that) => new()
    {
        QualeVexIOTWeatherStationSerialNumber = that.QualeVexIOTWeatherStationSerialNumber,
        DisplayName = that.DisplayName,
        Latitude = that.Latitude,
        Longitude = that.Longitude
    };

    /// <summary>
    /// Overwrites all four properties, serial number included, whereas the field mapping copy
    /// leaves its id alone unless asked.
    /// </summary>
    public static void FromDto(this IQualeVexIOTWeatherStationProperties that, IQualeVexIOTWeatherStationProperties dto)
    {
        that.QualeVexIOTWeatherStationSerialNumber = dto.QualeVexIOTWeatherStationSerialNumber;
        that.DisplayName = dto.DisplayName;
        that.Latitude = dto.Latitude;
        that.Longitude = dto.Longitude;
    }
}
