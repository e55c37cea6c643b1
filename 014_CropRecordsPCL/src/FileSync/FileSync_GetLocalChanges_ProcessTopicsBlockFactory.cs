/*
 * Builds a single-worker Dataflow block that walks each incoming topic's folder tree and sends
 * check requests into a shared buffer block. Each topic passes through four layers.
 * ProcessFileSyncTopic logs and swallows any failure, then cancels the shared
 * CancellationTokenSource. TryProcessFileSyncTopic opens and closes a diagnostics entry,
 * TryToProcessTheFileSyncTopic logs and rethrows, and ProcessTheFileSyncTopic does the work. The
 * traversal is depth-first on an explicit stack. In each directory it compares what is on disk
 * with the repository's records, sending check requests for items present on disk and delete
 * requests for downloaded records whose item is gone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading.Tasks.Dataflow;

using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Timing;

using Microsoft.Extensions.Logging;
using System.Threading;

namespace CropRecordsPCL.FileSync;

/// <summary>
/// Holds no per-run state: the cancellation source, crawler config, diagnostics and output buffer
/// are passed to CreateProcessTopicsBlock, so one instance can build blocks for separate runs.
/// </summary>
[SRDISingleton]
public class FileSync_GetLocalChanges_ProcessTopicsBlockFactory
{
    /// <summary>
    /// File-system access used for every existence check, listing, info lookup and path operation
    /// below.
    /// </summary>
    private readonly ICRIO crIO;
    /// <summary>
    /// Only its TraceProcessLocalChanges flag is read here; it switches on the Trace50xx log lines.
    /// </summary>
    private readonly CRFileSyncClientOptions fileSyncClientOptions;
    /// <summary>
    /// Supplies each folder's recorded files and directories and each topic's file filters.
    /// </summary>
    private readonly IFileSyncTopicRepository fileSyncTopicRepository;
    /// <summary>
    /// Answers whether a subdirectory, given as a path relative to the topic folder, is excluded
    /// for that topic.
    /// </summary>
    private readonly IFileSyncTopicDirectoryExclusionRepository fileSyncTopicDirectoryExclusionRepository;
    /// <summary>
    /// Every use goes through ?., so a null logger only silences logging.
    /// </summary>
    private readonly ILogger<FileSync_GetLocalChanges_ProcessTopicsBlockFactory> logger;

    public FileSync_GetLocalChanges_ProcessTopicsBlockFactory(
        ICRIO crIO,
        CRFileSyncClientOptions fileSyncClientOptions,
        IFileSyncTopicRepository fileSyncTopicRepository,
        IFileSyncTopicDirectoryExclusionRepository fileSyncTopicDirectoryExclusionRepository,
        ILogger<FileSync_GetLocalChanges_ProcessTopicsBlockFactory> logger)
    {
        this.crIO = crIO;
        this.fileSyncClientOptions = fileSyncClientOptions;
        this.fileSyncTopicRepository = fileSyncTopicRepository;
        this.fileSyncTopicDirectoryExclusionRepository = fileSyncTopicDirectoryExclusionRepository;
        this.logger = logger;
    }

    /// <summary>
    /// MaxDegreeOfParallelism 1 processes topics one at a time. BoundedCapacity 1 makes the block
    /// hold a single topic, so a producer's SendAsync waits until the current topic finishes.
    /// Cancelling the token stops the block, and topics still waiting are dropped.
    /// </summary>
    public ActionBlock<IFileSyncTopic> CreateProcessTopicsBlock(
        CancellationTokenSource cancellationSource,
        FileSyncCrawlerConfig crawlerConfig,
        FileSync_GetLocalChanges_Pipeline_Diagnostics pipelineDiagnostics,
        BufferBlock<FileSync_GetLocalChanges_CheckRequest> checkRequestsBufferBlock)
    {
        ActionBlock<IFileSyncTopic> processTopicsBlock = new(
            async fileSyncTopic =>
            {
                // Exceptions never escape this delegate because ProcessFileSyncTopic catches them,
                // so the block never completes in a faulted state; failure shows up only as
                // cancellation.
                await ProcessFileSyncTopic(
                    cancellationSource,
                    crawlerConfig,
                    pipelineDiagnostics,
                    fileSyncTopic,
                    checkRequestsBufferBlock);
            },
            new ExecutionDataflowBlockOptions
            {
                MaxDegreeOfParallelism = 1,
                BoundedCapacity = 1,
                CancellationToken = cancellationSource.Token
            });

        return processTopicsBlock;
    }

    private async Task ProcessFileSyncTopic(
        CancellationTokenSource cancellationSource,
        FileSyncCrawlerConfig crawlerConfig,
        FileSync_GetLocalChanges_Pipeline_Diagnostics pipelineDiagnostics,
        IFileSyncTopic fileSyncTopic,
        BufferBlock<FileSync_GetLocalChanges_CheckRequest> checkRequestsBufferBlock)
    {
        try
        {
            // A failing topic is first logged as ERR42000 by the inner layer and then as ERR42088
            // here, so one failure produces two error lines.
            await TryProcessFileSyncTopic(
                crawlerConfig,
                pipelineDiagnostics,
                fileSyncTopic,
                checkRequestsBufferBlock);
        }
        catch (Exception exc)
        {
            this.logger?.LogError(" ERR42088 " + $"FileSync_GetLocalChanges_Pipeline processTopicsBlock {exc}");
            // Cancels the token given to this block and to anything else built from the same
            // source, stopping the whole pipeline rather than just skipping this topic.
            cancellationSource.Cancel();
        }
    }

    private async Task TryProcessFileSyncTopic(
        FileSyncCrawlerConfig crawlerConfig,
        FileSync_GetLocalChanges_Pipeline_Diagnostics pipelineDiagnostics,
        IFileSyncTopic fileSyncTopic,
        BufferBlock<FileSync_GetLocalChanges_CheckRequest> checkRequestsBufferBlock)
    {
        if (pipelineDiagnostics != null)
        {
            // Counts topics entered, including those later skipped because they cannot write or
            // delete, or have an empty folder path.
            await pipelineDiagnostics.IncrementProcessTopicsBlockCount().ConfigureAwait(false);
        }

        // The entry keyed by this ID marks the topic as in flight. It is removed only when
        // processing returns normally; an exception skips the removal and leaves the entry in
        // place.
        Guid processTopicsBlockRequestID
            = await WriteDiagnosticsWhenStartingToProcessFileSyncTopic(
                pipelineDiagnostics,
                fileSyncTopic);

        await TryToProcessTheFileSyncTopic(
            crawlerConfig,
            pipelineDiagnostics,
            fileSyncTopic,
            checkRequestsBufferBlock);

        await CleanupDiagnosticsWhenFinishingProcessingFileSyncTopic(
            pipelineDiagnostics,
            processTopicsBlockRequestID);
    }

    private async Task TryToProcessTheFileSyncTopic(
        FileSyncCrawlerConfig crawlerConfig,
        FileSync_GetLocalChanges_Pipeline_Diagnostics pipelineDiagnostics,
        IFileSyncTopic fileSyncTopic,
        BufferBlock<FileSync_GetLocalChanges_CheckRequest> checkRequestsBufferBlock)
    {
        try
        {
            // Rethrowing after logging lets the outer layer cancel the pipeline.
            await ProcessTheFileSyncTopic(
                crawlerConfig,
                pipelineDiagnostics,
                fileSyncTopic,
                checkRequestsBufferBlock);
        }
        catch (Exception exc)
        {
            this.logger?.LogError(" ERR42000 " + $"FileSync_GetLocalChanges_Pipeline processTopicsBlock {exc}");
            throw;
        }
    }

    private async Task ProcessTheFileSyncTopic(
        FileSyncCrawlerConfig crawlerConfig,
        FileSync_GetLocalChanges_Pipeline_Diagnostics pipelineDiagnostics,
        IFileSyncTopic fileSyncTopic,
        BufferBlock<FileSync_GetLocalChanges_CheckRequest> checkRequestsBufferBlock)
    {
        // A topic that can neither write nor delete is skipped before any folder is created or
        // scanned.
        if (!fileSyncTopic.CanWrite && !fileSyncTopic.CanDelete)
        {
            return;
        }

        // Filters are loaded once per topic, and the same list object is attached to every request
        // sent for this topic.
        List<IFileSyncFileFilter> topicFileFilters
            = GetTheFileSyncFileFiltersForTheTopic(fileSyncTopic);

        FilePathApp currentFolderPath = fileSyncTopic.FolderPath;

        // An empty folder path ends the topic quietly: nothing is created, scanned or sent.
        if (currentFolderPath.ToString() == "")
        {
            return;
        }

        // Creating a missing root lets the existence check below pass for it. An empty new folder
        // then turns every downloaded, non-replacing file record of the root into a delete
        // request.
        CreateTheFolderIfItDoesntExist(currentFolderPath);

        // The capacity of 20 is only a sizing hint. Being LIFO, the stack visits the last
        // subdirectory pushed first, so traversal goes deep before it goes wide.
        Stack<FilePathApp> directories = new(20);
        directories.Push(currentFolderPath);

        if (fileSyncClientOptions.TraceProcessLocalChanges)
        {
            this.logger?.LogTrace("Trace5000 " + $"CropRecordsPCL-->FileSyncGetLocalChanges_Pipeline processTopicsBlock directories.Push(folderpath) {currentFolderPath}");
        }

        // Each pass pops one directory and may push its qualifying subdirectories, so the loop
        // ends once no unvisited directory remains.
        while (directories.Count > 0)
        {
            await pipelineDiagnostics.IncrementDirectoriesPoppedCount().ConfigureAwait(false);

            // A fresh ID per directory, so diagnostics show which directory of which topic is
            // being scanned.
            Guid whileDirectoriesCountRequestID = Guid.NewGuid();
            FilePathApp currentDirectory = directories.Pop();
            
            await pipelineDiagnostics.AddEntry(whileDirectoriesCountRequestID, $"ProcessTopicsBlock-->WhileDirectoriesCount - FileSyncTopicID={fileSyncTopic.FileSyncTopicID}, currentDirectory={currentDirectory}").ConfigureAwait(false);

            if (fileSyncClientOptions.TraceProcessLocalChanges)
            {
                this.logger?.LogTrace("Trace5001 " + $"CropRecordsPCL-->FileSyncGetLocalChanges_Pipeline processTopicsBlock directories.Pop " + currentDirectory);
            }

            // A directory deleted between its push and its pop is skipped without any requests,
            // but its diagnostics entry is still removed below.
            if (crIO.Directory.Exists(currentDirectory))
            {
                _ = crIO.Directory.GetDirectoryInfo(currentDirectory).LastWriteTimeUtc;

                TimingAnalyzerTimer timer0 = TimingAnalyzer.Start("FileSync_GetLocalChangesPipeline.FileSync_GetLocalChanges_Pipeline fileSyncTopicRepository.GetFileSyncFilesForFolder(fileSyncTopic, currentDirectory, false) ");
                // Records for this folder only; they are split below into file records and
                // directory records.
                List<IFileSyncFile> fileSyncFiles = this.fileSyncTopicRepository.GetFileSyncFilesForFolder(fileSyncTopic, currentDirectory, false);
                timer0.Stop();

                FilePathApp[] files = crIO.Directory.GetFiles(currentDirectory);

                TimingAnalyzerTimer timer1 = TimingAnalyzer.Start("FileSync_GetLocalChangesPipeline.FileSync_GetLocalChanges_Pipeline Get Sub Lists ");
                List<IFileSyncFile> fileSyncFiles_FilesOnly = fileSyncFiles.Where(fsf => fsf.IsDirectory == false).ToList();
                timer1.Stop();

                foreach (FilePathApp filename in files)
                {
                    // The suffix test is case-sensitive, so "x.CRTEMP" is not skipped here.
                    // Skipped names are still in files, so the missing-file pass below treats them
                    // as present.
                    if (filename.ToString().EndsWith(".crtemp") || filename.ToString().EndsWith(".crlock"))
                    {
                        continue;
                    }

                    if (fileSyncClientOptions.TraceProcessLocalChanges)
                    {
                        this.logger?.LogTrace("Trace5002 " + $"CropRecordsPCL-->FileSyncGetLocalChanges_Pipeline processTopicsBlock foreach(string filename in files) --> filename= {filename}");
                    }

                    ICRFileInfo fileInfo = crIO.File.GetFileInfo(filename);

                    TimingAnalyzerTimer timer3 = TimingAnalyzer.Start("FileSync_GetLocalChangesPipeline.FileSync_GetLocalChanges_Pipeline section3 ");
                    // Excluded files get no check request. Because the missing-file pass compares
                    // against all of files, an excluded file on disk also never produces a delete
                    // request for its record.
                    bool fileIsExcluded = crawlerConfig.ExcludeFile(fileInfo);
                    timer3.Stop();

                    if (!fileIsExcluded)
                    {
                        FileSync_GetLocalChanges_CheckFileRequest checkFileRequest
                            = new()
                            {
                                FileInfo = fileInfo,
                                FileSyncTopic = fileSyncTopic,
                                TopicFileFilters = topicFileFilters
                            };

                        // The call is awaited, so if the buffer block refuses or postpones the
                        // message, the traversal pauses here until it is taken.
                        await checkRequestsBufferBlock.SendAsync(checkFileRequest).ConfigureAwait(false);
                    }

                    if (fileSyncClientOptions.TraceProcessLocalChanges)
                    {
                        this.logger?.LogTrace("Trace5003 " + $"CropRecordsPCL-->FileSyncGetLocalChanges_Pipeline processTopicsBlock foreach(string filename in files) --> filename= {filename}");
                    }
                }

                TimingAnalyzerTimer timer4 = TimingAnalyzer.Start("FileSync_GetLocalChangesPipeline.FileSync_GetLocalChanges_Pipeline section4 ");
                // Finds file records whose path no longer appears among this directory's files.
                foreach (IFileSyncFile fileSyncFile in fileSyncFiles_FilesOnly)
                {
                    // The match ignores case. Example: record "C:\A\Report.txt" matches disk
                    // "C:\a\REPORT.txt", so no delete request is sent.
                    if (!files.Any(file => string.Equals(file.ToString(), fileSyncFile.FilePath.ToString(), StringComparison.OrdinalIgnoreCase)))
                    {
                        // Only records marked Downloaded and not Replacing become delete requests.
                        // A record never downloaded is ignored, since its absence on disk is
                        // expected.
                        if (fileSyncFile.Downloaded && fileSyncFile.Replacing == false)
                        {
                            FileSync_GetLocalChanges_DeleteFileSyncFileRequest deleteFileRequest
                                = new()
                                {
                                    FileSyncFile = fileSyncFile,
                                    FileSyncTopic = fileSyncTopic,
                                    TopicFileFilters = topicFileFilters
                                };

                            if (fileSyncClientOptions.TraceProcessLocalChanges)
                            {
                                this.logger?.LogTrace("Trace5004 " + $"CropRecordsPCL-->FileSyncGetLocalChanges_Pipeline processTopicsBlock before await checkRequestsBufferBlock.SendAsync " + fileSyncFile.FilePath);
                            }

                            await checkRequestsBufferBlock.SendAsync(deleteFileRequest).ConfigureAwait(false);

                            if (fileSyncClientOptions.TraceProcessLocalChanges)
                            {
                                this.logger?.LogTrace("Trace5005 " + $"CropRecordsPCL-->FileSyncGetLocalChanges_Pipeline processTopicsBlock after await checkRequestsBufferBlock.SendAsync " + fileSyncFile.FilePath);
                            }
                        }
                        else if (fileSyncFile.Downloaded && fileSyncFile.Replacing == true)
                        {
                            // A missing file that is being replaced is only logged, at error level
                            // with a warning text; no request is sent.
                            this.logger?.LogError($"Warning --> Detected Missing File with fileSyncFile.Replacing==true --> filesyncfileid={fileSyncFile.FileSyncFileID}");
                        }
                    }
                }
                timer4.Stop();

                TimingAnalyzerTimer timer5 = TimingAnalyzer.Start("FileSync_GetLocalChangesPipeline.FileSync_GetLocalChanges_Pipeline section5 ");
                List<IFileSyncFile> fileSyncFiles_DirectoriesOnly = fileSyncFiles.Where(fsf => fsf.IsDirectory == true).ToList();
                // Subdirectories as they exist now; they drive both the push loop and the
                // missing-directory pass.
                FilePathApp[] directorynames = crIO.Directory.GetDirectories(currentDirectory);
                timer5.Stop();

                foreach (FilePathApp filename in directorynames)
                {
                    ICRDirectoryInfo di = crIO.Directory.GetDirectoryInfo(filename);

                    TimingAnalyzerTimer section51 = TimingAnalyzer.Start("FileSync_GetLocalChangesPipeline.FileSync_GetLocalChanges_Pipeline section5a ");
                    // Three filters run in order: crawler folder exclusion, ownership by another
                    // topic, then the topic's stored relative-path exclusions. A hit at any stage
                    // means the subdirectory is neither traversed nor sent for checking.
                    bool directoryExcluded = crawlerConfig.ExcludeFolder(di);
                    section51.Stop();
                    if (!directoryExcluded)
                    {
                        TimingAnalyzerTimer timer5b = TimingAnalyzer.Start("FileSync_GetLocalChangesPipeline.FileSync_GetLocalChanges_Pipeline section5b ");
                        // Keeps a nested folder that belongs to a different topic from being
                        // crawled twice under two topics.
                        bool partOfAnotherTopic = crawlerConfig.DirectoryPartOfAnotherTopic(fileSyncTopic.FileSyncTopicID, di.FullName);
                        timer5b.Stop();
                        if (!partOfAnotherTopic)
                        {
                            TimingAnalyzerTimer timer5c = TimingAnalyzer.Start("FileSync_GetLocalChangesPipeline.FileSync_GetLocalChanges_Pipeline section5c ");
                            var relativePath = crIO.Path.GetRelativePath(di.FullName, fileSyncTopic.FolderPath);
                            // The stored exclusion list is queried with the path relative to the
                            // topic folder, so exclusions still match if the topic folder moves.
                            bool pathIsExcluded = await this.fileSyncTopicDirectoryExclusionRepository.IsExcluded(fileSyncTopic, relativePath.ToString()).ConfigureAwait(false);
                            timer5c.Stop();
                            if (!pathIsExcluded)
                            {
                                if (fileSyncClientOptions.TraceProcessLocalChanges)
                                {
                                    this.logger?.LogTrace("Trace5006 " + $"CropRecordsPCL-->FileSyncGetLocalChanges_Pipeline processTopicsBlock before directories.Push(directoryname) " + filename);
                                }

                                // Pushed before its check request is sent. It is visited only
                                // after the remaining siblings have been pushed, and the last
                                // sibling pushed is visited first.
                                directories.Push(filename);

                                FileSync_GetLocalChanges_CheckDirectoryRequest checkDirectoryRequest
                                    = new()
                                    {
                                        DirectoryInfo = di,
                                        FileSyncTopic = fileSyncTopic,
                                        TopicFileFilters = topicFileFilters
                                    };

                                if (fileSyncClientOptions.TraceProcessLocalChanges)
                                {
                                    this.logger?.LogTrace("Trace5007 " + $"CropRecordsPCL-->FileSyncGetLocalChanges_Pipeline processTopicsBlock before checkRequestsBufferBlock.SendAsync(checkDirectoryRequest) {filename}");
                                }

                                await checkRequestsBufferBlock.SendAsync(checkDirectoryRequest).ConfigureAwait(false);

                                if (fileSyncClientOptions.TraceProcessLocalChanges)
                                {
                                    this.logger?.LogTrace("Trace5008 " + $"CropRecordsPCL-->FileSyncGetLocalChanges_Pipeline processTopicsBlock after checkRequestsBufferBlock.SendAsync(checkDirectoryRequest) {filename}");
                                }
                            }
                        }
                    }
                }

                TimingAnalyzerTimer timer6 = TimingAnalyzer.Start("FileSync_GetLocalChangesPipeline.FileSync_GetLocalChanges_Pipeline section6 ");
                // Reconciles directory records with the subdirectories on disk. Exact and
                // case-insensitive path matches lead to different outcomes.
                foreach (IFileSyncFile fileSyncFile in fileSyncFiles_DirectoriesOnly)
                {

                    bool doDelete = false, isDirectory = false;

                    // Exact FilePathApp equality comes first; the case-insensitive fallback below
                    // runs only when no exact match exists.
                    if (!directorynames.Any(file => file.Equals(fileSyncFile.FilePath)))
                    {
                        // A match that ignores case means the directory exists but its path
                        // differs in case from the record.
                        if (directorynames.Any(file => file.ToString().Equals(fileSyncFile.FilePath.ToString(), StringComparison.OrdinalIgnoreCase)))
                        {
                            List<FilePathApp> item = directorynames.Where(file => file.ToString().Equals(fileSyncFile.FilePath.ToString(), StringComparison.OrdinalIgnoreCase)).ToList();

                            if (item.Count > 0)
                            {

                                FilePathApp filename = item[0];

                                // Compares the final names with ordinal string equality. Record
                                // "C:\Root\Docs" against disk "C:\Root\docs" gives "Docs" !=
                                // "docs", so doDelete is set. Record "C:\Root\sub" against disk
                                // "C:\root\sub" gives equal names, so isDirectory is set.
                                var pf = crIO.Path.GetFileName(filename);
                                var ppf = crIO.Path.GetFileName(fileSyncFile.FilePath);
                                if (pf != ppf)
                                {
                                    doDelete = true;
                                }
                                else
                                {
                                    isDirectory = true;
                                }
                            }
                        }


                        // A delete request goes out only when no case-insensitive match exists and
                        // the record is Downloaded. Either flag being set, including doDelete,
                        // sends no request.
                        if (!isDirectory && fileSyncFile.Downloaded && (!doDelete))
                        {
                            FileSync_GetLocalChanges_DeleteFileSyncFileRequest deleteDirectoryRequest
                                = new()
                                {
                                    FileSyncFile = fileSyncFile,
                                    FileSyncTopic = fileSyncTopic,
                                    TopicFileFilters = topicFileFilters
                                };

                            if (fileSyncClientOptions.TraceProcessLocalChanges)
                            {
                                this.logger?.LogTrace("Trace5009 " + $"CropRecordsPCL-->FileSyncGetLocalChanges_Pipeline processTopicsBlock before checkRequestsBufferBlock.SendAsync(deleteDirectoryRequest) {fileSyncFile.FilePath}");
                            }

                            await checkRequestsBufferBlock.SendAsync(deleteDirectoryRequest).ConfigureAwait(false);

                            if (fileSyncClientOptions.TraceProcessLocalChanges)
                            {
                                this.logger?.LogTrace("Trace5010 " + $"CropRecordsPCL-->FileSyncGetLocalChanges_Pipeline processTopicsBlock after checkRequestsBufferBlock.SendAsync(deleteDirectoryRequest) {fileSyncFile.FilePath}");
                            }
                        }
                    }
                    else
                    {

                        // Directory can exists in the file system but the file in the database can be without it
                        if (!fileSyncFile.Downloaded)
                        {
                            // Save writes the record directly rather than through the check
                            // pipeline, so the change takes effect during the crawl itself.
                            fileSyncFile.Downloaded = true;
                            fileSyncFile.Save();
                        }
                    }



                }
                timer6.Stop();
            }

            // Runs for every popped directory, whether or not it still existed, so per-directory
            // entries do not pile up on the normal path.
            await pipelineDiagnostics.RemoveEntry(whileDirectoriesCountRequestID).ConfigureAwait(false);
        }
    }

    private List<IFileSyncFileFilter> GetTheFileSyncFileFiltersForTheTopic(IFileSyncTopic fileSyncTopic)
    {
        TimingAnalyzerTimer timer2 = TimingAnalyzer.Start("FileSync_GetLocalChangesPipeline.FileSync_GetLocalChanges_Pipeline  fileSyncTopicRepository.FileSyncFileFilters(fileSyncTopic)  timer0 ");
        // Called once per topic by ProcessTheFileSyncTopic; the timer measures only this
        // repository call.
        List<IFileSyncFileFilter> topicFileFilters = this.fileSyncTopicRepository.FileSyncFileFilters(fileSyncTopic);
        timer2.Stop();

        return topicFileFilters;
    }

    private void CreateTheFolderIfItDoesntExist(FilePathApp folderPath)
    {
        // Repeats the caller's empty-path guard, so an empty path never reaches CreateDirectory
        // even from another caller.
        if (folderPath.ToString() != "")
        {

            if (!crIO.Directory.Exists(folderPath))
            {
                crIO.Directory.CreateDirectory(folderPath);
            }
        }
    }

    private async Task<Guid> WriteDiagnosticsWhenStartingToProcessFileSyncTopic(
            FileSync_GetLocalChanges_Pipeline_Diagnostics pipelineDiagnostics,
            IFileSyncTopic fileSyncTopic)
    {
        // The returned ID is the key the cleanup call later uses to remove this topic's entry.
        Guid processTopicsBlockRequestID = Guid.NewGuid();
        await pipelineDiagnostics.AddEntry(processTopicsBlockRequestID, $"ProcessTopicsBlock - FileSyncTopicID={fileSyncTopic.FileSyncTopicID}").ConfigureAwait(false);

        if (fileSyncClientOptions.TraceProcessLocalChanges)
        {
            this.logger?.LogTrace("CropRecordsPCL-->FileSyncGetLocalChanges_Pipeline processTopicsBlock Started " + fileSyncTopic.FileSyncTopicID);
        }

        return processTopicsBlockRequestID;
    }

    private async static Task CleanupDiagnosticsWhenFinishingProcessingFileSyncTopic(
        FileSync_GetLocalChanges_Pipeline_Diagnostics pipelineDiagnostics,
        Guid processTopicsBlockRequestID)
    {
        // Static because it needs only the diagnostics object and the ID returned by the start
        // method.
        await pipelineDiagnostics.RemoveEntry(processTopicsBlockRequestID).ConfigureAwait(false);
    }
}
