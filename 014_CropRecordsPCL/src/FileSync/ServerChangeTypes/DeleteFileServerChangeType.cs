/*
 * Limits the inherited file add, edit and delete handling to Delete entries for files, leaving all
 * other processing to the base class.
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
    public class DeleteFileServerChangeType : AddEditDeleteFileServerChangeType
    {

        public DeleteFileServerChangeType(ILogger<AddEditDeleteFileServerChangeType> logger, ICRIO crIO, IFileSyncFileRepository fileSyncFileRepository, FileFileSyncFileCreator fileFileSyncFileCreator, IFileSyncArchiveHistoryRepository fileSyncArchiveHistoryRepository, IFileSyncFile_Manager fileSyncFileManager) : base(logger, crIO, fileSyncFileRepository, fileFileSyncFileCreator, fileSyncArchiveHistoryRepository, fileSyncFileManager)
        {
        }

        /// <summary>
        /// No sort is applied, so entries keep their incoming order, and directory entries are left
        /// to the directory change types.
        /// </summary>
        public override List<IFileSyncTopicHistory> FilterFileSyncTopicHistoriesForThisChangeType(List<IFileSyncTopicHistory> fileSyncTopicHistories)
        {
            return fileSyncTopicHistories.Where(fsth => fsth.IsDirectory == false && fsth.Operation == "Delete").ToList();
        }
    }
}
