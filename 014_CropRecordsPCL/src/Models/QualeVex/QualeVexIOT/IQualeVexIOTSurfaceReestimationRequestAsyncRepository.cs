/*
 * Manages surface re-estimation requests on top of the generic async repository. It can fetch one
 * request by serial number, list unprocessed requests, upsert a request for a serial number, and
 * mark one request processed by its Guid. Every call takes an optional, nullable token.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public interface IQualeVexIOTSurfaceReestimationRequestAsyncRepository : IAsyncRepository<IQualeVexIOTSurfaceReestimationRequestProperties>
{
    Task<IQualeVexIOTSurfaceReestimationRequestProperties> GetBySerialAsync(int serialNumber,
        CancellationToken? ct = null);
    Task<IEnumerable<IQualeVexIOTSurfaceReestimationRequestProperties>> GetUnprocessedAsync(
        CancellationToken? ct = null);
    Task UpsertRequestAsync(int serialNumber, CancellationToken? ct = null);
    Task MarkProcessedAsync(Guid id, CancellationToken? ct = null);
}
