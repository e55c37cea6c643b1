/*
 * Types for querying when topic archives last changed. The request lists topic IDs, and the result
 * pairs each topic ID with an OpTimeStamp. An outer wrapper adds an Errors flag and a message
 * around the inner result.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Sync
{
    public class FileSyncArchiveChangedDate_V1
    {
        public Guid FileSyncTopicID { get; set; }
        public long OpTimeStamp { get; set; }

        /// <summary>
        /// The default timestamp is -1, not 0. An entry built this way, or deserialized from JSON
        /// without OpTimeStamp, reads -1 and can be told apart from a real timestamp of 0.
        /// </summary>
        public FileSyncArchiveChangedDate_V1()
        {
            FileSyncTopicID = Guid.Empty;
            OpTimeStamp = -1;
        }

        /// <summary>
        /// Sets both values directly with no checks, so any long is accepted.
        /// </summary>
        public FileSyncArchiveChangedDate_V1(Guid fileSyncTopicID, long opTimeStamp)
        {
            FileSyncTopicID = fileSyncTopicID;
            OpTimeStamp = opTimeStamp;
        }
    }

    public class GetFileSyncArchivesChangedDatesRequest_V1
    {
        public List<Guid> FileSyncTopicIDs { get; set; } = new List<Guid>();
    }
    /// <summary>
    /// Uses public fields, not properties.
    /// </summary>
    public class GetFileSyncArchivesChangedDatesResult
    {
        /// <summary>
        /// No initializer, so this stays null until assigned; check it before reading
        /// TopicsChangedDates.
        /// </summary>
        public GetFileSyncArchivesChangedDatesResult_V1 Result;
        public bool Errors;
        public string ErrorMessage = "";
    }
    public class GetFileSyncArchivesChangedDatesResult_V1
    {
        public List<FileSyncArchiveChangedDate_V1> TopicsChangedDates { get; set; } = new List<FileSyncArchiveChangedDate_V1>();

        public string ErrorMessage { get; set; } = "";
    }
}
