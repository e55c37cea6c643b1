/*
 * Runs a TPL Dataflow pipeline that takes file sync topics and picks out those whose server change
 * stamp is newer than the stamp the client last recorded. For each of those topics it fetches the
 * topic's archive histories from the server, builds history rows and an updated topic row, and
 * writes them to the local database in batches. SetData builds and links the blocks and must run
 * before any topic is added. Callers then send topics through AddFileSyncTopic, call
 * AddedLastFileSyncTopic once, and await Completion. All blocks share one cancellation token, and
 * each stage catches and logs its own exceptions, so a failing item is logged instead of faulting
 * the pipeline.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.S3;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Threading.Tasks.Dataflow;

namespace CropRecordsPCL.FileSync
{
    /// <summary>
    /// Each call to SetData builds a new set of blocks and rebinds the run state, and the other
    /// methods act on the set built last.
    /// </summary>
    [SRDITransient]
    public class FileSync_DownloadServerArchiveChanges2_Pipeline
    {
        /// <summary>
        /// Used only to create the archive history rows built in processRequestsTransformBlock.
        /// </summary>
        IFileSyncArchiveHistoryRepository cde;
        /// <summary>
        /// Optional; every use is null-conditional, so a null logger just drops the error messages.
        /// </summary>
        ILogger<FileSync_DownloadServerArchiveChanges2_Pipeline>? cdf;
        /// <summary>
        /// Only used to call SetupConnectionLimits while the blocks are being built.
        /// </summary>
        ICRS3 cdg;
        /// <summary>
        /// Receives each batch of up to 50 rows from insertBlock.
        /// </summary>
        IFileSyncDBFastUpdater cdh;

        /// <summary>
        /// Its token goes to every block and to the server history request; cancelling it cancels
        /// the blocks, so Completion then ends cancelled.
        /// </summary>
        System.Threading.CancellationTokenSource cancellationSource;

        private CRFileSyncClientOptions fileSyncClientOptions;
        /// <summary>
        /// Shared counters, updated by the history-fetch stage and the row-building stage.
        /// </summary>
        private FileSyncStatusStruct fileSyncStatus;
        private FileSyncCache fileSyncCache;
        /// <summary>
        /// Passed to the archive history request for each topic that needs one.
        /// </summary>
        private MELLAREXServerConnection _serverConnection;

        /// <summary>
        /// Entry point of the pipeline; its capacity of 10 makes AddFileSyncTopic wait when later
        /// stages fall behind.
        /// </summary>
        private BufferBlock<IFileSyncTopic> inputBuffer;
        private BatchBlock<IFileSyncTopic> inputGroupBatchBlock;
        /// <summary>
        /// Its own output is always empty, because it passes work on by sending into
        /// getArchiveHistoryRequestBuffer; that buffer therefore has to be completed through a
        /// continuation, not a link.
        /// </summary>
        private TransformManyBlock<IFileSyncTopic[], IBaseRow_FastUpdate3?> processTopicsBlock;
        private BufferBlock<FileSync_DownloadServerArchiveChanges_GetArchiveHistoryRequest2> getArchiveHistoryRequestBuffer;
        /// <summary>
        /// Also forwards by sending instead of by a link, so topicHistoryArchiveFileBuffer is
        /// completed from this block's Completion.
        /// </summary>
        private ActionBlock<FileSync_DownloadServerArchiveChanges_GetArchiveHistoryRequest2> getUpdatedArchiveHistoryFromServerActionBlock;
        private BufferBlock<FileSync_DownloadServerArchiveChanges_ProcessServerChangeFileRequest> topicHistoryArchiveFileBuffer;
        /// <summary>
        /// Emits the history rows for a topic, followed by the updated topic row.
        /// </summary>
        private TransformManyBlock<FileSync_DownloadServerArchiveChanges_ProcessServerChangeFileRequest, IBaseRow_FastUpdate3?> processRequestsTransformBlock;
        private BatchBlock<IBaseRow_FastUpdate3?> batchInsertsBlock;
        /// <summary>
        /// The single database writer at the end of the chain.
        /// </summary>
        private ActionBlock<IBaseRow_FastUpdate3?[]> insertBlock;

        public FileSync_DownloadServerArchiveChanges2_Pipeline(
            IFileSyncArchiveHistoryRepository fileSyncArchiveHistoryRepository,
            ILogger<FileSync_DownloadServerArchiveChanges2_Pipeline>? logger,
            ICRS3 crS3,
            IFileSyncDBFastUpdater fileSyncDBFastUpdater)
        {
            cde = fileSyncArchiveHistoryRepository;
            cdf = logger;
            cdg = crS3;
            cdh = fileSyncDBFastUpdater;
        }

        public void SetData(
            MELLAREXServerConnection serverConnection,
            System.Threading.CancellationTokenSource cancellationSource,
            FileSyncStatusStruct fileSyncStatus,
            FileSyncCache fileSyncCache,
            CRFileSyncClientOptions fileSyncClientOptions)
        {
            // Any exception while the blocks are built is logged, not thrown to the caller.
            try
            {
                // Setup cancellation source
                this.cancellationSource = cancellationSource;
                this.fileSyncStatus = fileSyncStatus;
                this.fileSyncCache = fileSyncCache;
                this.fileSyncClientOptions = fileSyncClientOptions;
                _serverConnection = serverConnection;

                // Input buffer for the file sync topics to check
                inputBuffer = new BufferBlock<IFileSyncTopic>(new DataflowBlockOptions()
                {
                    CancellationToken = cancellationSource.Token,
                    BoundedCapacity = 10,
                });

                // Add batch block to take 100
                inputGroupBatchBlock = new BatchBlock<IFileSyncTopic>(100, new GroupingDataflowBlockOptions()
                {
                    CancellationToken = cancellationSource.Token,
                });

                // Setup connection limits for S3
                { 
                    // Runs while the blocks are built, before any topic can enter the pipeline.
                    cdg.SetupConnectionLimits();
                }

                // - processTopicsBlock - Once we have the topic history versions we call processTopicsBlock.
                //      We split the collection up and check if the date is newer than the files last updated
                //          When date is newer then we send to
                //      getArchiveHistoryRequestBuffer
                processTopicsBlock = new TransformManyBlock<IFileSyncTopic[], IBaseRow_FastUpdate3?>(async (fileSyncTopics) =>
                {
                    // Nothing is ever added to this list, so this block emits no rows; its real
                    // work is the SendAsync calls below.
                    IList<IBaseRow_FastUpdate3?> retval = new List<IBaseRow_FastUpdate3?>();
                    try
                    {
                        List<Guid> testTopicIDs = new List<Guid>();
                        foreach (var t in fileSyncTopics)
                        {
                            testTopicIDs.Add(t.FileSyncTopicID);
                        }

                        // Get result and check
                        GetFileSyncArchivesChangedDatesResult changedDatesResult = new GetFileSyncArchivesChangedDatesResult();
                        // Topics are compared only when the result reports no errors; otherwise no
                        // topic in the batch is forwarded.
                        if (changedDatesResult.Errors == false)
                        {
                            // Loop over the topics
                            foreach (var fileSyncTopic in fileSyncTopics)
                            {
                                // Find a changed date with matching file sync topic id
                                FileSyncArchiveChangedDate_V1? changedTopic = 
                                    changedDatesResult.Result!.TopicsChangedDates.FirstOrDefault(t => t.FileSyncTopicID == fileSyncTopic.FileSyncTopicID);

                                // if we have it then
                                if (changedTopic != null)
                                {
                                    // check if the server change is newer than the topic's last history version
                                    long clientChangedTicks = 0L;
                                    // TryParse leaves clientChangedTicks at 0 when the stored
                                    // version is null or not a number, so any positive server
                                    // stamp then counts as newer.
                                    Int64.TryParse(fileSyncTopic.LastTopicHistoryVersion, NumberStyles.Any, CultureInfo.InvariantCulture, out clientChangedTicks);
                                    // Example: a stored version of "500" and a server stamp of 700
                                    // give 700 > 500, so a request goes out with LastOpTimeStamp
                                    // 500; a server stamp of 500 or less sends nothing.
                                    if (changedTopic.OpTimeStamp > clientChangedTicks)
                                    {
                                        // Add the topic to the file sync archive get history requests to get a list of server archives that were run
                                        var getHistoryRequest = new FileSync_DownloadServerArchiveChanges_GetArchiveHistoryRequest2();
                                        getHistoryRequest.FileSyncTopic = fileSyncTopic;
                                        getHistoryRequest.OpTimeStamp = changedTopic.OpTimeStamp;
                                        // LastOpTimeStamp is passed to the server history request,
                                        // and OpTimeStamp later becomes the topic's new history
                                        // version.
                                        getHistoryRequest.LastOpTimeStamp = clientChangedTicks;
                                        // SendAsync waits while the buffer holds 100 requests, and
                                        // with MaxDegreeOfParallelism 1 this also holds up the
                                        // batch stage, so the back pressure reaches inputBuffer.
                                        await getArchiveHistoryRequestBuffer.SendAsync(getHistoryRequest).ConfigureAwait(false);
                                    }
                                }
                            }
                        }
                    }
                    catch(Exception exc)
                    {
                        // Logged and swallowed; requests already sent stay sent, and the rest of
                        // the batch is skipped.
                        cdf?.LogError("ERR409012 - " + exc);
                    }

                    return retval.ToArray();
                }, new ExecutionDataflowBlockOptions()
                {
                    MaxDegreeOfParallelism = 1,
                    BoundedCapacity = 10,
                    CancellationToken = cancellationSource.Token,
                });

                // Create message block to take the last changed date and use the synchronization
                // service to get back a list of file sync archive histories created or updated since that date.
                // If we get any back then send them to
                //      topicHistoryArchiveFileBuffer
                getArchiveHistoryRequestBuffer = new BufferBlock<FileSync_DownloadServerArchiveChanges_GetArchiveHistoryRequest2>(new DataflowBlockOptions()
                {
                    CancellationToken = cancellationSource.Token,
                    BoundedCapacity = 100,
                });

                // Up to 10 topics fetch their histories at the same time.
                getUpdatedArchiveHistoryFromServerActionBlock = new ActionBlock<FileSync_DownloadServerArchiveChanges_GetArchiveHistoryRequest2>(async (request) =>
                {
                    try
                    {
                        // Get result and check
                        var historyResult = await GetFileSyncArchiveHistoriesRequest.GetFileSyncArchiveHistories(_serverConnection,
                            request.FileSyncTopic.FileSyncTopicID,
                            request.LastOpTimeStamp, cancellationSource.Token).ConfigureAwait(false);
                        // A null result, an error result or a null history list drops the topic
                        // for this run without changing its stored version.
                        if (historyResult != null && historyResult.Errors == false)
                        {
                            // Get changedTopics
                            List<FileSyncArchiveHistoryEntry_V1>? historyList = historyResult.ArchiveHistories;
                            if (historyList != null)
                            {
                                // Increment topic counter for archive history changes
                                await fileSyncStatus.IncrementCounter("NumberOfTopicsWithArchiveChangesDownloaded").ConfigureAwait(false);

                                // Let's check out history to see if we have changes
                                FileSync_DownloadServerArchiveChanges_ProcessServerChangeFileRequest archiveChangeFileRequest = new FileSync_DownloadServerArchiveChanges_ProcessServerChangeFileRequest();
                                archiveChangeFileRequest.FileSyncTopic = request.FileSyncTopic;
                                archiveChangeFileRequest.HistoryList = historyList;
                                // Kept as text because it is written into LastTopicHistoryVersion,
                                // which processTopicsBlock parses back with the invariant culture
                                // on the next run.
                                archiveChangeFileRequest.ServerVersion = request.OpTimeStamp.ToString();
                                // Waits while topicHistoryArchiveFileBuffer holds 20 requests.
                                await topicHistoryArchiveFileBuffer.SendAsync(archiveChangeFileRequest).ConfigureAwait(false);
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        // Logged and swallowed, so the topic is skipped and the other fetches go
                        // on.
                        cdf?.LogError("ERR400112 - " + exc);
                    }

                }, new ExecutionDataflowBlockOptions()
                {
                    MaxDegreeOfParallelism = 10,
                    BoundedCapacity = 10,
                    CancellationToken = cancellationSource.Token,
                });

                // Create message block to take a file sync topic's archive histories and turn
                // them into database updates.
                topicHistoryArchiveFileBuffer = new BufferBlock<FileSync_DownloadServerArchiveChanges_ProcessServerChangeFileRequest>(new DataflowBlockOptions()
                {
                    CancellationToken = cancellationSource.Token,
                    BoundedCapacity = 20,
                });

                // Up to four requests are turned into rows at the same time.
                processRequestsTransformBlock = new TransformManyBlock<FileSync_DownloadServerArchiveChanges_ProcessServerChangeFileRequest, IBaseRow_FastUpdate3?>(async (request) =>
                {
                    IList<IBaseRow_FastUpdate3?> retval = new List<IBaseRow_FastUpdate3?>();
                    try
                    {
                        // Create a filtered list from the request which has the full history file
                        List<FileSyncArchiveHistoryEntry_V1> ourHistoryList = request.HistoryList.Where(t =>
                        {
                            // Keeps only entries newer than the topic's TopicChangedTicks, so
                            // entries already applied are not inserted again.
                            return t.OpDate > request.FileSyncTopic.TopicChangedTicks;
                        }).ToList();

                        // Sort the list by date oldest to newest so we change based off of time
                        ourHistoryList.Sort((fe1, fe2) =>
                        {
                            // Sorts oldest first, so lastChangeDate ends up holding the newest
                            // OpDate; List.Sort is not stable, so entries with equal OpDate may
                            // come out in either order.
                            return fe1.OpDate.CompareTo(fe2.OpDate);
                        });

                        // Then we add the history from oldest to newest, making sure to update database
                        long lastChangeDate = 0L;
                        foreach (var h in ourHistoryList)
                        {
                            // Create the history
                            IFileSyncArchiveHistory history = cde.CreateNew();
                            history.FileSyncArchiveHistoryID = h.FileSyncArchiveHistoryID;
                            history.FileSyncTopicID = request.FileSyncTopic.FileSyncTopicID;
                            history.Archived = h.Archived;
                            history.AutoDownload = h.AutoDownload;
                            history.OperationTimeStamp = h.OpDate;
                            history.ContactName = h.By;
                            history.ContactID = h.ContactID;
                            history.FilePath = new FilePathApp(h.FilePath);
                            history.Active = h.Active;
                            history.PreviousFileSyncArchiveHistoryID = h.PrevID;
                            history.OpGroup = h.OpGroup;
                            // NewHistory takes the same value as Active.
                            history.NewHistory = h.Active;
                            history.FastInsertIgnoreMode = true;
                            retval.Add(history);

                            // Update our last
                            lastChangeDate = h.OpDate;
                        }

                        // Lets us the last change date to update the file sync topic.

                        if (lastChangeDate > 0L)
                        {
                            // Moves the topic's baseline up to the newest applied entry and
                            // records the server stamp as its version.
                            request.FileSyncTopic.TopicChangedTicks = lastChangeDate;
                            request.FileSyncTopic.LastTopicHistoryVersion = request.ServerVersion; 
                            // Added after the history rows, so in this request's output the topic
                            // update follows them.
                            retval.Add(request.FileSyncTopic);
                        }
                        else if (ourHistoryList.Count == 0)
                        {
                            // Update the last topic history version even if we have no new versions in the history list
                            request.FileSyncTopic.LastTopicHistoryVersion = request.ServerVersion;
                            // With no new entries the topic still records the server version, so
                            // the same server stamp does not trigger another fetch on the next
                            // run.
                            retval.Add(request.FileSyncTopic);
                        }

                        // Counts only the entries kept by the filter.
                        await fileSyncStatus.AddToCounter("NumberOfArchiveChangesDownloaded", ourHistoryList.Count).ConfigureAwait(false);
                    }
                    catch (Exception exc)
                    {
                        // Rows added before the exception are still returned below.
                        cdf?.LogError("ERR40022343 - " + exc);
                    }

                    return retval.ToArray();
                }, new ExecutionDataflowBlockOptions()
                {
                    MaxDegreeOfParallelism = 4,
                    BoundedCapacity = 4,
                    CancellationToken = cancellationSource.Token,
                });

                // Set batching to 50
                batchInsertsBlock = new BatchBlock<IBaseRow_FastUpdate3?>(50, new GroupingDataflowBlockOptions()
                {
                    CancellationToken = cancellationSource.Token,
                });

                // MaxDegreeOfParallelism 1 and capacity 1 write one batch at a time; when
                // batchInsertsBlock completes, it passes on its last partial batch.
                insertBlock = new ActionBlock<IBaseRow_FastUpdate3?[]>(async (fastUpdates) =>
                {
                    try
                    {
                        // Insert the fast updates to the database
                        await cdh.FileSyncDBUpdateFastAsync(fastUpdates.ToList()).ConfigureAwait(false);
                    }
                    catch (Exception exc)
                    {
                        // A failed batch is logged and dropped, and later batches are still
                        // written.
                        cdf?.LogError("ERR40052234 - " + exc);
                    }

                }, new ExecutionDataflowBlockOptions()
                {
                    MaxDegreeOfParallelism = 1,
                    BoundedCapacity = 1,
                    CancellationToken = cancellationSource.Token,
                });

                // Completing inputBuffer completes the batch block, which then emits its last
                // partial batch of topics.
                inputBuffer.LinkTo(inputGroupBatchBlock,new DataflowLinkOptions { PropagateCompletion = true});
                inputGroupBatchBlock.LinkTo(processTopicsBlock, new DataflowLinkOptions { PropagateCompletion = true });
                // Needed because processTopicsBlock has no link to this buffer; ContinueWith runs
                // whether the block finished, faulted or was cancelled.
                processTopicsBlock.Completion.ContinueWith(t =>
                {
                    getArchiveHistoryRequestBuffer.Complete();
                });
                // From here on, completion flows along the links down to insertBlock.
                getArchiveHistoryRequestBuffer.LinkTo(getUpdatedArchiveHistoryFromServerActionBlock, new DataflowLinkOptions { PropagateCompletion = true });
                // Same manual completion, for the same reason, since the action block only sends
                // into topicHistoryArchiveFileBuffer.
                getUpdatedArchiveHistoryFromServerActionBlock.Completion.ContinueWith(t =>
                {
                    topicHistoryArchiveFileBuffer.Complete();
                });
                topicHistoryArchiveFileBuffer.LinkTo(processRequestsTransformBlock, new DataflowLinkOptions { PropagateCompletion = true });
                processRequestsTransformBlock.LinkTo(batchInsertsBlock, new DataflowLinkOptions { PropagateCompletion = true });
                batchInsertsBlock.LinkTo(insertBlock, new DataflowLinkOptions { PropagateCompletion = true });

            }
            catch (Exception exc)
            {
                // Logs the full exception text.
                cdf?.LogError(exc.ToString());
            }
        }

        /// <summary>
        /// Waits while inputBuffer is full, and throws if the token is cancelled; after
        /// AddedLastFileSyncTopic the buffer declines new topics and the false result is ignored.
        /// </summary>
        public async Task AddFileSyncTopic(IFileSyncTopic fileSyncTopic)
        {
            await inputBuffer.SendAsync(fileSyncTopic, cancellationSource.Token).ConfigureAwait(false);
        }

        public void AddedLastFileSyncTopic()
        {
            // Starts the completion chain that ends with insertBlock finishing.
            inputBuffer.Complete();
        }

        public async Task Completion()
        {
            // Awaits only the last block, which finishes once each earlier stage has drained,
            // because each stage's completion completes the next.
            await insertBlock.Completion.ConfigureAwait(false);
        }
    }
}
