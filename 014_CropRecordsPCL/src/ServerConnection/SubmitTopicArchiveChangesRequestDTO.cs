/*
 * Archive change batch: requests go out as a list, and the result returns a result list with its
 * own Success, Errors and ErrorMessage; both lists start empty.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection
{
    public class SubmitTopicArchiveChangesRequestDTO
    {
        public List<Sync.FileSyncTopicArchiveChangeRequest_V1> Requests { get; set; } = new List<Sync.FileSyncTopicArchiveChangeRequest_V1>();
    }

    public class SubmitTopicArchiveChangesResultDTO
    {
        public bool Errors { get; set; }
        public bool Success { get; set; }

        public string ErrorMessage { get; set; } = "";

        public List<Sync.FileSyncTopicArchiveChangeResult_V1> Results { get; set; } = new List<Sync.FileSyncTopicArchiveChangeResult_V1>();
    }
}
