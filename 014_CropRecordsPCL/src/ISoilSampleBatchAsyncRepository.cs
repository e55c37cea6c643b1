/*
 * Async store of soil sample batches. It looks batches up by id, batch id or date range, creates
 * them from sample properties, and applies status changes that each return a
 * BatchStatusChangeResult. It also updates batches from machine outputs.
 */
using CropRecordsPCL.Enums;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.SoilSamples;
using CropRecordsPCL.Helper;
using CropRecordsPCL.TelveVex.Data;
using CropRecordsPCL.TelveVex.Data.Machine;

namespace CropRecordsPCL;

public interface ISoilSampleBatchAsyncRepository
{
    Task<ISoilSampleBatch> GetAsync(Guid id, bool returnDeleted = false);

    Task<ISoilSampleBatch> GetByBatchId(string batchId, CancellationToken? cancellationToken = null);

    Task<IEnumerable<ISoilSampleBatch>> GetByDateRange(DateRange range, CancellationToken? cancellationToken = null);

    Task<BatchStatusChangeResult> CreateBatch(Guid userID,
        IEnumerable<ISoilSampleProperties> samples,
        int startingBatchSequenceId = 1,
        DateTime? dt = null);

    /// <summary>
    /// Each status-changing call takes the batch id together with the acting user's id.
    /// </summary>
    Task<BatchStatusChangeResult> MarkAsAnalysisStarted(Guid soilSampleBatch, Guid userID);

    Task<BatchStatusChangeResult> MarkAsCancelled(Guid soilSampleBatch, Guid userID, string reason = "");

    Task<BatchStatusChangeResult> MarkAsCompleted(Guid soilSampleBatch, Guid userID);

    /// <summary>
    /// Its nullable return type allows no next batch to be found.
    /// </summary>
    Task<ISoilSampleBatch?> NextBatch(Guid userId, DateTime? date = null);

    Task<TelveVexMachineOutputsResultDto> UpdateFromMachineOutputs(Guid userId, TelveVexMachineOutputsDto outputs);

}
