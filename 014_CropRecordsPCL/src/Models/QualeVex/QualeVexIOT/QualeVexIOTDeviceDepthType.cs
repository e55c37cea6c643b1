/*
 * Kinds of device depth: soil moisture is 1 and soil temperature is 2.
 */
namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public enum QualeVexIOTDeviceDepthType
{
    SoilMoisture = 1,
    SoilTemperature = 2
}
