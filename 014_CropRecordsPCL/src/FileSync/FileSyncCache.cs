/*
 * Keeps a local cache of files named by their SHA-1 checksum, stored as <cache directory>\<first
 * three characters of the key>\<key>, with each file's state held in records from the cached-file
 * repository. SetupFileSyncCache must run first: until then no cache directory is set, so
 * GetDestinationFileName returns an empty path and FileExistsInCache finds nothing. Writes go to
 * the first cache directory by copying to a ".crtemp" name and then moving, while lookups search
 * every directory. The download and upload loops take up to 100 records per query, set their
 * flags, save them and queue requests on the transfer pipeline.
 */
#pragma warning disable CS1998
using Microsoft.Extensions.Logging;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.ServerConnection;
using System;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Diagnostics;
using CropRecordsPCL.Timing;
using Microsoft.Identity.Client;
using RenraTec.FileSync;
namespace CropRecordsPCL.FileSync
{
	[SRDITransient]
	public class FileSyncCache 
	{

		private readonly IFileSyncCachedFileRepository fileSyncCachedFileRepository;
		private readonly ILogger<FileSyncCache> logger;
		private readonly ICRIO cRIO;
		/// <summary>
		/// Filled only by SetupFileSyncCache; entry 0 is where new files are written, and every
		/// entry is searched on lookup.
		/// </summary>
		private readonly List<FilePathApp> cacheDirectories;
		/// <summary>
		/// Set by SetupFileSyncCache and may be null, in which case ReachedDownloadLimit never
		/// reports a limit.
		/// </summary>
		private FileSyncStatusStruct _fileSyncStatus;

		public FileSyncCache(IFileSyncCachedFileRepository fileSyncCachedFileRepository, 
			ILogger<FileSyncCache> logger, 
			ICRIO crIO )
		{
			this.fileSyncCachedFileRepository = fileSyncCachedFileRepository;
			this.logger = logger;
			this.cRIO = crIO;
			cacheDirectories = new List<FilePathApp>();
		}
		public bool MinimizeCaching { get; private set; }

		/// <summary>
		/// Adds to the existing list rather than replacing it, so calling this twice keeps the
		/// earlier directories, duplicates included.
		/// </summary>
		public void SetupFileSyncCache(List<string> cacheDirectories, bool minimizeCaching, FileSyncStatusStruct fileSyncStatus)
		{
			foreach (var directory in cacheDirectories)
			{
				this.cacheDirectories.Add(new FilePathApp(directory));
			}
			MinimizeCaching = minimizeCaching;
			_fileSyncStatus = fileSyncStatus;
		}

		/// <summary>
		/// Returns the path of the first matching copy, or an empty path if none matches. A
		/// fileSize of -1 skips the length check and an empty sha1Checksum skips hashing. For
		/// example, key "3fa9..." is looked for at &lt;dir&gt;\3fa\3fa9... in each directory in
		/// turn.
		/// </summary>
		public FilePathApp FileExistsInCache(string fileCacheKey, long fileSize, string sha1Checksum)
		{
			string FullPathDoing = "";
			try
			{
				FilePathApp retval = new("");

				// A key shorter than three characters throws here; the catch below logs that and
				// rethrows it.
				string FolderInCache = fileCacheKey.Substring(0,3);
				foreach (FilePathApp cacheDirectoryDoingAll in cacheDirectories)
				{
					FilePathApp cacheDirectoryDoing = cacheDirectoryDoingAll;
					// An empty directory entry is replaced by a fixed fallback directory instead
					// of resolving relative to the current folder.
					if (cacheDirectoryDoing.ToString() == "")
					{
						cacheDirectoryDoing = new FilePathApp(@"E:\CropRecordsFileSyncTestCache");
						logger?.LogError("WARNING! set CacheDirectoryTemp to E: in FileExistsInCache(String fileCacheKey)");
					}
					FilePathApp directoryPath = cRIO.Path.Combine(cacheDirectoryDoing, new FilePathApp(FolderInCache), new FilePathApp(fileCacheKey));

					FullPathDoing = directoryPath.ToString();

					var fileInfo = cRIO.File.GetFileInfo(directoryPath);
					if (fileInfo != null && fileInfo.Exists)
					{
						if (fileInfo.Length == fileSize || fileSize == -1)
						{
							if (sha1Checksum != "")
							{
								var checksum = cRIO.File.SHA1CHecksum(directoryPath);
								if (checksum != sha1Checksum)
								{
									// A hash mismatch moves on to the next directory, because
									// another directory may hold a good copy.
									continue;
								}
								retval = directoryPath;
								break;
							}
							else
							{
								retval = directoryPath;
								break;
							}

						}
					}
				}
				return retval;

			}
			catch (Exception e)
			{
				// FullPathDoing holds the last path probed, so the log names the file that failed.
				logger?.LogError($"Error 8825: at FileExistsInCache {FullPathDoing} - Error={e}");

				throw e;
			}
		}

		/// <summary>
		/// Copies a source file into the cache under its checksum and keeps the matching repository
		/// record in step. It returns false only when no cache directory is set up, and true even
		/// when another run is already copying the file.
		/// </summary>
		public async Task<bool> CopyToCache(FilePathApp sourceFileName, string sha1Checksum,
				long fileSize)
		{
			bool copiedToCache = false;
			FilePathApp destinationFileName = GetDestinationFileName(sha1Checksum);
			if (destinationFileName.ToString() != "")
			{
				var fi1 = cRIO.File.GetFileInfo(destinationFileName);
				var filename = cRIO.Path.GetFileName(destinationFileName);
				bool CopyingElsewhere = false;
				// Records are looked up by file name, which is the checksum, because that is the
				// last part of the destination path.
				var cachedFile = await fileSyncCachedFileRepository.GetByFileName(filename).ConfigureAwait(false);
				if (cachedFile == null)
				{
					// A new record is saved with CopyingFromDirectories set before any copy
					// starts, so a concurrent or interrupted run sees the copy in progress.
					cachedFile = fileSyncCachedFileRepository.CreateNew();
					cachedFile.SHA1Checksum = sha1Checksum;
					cachedFile.Downloaded = false;
					cachedFile.NeedsUploaded = false;
					cachedFile.FileSize = fileSize;
					cachedFile.NeedsCopiedFromDirectories = true;
					cachedFile.CopyingFromDirectories = true;
					await cachedFile.Save().ConfigureAwait(false);
				}
				else //not new
				{
					// Another run marked this file as being copied, so this call leaves the file
					// and record alone.
					if (cachedFile.CopyingFromDirectories)
					{
						//It was in the middle of copying, so lets look and see if it was copied already
						CopyingElsewhere = true;
					}
					else
					{
						// The record is reset to need copying if the cached file is missing, has
						// the wrong length, or was never marked downloaded.
						if (!fi1.Exists || fi1.Length != fileSize || cachedFile.Downloaded == false)
						{
							cachedFile.Downloaded = false;
							cachedFile.NeedsUploaded = false;
							cachedFile.FileSize = fileSize;
							cachedFile.NeedsCopiedFromDirectories = true;
							cachedFile.CopyingFromDirectories = true;
							await cachedFile.Save().ConfigureAwait(false);
						}
					}
				}
				if (cachedFile.NeedsCopiedFromDirectories && !CopyingElsewhere)
				{
					bool fileExistsNow = false;
					if (fi1.Exists)
					{
						// A cached file of the wrong size is deleted and its info re-read after a
						// 200 ms pause, so the copy below runs.
						if (fi1.Length != fileSize)
						{
							cRIO.File.Delete(destinationFileName);
							logger?.LogError($"Warning992001 Deleted Temp destinationFileName={destinationFileName}");
							await Task.Delay(200).ConfigureAwait(false);
							fi1 = cRIO.File.GetFileInfo(destinationFileName);
						}
						else
						{
							fileExistsNow = true;
						}
					}
					if (!fi1.Exists)
					{
						// The copy goes to a temp name and is then moved, so the final name only
						// ever holds complete content; a leftover temp file from an earlier run is
						// deleted first.
						var destinationFileNameTemp = new FilePathApp(destinationFileName.ToString() + ".crtemp");
						if (cRIO.File.Exists(destinationFileNameTemp))
						{
							cRIO.File.Delete(destinationFileNameTemp);
							logger?.LogError($"Warning992000 Deleted Temp DestinationFileName={destinationFileNameTemp}");
							await Task.Delay(200).ConfigureAwait(false);
						}

						cRIO.File.Copy(sourceFileName, destinationFileNameTemp, "trace3");
						cRIO.File.Move(destinationFileNameTemp, destinationFileName);
						fileExistsNow = true;
					}

					if (fileExistsNow)
					{
						var fi2 = cRIO.File.GetFileInfo(sourceFileName);

						// Once the file is in place, the record is marked downloaded and needing
						// upload, and both copy flags are cleared.
						if (!cachedFile.Downloaded || cachedFile.NeedsCopiedFromDirectories == true)
						{
							cachedFile.Downloaded = true;
							cachedFile.NeedsCopiedFromDirectories = false;
							cachedFile.NeedsUploaded = true;
							cachedFile.CopyingFromDirectories = false;
							await cachedFile.Save().ConfigureAwait(false);
						}
					}
				}
				copiedToCache = true;
			}
			return copiedToCache;
		}
		/// <summary>
		/// Checks that the source exists and matches the recorded size and SHA-1, then replaces any
		/// cached copy and leftover temp file. It does not touch repository records; it only
		/// updates the status counters when a status object is given.
		/// </summary>
		public async Task<bool> CopyFileSyncFileToCache(IFileSyncFile fileSyncFile, FileSyncStatusStruct fileSyncStatus)
		{
			var fileInfo = cRIO.File.GetFileInfo(fileSyncFile.FilePath);
			// Short-circuit evaluation means the checksum is only computed once the existence and
			// length checks pass.
			if (fileInfo.Exists && fileInfo.Length == fileSyncFile.FileSize && fileSyncFile.SHA1Checksum == fileInfo.ComputeSHA1Checksum())
			{
				var destinationFilePathApp = GetDestinationFileName(fileSyncFile.SHA1Checksum);
				var destinationFilePathAppTemp = new FilePathApp(destinationFilePathApp.ToString() + ".crtemp");
				if (await cRIO.File.DeleteFileIfExists(destinationFilePathApp).ConfigureAwait(false))
				{
					logger?.LogError($"Warning992061 Deleted Temp destinationFilePathApp={destinationFilePathApp}");
				}

				if (await cRIO.File.DeleteFileIfExists(destinationFilePathAppTemp).ConfigureAwait(false))
				{
					logger?.LogError($"Warning992051 Deleted Temp destinationFilePathAppTemp={destinationFilePathAppTemp}");
				}

				cRIO.File.Copy(fileSyncFile.FilePath, destinationFilePathAppTemp, "trace2");
				cRIO.File.Move(destinationFilePathAppTemp, destinationFilePathApp);

				if (fileSyncStatus != null)
				{
					await fileSyncStatus.AddToCounter("TotalBytesCached", fileInfo.Length).ConfigureAwait(false);
					await fileSyncStatus.IncrementCounter("NumberOfFilesCached").ConfigureAwait(false);
				}

				return true;
			}
			return false;
		}

		/// <summary>
		/// Decides which record the caller should download. An unknown checksum gets a new record.
		/// An existing record whose file is present comes back only if readExistingCachedFiles is
		/// true. A record whose file is missing comes back when it does not need uploading, with
		/// Downloaded cleared. Otherwise the result is null.
		/// </summary>
		public async Task<IFileSyncCachedFile> CreateCachedFileToDownload(string sha1Checksum,
			long fileSize, bool delaySaving, bool readExistingCachedFiles)
		{

			var existingCachedFile = await fileSyncCachedFileRepository.GetByFileName(sha1Checksum).ConfigureAwait(false);
			if (existingCachedFile == null)
			{
				return await CreateNewFileSyncCachedFile(sha1Checksum, fileSize, delaySaving).ConfigureAwait(false);
			}
			else
			{
				// The checksum serves as both the key and the expected hash, so the cached file is
				// hashed here.
				if (FileExistsInCache(sha1Checksum, fileSize, sha1Checksum).ToString() != "") //it exists, for real!
				{
					if (readExistingCachedFiles)
					{
						return existingCachedFile;
					}
					return null; // caller doesn't want existing cached file contents, only files to be downloaded
				}

				if (existingCachedFile.NeedsUploaded == false && existingCachedFile.Downloaded)
				{
					existingCachedFile.Downloaded = false;  //some other process has deleted it, but still needs registered
					if (!delaySaving)
					{
						await existingCachedFile.Save().ConfigureAwait(false);
					}
					return existingCachedFile;

				}
				else if (existingCachedFile.NeedsUploaded == false && !existingCachedFile.Downloaded)
				{
					return existingCachedFile;
				}
			}
			// Reached when the record still needs uploading but its file is missing from every
			// cache directory.
			return null;
		}


		/// <summary>
		/// Only the checksum and size are set; every other flag keeps the value CreateNew gives it.
		/// </summary>
		private async Task<IFileSyncCachedFile> CreateNewFileSyncCachedFile(string sha1Checksum, long fileSize, bool DelaySaving)
		{
			var retval = fileSyncCachedFileRepository.CreateNew();
			retval.SHA1Checksum = sha1Checksum;
			retval.FileSize = fileSize;
			if (!DelaySaving)
			{
				await retval.Save().ConfigureAwait(false);
			}
			return retval;
		}
		/// <summary>
		/// Builds &lt;first cache directory&gt;\&lt;first three characters&gt;\&lt;key&gt;,
		/// creating both folders if they are missing. For example, "3fa9..." gives
		/// &lt;cache&gt;\3fa\3fa9.... The result is an empty path when no directory is set up.
		/// </summary>
		public FilePathApp GetDestinationFileName(string fileCacheKey) 
		{
			FilePathApp retval = new("");
			if (cacheDirectories.Count > 0)
			{
				FilePathApp cacheDirectory = cacheDirectories[0];
				if (cacheDirectory.ToString() == "")
				{
					cacheDirectory = new FilePathApp(@"E:\CropRecordsFileSyncTestCache"); //this shouldn't happen, but we don't want to delete Temp by accident!
					logger?.LogDebug(@"WARNING set cachedirectory to E:\");
				}
				if (!cRIO.Directory.Exists(cacheDirectory))
				{
					cRIO.Directory.CreateDirectory(cacheDirectory);
				}
				string FolderInCache = fileCacheKey.Substring(0, 3);
				var directoryPath = cRIO.Path.Combine(cacheDirectory, new FilePathApp(FolderInCache));
				if (!cRIO.Directory.Exists(directoryPath))
				{
					cRIO.Directory.CreateDirectory(directoryPath);
				}
				FilePathApp fileName = new(fileCacheKey);
				retval = cRIO.Path.Combine(directoryPath, fileName);
			}
			return retval;
		}
		/// <summary>
		/// Both repository resets run before the first batch is fetched, and they are skipped if
		/// cancellation was already requested.
		/// </summary>
		public async Task DownloadRequestedFilesToCacheAndDirectories(FileSync_S3_FileTransfer_Pipeline fileTransferer,
			CancellationToken cancellationToken)
		{
			
			var timerDownloadRequestedFilesToCacheAndDirectories = TimingAnalyzer.Start("FileSyncCache DownloadRequestedFilesToCacheAndDirectories"); 

			if (cancellationToken.IsCancellationRequested) return;

			await fileSyncCachedFileRepository.SetAllDownloadingFilesToErrored2().ConfigureAwait(false);
			await fileSyncCachedFileRepository.ResetDownloadErrors().ConfigureAwait(false);

			if (cancellationToken.IsCancellationRequested) return;

			bool anotherBatchToDownload = true;
			// Stops when a batch comes back empty, is cut short by cancellation, or a single
			// request reports failure.
			while (anotherBatchToDownload && !cancellationToken.IsCancellationRequested)
			{
				anotherBatchToDownload = await ProcessMax100FilesToDownload(fileTransferer, cancellationToken).ConfigureAwait(false);
			}


			timerDownloadRequestedFilesToCacheAndDirectories.Stop();
		}
		/// <summary>
		/// Returns true when the batch held records and each was handled; it returns false on an
		/// empty batch or on cancellation.
		/// </summary>
		private async Task<bool> ProcessMax100FilesToDownload(FileSync_S3_FileTransfer_Pipeline fileTransferer,
            CancellationToken cancellationToken)
        {
            var filestodownload = await fileSyncCachedFileRepository.GetFilesToDownload(100).ConfigureAwait(false);
            if (filestodownload.Count > 0)
            {
                if (cancellationToken.IsCancellationRequested) return false;


                foreach (var filetodownload in filestodownload)
                {
					if (cancellationToken.IsCancellationRequested) return false;
					if (!await RequestSingleFileDownload(fileTransferer, cancellationToken, filetodownload).ConfigureAwait(false))
					{
						return false;
					}
                }
            }
			return filestodownload.Count > 0; // inform caller if there are likely more files to download, none or all downloaded *or* encountered a download error
        }

        private async Task<bool> RequestSingleFileDownload(FileSync_S3_FileTransfer_Pipeline fileTransferer,
	        CancellationToken cancellationToken, IFileSyncCachedFile filetodownload)
        {
	        // A file that would exceed the limit is flagged with DownloadError and counted as
	        // handled, so the rest of the batch still proceeds.
	        if (await ReachedDownloadLimit(filetodownload, _fileSyncStatus).ConfigureAwait(false))
	        {
		        await SetFileDownloadToDownloadError(filetodownload).ConfigureAwait(false);
				return true;
	        }

	        if (!filetodownload.Downloaded)
	        {
		        filetodownload.Downloading = true;
				filetodownload.NeedsCopiedFromDirectories = false;
	        }
	        else
	        {
		        // The size is checked here but the hash is not, because the checksum argument is
		        // empty.
		        if (FileExistsInCache(filetodownload.SHA1Checksum, filetodownload.FileSize, "").ToString() == "")
		        {
			        filetodownload.Downloaded = false;
			        filetodownload.Downloading = true;
					filetodownload.CopyingToDirectories = false;
		        }
		        else
		        {
			        filetodownload.CopyingToDirectories = true;
		        }
	        }

	        filetodownload.NeedsCopiedToDirectories = true;
	        await filetodownload.Save().ConfigureAwait(false);
	        // Cancellation at this point leaves the record saved with its new flags but with no
	        // request queued.
	        if (cancellationToken.IsCancellationRequested) return false;

	        await AddDownloadRequestToFileTransferer(fileTransferer, filetodownload).ConfigureAwait(false);

			return true;
        }

        private async Task AddDownloadRequestToFileTransferer(FileSync_S3_FileTransfer_Pipeline fileTransferer,
	        IFileSyncCachedFile filetodownload)
        {
	        // The download goes straight to the cache path, and the checksum serves as both the
	        // file identifier and the expected hash.
	        var fileSyncDownloadRequest = new CRFileSyncDownloadRequest()
	        {
		        DestinationFilePath = GetDestinationFileName(filetodownload.SHA1Checksum),
		        FileIdentifier = filetodownload.SHA1Checksum,
		        Sha1CheckSum = filetodownload.SHA1Checksum,
		        fileSyncCachedFile = filetodownload
	        };
	        await fileTransferer.AddDownloadRequest(fileSyncDownloadRequest).ConfigureAwait(false);
        }

        private static async Task SetFileDownloadToDownloadError(IFileSyncCachedFile filetodownload)
        {
            filetodownload.DownloadError = true;
            await filetodownload.Save().ConfigureAwait(false);
        }

        /// <summary>
        /// The check is off when the status object is null or the maximum is 0 or less. For
        /// example, with a maximum of 1000 and 900 bytes in use, a 150-byte file gives 1050 and is
        /// refused, while a 100-byte file gives 1000 and is allowed.
        /// </summary>
        private async Task<bool> ReachedDownloadLimit(IFileSyncCachedFile filetodownload, FileSyncStatusStruct fileSyncStatus)
        {
	        // limit download per machine as per client side configuration
	        bool reachedDownloadLimit = false;
	        if (fileSyncStatus != null)
	        {
		        var maxBytesOnMachine = await fileSyncStatus.GetMaxBytesOnMachine().ConfigureAwait(false);
		        if (maxBytesOnMachine > 0)
		        {
			        var totalBytesOnMachine = await fileSyncStatus.GetTotalBytesOnMachine().ConfigureAwait(false);
			        if (totalBytesOnMachine + filetodownload.FileSize > maxBytesOnMachine)
			        {
				        logger?.LogDebug("Download limit reached");
				        reachedDownloadLimit = true;
			        }
		        }
	        }

	        return (reachedDownloadLimit);
        }

        /// <summary>
        /// The loop ends only when a query returns no records, so it relies on the saved flags
        /// removing queued records from later GetFilesToUpload results.
        /// </summary>
        public async Task UploadCachedFilesToServer2(FileSync_S3_FileTransfer_Pipeline fileTransferer)
		{
			const string TimerMessage = "FileSyncCache.UploadCachedFilesToServer";
			var timerUploadCachedFilesToServer = TimingAnalyzer.Start(TimerMessage);

			await fileSyncCachedFileRepository.SetAllUploadingFilesToErrored2().ConfigureAwait(false);

			bool MoreFilesToUpload = true;
            while (MoreFilesToUpload)
            {
                Stopwatch sw1 = Stopwatch.StartNew();
                var filesToUpload = await fileSyncCachedFileRepository.GetFilesToUpload(100).ConfigureAwait(false);
                sw1.Stop();
                if (filesToUpload.Count > 0)
                {
                    foreach (var fileToUpload in filesToUpload)
                    {
                        // Records that still need copying from directories are queued with
                        // CopyingFromDirectories set instead of Uploading.
                        if (fileToUpload.NeedsCopiedFromDirectories)
                        {
                            fileToUpload.CopyingFromDirectories = true;  //Don't delete this file until we check the Directories
                        }
                        else
                        {
                            fileToUpload.Uploading = true;
                        }

                        Stopwatch sw2 = Stopwatch.StartNew();
                        await fileToUpload.Save().ConfigureAwait(false);
                        sw2.Stop();
                        var fileSyncUploadRequest = new CRFileSyncUploadRequest(GetDestinationFileName(fileToUpload.SHA1Checksum),
                                fileToUpload.SHA1Checksum);
                        fileSyncUploadRequest.fileSyncCachedFile = fileToUpload;
                        // The query time is shared by every request in the batch, while the save
                        // time is measured for each record.
                        fileSyncUploadRequest.RequestTiming.AddGeneralTiming("UploadCachedFilesToServer2 - fileSyncCachedFileRepository.GetFilesToUpload(100)", sw1.ElapsedMilliseconds);
                        fileSyncUploadRequest.RequestTiming.AddGeneralTiming("UploadCachedFilesToServer2 - fileToUpload.Save().ConfigureAwait(false)", sw2.ElapsedMilliseconds);

                        await fileTransferer.AddUploadRequest(fileSyncUploadRequest).ConfigureAwait(false);
                    }
                }
                else
                {
                    MoreFilesToUpload = false;
                }
            }

            timerUploadCachedFilesToServer.Stop();
		}


		/// <summary>
		/// Deletes only the first copy found, with no size or hash check; it returns false when no
		/// copy is found or the delete throws, which is logged.
		/// </summary>
		public bool RemoveFromDisk(IFileSyncCachedFile fileSyncCachedFile)
		{
			bool retval = false;
			var fileLocation = FileExistsInCache(fileSyncCachedFile.SHA1Checksum, -1, "");  //don't check for filesize because it may not be set as we don't delete if CopyingFromDirectories
			if (fileLocation.ToString() != "")
			{
				try
				{
					cRIO.File.Delete(fileLocation);
					retval = true;
				}
				catch (Exception e)
				{
					logger?.LogDebug("FileSyncCache.cs - RemoveFromDisk Error - " + e);
				}
			}
			return retval;
		}
		/// <summary>
		/// Repository records are deleted first and an exception there propagates. After that, each
		/// directory is emptied in turn, a failure only sets the result to false, and the remaining
		/// directories are still emptied.
		/// </summary>
		public async Task<bool> PurgeCache()
		{
			bool retval = true;
			await fileSyncCachedFileRepository.DeleteAll().ConfigureAwait(false);
			foreach (var cacheDirectory in cacheDirectories)
			{
				try
				{
					cRIO.Directory.EmptyDirectory(cacheDirectory);
				}
				catch (Exception e)
				{
					logger?.LogError($"Error at FileSyncCache Purge Cache, Could not Empty Directory Error={e}");
					retval = false;
				}
			}
			return retval;
		}

	}
}
