/*
 * Sensor kinds: NotFound is -1, and the known kinds are 1 and 2.
 */
namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT
{
    public enum QualeVexIOTSensorType
    {
        NotFound = -1,
        SoilProbe = 1,
        Wind = 2
    }
}
