/*
 * Reads raw volumetric water content rows for a system serial, optionally bounded by start and end
 * times given in ticks.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTSystem;

public interface IQualeVexIOTSoilMoistureAnalyticsRepository
{
    Task<IEnumerable<RawVolumetricWaterContentDto>> GetVolumetricWaterContentBySystemAsync(int systemSerialNumber,
        long? startTicks = null, long? endTicks = null);
}
