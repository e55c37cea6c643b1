/*
 * Result DTO that specializes BaseResultDTO for a sequence of RawVolumetricWaterContentRecord and
 * declares no members of its own.
 */
using RenraTec.Models.QualeVex.QualeVexIOT.QualeVexIOTRawVolumetricWaterContent;

namespace CropRecordsPCL.ServerConnection.QualeVex.QualeVexIOTUndergroundWeatherStations.GetVolumetricWaterConentData;

public  class QualeVexIOTGetRawVolumetricWaterResultDTO : BaseResultDTO<IEnumerable<RawVolumetricWaterContentRecord>>
{
}
