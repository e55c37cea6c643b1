/*
 * Async repository for blend fertilizer data that adds queries by blend and by farm ID. Each takes
 * a nullable cancellation token and a deleted flag that defaults to false.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models
{
    public interface IBlendFertilizerAsyncRepository : IAsyncRepository<IBlendFertilizerProperties>
    {
        public Task<IEnumerable<IBlendFertilizerProperties>> GetByBlend(IBlendProperties blend, CancellationToken? cancellationToken, bool deleted = false);
        public Task<IEnumerable<IBlendFertilizerProperties>> GetByFarmId(System.Guid farmId, CancellationToken? cancellationToken, bool deleted = false);
    }
}
