/*
 * Selects the server history entries that add or update directories and orders them with shorter
 * paths first. All other directory handling is inherited from
 * AddOrDeleteDirectoryServerChangeType, and every dependency goes to its constructor unchanged.
 */
using System;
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
	/// AddDirectoryServerChangeType - adds or updates Directories
	/// </summary>
	public class AddDirectoryServerChangeType : AddOrDeleteDirectoryServerChangeType
	{
		public AddDirectoryServerChangeType(
			ILogger<AddOrDeleteDirectoryServerChangeType> logger,
			DirectoryFileSyncFileCreator directoryFileSyncFileCreator,
			ICRIO crIO,
			IFileSyncFileRepository fileSyncFileRepository,
			FileSyncDirectoryChecker fileSyncDirectoryChecker,
			IFileSyncFile_Manager fileSyncFileManager
			)
			:base(logger, directoryFileSyncFileCreator, crIO, fileSyncFileRepository, fileSyncDirectoryChecker, fileSyncFileManager)
			{
			}

		public override List<IFileSyncTopicHistory> FilterFileSyncTopicHistoriesForThisChangeType(List<IFileSyncTopicHistory> fileSyncTopicHistories)
		{
			// Only directory entries whose Operation is exactly "Add" or "Update" pass; the
			// comparison is case-sensitive.
			var fileSyncTopicHistoriesList = fileSyncTopicHistories.Where(fsth => fsth.IsDirectory && 
										(fsth.Operation == "Add" || fsth.Operation == "Update")).ToList();

			// sort smallest to biggest filenames (assumes that folder names are longer strings)
			fileSyncTopicHistoriesList.Sort(delegate (IFileSyncTopicHistory hist1, IFileSyncTopicHistory hist2)
			{
				// A parent's path is shorter than its children's, so "a" (length 1) sorts before
				// "a/b" (length 3). List.Sort is unstable, so paths of equal length keep no fixed
				// order.
				return hist1.FilePathApp.Length.CompareTo(hist2.FilePathApp.Length);
			});
			return fileSyncTopicHistoriesList;
		}

	}
}
