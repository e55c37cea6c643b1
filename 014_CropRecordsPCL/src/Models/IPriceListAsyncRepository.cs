/*
 * An async repository for price list data that adds a farm-scoped query, where the cancellation
 * token may be omitted.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models
{
    public interface IPriceListAsyncRepository : IAsyncRepository<IPriceListProperties>
    {
        Task<IEnumerable<IPriceListProperties>> ForFarm(Guid farmId, CancellationToken? cancellationToken = null);
    }
}
