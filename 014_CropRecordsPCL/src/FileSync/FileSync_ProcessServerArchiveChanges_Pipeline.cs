/*
 * Reconciles local file-sync rows with server archive history through a chain of TPL Dataflow
 * blocks. Topics sent in through AddFileSyncTopic go to a block that loads each topic's
 * unprocessed archive-history entries. Those entries are buffered and handled one at a time by
 * ProcessArchiveHistoryEntryFast, which copies the AutoDownload and Archived flags onto the
 * matching file row and deletes files whose auto-download was switched off. Outputs are grouped
 * into batches of 50 and written by the fast DB updater. Callers run SetData, then
 * AddFileSyncTopic per topic, then AddedLastFileSyncTopic, and await Completion; every block
 * shares one cancellation source that each catch cancels.
 */
using System.Threading.Tasks.Dataflow;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Models;
using Microsoft.Extensions.Logging;
using CropRecordsPCL.Timing;

namespace CropRecordsPCL.FileSync;

/// <summary>
/// Nothing flows until SetData creates the blocks; AddFileSyncTopic, AddedLastFileSyncTopic and
/// Completion read block fields that are null before then.
/// </summary>
[SRDITransient]
public class FileSync_ProcessServerArchiveChanges_Pipeline
{
    private readonly ICRIO _crIO;
    private readonly IFileSyncTopicRepository _fileSyncTopicRepository;
    private readonly IFileSyncFileRepository _fileSyncFileRepository;
    
    private readonly ILogger<FileSync_ProcessServerArchiveChanges_Pipeline> _logger;
    private readonly IFileSyncDBFastUpdater _fileSyncDBFastUpdater;
    private readonly IFileSyncFile_Manager _fileSyncFileManager;
    private BufferBlock<IFileSyncTopic> fileSyncTopicsBuffer;
    private TransformManyBlock<IFileSyncTopic, FileSyncArchiveHistoryUnprocessed> processFileSyncTopicsBlock;
    
    
    private BufferBlock<FileSyncArchiveHistoryUnprocessed> fileSyncArchiveHistoryBuffer;
    private TransformManyBlock<FileSyncArchiveHistoryUnprocessed, IBaseRow_FastUpdate3> processFileSyncArchiveHistoriesBlock;
    private BatchBlock<IBaseRow_FastUpdate3> batchInsertsBlock;
    private ActionBlock<IBaseRow_FastUpdate3[]> insertBlock;

    private CancellationTokenSource cancellationSource;
    private FileSyncCache fileSyncCache;
    private FileSyncStatusStruct fileSyncStatus;

    public FileSync_ProcessServerArchiveChanges_Pipeline(ICRIO crIO, IFileSyncTopicRepository fileSyncTopicRepository,
        IFileSyncFileRepository fileSyncFileRepository,
        ILogger<FileSync_ProcessServerArchiveChanges_Pipeline> logger,
        IFileSyncDBFastUpdater fileSyncDBFastUpdater,
        IFileSyncFile_Manager fileSyncFileManager)
    {
        _crIO = crIO;
        _fileSyncTopicRepository = fileSyncTopicRepository;
        _fileSyncFileRepository = fileSyncFileRepository;
        _logger = logger;
        _fileSyncDBFastUpdater = fileSyncDBFastUpdater;
        _fileSyncFileManager = fileSyncFileManager;
    }
    
    /// <summary>
    /// Must run before AddFileSyncTopic, since the blocks are created here; the bounded capacities
    /// (2, 1, 50, 1) make each send wait while the next stage is full instead of loading every
    /// topic's history at once.
    /// </summary>
    public void SetData(FileSyncCache fileSyncCache, CancellationTokenSource cancellationSource, CRFileSyncClientOptions fileSyncClientOptions, FileSyncStatusStruct fileSyncStatus)
    {
        this.fileSyncCache = fileSyncCache;
        this.cancellationSource = cancellationSource;
        this.fileSyncStatus = fileSyncStatus;
        
                #region fileSyncTopicsBuffer
        // FileSyncTopics from DB
        fileSyncTopicsBuffer = new BufferBlock<IFileSyncTopic>(new DataflowBlockOptions {CancellationToken = cancellationSource.Token, BoundedCapacity = 2});
        #endregion 
        
        #region processFileSyncTopicsBlock
        // Processes FileSyncTopics.
        // Pulls in the FileSyncArchiveHistories that have not been processed per FileSyncTopic.
        processFileSyncTopicsBlock = new TransformManyBlock<IFileSyncTopic, FileSyncArchiveHistoryUnprocessed>(
            async fileSyncTopic =>
            {
                List<FileSyncArchiveHistoryUnprocessed> retval = new List<FileSyncArchiveHistoryUnprocessed>();

                try
                {
                    var timer1 = TimingAnalyzer.Start("FileSync_ProcessServerChanges_Pipeline fileSyncTopicRepository.GetUnProcessedFileSyncArchiveHistories");
                    // Each entry returned here is paired with its topic below, because
                    // ProcessArchiveHistoryEntryFast needs the topic's FolderPath to locate the
                    // file.
                    var fileSyncArchiveHistories = await _fileSyncTopicRepository.GetUnProcessedFileSyncArchiveHistories(fileSyncTopic, 0).ConfigureAwait(false);
                    timer1.Stop();
                    
                    if (fileSyncArchiveHistories.Count > 0)
                    {
                        
                        foreach (var fileSyncArchiveHistory in fileSyncArchiveHistories)
                        {
                            FileSyncArchiveHistoryUnprocessed fileSyncArchiveHistoryUnprocessed = new FileSyncArchiveHistoryUnprocessed
                            {
                                FileSyncTopic = fileSyncTopic,
                                FileSyncArchiveHistory = fileSyncArchiveHistory
                            };
                            
                            retval.Add(fileSyncArchiveHistoryUnprocessed);
                        }
                    }
                }
                catch (Exception e)
                {
                    _logger?.LogError(e.ToString());
                    // The list is only filled after the query succeeds, so a failed query emits
                    // nothing while Cancel stops the chain.
                    cancellationSource.Cancel();
                }

                return retval.ToArray();
            }, new ExecutionDataflowBlockOptions {MaxDegreeOfParallelism = 1, BoundedCapacity = 1, CancellationToken = cancellationSource.Token});
        #endregion 
        
        #region fileSyncArchiveHistoryBuffer
        // FileSyncArchiveHistories for FileSyncTopics from DB
        fileSyncArchiveHistoryBuffer = new BufferBlock<FileSyncArchiveHistoryUnprocessed>(new DataflowBlockOptions {CancellationToken = cancellationSource.Token, BoundedCapacity = 50});
        #endregion 
        
        #region processFileSyncArchiveHistoriesBlock
        // Processes FileSyncArchiveHistories.
        // Updates the archive and auto download flags and removes files that are no longer auto downloaded.
        processFileSyncArchiveHistoriesBlock = new TransformManyBlock<FileSyncArchiveHistoryUnprocessed, IBaseRow_FastUpdate3>(
            async request =>
            {
                try
                {
                    // MaxDegreeOfParallelism 1 makes this block handle one entry at a time, so its
                    // row saves and disk removals do not overlap each other.
                    var retval = await ProcessArchiveHistoryEntryFast(request.FileSyncTopic, request.FileSyncArchiveHistory).ConfigureAwait(false);
                    // The counter rises only after the entry was processed without throwing, so
                    // failed entries are not counted.
                    await fileSyncStatus.IncrementCounter("NumberOfChangesDownloadedAndProcessed").ConfigureAwait(false);
                    return retval.ToArray();
                }
                catch (PathTooLongException pathTooLongException)
                {
                    // Logs both IDs so the entry whose combined path was too long can be found,
                    // then cancels the run.
                    _logger?.LogError($"Error899525b processFileSyncArchiveHistoriesBlock FileSyncTopicID={request.FileSyncTopic.FileSyncTopicID}, FileSyncArchiveHistoryID={request.FileSyncArchiveHistory.FileSyncArchiveHistoryID}, Error={pathTooLongException}");
                    cancellationSource.Cancel();
                    return null;
                }
                catch (Exception e)
                {
                    // The variable named sha1checksum holds the history's FilePath text here,
                    // falling back to an empty string when the request carries no history.
                    var sha1checksum = request.FileSyncArchiveHistory?.FilePath.ToString() ?? "";

                    _logger?.LogError($"Error899525 processFileSyncArchiveHistoriesBlock Error={e}, sha1checksum={sha1checksum}");
                    cancellationSource.Cancel();
                    return null;
                }
            }, new ExecutionDataflowBlockOptions {MaxDegreeOfParallelism = 1, BoundedCapacity = 1, CancellationToken = cancellationSource.Token});
        #endregion 
        
        #region batchesBlock
        // Create batches of FileSyncFile inserts
        batchInsertsBlock = new BatchBlock<IBaseRow_FastUpdate3>(50, new GroupingDataflowBlockOptions {CancellationToken = cancellationSource.Token});
        #endregion
        
        #region insertBlock
        // Insert results into DB
        insertBlock = new ActionBlock<IBaseRow_FastUpdate3[]>(async fastUpdates =>
        {
            try
            {
                // Receives arrays of up to 50 rows from batchInsertsBlock and writes each array in
                // one call; BoundedCapacity 1 makes the batcher hold the next batch until this
                // write finishes.
                await _fileSyncDBFastUpdater.FileSyncDBUpdateFastAsync(fastUpdates.ToList()).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger?.LogError(e.ToString());
                cancellationSource.Cancel();
            }
            return;
        }, new ExecutionDataflowBlockOptions {MaxDegreeOfParallelism = 1, BoundedCapacity = 1, CancellationToken = cancellationSource.Token});
        #endregion

        // PropagateCompletion on every link carries the Complete from AddedLastFileSyncTopic down
        // to the insert block; on completion the BatchBlock emits its leftover rows as a smaller
        // last batch, so 120 rows become batches of 50, 50 and 20.
        fileSyncTopicsBuffer.LinkTo(processFileSyncTopicsBlock, new DataflowLinkOptions {PropagateCompletion = true});
        processFileSyncTopicsBlock.LinkTo(fileSyncArchiveHistoryBuffer, new DataflowLinkOptions {PropagateCompletion = true});
        fileSyncArchiveHistoryBuffer.LinkTo(processFileSyncArchiveHistoriesBlock, new DataflowLinkOptions {PropagateCompletion = true});
        processFileSyncArchiveHistoriesBlock.LinkTo(batchInsertsBlock, new DataflowLinkOptions {PropagateCompletion = true});
        batchInsertsBlock.LinkTo(insertBlock, new DataflowLinkOptions {PropagateCompletion = true});
    }

    public async Task AddFileSyncTopic(IFileSyncTopic fileSyncTopic)
    {
        // Waits while the topics buffer already holds two topics; the awaited send is cancelled if
        // the shared token fires first.
        await fileSyncTopicsBuffer.SendAsync(fileSyncTopic, cancellationSource.Token).ConfigureAwait(false);
    }
    
    public void AddedLastFileSyncTopic()
    {
        fileSyncTopicsBuffer.Complete();
    }
    
    public Task Completion()
    {
        // Only the last block's task is returned; with completion propagated it finishes after
        // every earlier stage has drained, and ends cancelled or faulted when the run was stopped.
        return insertBlock.Completion;
    }

    
    /// <summary>
    /// Returns an empty list on every path shown; its changes reach the database through
    /// fileSyncFile.Save() rather than through the batch stage.
    /// </summary>
    private async Task<List<IBaseRow_FastUpdate3>> ProcessArchiveHistoryEntryFast(IFileSyncTopic fileSyncTopic,
        IFileSyncArchiveHistory fileSyncArchiveHistory)
    {
        List<IBaseRow_FastUpdate3> retval = new ();
        
        // Joins the topic's FolderPath with the history's FilePath and normalises the result to a
        // full path, the form used to look up the file row.
        FilePathApp fileTopicFilePath = _crIO.Path.GetFullPath(_crIO.Path.Combine(fileSyncTopic.FolderPath, fileSyncArchiveHistory.FilePath));
        
        IFileSyncFile fileSyncFile = await _fileSyncFileRepository.GetFileSyncFileAsync(fileTopicFilePath).ConfigureAwait(false);

        if (fileSyncFile == null)
        {
            return retval;
        }
        
        bool doesRowNeedToBeSaved = false;
        // Computed before the flags are copied below, because afterwards both values would match
        // and this would always be false. Example: row AutoDownload true, history false gives true
        // here.
        bool autoDownloadChange_true_to_false = fileSyncFile.AutoDownload && !fileSyncArchiveHistory.AutoDownload;

        // Each flag is copied only when it differs, and doesRowNeedToBeSaved makes Save run at
        // most once even if both changed.
        if (fileSyncFile.AutoDownload != fileSyncArchiveHistory.AutoDownload)
        {
            fileSyncFile.AutoDownload = fileSyncArchiveHistory.AutoDownload;
            doesRowNeedToBeSaved = true;
        }
        
        if (fileSyncFile.Archived != fileSyncArchiveHistory.Archived)
        {
            fileSyncFile.Archived = fileSyncArchiveHistory.Archived;
            doesRowNeedToBeSaved = true;
        }
        
        if (doesRowNeedToBeSaved)
        {
            fileSyncFile.Save();
        }
        
        if (autoDownloadChange_true_to_false)
        {
            // Files also marked for manual download stay on disk; only a true-to-false
            // auto-download change on a non-manual file removes it.
            if (fileSyncFile.ManualDownload == false)
            {
                await _fileSyncFileManager.RemoveFromDisk(fileSyncFile, _crIO);
            }
        }
        
        return retval;
    }
}
