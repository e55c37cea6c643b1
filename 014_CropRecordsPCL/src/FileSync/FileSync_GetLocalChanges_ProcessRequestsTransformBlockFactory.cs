/*
 * Builds the transform stage of the local-changes pipeline, which turns each check request into
 * the rows that must be stored. Each request is dispatched on its runtime type. File and directory
 * checks go to the checker objects, and delete requests mark a stored file record as deleted, plus
 * its sub-files when it is a directory. The rows each branch produces are emitted to the next
 * block. Any exception is logged and cancels the shared token source, which stops every block
 * built with that token.
 */
using CropRecordsCore;
using CropRecordsPCL.Models.FileSync;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Primitives;
using NodaTime;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Threading.Tasks.Dataflow;
using LandMapRLibrary;
using SkiaSharp;
using BitMiracle.LibTiff.Classic;
using System.Drawing.Imaging;
using System.IO;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.FileSync
{
    [SRDISingleton]
    public class FIleSync_GetLocalChanges_ProcessRequestsTransformBlockFactory
    {
        ILogger<FIleSync_GetLocalChanges_ProcessRequestsTransformBlockFactory> _logger;
        CRFileSyncClientOptions _fileSyncClientOptions;
        /// <summary>
        /// These collaborators are shared by every block this factory creates.
        /// </summary>
        FileSync_GetLocalChanges_LocalFileChecker _localFileChecker;
        FileSync_GetLocalChanges_LocalDirectoryChecker _localDirectoryChecker;
        IFileSyncFileRepository _fileSyncFileRepository;

        public FIleSync_GetLocalChanges_ProcessRequestsTransformBlockFactory(
            ILogger<FIleSync_GetLocalChanges_ProcessRequestsTransformBlockFactory> logger,
            CRFileSyncClientOptions fileSyncClientOptions,
            FileSync_GetLocalChanges_LocalFileChecker localFileChecker,
            FileSync_GetLocalChanges_LocalDirectoryChecker localDirectoryChecker,
            IFileSyncFileRepository fileSyncFileRepository)
        {
            _logger = logger;
            _fileSyncClientOptions = fileSyncClientOptions;
            _localFileChecker = localFileChecker;
            _localDirectoryChecker = localDirectoryChecker;
            _fileSyncFileRepository = fileSyncFileRepository;
        }



        public TransformManyBlock<FileSync_GetLocalChanges_CheckRequest, IBaseRow_FastUpdate3> CreateProcessRequestsTransformBlock(CancellationTokenSource cancellationSource, 
            FileSyncStatusStruct fileSyncStatus, 
            FileSyncCache fileSyncCache, 
            FileSync_GetLocalChanges_Pipeline_Diagnostics pipelineDiagnostics)
        {
            // The returned array is emitted item by item to the linked batch block, and an empty
            // array emits nothing. MaxDegreeOfParallelism 1 with BoundedCapacity 1 handles one
            // request at a time and accepts the next only when that one is done. Pending requests
            // therefore wait in the check-request buffer, and the status and cache objects passed
            // in are never used by two requests of this block at once.
            return new TransformManyBlock<FileSync_GetLocalChanges_CheckRequest, IBaseRow_FastUpdate3>(async (request) =>
            {
                var retval = new List<IBaseRow_FastUpdate3>();
                try
                {
                    if (pipelineDiagnostics != null)
                    {
                        await pipelineDiagnostics.IncrementProcessRequestsTransformBlockCount().ConfigureAwait(false);
                    }
                    // A fresh Guid tags this request's diagnostics entry so the entry can be
                    // removed afterwards. If handling throws, the removal below is skipped and the
                    // entry stays visible in the status dump.
                    Guid processRequestsTransformBlockRequestID = Guid.NewGuid();
                    await pipelineDiagnostics.AddEntry(processRequestsTransformBlockRequestID, $"processRequestsTransformBlock - FileSyncTopicID={request.FileSyncTopic.FileSyncTopicID}").ConfigureAwait(false);
                    try
                    {
                        // Request types are tested in order. A request of none of the three types
                        // yields an empty array.
                        if (request is FileSync_GetLocalChanges_CheckFileRequest checkfilerequest)
                        {
                            if (_fileSyncClientOptions.TraceProcessLocalChanges) _logger?.LogTrace($"Trace5013 CropRecordsPCL-->FileSyncGetLocalChanges_Pipeline processRequestsTransformBlock CheckFileRequest FullName={checkfilerequest.FileInfo.FullName}");

                            // The checker gets the topic's file filters and the shared status and
                            // cache objects. Its returned rows are appended to this request's
                            // output.
                            var localchanges = await _localFileChecker.CheckLocalFile(pipelineDiagnostics, checkfilerequest.FileSyncTopic, checkfilerequest.FileInfo, checkfilerequest.TopicFileFilters, fileSyncStatus, fileSyncCache, true).ConfigureAwait(false);
                            if (localchanges.Count > 0)
                            {
                                retval.AddRange(localchanges);
                            }

                            if (_fileSyncClientOptions.TraceProcessLocalChanges) _logger?.LogTrace($"Trace5014 CropRecordsPCL-->FileSyncGetLocalChanges_Pipeline processRequestsTransformBlock CheckFileRequest FullName={checkfilerequest.FileInfo.FullName}");

                        }
                        else if (request is FileSync_GetLocalChanges_CheckDirectoryRequest checkdirectoryrequest)
                        {
                            if (_fileSyncClientOptions.TraceProcessLocalChanges) _logger?.LogTrace($"Trace5015 CropRecordsPCL-->FileSyncGetLocalChanges_Pipeline processRequestsTransformBlock CheckDirectoryRequest FullName={checkdirectoryrequest.DirectoryInfo.FullName}");

                            var localchanges = await _localDirectoryChecker.CheckLocalDirectory(pipelineDiagnostics, checkdirectoryrequest.FileSyncTopic, checkdirectoryrequest.DirectoryInfo, fileSyncStatus, true).ConfigureAwait(false);
                            if (localchanges.Count > 0)
                            {
                                retval.AddRange(localchanges);
                            }
                            if (_fileSyncClientOptions.TraceProcessLocalChanges) _logger?.LogTrace($"Trace5016 CropRecordsPCL-->FileSyncGetLocalChanges_Pipeline processRequestsTransformBlock CheckDirectoryRequest FullName={checkdirectoryrequest.DirectoryInfo.FullName}");

                        }
                        else if (request is FileSync_GetLocalChanges_DeleteFileSyncFileRequest deletefilesyncfilerequest)
                        {
                            if (_fileSyncClientOptions.TraceProcessLocalChanges) _logger?.LogTrace($"Trace5017 CropRecordsPCL-->FileSyncGetLocalChanges_Pipeline processRequestsTransformBlock FileSync_GetLocalChanges_DeleteFileSyncFileRequest FullName="+deletefilesyncfilerequest.FileSyncFile.FilePath);
                            // With delaySaving true, DeleteFileSyncFile returns the marked records
                            // instead of saving them, so they reach the batch and insert stages
                            // like the other rows.
                            var localchanges = await DeleteFileSyncFile(deletefilesyncfilerequest.FileSyncFile,true,pipelineDiagnostics).ConfigureAwait(false);
                            if (localchanges.Count > 0)
                            {
                                retval.AddRange(localchanges);
                            }

                        }


                    }
                    catch (Exception ex)
                    {
                        _logger?.LogError($" ERR42001 FileSync_GetLocalChanges_Pipeline processRequestsTransformBlock {ex.ToString()}");
                        // Rethrown so the outer handler below runs the cancellation.
                        throw ex;
                    }
                    await pipelineDiagnostics.RemoveEntry(processRequestsTransformBlockRequestID).ConfigureAwait(false);

                }
                catch (Exception ex)
                {
                    _logger?.LogError($" ERR42099 FileSync_GetLocalChanges_Pipeline processRequestsTransformBlock {ex.ToString()}");
                    // Cancelling the shared source stops every block built with its token, so one
                    // failed request ends the whole pipeline. The exception itself is not
                    // rethrown, so the pipeline ends through cancellation rather than through this
                    // block faulting.
                    cancellationSource.Cancel();
                }

                return retval.ToArray();

            },
          new ExecutionDataflowBlockOptions { MaxDegreeOfParallelism = 1, BoundedCapacity = 1, CancellationToken = cancellationSource.Token }   //  this limit it of importance
            );
        }

        /// <summary>
        /// Turns a stored file record into a deletion: it is flagged deleted and changed, with its
        /// checksum, size and both date ticks cleared. With delaySaving true, the records are
        /// returned for the caller to store. With false, each is saved at once and the returned
        /// list is empty. Example: a directory with three sub-files and delaySaving true returns
        /// four records, the directory first.
        /// </summary>
        private async Task<List<IBaseRow_FastUpdate3>> DeleteFileSyncFile(IFileSyncFile fileSyncFile, bool delaySaving, FileSync_GetLocalChanges_Pipeline_Diagnostics pipelineDiagnostics )
        {
            await pipelineDiagnostics.IncrementDeleteFileSyncFileCount().ConfigureAwait(false);

            var retval = new List<IBaseRow_FastUpdate3>();
            fileSyncFile.Deleted=true;
            fileSyncFile.Downloaded=false;
            fileSyncFile.Changed=true;
            fileSyncFile.Replacing=false;
            fileSyncFile.SHA1Checksum="";
            fileSyncFile.FileSize= 0;
            fileSyncFile.FileDateChangedTicks= 0;
            fileSyncFile.FileDateCreatedTicks= 0;
            fileSyncFile.AddLineToOpDiagnostics($"Trace1020:DeleteFileSyncFile - Delete File ");
            if (delaySaving)
            {
                retval.Add(fileSyncFile);
            }
            else
            {
                await fileSyncFile.SaveAsync().ConfigureAwait(false);
            }
            // Only directories reach this step. Their sub-files are fetched from the repository
            // and given the same deleted state, and the step is logged at Error level.
            if (fileSyncFile.IsDirectory)
            {
                _logger.LogError($"Error1500:DeleteFileSyncFile {fileSyncFile.FilePath} - deleting SubFiles");

                var subfiles = await _fileSyncFileRepository.GetSubFiles(fileSyncFile).ConfigureAwait(false);

                foreach (var subfile in subfiles)
                {
                    subfile.Deleted=true;
                    subfile.Downloaded=false;
                    subfile.Changed=true;
                    subfile.Replacing=false;
                    subfile.SHA1Checksum="";
                    subfile.FileSize= 0;
                    subfile.FileDateChangedTicks= 0;
                    subfile.FileDateCreatedTicks= 0;
                    subfile.AddLineToOpDiagnostics($"Trace1021:DeleteFileSyncFile - Delete SubFile ");
                    if (delaySaving)
                    {
                        retval.Add(subfile);
                    }
                    else
                    {
                        await subfile.SaveAsync().ConfigureAwait(false);
                    }
                }
            }
            return retval;
        }


    }
}
