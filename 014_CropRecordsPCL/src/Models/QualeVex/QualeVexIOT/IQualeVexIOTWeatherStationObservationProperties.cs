/*
 * One weather station observation, tied by Guid to its parent record. It holds wind speed, gust
 * and direction, rainfall, air temperature, relative humidity, air pressure, light intensity and
 * UVI, all as doubles.
 */
using System;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT
{
    public interface IQualeVexIOTWeatherStationObservationProperties
    {
        Guid QualeVexIOTWeatherStationObservationId { get; set; }
        Guid QualeVexIOTRecordId { get; set; }
        double WindSpeed { get; set; }
        double WindGust { get; set; }
        double WindDirection { get; set; }
        double Rainfall { get; set; }
        double AirTemperature { get; set; }
        double RelativeHumidity { get; set; }
        double AirPressure { get; set; }
        double LightIntensity { get; set; }
        double UVI { get; set; }
    }
}
