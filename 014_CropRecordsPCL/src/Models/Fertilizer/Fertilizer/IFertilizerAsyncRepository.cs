/*
 * Declares an async fertilizer list query whose nullable token has no default, so callers must
 * pass one.
 */
using System.Threading;

namespace CropRecordsPCL.Models.Fertilizer.Fertilizer;

public interface IFertilizerAsyncRepository : IAsyncRepository<IFertilizerProperties>
{
    public Task<IEnumerable<IFertilizerProperties>> Fertilizers(CancellationToken? cancellationToken);
}
