/*
 * Result DTO that specializes BaseResultDTO for a sequence of DeviceInfoAndSoilTextureLayer
 * entries.
 */
using CropRecordsPCL.Models.QualeVex.QualeVexIOT;

namespace CropRecordsPCL.ServerConnection.QualeVexDigitalMatterIOT;

public class GetAllSensorInfoForSystemSerialNumberResultDTO : BaseResultDTO<IEnumerable<DeviceInfoAndSoilTextureLayer>>
{
}
