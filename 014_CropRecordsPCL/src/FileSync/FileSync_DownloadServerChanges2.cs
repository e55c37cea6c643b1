/*
 * Brings local file sync topics up to date with server-side history, using a TPL Dataflow
 * pipeline. Topics sent through AddFileSyncTopic are grouped into batches of up to 100, and one
 * server call fetches each batch's change timestamps. Topics whose server timestamp is newer than
 * their stored version start paged history downloads. Each downloaded history becomes
 * topic-history rows plus an updated topic row, which are batched by 50 and written one batch at a
 * time. Call SetData first to build and link the blocks, then add topics, call
 * AddedLastFileSyncTopic, and await Completion.
 */
using CropRecordsPCL.S3;
using CropRecordsPCL.ServerConnection;
using Microsoft.Extensions.Logging;
using System.Collections.Concurrent;
using System.Threading.Tasks.Dataflow;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Sync;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using System.Globalization;

namespace CropRecordsPCL.FileSync
{
    /// <summary>
    /// Each instance holds the single set of blocks created by SetData, so calling SetData again
    /// replaces every block field.
    /// </summary>
    [SRDITransient]
    public class FileSync_DownloadServerChanges2_Pipeline
    {
        private readonly IFileSyncTopicHistoryRepository _fileSyncTopicHistoryRepository;
        private readonly ILogger<FileSync_DownloadServerChanges2_Pipeline> _logger;
        private readonly ICRS3 _crS3;
        private readonly IFileSyncDBFastUpdater _fileSyncDBFastUpdater;
        /// <summary>
        /// Set by SetData; its token cancels every block and any pending AddFileSyncTopic send.
        /// </summary>
        private CancellationTokenSource _cancellationSource;
        private MELLAREXServerConnection _serverConnection;

        /// <summary>
        /// Bounded to 10 items, so AddFileSyncTopic waits whenever ten topics are queued and not
        /// yet batched.
        /// </summary>
        private BufferBlock<IFileSyncTopic> inputBuffer;
        private BatchBlock<IFileSyncTopic> inputGroupBatchBlock;
        /// <summary>
        /// Returns no rows to any block; its work is sending requests into
        /// getTopicHistoryRequestBuffer, so completion reaches that buffer through ContinueWith
        /// rather than a link.
        /// </summary>
        private TransformManyBlock<IFileSyncTopic[], IBaseRow_FastUpdate3> processTopicsBlock;

        private BufferBlock<FileSync_DownloadServerChanges_GetTopicHistoryRequest2> getTopicHistoryRequestBuffer;
        private ActionBlock<FileSync_DownloadServerChanges_GetTopicHistoryRequest2> getUpdatedHistoryFromServerActionBlock;

        private BufferBlock<FileSync_DownloadServerChanges_ProcessServerChangeFileRequest> topicHistoryFileBuffer;
        private TransformManyBlock<FileSync_DownloadServerChanges_ProcessServerChangeFileRequest, IBaseRow_FastUpdate3> processRequestsTransformBlock;

        private BatchBlock<IBaseRow_FastUpdate3> batchInsertsBlock;
        private ActionBlock<IBaseRow_FastUpdate3[]> insertBlock;


        public FileSync_DownloadServerChanges2_Pipeline(IFileSyncTopicHistoryRepository fileSyncTopicHistoryRepository, ILogger<FileSync_DownloadServerChanges2_Pipeline> logger, ICRS3 crS3, IFileSyncDBFastUpdater fileSyncDBFastUpdater)
        {
            _fileSyncTopicHistoryRepository = fileSyncTopicHistoryRepository;
            _logger = logger;
            _crS3 = crS3;
            _fileSyncDBFastUpdater = fileSyncDBFastUpdater;
        }

        /// <summary>
        /// Must run before AddFileSyncTopic, which uses inputBuffer and _cancellationSource.
        /// Exceptions while building are logged and not rethrown, so a failure here can leave later
        /// block fields unassigned.
        /// </summary>
        public void SetData(
            MELLAREXServerConnection serverConnection,
            CancellationTokenSource cancellationSource,
            FileSyncStatusStruct fileSyncStatus)
        {
            try
            {
                _cancellationSource = cancellationSource;
                _serverConnection = serverConnection;

                inputBuffer = new BufferBlock<IFileSyncTopic>(new DataflowBlockOptions { CancellationToken = cancellationSource.Token, BoundedCapacity = 10 });
                // Emits a full array every 100 topics; after inputBuffer completes, the remaining
                // smaller group is emitted as a last, shorter batch.
                inputGroupBatchBlock = new BatchBlock<IFileSyncTopic>(100, new GroupingDataflowBlockOptions() { CancellationToken = cancellationSource.Token });

                _crS3.SetupConnectionLimits();

                // The lambda reads getTopicHistoryRequestBuffer when it runs rather than when it
                // is created, so the buffer assigned further down exists before any topic is
                // processed.
                processTopicsBlock = new TransformManyBlock<IFileSyncTopic[], IBaseRow_FastUpdate3>(async (IFileSyncTopic[] fileSyncTopics) =>
                {
                    var retval = new List<IBaseRow_FastUpdate3>();

                    try
                    {
                        var fileSyncTopicIDs = new List<Guid>();
                        foreach (IFileSyncTopic fileSyncTopic in fileSyncTopics)
                        {
                            fileSyncTopicIDs.Add(fileSyncTopic.FileSyncTopicID);
                        }
                        // One server round trip per batch, covering up to 100 topic IDs.
                        var changedDatesResult = await
                            GetFileSyncTopicsChangedDatesRequest.GetFileSyncTopicsChangedDates(_serverConnection, fileSyncTopicIDs, cancellationSource.Token).ConfigureAwait(false);
                        // A null or error result skips the whole batch, leaving every topic in it
                        // unchanged until a later run.
                        if (changedDatesResult != null && !changedDatesResult.Errors)
                        {
                            foreach (IFileSyncTopic fileSyncTopic in fileSyncTopics)
                            {
                                // Topics the server returns no date for are skipped.
                                var changedDateFromServer = changedDatesResult.TopicsChangedDates.FirstOrDefault(t => t.FileSyncTopicID == fileSyncTopic.FileSyncTopicID);
                                if (changedDateFromServer != null)
                                {
                                    long lastTopicHistoryVersion = 0;
                                    // A missing or unparseable stored version leaves 0, so any
                                    // positive server timestamp starts a download from timestamp
                                    // 0.
                                    long.TryParse(fileSyncTopic.LastTopicHistoryVersion, NumberStyles.Any, CultureInfo.InvariantCulture, out lastTopicHistoryVersion);

                                    // Topic has changed on the server, let's download any changes
                                    if (changedDateFromServer.OpTimeStamp > lastTopicHistoryVersion)
                                    {
                                        // Example: stored version "1500" and server timestamp 2000
                                        // give LastOpTimeStamp 1500 (the download start) and
                                        // OpTimeStamp 2000 (the version recorded once the rows are
                                        // saved).
                                        var getTopicHistoryRequest = new FileSync_DownloadServerChanges_GetTopicHistoryRequest2()
                                        {
                                            FileSyncTopic = fileSyncTopic,
                                            OpTimeStamp = changedDateFromServer.OpTimeStamp,
                                            LastOpTimeStamp = lastTopicHistoryVersion
                                        };
                                        // Waits while the 100-item buffer is full, which throttles
                                        // the fetch of change dates to the pace of the history
                                        // downloads.
                                        await getTopicHistoryRequestBuffer.SendAsync(getTopicHistoryRequest).ConfigureAwait(false);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        if (_logger != null)
                        {
                            _logger.LogError("ERR4090 - " + ex.ToString());
                        }
                    }

                    return retval.ToArray();
                }, new ExecutionDataflowBlockOptions { MaxDegreeOfParallelism = 1, BoundedCapacity = 10, CancellationToken = cancellationSource.Token });



                getTopicHistoryRequestBuffer = new BufferBlock<FileSync_DownloadServerChanges_GetTopicHistoryRequest2>(new DataflowBlockOptions { CancellationToken = cancellationSource.Token, BoundedCapacity = 100 });
                // Runs up to 10 topic downloads at once; each request pages through the server
                // history until it has all rows.
                getUpdatedHistoryFromServerActionBlock = new ActionBlock<FileSync_DownloadServerChanges_GetTopicHistoryRequest2>(async (FileSync_DownloadServerChanges_GetTopicHistoryRequest2 request) =>
                {
                    try
                    {
                        var changerequest = new FileSync_DownloadServerChanges_ProcessServerChangeFileRequest();
                        changerequest.FileSyncTopic = request.FileSyncTopic;
                        bool doneGettingHistories = false;
                        bool historyComplete = true;
                        long getFromTimeStamp = request.LastOpTimeStamp;
                        // Paging example: the first call from 1500 returns LimitedRows with
                        // MaxOpTimeStamp 1800, so the next call starts from 1800; the loop stops
                        // once a page is not limited. The getFromTimeStamp < MaxOpTimeStamp check
                        // also stops it when a limited page does not advance the start point.
                        while (!doneGettingHistories)
                        {
                            doneGettingHistories = true;
                            var getHistoriesResult = await
                                GetFileSyncTopicHistoriesRequest.GetFileSyncTopicHistories(_serverConnection, request.FileSyncTopic.FileSyncTopicID, getFromTimeStamp, true, cancellationSource.Token).ConfigureAwait(false);
                            // A successful call with no HistoryFile ends the loop without marking
                            // the history incomplete.
                            if (getHistoriesResult != null && !getHistoriesResult.Errors && getHistoriesResult.HistoryFile != null)
                            {
                                changerequest.AddFileSyncTopicHistoryFile(getHistoriesResult.HistoryFile);
                                if (getHistoriesResult.HistoryFile.LimitedRows && getFromTimeStamp < getHistoriesResult.HistoryFile.MaxOpTimeStamp)
                                {
                                    getFromTimeStamp = getHistoriesResult.HistoryFile.MaxOpTimeStamp;
                                    doneGettingHistories = false;
                                }
                            }
                            else if (getHistoriesResult == null || getHistoriesResult.Errors)
                            {
                                // A single failed page drops the whole topic, including pages
                                // already collected, so its stored version is kept and the next
                                // run downloads the topic again.
                                historyComplete = false;
                            }
                        }

                        // Send the changedata back to process and save on file.
                        if (historyComplete && changerequest.FileSyncTopicHistoryFile != null)
                        {
                            // The recorded version is the timestamp from the change-dates call,
                            // not the MaxOpTimeStamp of the last page.
                            changerequest.ServerVersion = request.OpTimeStamp.ToString();
                            await fileSyncStatus.IncrementCounter("NumberOfTopicsWithChangesDownloaded").ConfigureAwait(false);
                            await topicHistoryFileBuffer.SendAsync(changerequest).ConfigureAwait(false);
                        }
                    }
                    catch (Exception ex)
                    {
                        if (_logger != null)
                        {
                            _logger.LogError("ERR4001 - " + ex.ToString());
                        }
                    }
                }, new ExecutionDataflowBlockOptions { MaxDegreeOfParallelism = 10, BoundedCapacity = 10, CancellationToken = cancellationSource.Token  });


                topicHistoryFileBuffer = new BufferBlock<FileSync_DownloadServerChanges_ProcessServerChangeFileRequest>(new DataflowBlockOptions { CancellationToken = cancellationSource.Token, BoundedCapacity = 20 });
                // Converts up to 4 downloaded histories at once into rows for the database writer.
                processRequestsTransformBlock = new TransformManyBlock<FileSync_DownloadServerChanges_ProcessServerChangeFileRequest, IBaseRow_FastUpdate3>(async (FileSync_DownloadServerChanges_ProcessServerChangeFileRequest request) =>
                {
                    var retval = new List<IBaseRow_FastUpdate3>();

                    try
                    {
                        // Insert and update into database.
                        // First check if we should insert or update.
                        // Get all history since last download time.
                        var historyEntries = request.FileSyncTopicHistoryFile.Entries.Where(t => t.OpDate > request.FileSyncTopic.TopicChangedTicks).ToList<FileSyncTopicHistoryFileEntry_V1>();
                        // Ascending OpDate order lets the loop below treat the last entry's OpDate
                        // as the maximum.
                        historyEntries.Sort(delegate (FileSyncTopicHistoryFileEntry_V1 fe1, FileSyncTopicHistoryFileEntry_V1 fe2)
                        {
                            return fe1.OpDate.CompareTo(fe2.OpDate);
                        });

                        long maxOpDate = 0;
                        // Each entry becomes one history row copied field by field; every row is
                        // emitted before the topic row so that, within a batch, the topic update
                        // follows its history.
                        foreach (var entry in historyEntries)
                        {

                            var fileSyncTopicHistory = _fileSyncTopicHistoryRepository.CreateNew();
                            fileSyncTopicHistory.FileSyncTopicHistoryID = entry.FileSyncTopicHistoryID;
                            fileSyncTopicHistory.FileSyncTopicID = request.FileSyncTopic.FileSyncTopicID;
                            fileSyncTopicHistory.Operation = entry.Op;
                            fileSyncTopicHistory.OpTimeStamp = entry.OpDate;
                            fileSyncTopicHistory.ContactName = entry.By;
                            fileSyncTopicHistory.ContactID = entry.ContactID;
                            fileSyncTopicHistory.FileName = entry.FileName;
                            fileSyncTopicHistory.FilePathApp = new FilePathApp(entry.Path);
                            fileSyncTopicHistory.SHA1Checksum = entry.SHA1;
                            fileSyncTopicHistory.Active = entry.Active;

                            fileSyncTopicHistory.DateChangedTicks = entry.DateChanged;
                            fileSyncTopicHistory.DateCreatedTicks = entry.DateCreated;

                            fileSyncTopicHistory.PreviousFileSyncTopicHistoryID = entry.PrevID;
                            fileSyncTopicHistory.FileSize = entry.FileSize;

                            fileSyncTopicHistory.OpGroup = entry.OpGroup;
                            fileSyncTopicHistory.IsDirectory = entry.IsDirectory;

                            // Rows for inactive entries get NewHistory false.
                            fileSyncTopicHistory.NewHistory = entry.Active;
                            fileSyncTopicHistory.FastInsertIgnoreMode = true;
                            retval.Add(fileSyncTopicHistory);

                            maxOpDate = entry.OpDate;
                        }
                        // Example: entries with OpDate 1600, 1700 and 1800 set TopicChangedTicks
                        // to 1800 and the version to the server timestamp.
                        if(maxOpDate > 0)
                        {
                            request.FileSyncTopic.TopicChangedTicks = maxOpDate;
                            request.FileSyncTopic.LastTopicHistoryVersion = request.ServerVersion;
                            retval.Add(request.FileSyncTopic);
                        }else if(historyEntries.Count == 0)
                        {
                            request.FileSyncTopic.LastTopicHistoryVersion = request.ServerVersion;
                            retval.Add(request.FileSyncTopic);
                        }

                        // Counts only the entries that passed the filter, not every entry in the
                        // downloaded file.
                        await fileSyncStatus.AddToCounter("NumberOfChangesDownloaded", historyEntries.Count).ConfigureAwait(false);
                    }
                    catch (Exception ex)
                    {
                        if (_logger != null)
                        {
                            _logger.LogError("ERR4002 - " + ex.ToString());
                        }
                    }

                    return retval.ToArray();
                }, new ExecutionDataflowBlockOptions { MaxDegreeOfParallelism = 4, BoundedCapacity = 4, CancellationToken = cancellationSource.Token });


                // Groups rows into batches of 50; after processRequestsTransformBlock completes,
                // the remaining rows are flushed as a smaller batch.
                batchInsertsBlock = new BatchBlock<IBaseRow_FastUpdate3>(50, new GroupingDataflowBlockOptions() { CancellationToken = cancellationSource.Token });
                // One batch at a time with capacity 1, so database writes happen in sequence and a
                // slow write holds back the blocks upstream.
                insertBlock = new ActionBlock<IBaseRow_FastUpdate3[]>(async (fastUpdates) => {
                    try
                    {
                        // A false result is turned into an exception so that it follows the same
                        // logged and rethrown path as a thrown error.
                        if (!await _fileSyncDBFastUpdater.FileSyncDBUpdateFastAsync(fastUpdates.ToList<IBaseRow_FastUpdate3>()).ConfigureAwait(false))
                        {
                            throw new InvalidOperationException("FileSyncDBUpdateFastAsync failed");
                        }
                    }
                    catch (Exception ex)
                    {
                        if (_logger != null)
                        {
                            _logger.LogError("ERR4005 - " + ex.ToString());
                        }
                        // Rethrowing faults insertBlock, and that fault shows up in the task
                        // returned by Completion().
                        throw;
                    }
                }, new ExecutionDataflowBlockOptions { MaxDegreeOfParallelism = 1, BoundedCapacity = 1, CancellationToken = cancellationSource.Token });



                // Connect all buffers and blocks.
                inputBuffer.LinkTo(inputGroupBatchBlock, new DataflowLinkOptions { PropagateCompletion = true });
                // PropagateCompletion carries completion from inputBuffer through the batch block
                // into processTopicsBlock.
                inputGroupBatchBlock.LinkTo(processTopicsBlock, new DataflowLinkOptions { PropagateCompletion = true });

                // The buffer is completed whether processTopicsBlock ran to completion, faulted or
                // was cancelled, so later stages can still drain and finish.
                processTopicsBlock.Completion.ContinueWith(delegate (Task t)
                {
                    getTopicHistoryRequestBuffer.Complete();
                });
                getTopicHistoryRequestBuffer.LinkTo(getUpdatedHistoryFromServerActionBlock, new DataflowLinkOptions { PropagateCompletion = true });

                // Same hand-off for the download stage, whose results reach topicHistoryFileBuffer
                // only through SendAsync.
                getUpdatedHistoryFromServerActionBlock.Completion.ContinueWith(delegate (Task t)
                {
                    topicHistoryFileBuffer.Complete();
                });
                topicHistoryFileBuffer.LinkTo(processRequestsTransformBlock, new DataflowLinkOptions { PropagateCompletion = true });


                // From here to the insert block, links propagate completion, so the whole chain
                // finishes after the last history file is processed.
                processRequestsTransformBlock.LinkTo(batchInsertsBlock, new DataflowLinkOptions { PropagateCompletion = true });
                batchInsertsBlock.LinkTo(insertBlock, new DataflowLinkOptions { PropagateCompletion = true });



            }
            catch (Exception ex)
            {
                if (_logger != null)
                {
                    _logger.LogError(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Waits while inputBuffer is full; if the token is cancelled while it waits, the await
        /// ends with a cancellation exception.
        /// </summary>
        public async Task AddFileSyncTopic(IFileSyncTopic fileSyncTopic)
        {
            await inputBuffer.SendAsync(fileSyncTopic, _cancellationSource.Token).ConfigureAwait(false);
        }
       
        /// <summary>
        /// Must be called once after the last AddFileSyncTopic; without it no block completes and
        /// Completion() never finishes.
        /// </summary>
        public void AddedLastFileSyncTopic()
        {
            inputBuffer.Complete();
        }

        /// <summary>
        /// insertBlock is the last stage, so this task finishes only after every earlier stage has
        /// drained, and it faults if a database write failed.
        /// </summary>
        public Task Completion()
        {
            return insertBlock.Completion;
        }


    }

    /// <summary>
    /// Carries one topic to the download stage: LastOpTimeStamp is where paging starts, and
    /// OpTimeStamp becomes the topic's new version.
    /// </summary>
    public class FileSync_DownloadServerChanges_GetTopicHistoryRequest2
    {
        public IFileSyncTopic FileSyncTopic { get; set; }
        public long OpTimeStamp { get; set; }
        public long LastOpTimeStamp { get; set; }
    }

    public class FileSync_DownloadServerChanges_ProcessServerChangeFileRequest
    {
        public IFileSyncTopic FileSyncTopic { get; set; }
        public FileSyncTopicHistoryFile_V1 FileSyncTopicHistoryFile { get; private set; }
        public string ServerVersion { get; set; }
       
        /// <summary>
        /// The first page's file object is kept, and later pages' entries are appended to its
        /// Entries list, so its other fields still describe the first page. Null pages are ignored.
        /// </summary>
        public void AddFileSyncTopicHistoryFile(FileSyncTopicHistoryFile_V1 fileSyncTopicHistoryFileToAdd)
        {
            if (fileSyncTopicHistoryFileToAdd == null)
            {
                return;
            }
            if (FileSyncTopicHistoryFile == null)
            {
                FileSyncTopicHistoryFile = fileSyncTopicHistoryFileToAdd;
            }
            else
            {
                FileSyncTopicHistoryFile.Entries.AddRange(fileSyncTopicHistoryFileToAdd.Entries);
            }
        }

    }

    public class FileSyncArchiveHistoryUnprocessed
    {
        public IFileSyncTopic FileSyncTopic { get; set; }
        public IFileSyncArchiveHistory FileSyncArchiveHistory { get; set; }
    }



}
