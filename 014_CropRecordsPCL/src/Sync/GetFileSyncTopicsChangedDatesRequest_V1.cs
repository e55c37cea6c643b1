/*
 * Types for asking when topics last changed. The request lists topic IDs, and the result returns a
 * topic ID and timestamp pair for each one, with the same shape as the archive version.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Sync
{
    public class FileSyncTopicChangedDate_V1
    {
        public Guid FileSyncTopicID { get; set; }
        public long OpTimeStamp { get; set; }

        /// <summary>
        /// Defaults OpTimeStamp to -1 so that an entry never given a timestamp can be told apart
        /// from timestamp 0.
        /// </summary>
        public FileSyncTopicChangedDate_V1()
        {
            FileSyncTopicID = Guid.Empty;
            OpTimeStamp = -1;
        }

        public FileSyncTopicChangedDate_V1(Guid fileSyncTopicID, long opTimeStamp)
        {
            FileSyncTopicID = fileSyncTopicID;
            OpTimeStamp = opTimeStamp;
        }
    }

    public class GetFileSyncTopicsChangedDatesRequest_V1
    {
        /// <summary>
        /// Starts empty; an empty request gives no IDs to look up.
        /// </summary>
        public List<Guid> FileSyncTopicIDs { get; set; } = new List<Guid>();
    }

    public class GetFileSyncTopicsChangedDatesResult_V1
    {
        public List<FileSyncTopicChangedDate_V1> TopicsChangedDates { get; set; } = new List<FileSyncTopicChangedDate_V1>();

        public string ErrorMessage { get; set; } = "";
    }
}
