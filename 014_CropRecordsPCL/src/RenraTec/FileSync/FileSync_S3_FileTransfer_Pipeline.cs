/*
 * Moves file sync transfers through two TPL Dataflow chains that both end in database row updates.
 * A download request is downloaded through the file store unless it is already marked downloaded.
 * It is then copied from the local cache into every destination path. An upload request first has
 * its file copied into the cache from a directory copy, then uploaded. Both chains emit
 * fast-update rows into one shared batch block of 50, and a single-writer action block saves those
 * batches. Callers must run Setup first, queue requests, then call DoneAddingFilesToTransfer,
 * while Start waits for the pipeline to drain and sets the state to Finished.
 */
using System.Threading.Tasks.Dataflow;
using RenraTec.Models;
using Microsoft.Extensions.Logging;
using CropRecordsPCL;
using CropRecordsPCL.FileSync;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;

namespace RenraTec.FileSync
{
	[SRDITransient]
	public class FileSync_S3_FileTransfer_Pipeline
	{
		readonly IFileSyncCachedFileRepository _fileSyncCachedFileRepository;
		readonly ILogger _logger;
		ICRIO _crio;
		readonly IFileSyncDBFastUpdater _fileSyncDBFastUpdater;
		/// <summary>
		/// Supplied by Setup and null until then; every block's CancellationToken and both
		/// SendAsync calls use its token.
		/// </summary>
		CancellationTokenSource? cancellationSource;
		/// <summary>
		/// The pipeline blocks stay null until Setup creates them, so the Add methods and
		/// DoneAddingFilesToTransfer must not run before Setup.
		/// </summary>
		private BufferBlock<CRFileSyncDownloadRequest>? downloadRequestBufferBlock;
		private TransformBlock<CRFileSyncDownloadRequest, CRFileSyncDownloadRequest>? processDownloadRequestBlock;

		private BufferBlock<CRFileSyncDownloadRequest>? downloadRequestResultBufferBlock;

		private TransformManyBlock<CRFileSyncDownloadRequest, IBaseRow_FastUpdate3>? copyFilesFromCacheBlock;
		private BatchBlock<IBaseRow_FastUpdate3>? insertsBatchBlock;
		private ActionBlock<IBaseRow_FastUpdate3[]>? insertBlock;


		private BufferBlock<CRFileSyncUploadRequest>? uploadRequestBufferBlock;
		private TransformManyBlock<CRFileSyncUploadRequest, IBaseRow_FastUpdate3>? processUploadRequestBlock;

		private CRFileSyncClient? _FileSyncClient;
		private FileSyncCache? _FileSyncCache;

		/// <summary>
		/// Moves Running, then Finishing (DoneAddingFilesToTransfer), then Finished (finished).
		/// Writes happen under _lock, but Start's polling loop reads it without the lock.
		/// </summary>
		private FileSyncFileTransfererState transfererState;


		CRFileSyncClientOptions? fileSyncClientOptions;

		FileSyncStatusStruct? _fileSyncStatus;

		IFileSyncFileStore? _fileSyncFileStore;

		/// <summary>
		/// A one-slot semaphore, so at most one caller at a time reads or changes transfererState
		/// through the locked methods.
		/// </summary>
		private readonly SemaphoreSlim _lock = new(1, 1);

		public FileSync_S3_FileTransfer_Pipeline(IFileSyncCachedFileRepository fileSyncCachedFileRepository, ILogger<FileSync_S3_FileTransfer_Pipeline> logger, ICRIO crio, IFileSyncDBFastUpdater fileSyncDBFastUpdater)
		{
			_fileSyncCachedFileRepository = fileSyncCachedFileRepository;
			_logger = logger;
			_crio = crio;
			_fileSyncDBFastUpdater = fileSyncDBFastUpdater;
			transfererState = FileSyncFileTransfererState.Running;
		}


		public async Task<FileSyncFileTransfererState> GetDownloaderState()
		{
			await _lock.WaitAsync().ConfigureAwait(false);
			try
			{
				return transfererState;
			}
			finally
			{
				_lock.Release();
			}
		}


		/// <summary>
		/// Builds every block from the given options and links them. Calling it again replaces the
		/// blocks and resets the state to Running.
		/// </summary>
		public void Setup(CRFileSyncClient fileSyncClient, FileSyncCache fileSyncCache, CancellationTokenSource _cancellationSource, CRFileSyncClientOptions fileSyncClientOptions, IFileSyncFileStore fileSyncFileStore)
		{
			_FileSyncCache = fileSyncCache;
			_FileSyncClient = fileSyncClient;
			_fileSyncStatus = _FileSyncClient.FileSyncStatus;
			this.cancellationSource = _cancellationSource;
			transfererState = FileSyncFileTransfererState.Running;
			this.fileSyncClientOptions = fileSyncClientOptions;
			_fileSyncFileStore = fileSyncFileStore;





			// A capacity of 100 makes AddDownloadRequest's SendAsync wait while 100 requests are
			// queued, which pushes back on callers.
			downloadRequestBufferBlock = new(new DataflowBlockOptions()
			{
				CancellationToken = _cancellationSource.Token,
				BoundedCapacity = 100
			});



			processDownloadRequestBlock = new TransformBlock<CRFileSyncDownloadRequest, CRFileSyncDownloadRequest>
				(async request =>
				{
					// Success is reset here. It becomes true only through the already-downloaded
					// branch or whatever DownloadFile does with the request, and the copy stage
					// skips directory copies while it is false.
					request.Success = false;

					await (_fileSyncStatus?.FileSyncStatusTracer?.CRFileSyncDownloadRequest_Add(request) ?? Task.CompletedTask).ConfigureAwait(false);
					try
					{

						if (fileSyncClientOptions.Trace)
							_logger?.LogTrace($"FileSync_S3_FileTransfer_Pipeline processDownloadRequestBlock sha1checksum={request.Sha1CheckSum},destinationfilepath={request.DestinationFilePath}, downloaded={request.fileSyncCachedFile?.Downloaded}");



						// A cached file already flagged Downloaded skips the download and goes
						// straight on to the directory copy.
						if (request.fileSyncCachedFile.Downloaded)
						{
							//already downloaded (from previous download that got interrupted)
							request.Success = true;
						}
						else
						{
							request.NeedsDownloaded = true;
							// Rows returned by the download are kept on request.fastUpdates, and
							// the copy stage forwards them to the database.
							var fastUpdatesDownload = await _fileSyncFileStore.DownloadFile(request, fileSyncClientOptions.Trace, _fileSyncStatus, _cancellationSource).ConfigureAwait(false);

							if (fastUpdatesDownload.Count > 0)
								request.fastUpdates.AddRange(fastUpdatesDownload);

						}

					}
					catch (Exception e)
					{
						// The request is still returned after a failure, so it reaches the copy
						// stage. There only its download rows pass on, and it is traced as
						// finished.
						_logger?.LogError($"Error5533 - FileSync_S3_FileTransfer_Pipeline->processDownloadRequestBlock - {request.DestinationFilePath}, Error={e} ");
						request.Success = false;
						request.Exception = e;
					}

					return request;
				},
				new ExecutionDataflowBlockOptions()
				{
					MaxDegreeOfParallelism = fileSyncClientOptions.NumParallelDownloads,
					BoundedCapacity = fileSyncClientOptions.NumParallelDownloads,
					CancellationToken = _cancellationSource.Token
				}
				);



			// This buffer is unbounded, so finished downloads never wait for a free slot in the
			// copy stage.
			downloadRequestResultBufferBlock = new(new DataflowBlockOptions()
			{
				CancellationToken = _cancellationSource.Token,
			});


			// Runs for every request, including failed ones. The directory copy happens only when
			// Success is true, and the returned array is split by the TransformManyBlock into
			// single rows for the batch block.
			copyFilesFromCacheBlock = new(async (CRFileSyncDownloadRequest request) =>
			{

				List<IBaseRow_FastUpdate3> retval = new List<IBaseRow_FastUpdate3>();

				if (request.fastUpdates.Count > 0)
				{
					//Add fastupdates from download process
					retval.AddRange(request.fastUpdates);
					
				}


				if (request.Success)
				{
					try
					{
						request.CopyToDirectoriesStartTimeStamp = DateTime.UtcNow;



						var Updates = await CopyToDirectories(request.fileSyncCachedFile, _FileSyncCache).ConfigureAwait(false);

						if (Updates.Count > 0)
						{

							var InsertedIds = new List<IBaseRow_FastUpdate3>();

							foreach (var fastUpdate in Updates)
							{
								// Drops copy rows whose UniqueRowID is already in the list. For
								// example, download rows A and B plus copy rows B and C give A, B
								// and C, with the download's B kept.
								if (!retval.Any(t => t.UniqueRowID == fastUpdate.UniqueRowID))
								{
									InsertedIds.Add(fastUpdate);
								}
							}

							//Add Copy to Directories Fast Updates
							retval.AddRange(InsertedIds);
						}

						request.CopyToDirectoriesEndTimeStamp = DateTime.UtcNow;

					}
					catch (Exception e)
					{
						// A copy failure is recorded on the request without clearing Success. The
						// download rows collected so far are still returned.
						request.Exception = e;

						_logger?.LogError("Error8822 :" + e?.ToString());
					}
				}

				// The end time, the Finished flag and the tracer finish call are set whether the
				// copy succeeded, failed or was skipped.
				request.EndTimeStamp = DateTime.UtcNow;
				request.Finished = true;
				await (_fileSyncStatus?.FileSyncStatusTracer?.CRFileSyncDownloadRequest_Finish(request) ?? Task.CompletedTask).ConfigureAwait(false);



				return retval.ToArray();




			},
			new ExecutionDataflowBlockOptions()
			{
				MaxDegreeOfParallelism = 20,
				BoundedCapacity = 20,
				CancellationToken = _cancellationSource.Token
			});



			//Batch block	//https://learn.microsoft.com/en-us/dotnet/standard/parallel-programming/how-to-perform-action-when-a-dataflow-block-receives-data

			insertsBatchBlock = new(50, new GroupingDataflowBlockOptions()
			{
				CancellationToken = _cancellationSource.Token
			});


			// Receives arrays of up to 50 rows from the batch block, which also flushes a smaller
			// final batch when it completes. With one worker and a capacity of 1, database writes
			// run one at a time, and that pushes back on both transfer stages.
			insertBlock = new ActionBlock<IBaseRow_FastUpdate3[]>
				(async fastUpdates =>
				{
					await _fileSyncDBFastUpdater.FileSyncDBUpdateFastAsync(fastUpdates.ToList()).ConfigureAwait(false);

				},
				new ExecutionDataflowBlockOptions()
				{
					MaxDegreeOfParallelism = 1,
					BoundedCapacity = 1,
					CancellationToken = _cancellationSource.Token
				}
				);






			//Upload Pipeline Components



			uploadRequestBufferBlock = new(new DataflowBlockOptions()
			{
				CancellationToken = _cancellationSource.Token,
			});


			// Returns the rows to save for one upload. Rows from the copy into the cache come
			// first, then any new rows from the upload.
			processUploadRequestBlock = new(async (CRFileSyncUploadRequest request) =>
			{
				List<IBaseRow_FastUpdate3> retval = new List<IBaseRow_FastUpdate3>();
				request.Success = false;
				request.RequestTiming.AddTimingPoint("ProcessUploadRequestBlock Starting");
				try
				{
					await (_fileSyncStatus?.FileSyncStatusTracer?.CRFileSyncUploadRequest_Add(request) ?? Task.CompletedTask).ConfigureAwait(false);

					request.RequestTiming.AddTimingPoint("ProcessUploadRequestBlock CopyingFromDirectories Starting");
					// CopyFromDirectories can set NeedsUploaded, so a file copied into the cache
					// here is uploaded in the same pass by the check below.
					if (request.fileSyncCachedFile.CopyingFromDirectories)
					{
						var Updates = await CopyFromDirectories(request.fileSyncCachedFile).ConfigureAwait(false);
						if (Updates.Count > 0)
						{
							retval.AddRange(Updates);
						}
					}
					request.RequestTiming.AddTimingPoint("ProcessUploadRequestBlock CopyingFromDirectories Finished");
					if (request.fileSyncCachedFile.NeedsUploaded)
					{
						request.RequestTiming.AddTimingPoint("ProcessUploadRequestBlock UploadS3File Starting");

						var Updates = await _fileSyncFileStore.UploadFile(request, request.RequestTiming, _fileSyncStatus, _cancellationSource, _FileSyncCache).ConfigureAwait(false);
						if (Updates.Count > 0)
						{


							//Add Any Remaining Updates that shouldn't happen during transaction.
							var InsertedIds = new List<IBaseRow_FastUpdate3>();

							foreach (var fastUpdate in Updates)
							{
								// Deduplicates by UniqueRowID like the download stage.
								// CopyFromDirectories adds the cached file itself, so an upload
								// row with the same ID is dropped.
								if (!retval.Any(t => t.UniqueRowID == fastUpdate.UniqueRowID))
								{
									InsertedIds.Add(fastUpdate);
								}
							}

							retval.AddRange(InsertedIds);
						}


						await (_fileSyncStatus?.FileSyncStatusTracer?.CRFileSyncUploadRequest_Finish(request) ?? Task.CompletedTask).ConfigureAwait(false);


						// Success becomes true only when the upload branch finishes. A request
						// that needs no upload returns its copy rows with Success still false.
						request.Success = true;
						request.RequestTiming.AddTimingPoint("ProcessUploadRequestBlock UploadS3File Finished");
					}
				}
				catch (Exception e)
				{
					// Rows gathered before the exception are still returned and saved.
					request.Success = false;
					request.Exception = e;
				}


				request.RequestTiming.AddTimingPoint("ProcessUploadRequestBlock Finished");

				return retval.ToArray();




			},
			new ExecutionDataflowBlockOptions()
			{
				MaxDegreeOfParallelism = fileSyncClientOptions.NumParallelUploads,
				BoundedCapacity = fileSyncClientOptions.NumParallelUploads,
				CancellationToken = _cancellationSource.Token
			});






			// Completing a buffer in DoneAddingFilesToTransfer cascades along these links, so each
			// stage completes once its input has drained.
			downloadRequestBufferBlock		.LinkTo(processDownloadRequestBlock,	new DataflowLinkOptions { PropagateCompletion = true });
			processDownloadRequestBlock		.LinkTo(downloadRequestResultBufferBlock, new DataflowLinkOptions { PropagateCompletion = true });

			downloadRequestResultBufferBlock.LinkTo(copyFilesFromCacheBlock, new DataflowLinkOptions {		PropagateCompletion = true });


			// Completion is not propagated here because the batch block has two sources, and one
			// finishing first would close it while the other still sends.
			copyFilesFromCacheBlock			.LinkTo(insertsBatchBlock,				new DataflowLinkOptions { PropagateCompletion = false });
			
			
			// Completion passes on to insertBlock, so insertBlock.Completion marks the end of all
			// database writes, which Start awaits.
			insertsBatchBlock				.LinkTo(insertBlock,					new DataflowLinkOptions { PropagateCompletion = true });



			//Upload Pipeline//
			uploadRequestBufferBlock		.LinkTo(processUploadRequestBlock,		new DataflowLinkOptions { PropagateCompletion = true });
			processUploadRequestBlock		.LinkTo(insertsBatchBlock,				new DataflowLinkOptions { PropagateCompletion = false});





			// Completes the batch block once both source stages have ended, whether they ended
			// normally, faulted or were cancelled.
			Task.WhenAll(new Task[] { copyFilesFromCacheBlock.Completion, processUploadRequestBlock.Completion }).ContinueWith(_ => insertsBatchBlock.Complete());


		}




		/// <summary>
		/// Meant to be awaited alongside the Add calls. It polls once a second until
		/// DoneAddingFilesToTransfer changes the state, then waits for the last database batch.
		/// </summary>
		public async Task Start()
		{
			// If cancellation was already requested, it goes straight to the Finished state
			// without waiting on the pipeline.
			if (!cancellationSource.IsCancellationRequested)
			{
				while (transfererState == FileSyncFileTransfererState.Running)
				{
					await Task.Delay(TimeSpan.FromSeconds(1)).ConfigureAwait(false);
				}


				try
				{
					// An exception from a faulted or cancelled insert block is caught here, so
					// finished() still runs.
					await Task.WhenAll(insertBlock.Completion).ConfigureAwait(false);
				}
				catch (Exception e)
				{
					var eHResult = e.InnerException?.HResult;
				}
				
			}

			await finished().ConfigureAwait(false);
		}

		/// <summary>
		/// Only the first call while Running completes the two input buffers. Later calls, or calls
		/// after Finished, change nothing.
		/// </summary>
		public async Task DoneAddingFilesToTransfer()
		{
			await _lock.WaitAsync().ConfigureAwait(false);
			try
			{
				if (transfererState == FileSyncFileTransfererState.Running)
				{
					transfererState = FileSyncFileTransfererState.Finishing;

					downloadRequestBufferBlock!.Complete();
					uploadRequestBufferBlock!.Complete();
				}
			}
			finally
			{
				_lock.Release();
			}

		}

		/// <summary>
		/// Runs last in Start, on every path.
		/// </summary>
		async Task finished()
		{
			await _lock.WaitAsync().ConfigureAwait(false);
			try
			{
				transfererState = FileSyncFileTransfererState.Finished;
			}
			finally
			{
				_lock.Release();
			}



		}


		public async Task AddDownloadRequest(CRFileSyncDownloadRequest request)
		{
			// Waits while the bounded download buffer is full. The Boolean that SendAsync returns
			// is not checked.
			await DataflowBlock.SendAsync(downloadRequestBufferBlock, request, cancellationSource!.Token).ConfigureAwait(false);
		}



		public async Task AddUploadRequest(CRFileSyncUploadRequest request)
		{
			// The timing point is recorded before queueing. The upload buffer is unbounded, so the
			// send completes at once unless the buffer has been completed.
			request.RequestTiming.AddTimingPoint("AddUploadRequest");
			await DataflowBlock.SendAsync(uploadRequestBufferBlock, request, cancellationSource!.Token).ConfigureAwait(false);

		}




		/// <summary>
		/// Copies the cached content to every file row of this cached file that is not yet
		/// downloaded, marking each copied row Downloaded. The cached file's copy flags are cleared
		/// and it is returned as a row only when no copy failed.
		/// </summary>
		async Task<List<IBaseRow_FastUpdate3>> CopyToDirectories(IFileSyncCachedFile fileSyncCachedFile, FileSyncCache fileSyncCache)
		{

			List<IBaseRow_FastUpdate3> retval = new List<IBaseRow_FastUpdate3>();


			int debugstep = 0;
			int debugstepb = 0;

			try
			{


				var sha1checksum = fileSyncCachedFile.SHA1Checksum;

				bool CopyErrors = false;
				debugstep = 1;

				var fileSyncFilesNotDownloaded = await _fileSyncCachedFileRepository.GetFileSyncFilesNotDownloaded(fileSyncCachedFile).ConfigureAwait(false);
				debugstep = 2;
				foreach (var fileSyncFile in fileSyncFilesNotDownloaded)
				{
					debugstepb = 0;

					// A null row or a null cache counts as a copy error, so the cached file keeps
					// its copy flags.
					if (fileSyncFile == null)
					{
						_logger?.LogError("ERR4095 - fileSyncFile was null");
						CopyErrors = true;
					}
					else if (fileSyncCache == null)
					{
						_logger?.LogError("ERR4096 - fileSyncCache was null");
						CopyErrors = true;
					}
					else
					{

						// Looks up the cached copy by checksum and file size. If that file is
						// missing, CopiedSuccessfully stays false and the row counts as a copy
						// error.
						FilePathApp CachedFilePath = fileSyncCache.FileExistsInCache(sha1checksum, fileSyncFile.FileSize, sha1checksum);
						debugstepb = 1;
						bool CopiedSuccessfully = false;

						try
						{
							if (_crio.File.Exists(CachedFilePath))
							{
								var directoryName = _crio.Path.GetDirectoryName(fileSyncFile.FilePath);

								if (!_crio.Directory.Exists(directoryName))
								{
									_crio.Directory.CreateDirectory(directoryName);
								}

								// An existing destination file is deleted before the copy, with a
								// 200 ms pause after the delete.
								if (_crio.File.Exists(fileSyncFile.FilePath))
								{
									_logger?.LogError($"ERR4091 - FileSync_S3_FileTransfer_Pipeline-->CopyToDirectories {fileSyncFile.FilePath}, had to delete the destination file.  ");

									//File already exists, delete it. 
									_crio.File.Delete(fileSyncFile.FilePath);
									await Task.Delay(200).ConfigureAwait(false);
								}



								// A leftover file with the .crtemp suffix is only deleted here.
								// The copy below writes straight to FilePath.
								FilePathApp tempDestination = new(fileSyncFile.FilePath?.ToString() + ".crtemp");

								if (_crio.File.Exists(tempDestination))
								{
									_logger?.LogError($"Warning992061 Deleted Temp destinationFileName={tempDestination}");

									//File already exists, delete it. 
									_crio.File.Delete(tempDestination);
									await Task.Delay(200).ConfigureAwait(false);
								}


								// Copies the file and applies the creation and change times stored
								// as ticks on the row.
								_crio.File.Copy(CachedFilePath, fileSyncFile.FilePath, new DateTime(fileSyncFile.FileDateCreatedTicks),
									new DateTime(fileSyncFile.FileDateChangedTicks));
								CopiedSuccessfully = true;



								// The counters change only after the copy returns without
								// throwing.
								await _fileSyncStatus.AddToCounter("TotalBytesForFilesCopiedFromCache", fileSyncFile.FileSize).ConfigureAwait(false);
								await _fileSyncStatus.IncrementCounter("NumberOfFilesCopiedFromCache").ConfigureAwait(false);
							}
						}
						catch (Exception e)
						{
							var ErrMsg = $"ERR4000 - Failed to Copy File: {e} for filename = {fileSyncFile.FilePath}";
							_logger?.LogError(ErrMsg);
						}
						debugstepb = 2;


						if (CopiedSuccessfully)
						{
							fileSyncFile.Downloaded = true;

							debugstepb = 3;


							debugstepb = 4;
							// Retrieve the FileInfo object
							var fileInfo = _crio.File.GetFileInfo(fileSyncFile.FilePath);

							debugstepb = 5;
							// Attempt to update the file's date time changed
							if (fileInfo.Exists)
							{
								// Stores the last write time read from disk after the copy, so the
								// saved row holds the value actually on disk.
								fileSyncFile.FileDateChangedTicksLocal = fileInfo.LastWriteTimeUtc.Ticks;
							}

							debugstepb = 6;

							//Update Database.  
							retval.Add(fileSyncFile);
							
						}
						else
						{
							CopyErrors = true;
						}
					}
				}

				debugstep = 3;

				// For example, with three rows where two copy and one fails, only the two rows are
				// returned. The cached file keeps its flags and stays on disk.
				if (!CopyErrors)
				{

					fileSyncCachedFile.NeedsCopiedToDirectories = false;
					fileSyncCachedFile.CopyingToDirectories = false;
					fileSyncCachedFile.CopyToDirectoriesError = false;
					//Update Database (Finished)

					retval.Add(fileSyncCachedFile);
					

				}


				debugstep = 4;



				// With MinimizeCaching the cache copy is removed only after every destination
				// copied, so a retry still has a cached file to copy from.
				if (fileSyncCache.MinimizeCaching && !CopyErrors)
				{
					fileSyncCache.RemoveFromDisk(fileSyncCachedFile);
				}

			}
			catch (Exception e)
			{

				// debugstep and debugstepb show how far the method got before the failure. The
				// exception is rethrown and recorded on the request by the copy stage.
				_logger?.LogError($"Error8844 step={debugstep},stepb={debugstepb}: {e}");
				throw e;
			}




			return retval;


		}




		/// <summary>
		/// Fills the cache for an upload. It returns the cached file as a row once the cache holds
		/// the content, or once one directory copy into the cache succeeds.
		/// </summary>
		async Task<List<IBaseRow_FastUpdate3>> CopyFromDirectories(IFileSyncCachedFile fileSyncCachedFile)
		{
			List<IBaseRow_FastUpdate3> retval = new List<IBaseRow_FastUpdate3>();

			if (_FileSyncCache.FileExistsInCache(fileSyncCachedFile.SHA1Checksum, fileSyncCachedFile.FileSize, fileSyncCachedFile.SHA1Checksum)
				.ToString() != "")
			{
				//If File Already Exists in Cache, no need to copy.  
				//Success
				fileSyncCachedFile.NeedsCopiedFromDirectories = false;
				fileSyncCachedFile.CopyingFromDirectories = false;
				fileSyncCachedFile.NeedsUploaded = true;
				fileSyncCachedFile.Uploading = false;

				//Update Database (Finished)
				retval.Add(fileSyncCachedFile);

			}
			else
			{
				var fileSyncFilesDownloaded = await _fileSyncCachedFileRepository.GetFileSyncFilesDownloaded(fileSyncCachedFile).ConfigureAwait(false);

				// Tries the downloaded rows in order and stops at the first successful copy into
				// the cache. If none succeeds, it returns an empty list and leaves the flags as
				// they were.
				foreach (var fileSyncFile in fileSyncFilesDownloaded)
				{
					var cacheCopyResult =
						await _FileSyncCache.CopyFileSyncFileToCache(fileSyncFile, _fileSyncStatus).ConfigureAwait(false);

					if (cacheCopyResult)
					{
						//success
						fileSyncCachedFile.Downloaded = true;
						fileSyncCachedFile.NeedsCopiedFromDirectories = false;
						fileSyncCachedFile.NeedsUploaded = true;
						fileSyncCachedFile.CopyingFromDirectories = false;

						//Update Database (Finished)

						retval.Add(fileSyncCachedFile);
						break;

					}
				}
			}


			return retval;
		}


	}
}
