/*
 * Generic async repository for soil moisture readings, plus a query of all readings for one string
 * device id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public interface IQualeVexIOTSoilMoistureRepository : IAsyncRepository<IQualeVexIOTSoilMoistureProperties>
{
    Task<IEnumerable<IQualeVexIOTSoilMoistureProperties>> GetByDeviceIdAsync(string qualeVexIotDeviceId);
}
