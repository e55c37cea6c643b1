/*
 * Codes for kinds of data: NotFound is -1, and the other kinds run from 1 to 6.
 */
namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public enum QualeVexIOTDataType
{
    NotFound = -1,
    SystemInfo = 1,
    DeviceInfo = 2,
    RainfallAnalogue = 3,
    SoilMoisture = 4,
    SoilTemperature = 5,
    WeatherStationObservation = 6
}
