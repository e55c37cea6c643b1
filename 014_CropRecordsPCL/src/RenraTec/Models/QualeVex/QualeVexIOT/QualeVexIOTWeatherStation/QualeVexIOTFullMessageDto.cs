/*
 * Nests one message: a weather station with its records. Each record has optional rainfall or
 * observation data and per-device lists of soil moisture and temperature, and every list starts
 * empty rather than null.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT;

namespace RenraTec.Models.QualeVex.QualeVexIOT.QualeVexIOTWeatherStation;

public class QualeVexIOTFullMessageDto
{
    public QualeVexIOTWeatherStationDto? WeatherStation { get; set; }

    public List<QualeVexIOTFullRecordDto> Records { get; set; } = new();
}

public class QualeVexIOTFullRecordDto
{
    public QualeVexIOTRecordDto? Record { get; set; }

    public QualeVexIOTRainfallAnalogueDto? RainFallAnalogueData { get; set; }
    public QualeVexIOTWeatherStationObservationDto? WeatherStationObservationData { get; set; }

    /// <summary>
    /// Device-level readings for this record; an empty list means none.
    /// </summary>
    public List<QualeVexIOTFullDeviceDataDto> DeviceData { get; set; } = new();
}

public class QualeVexIOTFullDeviceDataDto
{
    public QualeVexIOTDeviceDto? Device { get; set; }

    public List<QualeVexIOTSoilMoistureDto> SoilMoistureData { get; set; } = new();
    public List<QualeVexIOTSoilTemperatureDto> SoilTemperatureData { get; set; } = new();
}
