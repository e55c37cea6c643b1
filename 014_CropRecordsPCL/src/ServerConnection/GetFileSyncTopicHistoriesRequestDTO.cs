/*
 * History request and result for one topic. The result's HistoryFile has no default, so it stays
 * null unless the result fills it.
 */
using System;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public class GetFileSyncTopicHistoriesRequestDTO
    {
        public Guid FileSyncTopicID { get; set; } = Guid.Empty;
        public long OpTimeStamp { get; set; }

        public bool SupportsLimits { get; set; }
    }

    public class GetFileSyncTopicHistoriesResultDTO
    {
        public bool Errors { get; set; }

        public string ErrorMessage { get; set; } = "";

        public FileSyncTopicHistoryFile_V1 HistoryFile { get; set; }
    }
}
