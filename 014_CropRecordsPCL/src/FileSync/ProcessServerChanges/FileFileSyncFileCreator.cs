/*
 * Builds new file sync file records for plain files from two sources: a file found on disk in a
 * topic folder, or a topic history entry received from the server. Both paths fill the record from
 * their source. They then take the Archived and AutoDownload flags from the newest archive
 * history, defaulting to false and true when none exists. The local path may save the record and
 * copies the file into the sync cache. The server path checks that the target stays inside the
 * topic folder and may request the download. It returns the new record plus any fast-update rows
 * for the caller to persist.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.FileSync.ProcessServerChanges
{
	public class FileFileSyncFileCreator
	{
		ICRIO _crIO;
		IFileSyncFileRepository _fileSyncFileRepository;
		IFileSyncArchiveHistoryRepository _fileSyncArchiveHistoryRepository;
		IFileSyncFile_Manager _fileSyncFileManager;

		public FileFileSyncFileCreator(ICRIO crIO, IFileSyncFileRepository fileSyncFileRepository, IFileSyncArchiveHistoryRepository fileSyncArchiveHistoryRepository, IFileSyncFile_Manager fileSyncFileManager)
		{
			_crIO = crIO;
			_fileSyncFileRepository = fileSyncFileRepository;
			_fileSyncArchiveHistoryRepository = fileSyncArchiveHistoryRepository;
			_fileSyncFileManager = fileSyncFileManager;
		}

		/// <summary>
		/// Returns null when the path no longer exists; otherwise returns the new record, already
		/// saved unless delaySaving is true.
		/// </summary>
		public async Task<IFileSyncFile> GetNewFileSyncFileForFileFoundInDirectory(IFileSyncTopic fileSyncTopic, FilePathApp filePath, bool delaySaving, FileSyncStatusStruct fileSyncStatus, FileSyncCache fileSyncCache)
		{
			ICRFileInfo fi = _crIO.File.GetFileInfo(filePath);
			if (!fi.Exists)
				return null;

			IFileSyncFile retval = _fileSyncFileRepository.CreateNew();
			// The file exists locally but has no server history yet, so it is marked changed and
			// downloaded, with an empty history ID.
			retval.Changed = true;
			retval.Conflicted = false;
			retval.Deleted = false;
			retval.Downloaded = true;
			retval.FileDateChangedTicks = fi.LastWriteTimeUtc.Ticks;
			retval.FileDateCreatedTicks = fi.CreationTimeUtc.Ticks;
			// Local change ticks start equal to the file's last-write ticks, so the local and
			// recorded change times match from the start.
			retval.FileDateChangedTicksLocal = retval.FileDateChangedTicks;

			retval.FileName = fi.Name;
			retval.FilePath = fi.FullName;
			retval.FileSize = fi.Length;
			retval.FileSyncTopicHistoryID = Guid.Empty;
			retval.FileSyncTopicID = fileSyncTopic.FileSyncTopicID;
			retval.Folder = _crIO.Path.GetDirectoryName(retval.FilePath);
			retval.IsDirectory = false;
			retval.LockDirectory = false;
			retval.Obsolete = false;
			retval.ParentFolder = _crIO.Directory.GetParent(retval.Folder).FullName;
			retval.RelativePath = _crIO.Path.GetRelativePath(retval.FilePath, fileSyncTopic.FolderPath);
			// The checksum must be set here because the cache copy below is keyed by it.
			retval.SHA1Checksum = fi.ComputeSHA1Checksum();
			retval.Replacing = false;

			retval.AddLineToOpDiagnostics("Trace1030:GetNewFileSyncFileForFileFoundInDirectory - fi.Exists ");

			// The lookup receives the populated record, so it runs only after the path fields are
			// filled.
			IFileSyncArchiveHistory fsah_Newest = await _fileSyncArchiveHistoryRepository.GetMostRecentFileSyncArchiveHistory(fileSyncTopic, retval).ConfigureAwait(false);
			retval.Archived = fsah_Newest != null ? fsah_Newest.Archived : false;
			retval.AutoDownload = fsah_Newest != null ? fsah_Newest.AutoDownload : true;

			// With delaySaving, the caller is responsible for saving; the cache copy below happens
			// either way.
			if (!delaySaving)
				await retval.SaveAsync().ConfigureAwait(false);

			//If this is a local file in the directory, I need to push the file into the fileSyncCache if it isn't already there.
			if (await fileSyncCache.CopyToCache(fi.FullName, retval.SHA1Checksum, fi.Length).ConfigureAwait(false))
			{
				// Counters grow only when CopyToCache returns true, so a file already cached is
				// not counted twice.
				await fileSyncStatus.AddToCounter("TotalBytesCached", fi.Length).ConfigureAwait(false);
				await fileSyncStatus.IncrementCounter("NumberOfFilesCached").ConfigureAwait(false);
			}

			return retval;
		}

		/// <summary>
		/// Returns an empty list when the history path escapes the topic folder. Otherwise the
		/// unsaved new record comes first, followed by any fast-update rows produced by the
		/// download request.
		/// </summary>
		public async Task<List<IBaseRow_FastUpdate3>> CreateFileSyncFileFromFileSyncTopicHistory_File(IFileSyncTopic fileSyncTopic, IFileSyncTopicHistory fileSyncTopicHistory, FileSyncCache fileSyncCache, bool excludeFromSync, CRFileSyncClientOptions fileSyncClientOptions, FileSyncStatusStruct fileSyncStatus)
		{
			List<IBaseRow_FastUpdate3> retval = new List<IBaseRow_FastUpdate3>();

			var filePath = _crIO.Path.Combine(fileSyncTopic.FolderPath, fileSyncTopicHistory.FilePathApp);
			// This guards against history paths such as "../x.txt", which would resolve outside
			// the topic folder.
			if (!IsWithinFolder(fileSyncTopic.FolderPath.ToString(), filePath.ToString()))
				return retval;

			IFileSyncFile fsf = _fileSyncFileRepository.CreateNew();

			fsf.Changed = false;
			fsf.Conflicted = false;
			// A history entry whose operation is "Delete" yields a record already flagged deleted.
			fsf.Deleted = fileSyncTopicHistory.Operation == "Delete";
			fsf.Downloaded = false;
			fsf.FileDateChangedTicks = fileSyncTopicHistory.DateChangedTicks;
			fsf.FileDateCreatedTicks = fileSyncTopicHistory.DateCreatedTicks;
			fsf.FileName = fileSyncTopicHistory.FileName;
			fsf.FilePath = filePath;
			fsf.FileSize = fileSyncTopicHistory.FileSize;
			fsf.FileSyncTopicHistoryID = fileSyncTopicHistory.FileSyncTopicHistoryID;
			fsf.FileSyncTopicID = fileSyncTopic.FileSyncTopicID;
			fsf.Folder = _crIO.Path.GetDirectoryName(fsf.FilePath);
			fsf.IsDirectory = false;
			fsf.LockDirectory = false;
			fsf.Obsolete = false;
			fsf.ParentFolder = _crIO.Directory.GetParent(fsf.Folder).FullName;
			fsf.RelativePath = fileSyncTopicHistory.FilePathApp;
			fsf.SHA1Checksum = fileSyncTopicHistory.SHA1Checksum;
			// Excluded files are still recorded but get sync disabled and no download request.
			fsf.SyncEnabled = !excludeFromSync;

			fsf.AddLineToOpDiagnostics("Trace1055 - CreateFileSyncFileFromFileSyncTopicHistory_File");

			IFileSyncArchiveHistory fsah_Newest = await _fileSyncArchiveHistoryRepository.GetMostRecentFileSyncArchiveHistory(fileSyncTopic, fsf).ConfigureAwait(false);
			fsf.Archived = fsah_Newest != null ? fsah_Newest.Archived : false;
			fsf.AutoDownload = fsah_Newest != null ? fsah_Newest.AutoDownload : true;

			retval.Add(fsf);

			if (!excludeFromSync)
			{
				// A download is requested only when sync is enabled and either auto or manual
				// download is set on the record.
				if (fsf.AutoDownload || fsf.ManualDownload)
				{
					CreateDirectoryOrRequestFileResult cdorfResult = await _fileSyncFileManager.RequestFile(fsf, fileSyncCache, true, _crIO,
						fileSyncClientOptions, fileSyncStatus).ConfigureAwait(false);
					if (cdorfResult.FastUpdates.Count > 0)
						retval.AddRange(cdorfResult.FastUpdates);
				}
			}

			return retval;
		}

		/// <summary>
		/// Resolves both paths to absolute form and tests the relative path from the folder to the
		/// file. Example: folder /data/topic with file /data/topic/../x.txt gives the relative path
		/// "../x.txt", which is rejected. A null or empty folder resolves against the current
		/// directory.
		/// </summary>
		private static bool IsWithinFolder(string folderPath, string filePath)
		{
			string baseFull = System.IO.Path.GetFullPath(string.IsNullOrEmpty(folderPath) ? "." : folderPath);
			string fullPath = System.IO.Path.GetFullPath(filePath);
			string relative = System.IO.Path.GetRelativePath(baseFull, fullPath);
			// This rejects the folder itself ("."), its parent (".."), anything climbing upward,
			// and rooted results such as a path on another drive; a name like "..foo" still
			// passes.
			return relative != "."
				&& relative != ".."
				&& !relative.StartsWith(".." + System.IO.Path.DirectorySeparatorChar)
				&& !System.IO.Path.IsPathRooted(relative);
		}
	}
}
