/*
 * Narrows the inherited file processing to additions and updates, leaving deletion entries for a
 * separate pass with the base type. Every constructor argument goes straight to the base, and all
 * processing is inherited.
 */
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL.FileSync.ProcessServerChanges;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Timing;
using Microsoft.Extensions.Logging;
using Scrutor;

namespace CropRecordsPCL.FileSync.ServerChangeTypes
{
	/// <summary>
	/// AddEditFileServerChangeType - service for adding or editing a file, but not for file deletions.
	/// As file deletions need to occur after any new files.
	/// </summary>
	public class AddEditFileServerChangeType : AddEditDeleteFileServerChangeType
	{
		public AddEditFileServerChangeType(
			ILogger<AddEditDeleteFileServerChangeType> logger,
			ICRIO crIO,
			IFileSyncFileRepository fileSyncFileRepository,
			FileFileSyncFileCreator fileFileSyncFileCreator,
			IFileSyncArchiveHistoryRepository fileSyncArchiveHistoryRepository,
			IFileSyncFile_Manager fileSyncFileManager
			)
			: base(logger, crIO, fileSyncFileRepository, fileFileSyncFileCreator, fileSyncArchiveHistoryRepository, fileSyncFileManager)
			{
			}

		public override List<IFileSyncTopicHistory> FilterFileSyncTopicHistoriesForThisChangeType(List<IFileSyncTopicHistory> fileSyncTopicHistories)
		{
			// Same test as the base filter without "Delete": a non-directory entry passes only
			// with Operation "Add" or "Update".
			var fileSyncTopicHistoriesList = fileSyncTopicHistories.Where(fsth => !fsth.IsDirectory && 
										(fsth.Operation == "Add" || fsth.Operation == "Update")).ToList();
			return fileSyncTopicHistoriesList;
		}
	}
}
