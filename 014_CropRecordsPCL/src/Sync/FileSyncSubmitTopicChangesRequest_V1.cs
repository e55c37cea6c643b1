/*
 * Batch of topic change requests submitted together; the list starts empty.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    public class FileSyncSubmitTopicChangesRequest_V1
    {
        public List<FileSyncTopicChangeRequest_V1> Requests { get; set; } = new List<FileSyncTopicChangeRequest_V1>();
    }
}
