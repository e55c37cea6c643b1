/*
 * Generic async repository for soil profiles with three lookups. Profiles can be fetched by a set
 * of device ids or by system serial number, and estimated profiles by device ids. Only the serial
 * lookup is cancellable, through a non-nullable token that defaults to none.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public interface IQualeVexIOTSoilProfileRepository : IAsyncRepository<IQualeVexIOTSoilProfileProperties>
{
    Task<IEnumerable<IQualeVexIOTSoilProfileProperties>> GetByDeviceIdAsync(IEnumerable<string> deviceIds);
    Task<IEnumerable<IQualeVexIOTSoilProfileProperties>> GetBySerialNumberAsync(int serial,
        CancellationToken cancellationToken = default);

    Task<IEnumerable<IQualeVexIOTSoilProfileProperties>> GetEstimatedProfileByDeviceIdAsync(
        IEnumerable<string> deviceId);
}
