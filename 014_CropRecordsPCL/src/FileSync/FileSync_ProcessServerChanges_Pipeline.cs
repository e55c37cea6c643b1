/*
 * Applies one kind of server change to local file-sync state through a TPL Dataflow chain, with
 * the kind supplied as a ServerChangeType in SetData. For each topic sent in, the first transform
 * calls PreventDuplicatesInNewHistories and then loads the unprocessed topic histories. It keeps
 * those the change type accepts and pairs each one with the topic and its file filters. A second
 * transform hands each pair to the change type, whose returned rows are batched by 50 and written
 * by the fast DB updater. Calls go SetData, AddFileSyncTopic per topic, AddedLastFileSyncTopic,
 * then await Completion; every block shares one cancellation source that any failure cancels.
 */
using System.Threading.Tasks.Dataflow;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Models;
using Microsoft.Extensions.Logging;
using CropRecordsPCL.FileSync.ServerChangeTypes;
using CropRecordsPCL.Timing;

namespace CropRecordsPCL.FileSync;

/// <summary>
/// Work item passed between the two transforms: one topic history with its topic and that topic's
/// file filters, the same list instance for every history of a topic.
/// </summary>
public class FileSyncTopicHistoryUnprocessed
{
    public IFileSyncTopic FileSyncTopic { get; set; }
    public IFileSyncTopicHistory FileSyncTopicHistory { get; set; }
    public List<IFileSyncFileFilter> TopicFileFilters { get; set; }
}

/// <summary>
/// Same stage layout as the archive-history pipeline, with its steps split into Create methods and
/// the per-history work delegated to _changeType.
/// </summary>
[SRDITransient]
public class FileSync_ProcessServerChanges_Pipeline : IFileSync_ProcessServerChanges_Pipeline
{
    private readonly IFileSyncTopicRepository _fileSyncTopicRepository;
    private readonly ILogger<FileSync_ProcessServerChanges_Pipeline> _logger;
    private readonly IFileSyncDBFastUpdater _fileSyncDBFastUpdater;
    private BufferBlock<IFileSyncTopic> _fileSyncTopicsBuffer;
    private TransformManyBlock<IFileSyncTopic, FileSyncTopicHistoryUnprocessed> _processFileSyncTopicsBlock;
    
    
    private BufferBlock<FileSyncTopicHistoryUnprocessed> _fileSyncTopicHistoryBuffer;
    private TransformManyBlock<FileSyncTopicHistoryUnprocessed, IBaseRow_FastUpdate3> _processFileSyncTopicHistoriesBlock;
    private BatchBlock<IBaseRow_FastUpdate3> _batchInsertsBlock;
    private ActionBlock<IBaseRow_FastUpdate3[]> _insertBlock;

    private CancellationTokenSource _cancellationSource;
    private FileSyncCache _fileSyncCache;
    private CRFileSyncClientOptions _fileSyncClientOptions;
    private FileSyncStatusStruct _fileSyncStatus;
    private ServerChangeType _changeType;

    public FileSync_ProcessServerChanges_Pipeline(IFileSyncTopicRepository fileSyncTopicRepository,
        ILogger<FileSync_ProcessServerChanges_Pipeline> logger,
        IFileSyncDBFastUpdater fileSyncDBFastUpdater)
    {
        _fileSyncTopicRepository = fileSyncTopicRepository;
        _logger = logger;
        _fileSyncDBFastUpdater = fileSyncDBFastUpdater;
    }
    
    /// <summary>
    /// Must be called before AddFileSyncTopic, since the blocks only exist after SetupAndLinkBlocks
    /// runs; the context fields are assigned first so the block delegates can read them.
    /// </summary>
    public void SetData(FileSyncCache fileSyncCache, CancellationTokenSource cancellationSource, CRFileSyncClientOptions fileSyncClientOptions, FileSyncStatusStruct fileSyncStatus, ServerChangeType changeType)
    {
        this._fileSyncCache = fileSyncCache;
        this._cancellationSource = cancellationSource;
        this._fileSyncClientOptions = fileSyncClientOptions;
        this._fileSyncStatus = fileSyncStatus;
        this._changeType = changeType;
        
        SetupAndLinkBlocks(cancellationSource, fileSyncStatus);
    }

    private void SetupAndLinkBlocks(CancellationTokenSource cancellationSource, FileSyncStatusStruct fileSyncStatus)
    {
        SetupBlocks(cancellationSource, fileSyncStatus);
        LinkBlocksTogether();
    }
    
    /// <summary>
    /// All six blocks are created before LinkBlocksTogether runs, because LinkTo needs both source
    /// and target to exist.
    /// </summary>
    private void SetupBlocks(CancellationTokenSource cancellationSource, FileSyncStatusStruct fileSyncStatus)
    {
        CreateFileSyncTopicsBufferBlock(cancellationSource);
        CreateProcessFileSyncTopicsBlock(cancellationSource);
        CreateFileSyncTopicHistoryBuffer(cancellationSource);
    
        CreateFileSyncTopicHistoriesBlock(cancellationSource, fileSyncStatus);
        CreateBatchInsertsBlock(cancellationSource);
        CreateInsertBlock(cancellationSource);
    }

    private void CreateInsertBlock(CancellationTokenSource cancellationSource)
    {
        _insertBlock = new ActionBlock<IBaseRow_FastUpdate3[]>(async fastUpdates =>
        {
            try
            {
                // Writes each batch of up to 50 rows in one call; BoundedCapacity 1 makes the
                // batcher hold the next batch until this write ends, and a failure logs the error
                // and cancels every block.
                await _fileSyncDBFastUpdater.FileSyncDBUpdateFastAsync(fastUpdates.ToList()).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger?.LogError(e.ToString());
                cancellationSource.Cancel();
            }
            return;
        }, new ExecutionDataflowBlockOptions {MaxDegreeOfParallelism = 1, BoundedCapacity = 1, CancellationToken = cancellationSource.Token});
    }

    private void CreateBatchInsertsBlock(CancellationTokenSource cancellationSource)
    {
        // Groups rows into arrays of 50; when completion arrives the remainder goes out as a final
        // smaller batch, so 130 rows become 50, 50 and 30.
        _batchInsertsBlock = new BatchBlock<IBaseRow_FastUpdate3>(50, new GroupingDataflowBlockOptions {CancellationToken = cancellationSource.Token});
    }

    private void CreateFileSyncTopicHistoriesBlock(CancellationTokenSource cancellationSource, FileSyncStatusStruct fileSyncStatus)
    {
        _processFileSyncTopicHistoriesBlock = new TransformManyBlock<FileSyncTopicHistoryUnprocessed, IBaseRow_FastUpdate3>(
            async request =>
            {
                try
                {
                    // The change type does the work for one history and returns the rows to write;
                    // the cache, client options and status object are passed through from SetData.
                    var retval = await _changeType.ProcessTopicHistoryEntryFast(request.FileSyncTopic, request.FileSyncTopicHistory,
                        request.TopicFileFilters, _fileSyncCache, _fileSyncClientOptions, _fileSyncStatus).ConfigureAwait(false);
                    // Counted only after the change type returned without throwing.
                    await fileSyncStatus.IncrementCounter("NumberOfChangesDownloadedAndProcessed").ConfigureAwait(false);
                    return retval.ToArray();
                }
                catch (PathTooLongException pathTooLongException)
                {
                    // Logs the topic and history IDs so the entry whose path was too long can be
                    // found, then cancels the run.
                    _logger?.LogError($"Error899524b processFileSyncTopicHistoriesBlock FileSyncTopicID={request.FileSyncTopic.FileSyncTopicID}, FileSyncTopicHistoryID={request.FileSyncTopicHistory.FileSyncTopicHistoryID}, Error={pathTooLongException}");
                    cancellationSource.Cancel();
                    return null;
                }
                catch (Exception e)
                {
                    
                    
                    // Each value falls back to an empty string or Guid.Empty when the request has
                    // no history, so the log line can still be built.
                    var sha1checksum = request.FileSyncTopicHistory?.SHA1Checksum ?? "";
                    var filePath = request.FileSyncTopicHistory?.FilePathApp.ToString() ?? "";
                    var fileSyncTopicHistoryID = request.FileSyncTopicHistory?.FileSyncTopicHistoryID ?? Guid.Empty;

                    _logger?.LogError($"Error899524 processFileSyncTopicHistoriesBlock Error={e}, sha1checksum={sha1checksum}, filePath={filePath}, fileSyncTopicHistoryID={fileSyncTopicHistoryID}");
                    cancellationSource.Cancel();
                    return null;
                }
           }, new ExecutionDataflowBlockOptions {MaxDegreeOfParallelism = 1, BoundedCapacity = 1, CancellationToken = cancellationSource.Token});
    }

    /// <summary>
    /// Holds up to 50 pending histories, so the first transform can run ahead of the per-history
    /// stage by that many items.
    /// </summary>
    private void CreateFileSyncTopicHistoryBuffer(CancellationTokenSource cancellationSource)
    {
        // FileSyncHistories for FileSyncRTopics from DB
        _fileSyncTopicHistoryBuffer = new BufferBlock<FileSyncTopicHistoryUnprocessed>(new DataflowBlockOptions {CancellationToken = cancellationSource.Token, BoundedCapacity = 50});
    }

    private void CreateProcessFileSyncTopicsBlock(CancellationTokenSource cancellationSource)
    {
        // Processes FileSyncTopics.
        // Pulls in the FileSyncFileHistories that have not been processed per FileSyncTopic.
        _processFileSyncTopicsBlock = new TransformManyBlock<IFileSyncTopic, FileSyncTopicHistoryUnprocessed>(
            async fileSyncTopic =>
             {
                 List<FileSyncTopicHistoryUnprocessed> retval = new List<FileSyncTopicHistoryUnprocessed>();

                 try
                 {
                     var timer44 = TimingAnalyzer.Start("FileSync_ProcessServerChanges_Pipeline fileSyncTopicRepository.PreventDuplicatesInNewHistories");
                     // Runs before the unprocessed histories are read, so the query below sees the
                     // repository as this call left it.
                     await _fileSyncTopicRepository.PreventDuplicatesInNewHistories(fileSyncTopic).ConfigureAwait(false);
                     timer44.Stop();

                     var timer1 = TimingAnalyzer.Start("FileSync_ProcessServerChanges_Pipeline fileSyncTopicRepository.GetUnProcessedFileSyncTopicHistories");
                     var fileSyncTopicHistories = await _fileSyncTopicRepository.GetUnProcessedFileSyncTopicHistories(fileSyncTopic, "", 0).ConfigureAwait(false);
                     timer1.Stop();
                     
                     if (fileSyncTopicHistories.Count > 0)
                     {
                         // The change type keeps only the histories it handles; if none remain,
                         // the filters query is skipped and the topic yields no items.
                         var filteredFileSyncTopicHistories =
                             _changeType.FilterFileSyncTopicHistoriesForThisChangeType(fileSyncTopicHistories);

                         if (filteredFileSyncTopicHistories.Count > 0)
                         {
                             // Loaded once per topic and shared by every work item of that topic
                             // rather than fetched per history.
                             List<IFileSyncFileFilter> topicFileFilters = await _fileSyncTopicRepository.FileSyncFileFiltersAsync(fileSyncTopic).ConfigureAwait(false);
                            
                             foreach (var fileSyncTopicHistory in filteredFileSyncTopicHistories)
                             {
                                 FileSyncTopicHistoryUnprocessed fileSyncTopicHistoryUnprocessed = new FileSyncTopicHistoryUnprocessed
                                 {
                                     FileSyncTopic = fileSyncTopic,
                                     FileSyncTopicHistory = fileSyncTopicHistory,
                                     TopicFileFilters = topicFileFilters
                                 };
                            
                                 retval.Add(fileSyncTopicHistoryUnprocessed);
                             }
                         }
                     }
                 }
                 catch (Exception e)
                 {
                     // Whatever was added before the error is still returned below while Cancel
                     // stops the chain.
                     _logger?.LogError(e.ToString());
                     cancellationSource.Cancel();
                 }

                 return retval.ToArray();
            }, new ExecutionDataflowBlockOptions {MaxDegreeOfParallelism = 1, BoundedCapacity = 1, CancellationToken = cancellationSource.Token});
    }

    /// <summary>
    /// Capacity 2 makes AddFileSyncTopic wait once two topics are queued ahead of the first
    /// transform.
    /// </summary>
    private void CreateFileSyncTopicsBufferBlock(CancellationTokenSource cancellationSource)
    {
        // FileSyncTopics from DB
        _fileSyncTopicsBuffer = new BufferBlock<IFileSyncTopic>(new DataflowBlockOptions {CancellationToken = cancellationSource.Token, BoundedCapacity = 2});
    }

    private void LinkBlocksTogether()
    {
        // Each link propagates completion, so Complete on the topics buffer travels through all
        // five links to the insert block.
        _fileSyncTopicsBuffer.LinkTo(_processFileSyncTopicsBlock, new DataflowLinkOptions {PropagateCompletion = true});
        _processFileSyncTopicsBlock.LinkTo(_fileSyncTopicHistoryBuffer, new DataflowLinkOptions {PropagateCompletion = true});
        _fileSyncTopicHistoryBuffer.LinkTo(_processFileSyncTopicHistoriesBlock, new DataflowLinkOptions {PropagateCompletion = true});
        _processFileSyncTopicHistoriesBlock.LinkTo(_batchInsertsBlock, new DataflowLinkOptions {PropagateCompletion = true});
        _batchInsertsBlock.LinkTo(_insertBlock, new DataflowLinkOptions {PropagateCompletion = true});
    }

    public async Task AddFileSyncTopic(IFileSyncTopic fileSyncTopic)
    {
        // Awaits room in the bounded topics buffer; the shared token cancels the wait if the run
        // is stopped.
        await _fileSyncTopicsBuffer.SendAsync(fileSyncTopic, _cancellationSource.Token).ConfigureAwait(false);
    }
    
    public void AddedLastFileSyncTopic()
    {
        // Without this call completion never reaches _insertBlock and Completion() never finishes.
        _fileSyncTopicsBuffer.Complete();
    }
    
    public Task Completion()
    {
        // Finishes after the last batch is written, or ends cancelled or faulted if any stage
        // stopped the run.
        return _insertBlock.Completion;
    }
}
