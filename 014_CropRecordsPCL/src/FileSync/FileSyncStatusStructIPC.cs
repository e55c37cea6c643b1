/*
 * Plain data copy of a sync status, filled by FileSyncStatusStruct.ToPortableStatus, with counters
 * held as a list of name/value tuples and a lookup over them.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace CropRecordsPCL.FileSync
{
    public class FileSyncStatusStructIPC
    {
        public FileSyncStage FileSyncStage { get; set; }
        public bool GetChangesComplete { get; set; }
        public long TotalBytesOnMachine { get; set; }
        public long MaxBytesOnMachine { get; set; }
        public bool AutoFileSyncEnabled { get; set; }
        public long GetCounterValue( string key )
        {
            // Linear search that takes the first tuple whose name matches; Tuple is a reference
            // type, so a miss gives null and the method returns 0, the same as GetValueOfCounter
            // on the live status.
            var value = Counters.FirstOrDefault(t => t.Item1 == key);
            if (value != null) return value.Item2;
            return 0;
        }

        public Guid FileSyncStatusID { get; set; } = Guid.NewGuid();
        public string DirectoryName { get; set; } = "";
        public string TopicName { get; set; } = "";
        public string LastFileCrawled { get; set; } = "";
        public DateTime StartTime { get; set; } = DateTime.UtcNow;
        public DateTime EndTime { get; set; } = DateTime.UtcNow;
        public Guid ClientDeviceID { get; set; } = Guid.Empty;
        public Guid ClientDeviceUserID { get; set; } = Guid.Empty;
        public DateTime GetChangesStartTimeStamp { get; set; } = DateTime.UtcNow;
        public DateTime GetChangesEndTimeStamp { get; set; } = DateTime.UtcNow;
        public List<string> ErrorMessages { get; set; } = new List<string>();
        public DateTime lastSyncCompletedTimeStamp { get; set; } = DateTime.MinValue;

        public string SyncTimeString { get; set; } = "";
        public string FileSyncStageString { get; set; } = "";


        /// <summary>
        /// A list rather than a dictionary, so duplicate names can be stored, and GetCounterValue
        /// reads only the first of them.
        /// </summary>
        public List<Tuple<string, long>> Counters { get; set; } = new List<Tuple<string, long>>();

    }
}
