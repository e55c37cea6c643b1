/*
 * Carries one weather station observation for a record, covering wind speed, gust and direction,
 * rainfall, air temperature, humidity, pressure, light intensity and UV index. Extension methods
 * copy it between implementations of IQualeVexIOTWeatherStationObservationProperties.
 */
namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public class QualeVexIOTWeatherStationObservationDto : IQualeVexIOTWeatherStationObservationProperties
{
    public Guid QualeVexIOTWeatherStationObservationId { get; set; }
    public Guid QualeVexIOTRecordId { get; set; }
    public double WindSpeed { get; set; }
    public double WindGust { get; set; }
    public double WindDirection { get; set; }
    public double Rainfall { get; set; }
    public double AirTemperature { get; set; }
    public double RelativeHumidity { get; set; }
    public double AirPressure { get; set; }
    public double LightIntensity { get; set; }
    public double UVI { get; set; }
}

/// <summary>
/// ToDto reads any implementation into a new DTO, and FromDto writes into an existing object.
/// </summary>
public static class QualeVexIOTWeatherStationObservationExtensions
{
    /// <summary>
    /// Builds a new DTO holding all eleven properties, including the observation id.
    /// </summary>
    public static QualeVexIOTWeatherStationObservationDto ToDto(this IQualeVexIOTWeatherStationObservationProperties that)
    {
        var dto = new QualeVexIOTWeatherStationObservationDto
        {
            QualeVexIOTWeatherStationObservationId = that.QualeVexIOTWeatherStationObservationId,
            QualeVexIOTRecordId = that.QualeVexIOTRecordId,
            WindSpeed = that.WindSpeed,
            WindGust = that.WindGust,
            WindDirection = that.WindDirection,
            Rainfall = that.Rainfall,
            AirTemperature = that.AirTemperature,
            RelativeHumidity = that.RelativeHumidity,
            AirPressure = that.AirPressure,
            LightIntensity = that.LightIntensity,
            UVI= that.UVI
        };
        return dto;
    }

    /// <summary>
    /// Overwrites that with dto's record id and its nine measurement values.
    /// </summary>
    public static void FromDto(this IQualeVexIOTWeatherStationObservationProperties that, IQualeVexIOTWeatherStationObservationProperties dto, bool includeId = false)
    {
        that.QualeVexIOTRecordId = dto.QualeVexIOTRecordId;
        that.WindSpeed = dto.WindSpeed;
        that.WindGust = dto.WindGust;
        that.WindDirection = dto.WindDirection;
        that.Rainfall = dto.Rainfall;
        that.AirTemperature = dto.AirTemperature;
        that.RelativeHumidity = dto.RelativeHumidity;
        that.AirPressure = dto.AirPressure;
        that.LightIntensity = dto.LightIntensity;
        that.UVI = dto.UVI;
        
        // The observation id is copied only on request, so by default the target keeps its own
        // key.
        if (includeId)
        {
            that.QualeVexIOTWeatherStationObservationId = dto.QualeVexIOTWeatherStationObservationId;
        }
    }
}
