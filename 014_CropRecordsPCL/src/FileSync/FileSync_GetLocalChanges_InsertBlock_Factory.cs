/*
 * Builds the final stage of the local-change pipeline: a dataflow block that receives batches of
 * fast-update rows and writes each batch to the database through the fast updater. Each batch is
 * tracked as a diagnostics entry while it runs, and optional trace lines bracket the write with a
 * shared id. A failed write is logged, cancels the shared token source and is rethrown, which
 * faults the block.
 */
using System.Globalization;
using System.Threading.Tasks.Dataflow;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Timing;
using Microsoft.Extensions.Logging;

namespace CropRecordsPCL.FileSync;

[SRDISingleton]
public class FileSync_GetLocalChanges_InsertBlock_Factory {
    private readonly CRFileSyncClientOptions cea;
    private readonly ILogger<FileSync_GetLocalChanges_InsertBlock_Factory> ceb;
    private readonly IFileSyncDBFastUpdater cec;

    public FileSync_GetLocalChanges_InsertBlock_Factory(CRFileSyncClientOptions fileSyncClientOptions,
        ILogger<FileSync_GetLocalChanges_InsertBlock_Factory> logger,
        IFileSyncDBFastUpdater fileSyncDBFastUpdater) {
        cea = fileSyncClientOptions;
        ceb = logger;
        cec = fileSyncDBFastUpdater;
    }

    public ActionBlock<IBaseRow_FastUpdate3[]> CreateInsertBlock(CancellationTokenSource cancellationSource,
        FileSync_GetLocalChanges_Pipeline_Diagnostics pipelineDiagnostics)
    {
        // MaxDegreeOfParallelism 1 with BoundedCapacity 1 means only one batch is held at a time,
        // counting the one being written. Senders using SendAsync therefore wait, and Post returns
        // false, until the current write finishes. The token cancels the block itself.
        var block = new ActionBlock<IBaseRow_FastUpdate3[]>(async fastUpdates => {
            if (pipelineDiagnostics != null)
                await pipelineDiagnostics.IncrementInsertBlockCount().ConfigureAwait(false);
            var insertBlockRequestID = Guid.NewGuid();

            await pipelineDiagnostics.AddEntry(insertBlockRequestID,
                $"insertBlock - fastUpdates.Count={fastUpdates.Count()}").ConfigureAwait(false);

            try {
                var timer2b =
                    TimingAnalyzer.Start(
                        "FileSync_GetLocalChangesPipeline.FileSync_GetLocalChanges_Pipeline insertblock section 10 ");

                // This id appears in both trace lines, so the before and after entries for one
                // batch can be matched.
                var id = Guid.NewGuid();
                if (cea.TraceProcessLocalChanges) {
                    ceb?.LogTrace("Trace5030 CropRecordsPCL-->FileSyncGetLocalChanges_Pipeline insertBlock BeforeInsert NumberOfUpdates= " +
                              fastUpdates.Length.ToString(CultureInfo.InvariantCulture) + " id=" + id
                    );
                }

                // Writes the whole batch synchronously, and the block's single worker stays busy
                // until it returns.
                cec.FileSyncDBUpdateFast(fastUpdates.ToList());

                if (cea.TraceProcessLocalChanges) {
                    ceb?.LogTrace("Trace5031 CropRecordsPCL-->FileSyncGetLocalChanges_Pipeline insertBlock BeforeInsert NumberOfUpdates= " +
                              fastUpdates.Length.ToString(CultureInfo.InvariantCulture) + " id=" + id
                    );
                }

                timer2b.Stop();
            }
            catch (Exception e) {
                ceb?.LogError($" ERR42002 FileSync_GetLocalChanges_Pipeline InsertBlock {e}");
                // Cancelling the shared source stops every other stage bound to the same token,
                // not just this block.
                cancellationSource.Cancel();
                throw e;
            }
            await pipelineDiagnostics.RemoveEntry(insertBlockRequestID).ConfigureAwait(false);

            return;
        }, new ExecutionDataflowBlockOptions {
                MaxDegreeOfParallelism = 1,
                BoundedCapacity = 1,
                CancellationToken = cancellationSource.Token
            }
        );
        return block;
    }
}
