/*
 * Generic async repository for station-to-field mappings. It adds lookups of the single active
 * mapping for a station serial, of all mappings for a serial, and of all active mappings. Each
 * lookup takes a cancellation token that defaults to none.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTWeatherStation;

public interface IQualeVexIOTFieldMappingRepository : IAsyncRepository<IQualeVexIOTFieldMappingProperties>
{
    Task<IQualeVexIOTFieldMappingProperties> GetActiveByWeatherStationSerialNumberAsync(int serialNumber,
        CancellationToken cancellationToken = default);
    Task<IEnumerable<IQualeVexIOTFieldMappingProperties>> GetByWeatherStationSerialNumberAsync(
        int serialNumber, CancellationToken cancellationToken = default);
    Task<IEnumerable<IQualeVexIOTFieldMappingProperties>> GetAllActiveAsync(
        CancellationToken cancellationToken = default);
}
