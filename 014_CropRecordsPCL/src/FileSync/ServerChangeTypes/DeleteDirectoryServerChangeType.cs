/*
 * Narrows the inherited Add, Update and Delete directory handling to Delete entries only and
 * reverses the order to longest path first, so a directory's children are deleted before the
 * directory itself. Processing of each entry is inherited unchanged.
 */
using CropRecordsPCL.FileSync;
using CropRecordsPCL.FileSync.ProcessServerChanges;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.FileSync.ServerChangeTypes
{
    public class DeleteDirectoryServerChangeType : AddOrDeleteDirectoryServerChangeType
    {
        /// <summary>
        /// All dependencies pass straight to the base class, which does the per-entry work.
        /// </summary>
        public DeleteDirectoryServerChangeType(ILogger<AddOrDeleteDirectoryServerChangeType> logger, DirectoryFileSyncFileCreator directoryFileSyncFileCreator, ICRIO crIO, IFileSyncFileRepository fileSyncFileRepository, FileSyncDirectoryChecker fileSyncDirectoryChecker, IFileSyncFile_Manager fileSyncFileManager) : base(logger, directoryFileSyncFileCreator, crIO, fileSyncFileRepository, fileSyncDirectoryChecker, fileSyncFileManager)
        {

        }

        /// <summary>
        /// For example, a\b (length 3) sorts ahead of a (length 1); entries of equal length keep no
        /// guaranteed order.
        /// </summary>
        public override List<IFileSyncTopicHistory> FilterFileSyncTopicHistoriesForThisChangeType(List<IFileSyncTopicHistory> fileSyncTopicHistories)
        {
            List<IFileSyncTopicHistory> retval = fileSyncTopicHistories.Where(fsth => fsth.IsDirectory && fsth.Operation == "Delete").ToList();

            retval.Sort(delegate (IFileSyncTopicHistory hist1, IFileSyncTopicHistory hist2)
            {
                // Reversed so that child directories are deleted before their parent directory.
                return -1 * (hist1.FilePathApp.Length.CompareTo(hist2.FilePathApp.Length));
            });
            return retval;
        }
    }
}
