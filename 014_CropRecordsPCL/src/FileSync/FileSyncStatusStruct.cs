/*
 * Holds the live status of one file sync run (stage, directory and topic, timing, the get-changes
 * window, named counters, byte totals and a bounded error queue) and turns it into a portable
 * FileSyncStatusStructIPC snapshot. A single SemaphoreSlim guards the counters, the byte totals
 * and most setters, so callers await the async methods instead of touching that state directly.
 * Reset returns a run to its Stopped starting state. ToPortableStatus copies everything under that
 * lock and drains the error queue, so each message is handed out once. Several fields are public
 * and can be written directly, outside the lock.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL.FileSync.FileSyncStatusTracer;

namespace CropRecordsPCL.FileSync
{ 
    public class FileSyncStatusStruct
    {
        public Guid FileSyncStatusID { get; set; } = Guid.NewGuid();
        
        FileSyncStage fileSyncStage;
        /// <summary>
        /// Assigning a stage always clears FileSyncStageCode, so a code meant for the "Starting"
        /// text must be set after the stage, not before.
        /// </summary>
        public FileSyncStage FileSyncStage
        {
            get => fileSyncStage;
            set
            {
                fileSyncStage = value;
                FileSyncStageCode = "";
            }
        }
         public int CurrentDiagnosticStep { get; set; }
        public string FileSyncStageCode = "";
        public string DirectoryName = "";
        public string TopicName = "";
        /// <summary>
        /// Volatile so that threads reading outside the lock see the latest value, whether it came
        /// from SetLastFileCrawled or a direct write.
        /// </summary>
        public volatile string LastFileCrawled = "";
        /// <summary>
        /// While StartTime equals EndTime, SyncTimeString treats the run as still going and
        /// measures up to now; Done moves EndTime forward to fix the length.
        /// </summary>
        public DateTime StartTime = DateTime.UtcNow;
        public DateTime EndTime = DateTime.UtcNow;
        public Guid ClientDeviceID = Guid.Empty;
        public Guid ClientDeviceUserID = Guid.Empty;
        public DateTime GetChangesStartTimeStamp = DateTime.UtcNow;
        public DateTime GetChangesEndTimeStamp = DateTime.UtcNow;
        public bool GetChangesComplete = false;
        public Guid FileSyncOpGroup = Guid.NewGuid();
        /// <summary>
        /// Kept to at most 5000 entries by AddErrorMessage and emptied by ToPortableStatus.
        /// </summary>
        public ConcurrentQueue<string> ErrorMessages = new ConcurrentQueue<string>();
        /// <summary>
        /// A plain Dictionary, so every access goes through _lock, including GetAllCounters, which
        /// takes no lock itself because its only caller already holds it.
        /// </summary>
        private readonly Dictionary<string, long> counters = new Dictionary<string, long>();

        public volatile bool AutoFileSyncEnabled = false;

        /// <summary>
        /// The initializer already creates a tracer, so the property is non-null whatever
        /// enableTracer is; passing true assigns a second, fresh instance.
        /// </summary>
        public FileSyncStatusTracer.FileSyncStatusTracer FileSyncStatusTracer { get; internal set; } = new FileSyncStatusTracer.FileSyncStatusTracer();
        public FileSyncStatusStruct(bool enableTracer){
           if (enableTracer)
            { 
                this.FileSyncStatusTracer = new FileSyncStatusTracer.FileSyncStatusTracer();
            }
        }
        /// <summary>
        /// Binary semaphore used as an async lock; it is not reentrant, so code running while it is
        /// held must not call another method that awaits it, or that call waits forever.
        /// </summary>
        readonly SemaphoreSlim _lock = new(1, 1);

        //*********************************************************
        public async Task IncrementCounter(string key)
        {
            // A missing key starts at 1; a null key makes the dictionary throw, and the finally
            // block still releases the lock.
            await _lock.WaitAsync().ConfigureAwait(false);
            try
            {
                if (counters.ContainsKey(key))
                {
                    counters[key] += 1;
                } 
                else
                {
                    counters.Add(key, 1);
                }
            }
            finally { _lock.Release(); }
        }

        public async Task AddToCounter(string key, long numToAdd)
        {
            // numToAdd may be negative; a new key starts at numToAdd, e.g. AddToCounter("x", 5) on
            // an empty set gives 5, and a later IncrementCounter("x") gives 6.
            await _lock.WaitAsync().ConfigureAwait(false);
            try
            {
                if (counters.ContainsKey(key))
                {
                    counters[key] += numToAdd;
                }
                else
                {
                    counters.Add(key, numToAdd);
                }
            }
            finally { _lock.Release(); }
        }
        public  async Task<long> GetValueOfCounter(string key)
        {
            // Returns 0 for a key never added, so a caller can't tell an absent counter from one
            // at zero.
            await _lock.WaitAsync().ConfigureAwait(false);
            try
            {
                if (counters.ContainsKey(key))
                {
                    return counters[key];
                }
                return 0;
            }
            finally { _lock.Release(); }
        }

        private List<Tuple<string, long>> GetAllCounters()
        {
            // Copies each pair into a new list, so the snapshot does not share the live
            // dictionary.
            List<Tuple<string, long>> itemList = new();
            foreach (KeyValuePair <string, long> keyValue in counters)
            {
                itemList.Add(new Tuple<string, long>(keyValue.Key, keyValue.Value));
            }
            return itemList;
        }

        //*********************************************************
        public void AddErrorMessage(string msg)
        {
            ErrorMessages.Enqueue(msg);
            // Drops the oldest messages once the count passes 5000, so the 5001st enqueue discards
            // the first message; this runs without _lock and relies on ConcurrentQueue alone.
            while (ErrorMessages.Count > 5000) 
            {
                string dummy = "";
                ErrorMessages.TryDequeue(out dummy);
            }
        }
        //*********************************************************
        private long _totalBytesOnMachine = 0;
        /// <summary>
        /// Both byte fields are read and written only through the locked accessors, Reset and
        /// ToPortableStatus.
        /// </summary>
        private long _maxBytesOnMachine = 0;

        public async Task<long> GetTotalBytesOnMachine()
         { 
            await _lock.WaitAsync().ConfigureAwait(false);
            try
            {
                return _totalBytesOnMachine;
            }
            finally { _lock.Release(); }
        }

        public async Task SetTotalBytesOnMachine(long value)
        {
            await _lock.WaitAsync().ConfigureAwait(false);
            try
            {
                _totalBytesOnMachine = value;
            }
            finally { _lock.Release(); }
        }

        public async Task<long> GetMaxBytesOnMachine()
        {
            await _lock.WaitAsync().ConfigureAwait(false);
            try
            {
                return _maxBytesOnMachine;
            }
            finally { _lock.Release(); }
        }
        public async Task SetMaxBytesOnMachine(long value)
        {
            await _lock.WaitAsync().ConfigureAwait(false);
            try
            {
                _maxBytesOnMachine = value;
            }
            finally { _lock.Release(); }
        }

        public async Task<long> AddTotalBytesOnMachine(long fileSize)
        {
            await _lock.WaitAsync().ConfigureAwait(false);
            try
            {
                // Adds and returns the new total in one locked step, e.g. a total of 100 plus 50
                // returns 150, so concurrent adds through these accessors don't overwrite each
                // other.
                return _totalBytesOnMachine += fileSize; 
            }
            finally { _lock.Release(); }
        }


        //*********************************************************
        public async Task Reset()
        {
            await _lock.WaitAsync().ConfigureAwait(false);
            try
            {
                counters.Clear();

                // Setting the stage through the property also clears FileSyncStageCode.
                FileSyncStage = FileSyncStage.Stopped;
                CurrentDiagnosticStep = 0;
                DirectoryName = "";
                TopicName = "";
                LastFileCrawled = "";
                StartTime = DateTime.UtcNow;
                // EndTime is copied from StartTime rather than read from the clock again, so the
                // two are exactly equal and SyncTimeString shows elapsed time until Done is
                // called.
                EndTime = StartTime;
                GetChangesStartTimeStamp = DateTime.UtcNow;
                GetChangesEndTimeStamp = DateTime.UtcNow;
                GetChangesComplete = false;
                // A new op group Guid marks the next run; FileSyncStatusID, the device IDs,
                // AutoFileSyncEnabled and any queued error messages are kept.
                FileSyncOpGroup = Guid.NewGuid();
                _totalBytesOnMachine = 0;
                _maxBytesOnMachine = 0;
                lastSyncCompletedTimeStamp = DateTime.MinValue;

            }
            finally { _lock.Release(); }
        }
        //*********************************************************
        public async Task Done()
        {
            await _lock.WaitAsync().ConfigureAwait(false);
            try
            {
                // Once EndTime differs from StartTime, SyncTimeString reports this fixed run
                // length instead of the time so far.
                EndTime = DateTime.UtcNow;
            }
            finally { _lock.Release(); }
        }
        //*********************************************************
        public async Task SetLastFileCrawled(string FileName)
        {
            await _lock.WaitAsync().ConfigureAwait(false);
            try
            {
                LastFileCrawled = FileName;
            }
            finally { _lock.Release(); }
        }
        //*********************************************************
        public async Task SetAutoFileSyncEnabled(bool autoFileSyncEnabled)
        {
            await _lock.WaitAsync().ConfigureAwait(false);
            try
            {
                AutoFileSyncEnabled = autoFileSyncEnabled;
            }
            finally { _lock.Release(); }
        }
        //*********************************************************
        public async Task StartGetChanges()
        {
            await _lock.WaitAsync().ConfigureAwait(false);
            try
            {
                GetChangesStartTimeStamp = DateTime.UtcNow;
                // The end stamp equals the start stamp, and GetChangesComplete stays false, until
                // EndGetChanges sets both.
                GetChangesEndTimeStamp = DateTime.UtcNow;
                GetChangesComplete = false;

            }
            finally { _lock.Release(); }
        }
        //*********************************************************
        public async Task EndGetChanges()
        {
            await _lock.WaitAsync().ConfigureAwait(false);
            try
            {
                GetChangesEndTimeStamp = DateTime.UtcNow;
                GetChangesComplete = true;

            }
            finally { _lock.Release(); }
        }


        //*********************************************************
        public string SyncTimeString()
        {
            // Reads fields without _lock; ToPortableStatus calls it while holding the lock, so it
            // must not take it.
            if (FileSyncStage == FileSyncStage.Stopped) return "";

            var timeDiff = EndTime - StartTime;
            // For a run started at 10:00:00 with Done not yet called, at 11:02:05 this yields
            // "00.01:02:05".
            if (StartTime == EndTime) { timeDiff = (DateTime.UtcNow - StartTime); }
            return timeDiff.ToString("dd\\.hh\\:mm\\:ss", CultureInfo.InvariantCulture);
        }
        //*********************************************************
        public string FileSyncStageString()
        {
            // MovingTopics shows as "Moving Folders" and ApplyingFilters as "Processing Filter
            // Changes"; Starting appends FileSyncStageCode, and any stage not listed yields
            // "Unknown".
            switch (FileSyncStage)
            {
                case FileSyncStage.CrawlingDatabase: return "Crawling Database";
                case FileSyncStage.CrawlingDirectories: return "Crawling Directories";
                case FileSyncStage.GetChangesFromServer: return "Getting Changes From Server";
                case FileSyncStage.FindingLocalChanges: return "Find Local Changes";
                case FileSyncStage.SendChangesToServer: return "Sending Changes To Server";
                case FileSyncStage.Stopped: return "Stopped";
                case FileSyncStage.UploadingFiles: return "Uploading Files";
                case FileSyncStage.DownloadingFiles: return "Downloading Files";
                case FileSyncStage.WaitingForFilesToTransfer: return "Waiting For Files To Transfer";
                case FileSyncStage.Starting: return "Starting " + FileSyncStageCode;
                case FileSyncStage.ConfiguringTopics: return "Configuring Topics";
                case FileSyncStage.ProcessingExistingFiles: return "Processing Existing Files";
                case FileSyncStage.ProcessingChangesFromServer: return "Processing Changes From Server";
                case FileSyncStage.ProcessingLocalChanges: return "Processing Local Changes";
                case FileSyncStage.ReplacingFiles: return "Replacing Files";
                case FileSyncStage.SyncComplete: return "Sync Complete";
                case FileSyncStage.MovingTopics: return "Moving Folders";
                case FileSyncStage.ApplyingFilters: return "Processing Filter Changes";
                case FileSyncStage.UploadingErrorLogs: return "Sending Error Logs";
                case FileSyncStage.CheckingConfiguration: return "Checking Configuration";
                case FileSyncStage.PerformingMaintenance: return "Performing Maintenance";
                default:
                    return "Unknown";
            }
        }

        //*********************************************************
        public async Task<FileSyncStatusStructIPC> ToPortableStatus()
        {
            await _lock.WaitAsync().ConfigureAwait(false);
            try
            {
                // Built under _lock so counters and byte totals agree with each other; the helper
                // methods called here take no lock of their own.
                var ft = new FileSyncStatusStructIPC()
                {
                    Counters = GetAllCounters(),
                    ClientDeviceID = ClientDeviceID,
                    ClientDeviceUserID = ClientDeviceUserID,
                    DirectoryName = DirectoryName,
                    EndTime = EndTime,
                    FileSyncStageString = FileSyncStageString(),
                    FileSyncStatusID = FileSyncStatusID,
                    GetChangesComplete = GetChangesComplete,
                    GetChangesEndTimeStamp = GetChangesEndTimeStamp,
                    GetChangesStartTimeStamp = GetChangesStartTimeStamp,
                    LastFileCrawled = LastFileCrawled,
                    lastSyncCompletedTimeStamp = lastSyncCompletedTimeStamp,
                    MaxBytesOnMachine = _maxBytesOnMachine,
                    StartTime = StartTime,
                    TopicName = TopicName,
                    TotalBytesOnMachine = _totalBytesOnMachine,
                    SyncTimeString = SyncTimeString(),
                    AutoFileSyncEnabled = AutoFileSyncEnabled
                };

                // Drains the shared queue into the copy, so each message reaches only one snapshot
                // and an immediate second call returns none; messages enqueued while this loop
                // runs may also be taken.
                while (ErrorMessages.Count > 0) 
                {
                    string msg = "";
                    if (ErrorMessages.TryDequeue(out msg)) 
                    {
                        ft.ErrorMessages.Add(msg);
                    }
                }
                return ft;
            }
            finally { _lock.Release(); }
        }
        /// <summary>
        /// DateTime.MinValue marks that no completed sync has been recorded; Reset restores it, and
        /// it is public and written without the lock.
        /// </summary>
        public DateTime lastSyncCompletedTimeStamp = DateTime.MinValue;

    }
}
