/*
 * Async repository for blend data that adds a query for blends by farm, taking a nullable
 * cancellation token.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models
{
    public interface IBlendAsyncRepository : IAsyncRepository<IBlendProperties>
    {
        public Task<IEnumerable<IBlendProperties>> Blends(IFarmProperties farm, CancellationToken? cancellationToken);
    }
}
