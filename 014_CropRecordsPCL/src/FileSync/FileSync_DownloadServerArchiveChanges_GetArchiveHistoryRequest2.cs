/*
 * Carries a topic to the history fetch, with the server change stamp and the client's last
 * recorded stamp.
 */
namespace CropRecordsPCL.FileSync
{
    public class FileSync_DownloadServerArchiveChanges_GetArchiveHistoryRequest2
    {
        public CropRecordsPCL.Models.FileSync.IFileSyncTopic FileSyncTopic { get; set; }
        public long OpTimeStamp { get; set; }
        public long LastOpTimeStamp { get; set; }
    }
}
