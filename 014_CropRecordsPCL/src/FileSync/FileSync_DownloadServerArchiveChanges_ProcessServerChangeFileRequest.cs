/*
 * Carries a topic, the archive history entries fetched for it, and the server stamp to record as
 * the topic's new history version.
 */
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Sync;
using System.Collections.Generic;

namespace CropRecordsPCL.FileSync
{
    public class FileSync_DownloadServerArchiveChanges_ProcessServerChangeFileRequest
    {
        public IFileSyncTopic FileSyncTopic { get; set; }
        public List<FileSyncArchiveHistoryEntry_V1> HistoryList { get; set; }
        public string ServerVersion { get; set; }
    }
}
