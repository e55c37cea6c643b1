/*
 * Reply to a topic change batch: overall success, an error message, and one result per change in
 * results.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.Sync
{
    public class FileSyncSubmitTopicChangesResult_V1
    {
        public bool Success { get; set; }

        public string ErrorMessage { get; set; } = "";

        public List<FileSyncTopicChangeResult_V1> results { get; set; } = new List<FileSyncTopicChangeResult_V1>();

        public FileSyncSubmitTopicChangesResult_V1()
        {
        }
    }

}
