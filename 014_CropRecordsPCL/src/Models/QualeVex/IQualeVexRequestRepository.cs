/*
 * Extends the generic async repository with a per-planting lookup; deleted defaults to false and
 * the cancellation token to its default value.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.QualeVex;

public interface IQualeVexRequestRepository : IAsyncRepository<IQualeVexProcessingRequest>
{
    Task<IEnumerable<IQualeVexProcessingRequest>> ForCropPlantingIdAsync(Guid cropPlantingId, bool deleted = false, CancellationToken cancellationToken = default);
}
