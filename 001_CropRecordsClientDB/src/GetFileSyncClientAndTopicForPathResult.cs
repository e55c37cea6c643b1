/*
 * First file-sync client claiming a path, with its topics; both stay null when none matches.
 */
using CropRecordsPCL.FileSync;
using CropRecordsPCL.Models.FileSync;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    public class GetFileSyncClientAndTopicForPathResult
    {
        public CRFileSyncClient? FileSyncClient { get; set; }
        public List<IFileSyncTopic>? FileSyncTopics { get; set; }
		}

}
