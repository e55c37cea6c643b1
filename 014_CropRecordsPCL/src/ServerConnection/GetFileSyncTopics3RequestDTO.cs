/*
 * Topic list request with device types as one string and topic types as a list; the result's
 * Topics and ErrorMessage start empty, not null.
 */
using System.Collections.Generic;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public class GetFileSyncTopics3RequestDTO
    {
        public string DeviceTypes { get; set; } = "";
        public List<string> TopicTypesList = new List<string>();
    }

    public class GetFileSyncTopics3ResultDTO
    {
        public bool Errors { get; set; }
        public List<FileSyncTopic_V1> Topics { get; set; } = new List<FileSyncTopic_V1>();

        public string ErrorMessage { get; set; } = "";
    }
}
