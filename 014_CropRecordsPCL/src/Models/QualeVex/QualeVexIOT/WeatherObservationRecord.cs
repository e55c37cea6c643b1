/*
 * A dated weather observation: air temperature, humidity, wind speed, gust and direction,
 * pressure, light intensity and UV index, with no rainfall or record id.
 */
namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public class WeatherObservationRecord
{
    public DateTime RecordDate { get; set; }

    public double AirTemperature { get; set; }

    public double RelativeHumidity { get; set; }

    public double WindSpeed { get; set; }

    public double WindGust { get; set; }

    public double WindDirection { get; set; }

    public double AirPressure { get; set; }

    public double LightIntensity { get; set; }

    public double UVI { get; set; }
}
