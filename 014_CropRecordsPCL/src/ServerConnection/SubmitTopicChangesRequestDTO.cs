/*
 * Topic change batch: a list of change requests goes out, and the result carries a result list
 * with its own Success, Errors and ErrorMessage; all lists start empty.
 */
using System.Collections.Generic;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public class SubmitTopicChangesRequestDTO
    {
        public List<FileSyncTopicChangeRequest_V1> Requests { get; set; } = new List<FileSyncTopicChangeRequest_V1>();
    }

    public class SubmitTopicChangesResultDTO
    {
        public bool Errors { get; set; }
        public bool Success { get; set; }

        public string ErrorMessage { get; set; } = "";

        public List<FileSyncTopicChangeResult_V1> Results { get; set; } = new List<FileSyncTopicChangeResult_V1>();
    }
}
