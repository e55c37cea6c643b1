/*
 * Narrows the generic async repository to planting properties and adds a farm query and a batched
 * zone-yield lookup.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.ServerConnection;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models
{
    public interface ICropPlantingAsyncRepository : IAsyncRepository<ICropPlantingProperties>
    {
        /// <summary>
        /// The result is filtered by a DateRange on planting. Deleted defaults to false, and the
        /// nullable token defaults to null.
        /// </summary>
        Task<IEnumerable<CropPlantingWithVarietiesDto>> ForFarm(
            Guid farmId,
            DateRange planted,
            bool deleted = false,
            CancellationToken? cancellationToken = default);

        /// <summary>
        /// Results come back as a dictionary keyed by planting Guid. The HashSet input keeps the
        /// requested IDs distinct.
        /// </summary>
        Task<Dictionary<Guid, IEnumerable<ICropPlantingZoneYieldProperties>>> ZoneYields(HashSet<Guid> cropPlantingIds,
            CancellationToken? cancellationToken = default);
    }
}
