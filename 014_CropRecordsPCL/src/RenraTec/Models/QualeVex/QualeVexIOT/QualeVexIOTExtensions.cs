using CropRecordsPCL.Models.QualeVex.QualeVexIOT;
namespace RenraTec.Models.QualeVex.QualeVexIOT;

/// <summary>
/// Maps between raw (f_type, m_type) message codes and canonical reading types, and from device
/// address to sensor type.
/// </summary>
public static class QualeVexIOTExtensions
{
    /// <summary>
    /// Translate raw message f_type/m_type using sensor context into a canonical type.
    /// For 34/0 we need DevAddr to determine SoilProbe vs Weather.
    /// </summary>
    public static QualeVexIOTDataType ToQualeVexDataType(
        int fType,
        int mType,
        QualeVexIOTSensorType sensorType
    ) => (fType, mType) switch
    {
        // System info
        (0, _) => QualeVexIOTDataType.SystemInfo,

        // Device info
        (4, _) => QualeVexIOTDataType.DeviceInfo,

        // Rainfall
        (7, _) => QualeVexIOTDataType.RainfallAnalogue,

        // 34/0 depends on device type from DevAddr
        (34, 0) => sensorType switch
        {
            QualeVexIOTSensorType.SoilProbe => QualeVexIOTDataType.SoilMoisture,
            QualeVexIOTSensorType.Wind => QualeVexIOTDataType.WeatherStationObservation,
            _ => QualeVexIOTDataType.NotFound
        },

        // 34/1 and 34/2
        (34, 1 or 2) when sensorType == QualeVexIOTSensorType.SoilProbe
            => QualeVexIOTDataType.SoilTemperature,

        _ => QualeVexIOTDataType.NotFound
    };

    /// <summary>
    /// Reverse of the above: given a canonical type, return the (f_type, m_type) pair to build a payload.
    /// </summary>
    public static (int FType, int MType) FromQualeVexDataType(QualeVexIOTDataType dataType) => dataType switch
    {
        QualeVexIOTDataType.SystemInfo => (0, 0),
        QualeVexIOTDataType.DeviceInfo => (4, 0),
        QualeVexIOTDataType.RainfallAnalogue => (7, 0),
        QualeVexIOTDataType.SoilMoisture => (34, 0),
        QualeVexIOTDataType.SoilTemperature => (34, 1),
        QualeVexIOTDataType.WeatherStationObservation => (34, 0),
        _ => (-1, -1)
    };

    /// <summary>
    /// Only addresses 48 to 51 are known; anything else gives NotFound, which makes a 34/0 message
    /// map to NotFound too.
    /// </summary>
    public static QualeVexIOTSensorType ToSensorType(int devAddr) => devAddr switch
    {
        48 or 49 or 50 => QualeVexIOTSensorType.SoilProbe,
        51 => QualeVexIOTSensorType.Wind,
        _ => QualeVexIOTSensorType.NotFound
    };
}
