/*
 * Applies server history entries that add, update or delete files to the local sync record and to
 * the file on disk. ProcessTopicHistoryEntryFast resolves the entry to a path inside the topic
 * folder and loads or builds the record. It then checks that record for local edits and applies
 * the server version, or it creates a new record through the file creator. A record that was
 * changed locally becomes Conflicted, and the server data is not applied to it. Apart from the
 * Replacing flag and deletions, records are not saved here; rows that need saving are returned to
 * the caller, with the history entry last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CropRecordsPCL.FileSync.ProcessServerChanges;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Services;
using CropRecordsPCL.Timing;
using Microsoft.Extensions.Logging;
using Scrutor;

namespace CropRecordsPCL.FileSync.ServerChangeTypes
{
	/// <summary>
	/// AddEditDeleteFileServerChangeType - service for Files
	/// </summary>
	public class AddEditDeleteFileServerChangeType : ServerChangeType
	{
		ILogger<AddEditDeleteFileServerChangeType> _logger;
		/// <summary>
		/// Every path, file and directory operation in this class goes through cfp, except the
		/// containment check in StaysInsideFolder, which uses System.IO.Path.
		/// </summary>
		ICRIO cfp;
		IFileSyncFileRepository fileSyncFileRepository;
		IFileSyncFile_Manager fileSyncFile_Manager;
		IFileSyncArchiveHistoryRepository fileSyncArchiveHistoryRepository;
		FileFileSyncFileCreator fileFileSyncFileCreator;

		public AddEditDeleteFileServerChangeType(
			ILogger<AddEditDeleteFileServerChangeType> logger,
			ICRIO crio,
			IFileSyncFileRepository fileSyncFileRepository,
			FileFileSyncFileCreator fileFileSyncFileCreator,
			IFileSyncArchiveHistoryRepository fileSyncArchiveHistoryRepository,
			IFileSyncFile_Manager fileSyncFileManager
			)
		{
			_logger = logger;
			cfp = crio;
			this.fileSyncFileRepository = fileSyncFileRepository;
			this.fileSyncFile_Manager = fileSyncFileManager;
			this.fileFileSyncFileCreator = fileFileSyncFileCreator;
			this.fileSyncArchiveHistoryRepository = fileSyncArchiveHistoryRepository;
		}

		/// <summary>
		/// Virtual so subclasses can narrow it. This version keeps non-directory entries whose
		/// Operation is exactly "Add", "Update" or "Delete", in their incoming order.
		/// </summary>
		public virtual List<IFileSyncTopicHistory> FilterFileSyncTopicHistoriesForThisChangeType(List<IFileSyncTopicHistory> fileSyncTopicHistories)
		{
			var fileSyncTopicHistoriesList = fileSyncTopicHistories.Where(fsth => !fsth.IsDirectory && 
								(fsth.Operation == "Add" || fsth.Operation == "Update" || fsth.Operation == "Delete")).ToList();
			return fileSyncTopicHistoriesList;
		}

		/// <summary>
		/// Process The FileSyncTopicHistory, save FileSyncFiles to database, save FileSyncDirectories to database
		/// </summary>
		/// <param name="fileSyncTopic"></param>
		/// <param name="fileSyncTopicHistory"></param>
		/// <param name="topicFileFilters"></param>
		/// <returns>Files that need to be fast updated.  I.e. they have a new checksum or new changed date </returns>
		public async Task<List<IBaseRow_FastUpdate3>> ProcessTopicHistoryEntryFast(
			IFileSyncTopic fileSyncTopic, IFileSyncTopicHistory fileSyncTopicHistory, 
			List<IFileSyncFileFilter> topicFileFilters, FileSyncCache fileSyncCache, 
			CRFileSyncClientOptions fileSyncClientOptions, FileSyncStatusStruct fileSyncStatus)
		{
			//some may need to be updated
			var retval = new List<IBaseRow_FastUpdate3>();

			// A directory entry yields an empty list, so not even the history entry is returned
			// for it.
			if (fileSyncTopicHistory.IsDirectory)
			{
				return retval;
			}

			//current version of the code processes file, if it doesn't exist, then it creates it
			// don't need to sort older directories first.
			var fullFileName = cfp.Path.GetFullPath(cfp.Path.Combine(fileSyncTopic.FolderPath, fileSyncTopicHistory.FilePathApp));

			// the history entry must resolve to a location inside the topic folder
			if (!StaysInsideFolder(fileSyncTopic.FolderPath?.ToString(), fullFileName?.ToString()))
			{
				// Example: folder "/data/topic" with FilePathApp "../other/x.txt" is rejected. The
				// entry is still returned with NewHistory cleared, as at the end of a normal run,
				// but no record or disk file is touched.
				_logger?.LogError($"ProcessTopicHistoryEntryFast : {fileSyncTopicHistory.FilePathApp} resolves outside {fileSyncTopic.FolderPath}, entry skipped");
				fileSyncTopicHistory.NewHistory = false;
				retval.Add(fileSyncTopicHistory);
				return retval;
			}

			// first see if fileSyncFile already exists.
			var fileSyncFile = await fileSyncFileRepository.GetFileSyncFileAsync(fullFileName).ConfigureAwait(false);

			// Tracks whether the record itself must be returned for saving; the steps below only
			// ever set it, never clear it.
			bool fsfSaveRequired = false;

			//  ==================================================== if file is missing
			if (fileSyncFile == null)
			{
				// No record exists for this path. If the file is already on disk, a record is
				// built from it; otherwise null comes back and a record is created from the
				// history entry further down.
				fileSyncFile = await FileSyncFileDoesntExistsSoCheckToSeeIfTheFileExistsOnDisk(
					fileSyncTopic, fileSyncCache, 
					fileSyncStatus, fullFileName
					).ConfigureAwait(false);

				// A record just built from disk is new, so it needs saving.
				fsfSaveRequired = fsfSaveRequired || (fileSyncFile != null);
			}

			if (fileSyncFile != null)
			{
				// update the file information of the newly found fileSyncFile
				var saveIsRequired = await ExistingFileWasFoundUpdateAsRequired(
					fileSyncTopic, fileSyncTopicHistory, 
					fileSyncCache, fileSyncClientOptions, 
					fileSyncStatus, fileSyncFile,topicFileFilters, 
					retval).ConfigureAwait(false);
				// The |= keeps a save already required for a newly built record, even when the
				// update finds nothing more to change.
				fsfSaveRequired |= saveIsRequired;

				if (fsfSaveRequired)
				{
					// The record is added ahead of the history entry, which is always appended
					// last.
					retval.Add(fileSyncFile);
				}
			}
			else
			{
				// fsf does not exist and file does not exist
				await NoExistingFileWasFoundCreateANewOne(
					fileSyncTopic, fileSyncTopicHistory, 
					fileSyncCache, fileSyncClientOptions,
					fileSyncStatus, topicFileFilters, 
					retval).ConfigureAwait(false);
			}

			// Reached on both the existing-record and the new-record paths. The entry is returned
			// so the caller can persist the cleared flag with the other rows.
			fileSyncTopicHistory.NewHistory = false;

			retval.Add(fileSyncTopicHistory);

			return retval;
		}

		/// <summary>
		/// For one method only
		/// </summary>
		/// <param name="fileSyncTopic"></param>
		/// <param name="fileSyncCache"></param>
		/// <param name="fileSyncStatus"></param>
		/// <param name="fullFileName"></param>
		/// <returns>new FileSyncFile</returns>
		private async Task<IFileSyncFile?> FileSyncFileDoesntExistsSoCheckToSeeIfTheFileExistsOnDisk(IFileSyncTopic fileSyncTopic, FileSyncCache fileSyncCache, FileSyncStatusStruct fileSyncStatus, FilePathApp fullFileName)
		{
			// The timing section brackets only the disk check and the record creation.
			var fileSection2 = TimingAnalyzer.Start("FileSyncTopic_Manager.ProcessTopicHistoryEntryFast_File Section2");
			// see if the file actually exists 
			IFileSyncFile fileSyncFile=null;
			// Only the Exists flag is read; an absent file leaves fileSyncFile null.
			if (cfp.File.GetFileInfo(fullFileName).Exists)
			{
				//create a FileSyncFile
				fileSyncFile = await fileFileSyncFileCreator.GetNewFileSyncFileForFileFoundInDirectory(fileSyncTopic, fullFileName, true, fileSyncStatus, fileSyncCache).ConfigureAwait(false);
			}

			fileSection2.Stop();

			return fileSyncFile;
		}

		/// <summary>
		/// For one method only
		/// </summary>
		/// <returns></returns>
		private async Task<bool> ExistingFileWasFoundUpdateAsRequired(
			IFileSyncTopic fileSyncTopic, IFileSyncTopicHistory fileSyncTopicHistory, 
			FileSyncCache fileSyncCache, CRFileSyncClientOptions fileSyncClientOptions, 
			FileSyncStatusStruct fileSyncStatus, IFileSyncFile fileSyncFile, List<IFileSyncFileFilter> topicFileFilters, 
			List<IBaseRow_FastUpdate3> retval)
		{
			var fileSection3 = TimingAnalyzer.Start("FileSyncTopic_Manager.ProcessTopicHistoryEntryFast_File Section3");
			bool fsfSaveRequired = false;

			// Local changes are checked first because they can set Changed, which below decides
			// between a conflict and applying the server version.
			if (await CheckIfFileChangedLocally(fileSyncFile, fileSyncClientOptions, fileSyncStatus, fileSyncCache).ConfigureAwait(false))
			{
				fsfSaveRequired = true;
			}

			// SyncEnabled is kept equal to the inverse of the filter result, and a save is flagged
			// only when the stored value actually differs.
			var excludeFromSync = CheckWhetherFileIsExcludedFromSync(fileSyncTopicHistory, topicFileFilters);
			//set as excludefromsync value
			if (fileSyncFile.SyncEnabled != !excludeFromSync)
			{
				fileSyncFile.SyncEnabled = !excludeFromSync;
				fsfSaveRequired = true;
			}

			if (fileSyncFile.Changed)
			{
				// A locally changed file is not overwritten; the record is flagged Conflicted and
				// the server version is left unapplied.
				fsfSaveRequired = await SetFileSyncFileToConflictedAndDontOverwrite(fileSyncStatus, fileSyncFile, fsfSaveRequired).ConfigureAwait(false);
			}
			else
			{
				fsfSaveRequired = await OverwriteWithNewFileFromServer(
						fileSyncTopic, fileSyncTopicHistory, 
						fileSyncCache, fileSyncClientOptions, 
						fileSyncStatus, fileSyncFile, 
						retval, excludeFromSync, fsfSaveRequired).ConfigureAwait(false);
			}

			fileSection3.Stop();
			return fsfSaveRequired;
		}


		private async Task<bool> OverwriteWithNewFileFromServer(
			IFileSyncTopic fileSyncTopic, IFileSyncTopicHistory fileSyncTopicHistory, 
			FileSyncCache fileSyncCache, CRFileSyncClientOptions fileSyncClientOptions, 
			FileSyncStatusStruct fileSyncStatus, IFileSyncFile fileSyncFile, 
			List<IBaseRow_FastUpdate3> retval, bool excludeFromSync, bool fsfSaveRequired)
		{
			//  ==================================================== if file exists

			var fileSystemDateHasNotChanged = CheckIfFileDateHasChanged(fileSyncTopicHistory, fileSyncClientOptions, fileSyncFile);

			// Each of these flags is true when the record and the history entry differ: here the
			// checksums, next the sizes, and above the change dates.
			var fileSystemSHA1HasNotChanged = fileSyncFile.SHA1Checksum != fileSyncTopicHistory.SHA1Checksum;
			var fileSystemSizeHasNotChanged = !(fileSyncFile.FileSize == fileSyncTopicHistory.FileSize);
			var checksumOrDateChanged = fileSystemSHA1HasNotChanged || fileSystemDateHasNotChanged || fileSystemSizeHasNotChanged;
			var fileNameCaseHasChanged = fileSyncFile.FileName != fileSyncTopicHistory.FileName;

			// fileSystemIsNew is true only for a "Delete" operation, which sends the record down
			// the deletion path.
			var fileSystemIsNew = fileSyncTopicHistory.Operation == "Delete";

			// Chosen when only the dates differ, for example the same checksum, size and name but
			// DateChangedTicks of 200 against 100 in the record. Nothing is downloaded; only the
			// history ID moves forward, and the stored dates stay as they were.
			if (fileSystemDateHasNotChanged && !fileSystemSHA1HasNotChanged && !fileSystemSizeHasNotChanged && !fileNameCaseHasChanged && !fileSystemIsNew)
			{
				UpdateOnlyTheFileSyncTopicHistoryID(fileSyncTopicHistory, fileSyncFile);
				fsfSaveRequired = true;
			}
			else
			{
				// actually perform an operation

				// check to see if the file has been deleted
				if (fileSystemIsNew)
				{
					// The record is removed through its own Delete call, so false keeps it out of
					// the list returned for saving.
					await ChangesFound_DeleteFile(fileSyncFile).ConfigureAwait(false);
					fsfSaveRequired = false;
				}
				else 
				{
					// For a non-delete entry where nothing differs, no branch runs and the
					// incoming fsfSaveRequired is returned unchanged.
					if (checksumOrDateChanged || fileNameCaseHasChanged)
					{
						// file has changed

						// ---------------------
						await ChangesFound_UpdateFile(
							fileSyncTopic, fileSyncTopicHistory, 
							fileSyncCache, fileSyncClientOptions,
							fileSyncStatus, fileSyncFile, 
							retval, excludeFromSync, checksumOrDateChanged,fileNameCaseHasChanged).ConfigureAwait(false);

						fsfSaveRequired = true;
					}
				}
			}

			return fsfSaveRequired;
		}

		private async Task ChangesFound_DeleteFile(IFileSyncFile fileSyncFile)
		{
			// delete the actual file
			await DeleteTheExistingFileFromDisk(fileSyncFile).ConfigureAwait(false);

			// The disk copy, if present, is removed before the record itself is deleted.
			await fileSyncFile.Delete().ConfigureAwait(false);
		}

		/// <summary>
		/// Applies the server version to an existing record. It removes a replaced file from disk,
		/// copies the entry's metadata and path onto the record and refreshes the archive flags. It
		/// then queues a download, or renames the file when only the name casing changed.
		/// </summary>
		private async Task ChangesFound_UpdateFile(
			IFileSyncTopic fileSyncTopic, IFileSyncTopicHistory fileSyncTopicHistory, 
			FileSyncCache fileSyncCache, CRFileSyncClientOptions fileSyncClientOptions, 
			FileSyncStatusStruct fileSyncStatus, IFileSyncFile fileSyncFile, 
			List<IBaseRow_FastUpdate3> retval, bool excludeFromSync, bool checksumOrDateChanged,
			bool fileNameCaseHasChanged)
		{
			// actually set fields
			// Captured before the checksum is overwritten; it alone decides between queuing a
			// download and a name-case rename.
			var sha1ChecksumChanged = fileSyncFile.SHA1Checksum != fileSyncTopicHistory.SHA1Checksum;
			// check if file needed deleting - do it before we change the fsf.checksum
			if (!fileSyncFile.Deleted & sha1ChecksumChanged)
			{
				// Replacing is set and saved before the delete. If the run stops here, the record
				// stays flagged Replacing, which CheckIfFileChangedLocally treats as no local
				// change rather than as a file that vanished.
				await DeleteTheExistingFileFromDiskToReplaceWithAnotherFile(fileSyncTopicHistory, fileSyncFile).ConfigureAwait(false);
				// Don't change fileSyncFIle.FileDateChangedTicksLocal - used for checking which fields need updating
			}

			// show as not deleting, everything should now be in sync
			fileSyncFile.Replacing = false;
			fileSyncFile.Changed = false;
			fileSyncFile.Conflicted = false;
			fileSyncFile.Deleted = fileSyncTopicHistory.Operation == "Delete";
			var wasDownloaded = fileSyncFile.Downloaded;
			// Downloaded is cleared on every update, and wasDownloaded keeps the old value for the
			// rename branch. Within this method, only a successful rename or the RemoveFromDisk
			// branch sets it back to true.
			fileSyncFile.Downloaded = false;
			fileSyncFile.FileDateChangedTicks = fileSyncTopicHistory.DateChangedTicks;
			fileSyncFile.FileDateCreatedTicks = fileSyncTopicHistory.DateCreatedTicks;
			fileSyncFile.FileSize = fileSyncTopicHistory.FileSize;
			fileSyncFile.FileSyncTopicHistoryID = fileSyncTopicHistory.FileSyncTopicHistoryID;
			// FilePath is rebuilt from the entry, so it carries the server's name casing; Folder
			// and ParentFolder are derived from it.
			fileSyncFile.FilePath = cfp.Path.Combine(fileSyncTopic.FolderPath, fileSyncTopicHistory.FilePathApp);
			fileSyncFile.Folder = cfp.Path.GetDirectoryName(fileSyncFile.FilePath);
			fileSyncFile.ParentFolder = cfp.Directory.GetParent(fileSyncFile.Folder).FullName;
			fileSyncFile.RelativePath = fileSyncTopicHistory.FilePathApp;

			fileSyncFile.SHA1Checksum = fileSyncTopicHistory.SHA1Checksum;
			fileSyncFile.FileName = fileSyncTopicHistory.FileName;

			fileSyncFile.AddLineToOpDiagnostics("Trace7001:ProcessTopicHistoryEntryFast_File - Replacing File Operation=" + fileSyncTopicHistory.Operation);


			// now check the archive.
			var fsah = await fileSyncArchiveHistoryRepository.GetMostRecentFileSyncArchiveHistory(fileSyncTopic,fileSyncFile).ConfigureAwait(false);
			// Without archive history, the file is treated as not archived and as set to download
			// automatically.
			fileSyncFile.Archived = fsah != null ? fsah.Archived : false;
			fileSyncFile.AutoDownload = fsah != null ? fsah.AutoDownload : true;
			// An excluded file has its record updated, but gets no counters, download or rename.
			if (!excludeFromSync)
			{
				if (sha1ChecksumChanged)
				{
					if (fileSyncFile.Deleted)
					{
						await fileSyncStatus.IncrementCounter("NumberOfServerFilesDeleted").ConfigureAwait(false);
					}
					else
					{
						await fileSyncStatus.IncrementCounter("NumberOfServerFilesChanged").ConfigureAwait(false);
					}
					// Only files set to download automatically or manually are queued; others keep
					// Downloaded false.
					if (fileSyncFile.AutoDownload || fileSyncFile.ManualDownload)
					{
						// add file to download queue
						var createDirectoryOrRequestFileResult = await fileSyncFile_Manager.RequestFile(
									fileSyncFile, fileSyncCache, true, cfp, 
									fileSyncClientOptions, fileSyncStatus)
									.ConfigureAwait(false);

						if (createDirectoryOrRequestFileResult.FastUpdates.Count>0)
						{
							// The request's own fast updates join the returned list so the caller
							// saves them together with the record.
							retval.AddRange(createDirectoryOrRequestFileResult.FastUpdates);
						}

						// queue the action to later download the file
					}
				}
				else if (fileNameCaseHasChanged)
				{
					//change File Name by using a temporary file name
					await fileSyncStatus.IncrementCounter("NumberOfFilesCaseChanged").ConfigureAwait(false);
					// Only a file that was downloaded before this update is renamed on disk.
					if (wasDownloaded)
					{

						var fileFullPathFrom = fileSyncFile.FilePath;
						// For example, "Report.pdf" becomes "Report_<guid>.pdf.crtemp" in the same
						// folder.
						var tempFileName = new FilePathApp(cfp.Path.GetFileNameWithoutExtension(fileSyncFile.FileName) + "_" + Guid.NewGuid().ToString() + cfp.Path.GetExtension(fileSyncFile.FileName)+ ".crtemp"); // add GUID to avoid name clash
						var fileFileFullPathTemp = cfp.Path.Combine(cfp.Path.GetDirectoryName(fileSyncFile.FilePath), tempFileName);
						var fileFileFullPathTo = fileSyncFile.FilePath;
						if (fileSyncFile.AutoDownload || fileSyncFile.ManualDownload)
						{
							try
							{
								// Both moves use the record's new path as source and final target.
								// On a case-insensitive file system, the first move finds the file
								// under its old casing and the second gives it the new casing,
								// which a direct move to an equal name may not change.
								cfp.File.Move(fileFullPathFrom, fileFileFullPathTemp);
								cfp.File.Move(fileFileFullPathTemp, fileFileFullPathTo);
								fileSyncFile.Downloaded = true;
							}
							catch (Exception e)
							{
								// On failure, Downloaded stays false from the reset above and the
								// error is only logged.
								_logger?.LogError($"ERROR 88345 : Could Not Copy {fileFullPathFrom} to {fileFileFullPathTo}, Error={e}");
							}
						}
						else
						{
							// RemoveFromDisk acts only on a record marked downloaded.
							fileSyncFile.Downloaded = true;
							// A file set for neither automatic nor manual download is removed from
							// disk instead of renamed.
							await fileSyncFile_Manager.RemoveFromDisk(fileSyncFile, cfp).ConfigureAwait(false);
						}
					}
				}
			}
		}

		/// <summary>
		/// Called only when the checksum changed; a file already missing from disk is left alone
		/// and the record is not saved.
		/// </summary>
		private async Task DeleteTheExistingFileFromDiskToReplaceWithAnotherFile(IFileSyncTopicHistory fileSyncTopicHistory, IFileSyncFile fileSyncFile)
		{
			if (cfp.File.Exists(fileSyncFile.FilePath))
			{
				fileSyncFile.Replacing = true;
				await fileSyncFile.SaveAsync().ConfigureAwait(false);

				_logger.LogError($"Warning992566b Deleted fsf.FilePath={fileSyncFile.FilePath}");
				cfp.File.Delete(fileSyncFile.FilePath);
			}
		}

		/// <summary>
		/// Does nothing when the file is already gone from disk.
		/// </summary>
		private async Task DeleteTheExistingFileFromDisk(IFileSyncFile fileSyncFile)
		{
			if (cfp.File.Exists(fileSyncFile.FilePath))
			{
				// we are deleting the file

				_logger.LogError($"DeleteTheExistingFileFromDisk Deleted fsf.FilePath={fileSyncFile.FilePath}");
				cfp.File.Delete(fileSyncFile.FilePath);
			}
		}

		/// <summary>
		/// Containment is decided by path arithmetic alone: both paths are made absolute and the
		/// file is expressed relative to the folder. A rooted result (another drive), exactly "..",
		/// or one starting with ".." plus a separator lies outside. "/data/topic/a/b.txt" gives
		/// "a/b.txt" and passes, and "/data/topic/..b.txt" gives "..b.txt" and also passes. A null
		/// or empty file name fails, and an empty folder means the current directory.
		/// </summary>
		private static bool StaysInsideFolder(string folderPath, string fullFileName)
		{
			if (string.IsNullOrEmpty(fullFileName))
			{
				return false;
			}
			var baseFolder = System.IO.Path.GetFullPath(string.IsNullOrEmpty(folderPath) ? "." : folderPath);
			var relativePath = System.IO.Path.GetRelativePath(baseFolder, System.IO.Path.GetFullPath(fullFileName));
			return !System.IO.Path.IsPathRooted(relativePath)
				&& relativePath != ".."
				&& !relativePath.StartsWith(".." + System.IO.Path.DirectorySeparatorChar)
				&& !relativePath.StartsWith(".." + System.IO.Path.AltDirectorySeparatorChar);
		}

		private static void UpdateOnlyTheFileSyncTopicHistoryID(IFileSyncTopicHistory fileSyncTopicHistory, IFileSyncFile fileSyncFile)
		{
			// just update the fileSyncTopicHistoryID
			fileSyncFile.FileSyncTopicHistoryID = fileSyncTopicHistory.FileSyncTopicHistoryID;
		}

		/// <summary>
		/// Returns true when the dates differ; creation ticks take part only when the client can
		/// set file dates.
		/// </summary>
		private static bool CheckIfFileDateHasChanged(IFileSyncTopicHistory fileSyncTopicHistory, CRFileSyncClientOptions fileSyncClientOptions, IFileSyncFile fsf)
		{
			bool fileSystemDateHasNotChanged;
			if (fileSyncClientOptions.CanSetFileDates)
			{
				fileSystemDateHasNotChanged = fsf.FileDateChangedTicks != fileSyncTopicHistory.DateChangedTicks ||
					fsf.FileDateCreatedTicks != fileSyncTopicHistory.DateCreatedTicks;
			}
			else
			{
				fileSystemDateHasNotChanged = fsf.FileDateChangedTicks != fileSyncTopicHistory.DateChangedTicks;
			}

			return fileSystemDateHasNotChanged;
		}

		private static async Task<bool> SetFileSyncFileToConflictedAndDontOverwrite(FileSyncStatusStruct fileSyncStatus, IFileSyncFile fsf, bool fsfSaveRequired)
		{
			// A record already Conflicted is not counted again, so NumberOfFilesConflicted rises
			// once per file and the incoming save flag passes through.
			if (!fsf.Conflicted)
			{
				fsf.Conflicted = true;
				await fileSyncStatus.IncrementCounter("NumberOfFilesConflicted").ConfigureAwait(false);
				fsfSaveRequired = true;
			}

			return fsfSaveRequired;
		}

		private async Task NoExistingFileWasFoundCreateANewOne(
			IFileSyncTopic fileSyncTopic, IFileSyncTopicHistory fileSyncTopicHistory, 
			FileSyncCache fileSyncCache, CRFileSyncClientOptions fileSyncClientOptions, 
			FileSyncStatusStruct fileSyncStatus, List<IFileSyncFileFilter> topicFileFilters, 
			List<IBaseRow_FastUpdate3> retval)
		{
			// fsf does not exist and file does not exist
			var fileSection4 = TimingAnalyzer.Start("FileSyncTopic_Manager.ProcessTopicHistoryEntryFast_File Section4");

			// new file 
			await fileSyncStatus.IncrementCounter("NumberOfNewFiles").ConfigureAwait(false);

			// A new file counts toward NumberOfNewFiles even when the filters exclude it; the
			// exclusion flag is handed to the creator instead.
			var excludeFromSync = CheckWhetherFileIsExcludedFromSync(fileSyncTopicHistory, topicFileFilters);

			var fastUpdates = await fileFileSyncFileCreator.CreateFileSyncFileFromFileSyncTopicHistory_File(
						fileSyncTopic, fileSyncTopicHistory,
						fileSyncCache,excludeFromSync, fileSyncClientOptions, fileSyncStatus).ConfigureAwait(false);

			if (fastUpdates.Count > 0)
			{
				retval.AddRange(fastUpdates);
			}

			fileSection4.Stop();
		}

		private static bool CheckWhetherFileIsExcludedFromSync(IFileSyncTopicHistory fileSyncTopicHistory, List<IFileSyncFileFilter> topicFileFilters)
		{
			// check for folder filtering - should this file not be synchronized?
			var filterCheckTiming = TimingAnalyzer.Start("FileSyncTopic_Manager.ProcessTopicHistoryEntryFast_File FileSyncFileFilter_Manager.FileExcludedFromSync(TopicFileFilters, fileSyncTopicHistory.FilePath)");
			// Filters are matched against the entry's app-relative path, not the full path.
			var excludeFromSync = IFileSyncFileFilter_Manager.FileExcludedFromSync(topicFileFilters, fileSyncTopicHistory.FilePathApp);
			filterCheckTiming.Stop();
			return excludeFromSync;
		}

		/// <summary>
		/// Check to see if file has changed locally
		/// </summary>
		/// <param name="fileSyncFile"></param>
		/// <param name="fileSyncClientOptions"></param>
		/// <param name="fileSyncStatus"></param>
		/// <param name="fileSyncCache"></param>
		private async Task<bool> CheckIfFileChangedLocally(IFileSyncFile fileSyncFile, CRFileSyncClientOptions fileSyncClientOptions, FileSyncStatusStruct fileSyncStatus, FileSyncCache fileSyncCache)
		{
			bool saveRequired=false;
			var fileinfo = cfp.File.GetFileInfo(fileSyncFile.FilePath);
			bool fileExists = fileinfo.Exists;
			bool interestingStatus = false; // used to determine whether to delay save

			// Force delaying saving out for profiling reasons
			bool delaySaving = true;

			// A FileDateChangedTicksLocal of -1 falls back to FileDateChangedTicks for every time
			// comparison below.
			var fileSyncFileTicks = fileSyncFile.FileDateChangedTicksLocal == -1 ? fileSyncFile.FileDateChangedTicks : fileSyncFile.FileDateChangedTicksLocal;
			bool fileDeleted = false;
			bool fileAdded = false;
			// Branch order matters. A record that is being replaced is never treated as changed. A
			// file present though recorded as deleted, or missing though recorded as downloaded,
			// is examined further. Otherwise a missing file ends the check with false.
			if (fileSyncFile.Replacing)
			{
				interestingStatus = false;
			}
			else 
			
				if (fileExists && fileSyncFile.Deleted && fileSyncFile.Downloaded)
			{
				interestingStatus = true;
				fileDeleted = true;
			}
			else
				if (!fileExists && !fileSyncFile.Deleted && fileSyncFile.Downloaded)
			{
				interestingStatus = true;
				fileAdded = true;
			}
			else
			{
				if (!fileExists)
				{
					return false;
				}
				// The cheap checks run in order: time, then size, then name. The checksum is
				// computed only once a status has been flagged interesting.
				if (fileSyncFileTicks != fileinfo.LastWriteTimeUtc.Ticks)
				{
					interestingStatus = true;
				}
				else if (fileSyncFile.FileSize != fileinfo.Length)
				{
					interestingStatus = true;
				}
				else if (fileSyncFile.FileName != fileinfo.Name)
				{
					interestingStatus = true;
				}
			}

			if (interestingStatus)
			{
				if (fileinfo.Exists)
				{
					var fileDateChanged = !(fileSyncFileTicks == fileinfo.LastWriteTimeUtc.Ticks);
					var fileSizeIsDifferent = !(fileSyncFile.FileSize == fileinfo.Length);
					var fileNameIsDifferent = fileSyncFile.FileName != fileinfo.Name;

					string checksum = fileinfo.ComputeSHA1Checksum();
					// Any difference beyond the time counts as a local edit. The record then takes
					// the disk values, is set Changed and Downloaded, and the file is copied into
					// the cache under its new checksum.
					var checksumChanged = fileSyncFile.SHA1Checksum != checksum;

					// if the file has been recorded to have just been added/deleted, then 
					// the checksum from the server should be ignored, and the file date
					// and size will have been updated
					if (fileDeleted || fileAdded || fileSizeIsDifferent || fileNameIsDifferent || checksumChanged)
					{
						// file has changed
						fileSyncFile.Changed = true;
						fileSyncFile.Deleted = false;
						fileSyncFile.FileDateChangedTicks = fileinfo.LastWriteTimeUtc.Ticks; // mark as changed
						fileSyncFile.FileDateChangedTicksLocal = fileSyncFile.FileDateChangedTicks;
						if (fileSyncClientOptions.CanSetFileDates)
						{
							fileSyncFile.FileDateCreatedTicks = fileinfo.CreationTimeUtc.Ticks;
						}
						fileSyncFile.FileSize = fileinfo.Length;
						fileSyncFile.SHA1Checksum = checksum;
						fileSyncFile.FileName = fileinfo.Name;
						// save the file to the cache
						if (await fileSyncCache.CopyToCache(fileinfo.FullName, fileSyncFile.SHA1Checksum, fileinfo.Length).ConfigureAwait(false))
						{
							await fileSyncStatus.AddToCounter("TotalBytesCached", fileinfo.Length).ConfigureAwait(false);
							await fileSyncStatus.IncrementCounter("NumberOfFilesCached").ConfigureAwait(false);
						}
						fileSyncFile.Downloaded = true;
						fileSyncFile.Replacing = false;
						fileSyncFile.AddLineToOpDiagnostics("Trace1040:CheckIfFileChanged - changesfound and file exists ");
					}
					else if (fileDateChanged && !checksumChanged)
					{
						// Only the time moved, for example 100 in the record against 200 on disk
						// with an equal checksum. Both times become 200 and Changed stays false,
						// but a save is still requested.
						fileSyncFile.FileDateChangedTicks = fileinfo.LastWriteTimeUtc.Ticks;
						fileSyncFile.FileDateChangedTicksLocal = fileSyncFile.FileDateChangedTicks;
					}
				}
				else
				{
					// The file vanished locally, so the record becomes a Changed deletion with
					// zero size and dates and an empty checksum.
					fileSyncFile.Changed = true;
					fileSyncFile.Deleted = true;
					fileSyncFile.FileDateChangedTicks = 0;
					fileSyncFile.FileDateCreatedTicks = 0;
					fileSyncFile.FileSize = 0;
					fileSyncFile.SHA1Checksum = "";
					fileSyncFile.Downloaded = true;
					fileSyncFile.Replacing = false;
					fileSyncFile.AddLineToOpDiagnostics("Trace1041:CheckIfFileChanged - changesfound and not file exists ");
				}
				if (!delaySaving)
				{
					await fileSyncFile.SaveAsync().ConfigureAwait(false);
				}
				else
				{
					// delaySaving is always true here, so this method never saves the record;
					// returning true tells the caller to save it.
					saveRequired = true;
				}
			}
			return saveRequired;
		}
	}
}
