using System;

namespace CropRecordsPCL.Sync
{
    /// <summary>
    /// No Newtonsoft attributes, so all public properties are serialized.
    /// </summary>
    public class GetFileSyncTopicHistoriesRequest_V1
    {
        public Guid FileSyncTopicID { get; set; } = Guid.Empty;

        //The date we last checked for changes. This will only get changes for history entries newer than the ticks
        public long OpTimeStamp { get; set; }

        /// <summary>
        /// Lets the caller say whether it understands limited replies.
        /// </summary>
        public bool SupportsLimits { get; set; }
    }
}
