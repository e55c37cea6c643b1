/*
 * Keeps IFileSyncFile records and the files on disk in step during sync, through an ICRIO
 * file-system abstraction and a FileSyncCache keyed by SHA1 checksum and size. RequestFile fills a
 * file from the cache via CopyFromSourceFilePath, or queues a cached-file download.
 * CreateOrDeleteDirectory mirrors directory records on disk. CheckIfChanged and
 * CreateFromFileFoundOnDisk turn local edits and newly found local files into record updates and
 * cache entries, while RemoveFromDisk and DeleteFileSyncFile clear records. When delaySaving is
 * true, changed rows are returned for the caller to save in a batch instead of being saved one at
 * a time.
 */
using CropRecordsPCL;
using CropRecordsPCL.FileSync;
using CropRecordsPCL.Models.FileSync;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;


namespace CropRecordsPCL.Models.FileSync
{
    [SRDISingleton]
    public class IFileSyncFile_Manager
    {
        /// <summary>
        /// Logger; every use of it is null-conditional.
        /// </summary>
        private readonly ILogger<IFileSyncFile_Manager> bzp;

        public IFileSyncFile_Manager(ILogger<IFileSyncFile_Manager> logger)
        { bzp = logger; }

        /// <summary>
        /// Copies sourceFilePath to the record's FilePath by writing a .crtemp file and then moving
        /// it, so the destination name appears only once the copy is complete. Returns Success
        /// false with no message if the source is missing, and Success false with the exception
        /// text if any step throws.
        /// </summary>
        public async Task<CopyFromSourceFilePathResult> CopyFromSourceFilePath(IFileSyncFile fileSyncFile, FilePathApp sourceFilePath, ICRIO crio, CRFileSyncClientOptions fileSyncClientOptions, string traceData)
        {
            CopyFromSourceFilePathResult retval = new CopyFromSourceFilePathResult();

            try
            {
                if (crio.File.Exists(sourceFilePath))
                {
                    // Creates the destination folder first so that the copy has somewhere to land.
                    FilePathApp directory = crio.Path.GetDirectoryName(fileSyncFile.FilePath);

                    if (!crio.Directory.Exists(directory))
                    {
                        crio.Directory.CreateDirectory(directory);
                    }


                    // Removes an existing destination so the move onto that name is not blocked,
                    // then waits 100 ms before copying.
                    if (crio.File.Exists(fileSyncFile.FilePath))
                    {
                        //wait for any old file version to be discarded
                        crio.File.Delete(fileSyncFile.FilePath);
                        bzp?.LogError( $"Warning992345 Deleted Destination FilePath=" + fileSyncFile.FilePath);
                        await Task.Delay(100).ConfigureAwait(false);
                    }   



                    // The temp name is the destination plus .crtemp; for example a.grd becomes
                    // a.grd.crtemp.
                    FilePathApp tempPath = new FilePathApp(fileSyncFile.FilePath + @".crtemp");

                    crio.File.Copy(sourceFilePath,tempPath , "trace4 " + traceData);

                    crio.File.Move(tempPath, fileSyncFile.FilePath);



                    ICRFileInfo info = crio.File.GetFileInfo(fileSyncFile.FilePath);
             


                    // Where the client can set file dates, stamps the file with the record's
                    // stored UTC ticks so later CheckIfChanged comparisons match. Otherwise it
                    // reports the actual write time in the result, and RequestFile stores that as
                    // the local change time.
                    if (fileSyncClientOptions.CanSetFileDates)
                    {
                        info.CreationTimeUtc = new System.DateTime(fileSyncFile.FileDateCreatedTicks);
                        info.LastWriteTimeUtc = new System.DateTime(fileSyncFile.FileDateChangedTicks);
                    }
                    else
                    {
                        retval.FileDateChanged = info.LastWriteTimeUtc;
                    }






                    retval.Success = true;
                    return retval;
					}

			}
			catch (Exception ex)
			{
                // Errors are returned in the result and not rethrown.
                retval.ErrorMessage = ex.ToString();
                retval.Success = false;
			}

			return retval;
		}

		/// <summary>
		/// Does nothing for a record with an empty checksum. On a cache hit, it copies the file
		/// into place, updates the cache counters and marks the record downloaded, saving it unless
		/// delaySaving is set. On a miss, it asks the cache to create a download entry; with
		/// delaySaving that entry is returned in FastUpdates for the caller to save.
		/// </summary>
		public async Task<CreateDirectoryOrRequestFileResult> RequestFile(IFileSyncFile fileSyncFile, FileSyncCache fileSyncCache, bool delaySaving, ICRIO crio, CRFileSyncClientOptions fileSyncClientOptions, FileSyncStatusStruct fileSyncStatus)
		{

            CreateDirectoryOrRequestFileResult retval = new CreateDirectoryOrRequestFileResult();

			if (fileSyncFile.SHA1Checksum == "")
			{
				return retval;
			}

			FilePathApp sourceFilePath = fileSyncCache.FileExistsInCache(fileSyncFile.SHA1Checksum, fileSyncFile.FileSize, fileSyncFile.SHA1Checksum);

			// An empty path means the cache holds no copy matching this checksum and size.
			if (sourceFilePath.ToString() != "")
            {
                CopyFromSourceFilePathResult copyval = await CopyFromSourceFilePath(fileSyncFile, sourceFilePath, crio, fileSyncClientOptions, "td3").ConfigureAwait(false);

                if (copyval.Success)
                {
	                await fileSyncStatus.AddToCounter("TotalBytesForFilesCopiedFromCache", fileSyncFile.FileSize).ConfigureAwait(false);
	                await fileSyncStatus.IncrementCounter("NumberOfFilesCopiedFromCache").ConfigureAwait(false);
					fileSyncFile.Downloaded = true;
                    fileSyncFile.Replacing = false;
                    fileSyncFile.AddLineToOpDiagnostics("Trace1060:RequestFile - Copied Successfully ");

                    // Keeps the actual on-disk write time when dates could not be set. When they
                    // were set, the result's date is left at its default, so the record's own change time is used.
                    fileSyncFile.FileDateChangedTicksLocal = fileSyncClientOptions.CanSetFileDates ? fileSyncFile.FileDateChangedTicks : copyval.FileDateChanged.Ticks;
                    

                    if (!delaySaving)
                    {
                        await fileSyncFile.SaveAsync().ConfigureAwait(false);
                    }
                }
            }
            else
            {
                IFileSyncCachedFile z = await fileSyncCache.CreateCachedFileToDownload(fileSyncFile.SHA1Checksum, fileSyncFile.FileSize,delaySaving, false).ConfigureAwait(false);

                // The new cache entry is added only when delaySaving is set and the cache actually
                // returned one.
                if (delaySaving && z != null)
                {
                    retval.FastUpdates.Add(z);
                }
            }

            return retval;
        }
        /// <summary>
        /// Acts only on directory records. A deleted record removes its directory if it exists, and
        /// a live record creates its directory when missing. A live record whose directory already
        /// exists gets an empty result.
        /// </summary>
        public CreateDirectoryOrRequestFileResult CreateOrDeleteDirectory(IFileSyncFile fileSyncFile, FileSyncCache fileSyncCache, bool delaySaving, ICRIO crio, CRFileSyncClientOptions fileSyncClientOptions)
        {

            CreateDirectoryOrRequestFileResult retval = new CreateDirectoryOrRequestFileResult();

            if (!fileSyncFile.IsDirectory)
            {
                return retval;
            }

            bool directoryexists = crio.Directory.Exists(fileSyncFile.FilePath);

			if (fileSyncFile.Deleted)
			{
				return DeleteDirectory(fileSyncFile, crio, directoryexists);
			}
            else
            {
                if (!directoryexists)
                {
					return CreateTheDirectory(fileSyncFile, delaySaving, crio);
                }
            }
            return retval;
        }

        /// <summary>
        /// Marks the record downloaded only once; a record that is already downloaded is neither
        /// saved nor returned.
        /// </summary>
        private static CreateDirectoryOrRequestFileResult CreateTheDirectory(IFileSyncFile fileSyncFile, bool delaySaving, ICRIO crio)
        {
            CreateDirectoryOrRequestFileResult retval = new CreateDirectoryOrRequestFileResult();

            crio.Directory.CreateDirectory(fileSyncFile.FilePath);

            if (!fileSyncFile.Downloaded)
            {
                fileSyncFile.Downloaded = true;

                if (delaySaving)
                {
                    if (!retval.FastUpdates.Contains(fileSyncFile))
                    {
	                    retval.FastUpdates.Add(fileSyncFile);
					}

                }
                else
                {
                    fileSyncFile.Save();
                }
            }

            return retval;
        }

        /// <summary>
        /// A failed delete is logged at debug level and swallowed; the record itself is not changed
        /// or saved here.
        /// </summary>
        private CreateDirectoryOrRequestFileResult DeleteDirectory(IFileSyncFile fileSyncFile, ICRIO crio, bool directoryexists)
        {
	        CreateDirectoryOrRequestFileResult retval = new CreateDirectoryOrRequestFileResult();
			if (directoryexists)
			{
				try
				{
					crio.Directory.Delete(fileSyncFile.FilePath);
				}
				catch
				{
					bzp?.LogDebug( string.Format("IFileSyncFile_Manager CreateOrDeleteDirectory - Failed to delete directory {0}", fileSyncFile.FilePath) );
				}
			}

            return retval;
        }

        /// <summary>
        /// Returns false for directories, for records not marked downloaded, and for files not on
        /// disk. The record is saved as not downloaded before the file is deleted, so if the delete
        /// throws, the record still says not downloaded and the method returns false.
        /// </summary>
        public async Task<bool> RemoveFromDisk(IFileSyncFile fileSyncFile, ICRIO crio)
        {
            if (fileSyncFile.IsDirectory)
            {
                return false;
            }

            if (!fileSyncFile.Downloaded)
            {
                return false;
            }

            if (!crio.File.Exists(fileSyncFile.FilePath))
            {
                return false;
            }

            try
            {
                fileSyncFile.Downloaded = false;
                fileSyncFile.Replacing = false;
                fileSyncFile.AddLineToOpDiagnostics("Trace1070:RemoveFromDisk - Removed From Disk ");

                await fileSyncFile.SaveAsync().ConfigureAwait(false);

                crio.File.Delete(fileSyncFile.FilePath);
				return true;
			}
			catch
			{
                bzp?.LogDebug( string.Format("IFileSyncFile_Manager RemoveFromDisk - Failed to remove file {0}", fileSyncFile.FilePath) );
			}

            return false;
        }

        /// <summary>
        /// Compares a local file against its record and, when delaySaving is set, returns the rows
        /// to save. The list is empty otherwise, when nothing changed, or when the record is marked
        /// Replacing.
        /// </summary>
        public async Task<List<IBaseRow_FastUpdate3>> CheckIfChanged(IFileSyncFile fileSyncFile, IFileSyncTopic fileSyncTopic, ICRIO crio,
            ICRFileInfo fileInfo, FileSyncStatusStruct fileSyncStatus, FileSyncCache fileSyncCache, bool delaySaving, CRFileSyncClientOptions fileSyncClientOptions)
        {
            List<IBaseRow_FastUpdate3> retval = new List<IBaseRow_FastUpdate3>();
            bool updateFileDatesOnly = false;
            // A FileDateChangedTicksLocal of -1 means no local time is known, so the record's
            // change time is compared instead; any difference in write-time ticks counts as a date
            // change.
            var atest = fileSyncFile.FileDateChangedTicksLocal == -1 ? fileSyncFile.FileDateChangedTicks : fileSyncFile.FileDateChangedTicksLocal;
            updateFileDatesOnly = atest != fileInfo.LastWriteTimeUtc.Ticks;
            bool txttestNameChangedOnly = fileSyncFile.FileName != fileInfo.Name;
            if (!fileSyncFile.Replacing)
            {
                bool fileSizeOrNameChanged = fileSyncFile.FileSize != fileInfo.Length || fileSyncFile.Deleted || txttestNameChangedOnly;//Will need true to make it transition from deleted

                if (fileSizeOrNameChanged || updateFileDatesOnly)
                {
                    // The SHA1 is computed only when size, name, the deleted flag or the write
                    // time differs.
                    string SHA1Checksum = fileInfo.ComputeSHA1Checksum();

                    bool checkSumChanged = fileSyncFile.SHA1Checksum != SHA1Checksum;

                    // A full update runs when size, name or the deleted flag changed, or when the
                    // checksum differs. A change in time alone, with the same checksum, falls
                    // through to the date-only branch.
                    if (fileSizeOrNameChanged || checkSumChanged)
                    {


                        if (fileSyncStatus != null)
                        {
                            await fileSyncStatus.IncrementCounter("NumberOfFilesChanged").ConfigureAwait(false);
                        }

                        fileSyncFile.FileDateChangedTicks = fileInfo.LastWriteTimeUtc.Ticks;
                        fileSyncFile.FileDateCreatedTicks = fileInfo.CreationTimeUtc.Ticks;
						fileSyncFile.FileDateChangedTicksLocal = fileSyncFile.FileDateChangedTicks; //This is because the database does not store the time to the right time zone hours precision for datetimeoffset datatype. Needs to be"2022-10-09 18:28:46.9934989 +00:00" but SQLdatabase sets at "2022-10-10 00:28:46.9935000 +00:00" i.e. 6 hours - fails ms precision comparison
						fileSyncFile.Deleted = false;
                        fileSyncFile.SHA1Checksum = SHA1Checksum;
                        fileSyncFile.FileSize = fileInfo.Length;
                        fileSyncFile.FilePath = fileInfo.FullName;
                        fileSyncFile.FileName = fileInfo.Name;
                        fileSyncFile.Folder = crio.Path.GetDirectoryName(fileInfo.FullName);
                        fileSyncFile.ParentFolder = crio.Directory.GetParent(fileSyncFile.Folder).FullName;

                        // Stores the file path relative to the topic's folder.
                        fileSyncFile.RelativePath = CropRecordsPCL.Helper.FilePaths_Helper.GetRelativePath(fileSyncFile.FilePath, fileSyncTopic.FolderPath);


                         
                        // Downloaded is set because the file is already local; Changed marks the
                        // record as modified locally.
                        fileSyncFile.Downloaded = true;
                        fileSyncFile.Changed = true;
                        fileSyncFile.Replacing = false;
                        fileSyncFile.AddLineToOpDiagnostics("Trace1000:CheckLocalFile - file has changed");

                        if (delaySaving)
                        {
                            retval.Add(fileSyncFile);
                        }
                        else
                        {
                            fileSyncFile.Save();
                        }

                        // Since file is changed locally, we need to update the FileSyncInstallCache with the changed file so that all other instances can use it.
                        // We won't check the return boolean of CopyToCache, since we don't need a WARNING in log file. The CopyToCache only returns false if File already exists.
                        // No need to log warning in that case.
                        if (checkSumChanged)
                        {
	                        if (await fileSyncCache.CopyToCache(fileInfo.FullName, fileSyncFile.SHA1Checksum, fileInfo.Length).ConfigureAwait(false))
	                        {
		                        if (fileSyncStatus != null)
		                        {
			                        await fileSyncStatus.AddToCounter("TotalBytesCached", fileInfo.Length).ConfigureAwait(false);
			                        await fileSyncStatus.IncrementCounter("NumberOfFilesCached").ConfigureAwait(false);
		                        }
	                        }
                        }

                    }
                    else if (!fileSyncFile.Deleted && !fileSyncFile.Replacing && !checkSumChanged && updateFileDatesOnly)
                    {
                        fileSyncFile.FileDateChangedTicks = fileInfo.LastWriteTimeUtc.Ticks;
                        fileSyncFile.FileDateCreatedTicks = fileInfo.CreationTimeUtc.Ticks;
                        fileSyncFile.FileDateChangedTicksLocal = fileSyncFile.FileDateChangedTicks;
                        if (delaySaving)
                        {
                            retval.Add(fileSyncFile);
                        }
                        else
                        {
                            fileSyncFile.Save();
                        }
                    }



                }
            }

            return retval;
        }

        /// <summary>
        /// Marks a live record deleted, clears its checksum, size and dates, then saves it. Returns
        /// false without saving if the record is already deleted. The cleared checksum makes
        /// RequestFile skip this record.
        /// </summary>
        public async Task<bool> DeleteFileSyncFile(IFileSyncFile fileSyncFile)
        {
            if (fileSyncFile.Deleted)
            {
                return false;
            }


            fileSyncFile.Deleted = true;
			fileSyncFile.Downloaded = false; //The file will in this situation already be on disk, so we don't want to download it
            fileSyncFile.Changed = true;
            fileSyncFile.Replacing = false;
            fileSyncFile.SHA1Checksum = "";
            fileSyncFile.FileSize = 0;
            fileSyncFile.FileDateChangedTicks = 0;
            fileSyncFile.FileDateCreatedTicks = 0;
            fileSyncFile.AddLineToOpDiagnostics("Trace1022:DeleteFileSyncFile - Delete File ");
            
            await fileSyncFile.SaveAsync().ConfigureAwait(false);


            return true;

        }



        /// <summary>
        /// Builds a new record for a file found locally, flagged downloaded, changed and
        /// sync-enabled, then copies the file into the cache. With delaySaving the record goes into
        /// FastUpdates instead of being saved. The record is always returned in FileSyncFile.
        /// </summary>
        public async Task<CreateFromFileFoundOnDiskResult> CreateFromFileFoundOnDisk(IFileSyncTopic fileSyncTopic, ICRIO crio,
    ICRFileInfo fileInfo,
    FileSyncStatusStruct fileSyncStatus, IFileSyncFileRepository fileSyncFileRepository,
    FileSyncCache fileSyncCache, bool delaySaving, CRFileSyncClientOptions fileSyncClientOptions)
        {
            CreateFromFileFoundOnDiskResult retval = new CreateFromFileFoundOnDiskResult();


            IFileSyncFile fileSyncFile = fileSyncFileRepository.CreateNew();

            fileSyncFile.FileDateChangedTicks = fileInfo.LastWriteTimeUtc.Ticks;
            fileSyncFile.FileDateCreatedTicks = fileInfo.CreationTimeUtc.Ticks;
            fileSyncFile.FileDateChangedTicksLocal = fileSyncFile.FileDateChangedTicks;
			string SHA1Checksum = fileInfo.ComputeSHA1Checksum();

            fileSyncFile.SHA1Checksum = SHA1Checksum;
            fileSyncFile.FileSize = fileInfo.Length;
            fileSyncFile.FilePath = fileInfo.FullName;
            fileSyncFile.FileName = fileInfo.Name;
            fileSyncFile.Folder = crio.Path.GetDirectoryName(fileInfo.FullName);
            fileSyncFile.ParentFolder = crio.Directory.GetParent(fileSyncFile.Folder).FullName;

            fileSyncFile.RelativePath = CropRecordsPCL.Helper.FilePaths_Helper.GetRelativePath(fileSyncFile.FilePath, fileSyncTopic.FolderPath);



            fileSyncFile.Deleted = false;
            fileSyncFile.Downloaded = true;
            fileSyncFile.Changed = true;
            fileSyncFile.FileSyncTopicID = fileSyncTopic.FileSyncTopicID;
            fileSyncFile.SyncEnabled = true;
            fileSyncFile.Replacing = false;
            fileSyncFile.AddLineToOpDiagnostics("Trace1001:CheckLocalFile - file created");

            if (delaySaving)
            {
                retval.FastUpdates.Add(fileSyncFile);
			}
            else
            {
                fileSyncFile.Save();
            }

            // A false return only skips the cache counters; the record is kept either way.
            if (await fileSyncCache.CopyToCache(fileInfo.FullName, fileSyncFile.SHA1Checksum, fileInfo.Length).ConfigureAwait(false))
            {
	            if (fileSyncStatus != null)
	            {
		            await fileSyncStatus.AddToCounter("TotalBytesCached", fileInfo.Length).ConfigureAwait(false);
		            await fileSyncStatus.IncrementCounter("NumberOfFilesCached").ConfigureAwait(false);
	            }
            }

            retval.FileSyncFile = fileSyncFile;

            return retval;
        }




    }

    /// <summary>
    /// Pairs a topic ID with a directory path; the parameterless constructor gives Guid.Empty and
    /// an empty path.
    /// </summary>
    public class FileSyncTopicDirectoryExclusion
    {
        public FileSyncTopicDirectoryExclusion()
        {
            FileSyncTopicID = Guid.Empty;
            FilePath = "";
        }

        public FileSyncTopicDirectoryExclusion(Guid fileSyncTopicID, string filePath)
        {
            FileSyncTopicID = fileSyncTopicID;
            FilePath = filePath;
        }

        public Guid FileSyncTopicID { get; set; }
        public string FilePath { get; set; }
    }

}
