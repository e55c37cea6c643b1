/*
 * Reply holding a topic's history file, which may be null, and an error message.
 */
namespace CropRecordsPCL.Sync
{
    public class GetFileSyncTopicHistoriesResult_V1
    {
        public FileSyncTopicHistoryFile_V1? HistoryFile { get; set; }

        public string ErrorMessage { get; set; } = "";
    }

}
