/*
 * Holds the counters and flags of one sync run so that the controller, the sync threads and any
 * reader can share them. Every setter and Reset take the same private lock, and AddFilesDownloaded
 * does its read and add inside it. Getters read the fields without locking, with the flags and
 * message marked volatile. Changing SyncInProgress from false to true zeroes all four counters,
 * which is how a new run starts from zero.
 */
namespace CropRecordsClientDB
{
    public class SyncStatus
    {
        /// <summary>
        /// Puts every field back to its starting value in one locked step, setting both timestamps
        /// to the current UTC time.
        /// </summary>
        public void Reset()
        {
            lock (this.thislock)
            {
                this._ChangesDownloaded = 0;
                this._ChangesUploaded = 0;
                this._FilesDownloaded = 0;
                this._FilesUploaded = 0;
                this._SyncError = false;
                this._SyncErrorMessage = "";
                this._SyncComplete = false;
                this._SyncInProgress = false;
                this._SyncStartTimeStamp = DateTime.UtcNow;
                this._SyncEndTimeStamp = DateTime.UtcNow;
            }
        }

        public bool SyncError
        {
            get { return this._SyncError; }
            set
            {
                lock (this.thislock)
                {
                    this._SyncError = value;
                }
            }
        }
        public string SyncErrorMessage
        {
            get { return this._SyncErrorMessage; }
            set
            {
                lock (this.thislock)
                {
                    this._SyncErrorMessage = value;
                }
            }
        }
        public bool SyncComplete
        {
            get { return this._SyncComplete; }
            set
            {
                lock (this.thislock)
                {
                    this._SyncComplete = value;
                }
            }
        }

        public bool SyncInProgress
        {
            get { return this._SyncInProgress; }
            set
            {
                lock (this.thislock)
                {
                    // Setting the value it already holds does nothing, so writing true during a
                    // run keeps the counts; only a false-to-true change clears them.
                    if (this._SyncInProgress != value)
                    {
                        this._SyncInProgress = value;
                        // Turning the flag off leaves the counters as they were, so the totals
                        // remain readable after the run.
                        if (this._SyncInProgress == true)
                        {
                            this._ChangesDownloaded = 0;
                            this._ChangesUploaded = 0;
                            this._FilesDownloaded = 0;
                            this._FilesUploaded = 0;
                        }
                    }
                }
            }
        }

        public long ChangesDownloaded
        {
            get { return this._ChangesDownloaded; }
            set
            {
                lock (this.thislock)
                {
                    this._ChangesDownloaded = value;
                }
            }
        }

        public long ChangesUploaded
        {
            get { return this._ChangesUploaded; }
            set
            {
                lock (this.thislock)
                {
                    this._ChangesUploaded = value;
                }
            }
        }

        public long FilesDownloaded
        {
            get { return this._FilesDownloaded; }
            set
            {
                lock (this.thislock)
                {
                    this._FilesDownloaded = value;
                }
            }
        }
        /// <summary>
        /// Adds inside the lock, so concurrent callers all count: for example, calls with 1, 1 and
        /// 2 move a total of 5 to 9.
        /// </summary>
        public void AddFilesDownloaded(long NumFiles)
        {
            lock (this.thislock)
            {
                this._FilesDownloaded += NumFiles;
            }
        }
        public long FilesUploaded
        {
            get { return this._FilesUploaded; }
            set
            {
                lock (this.thislock)
                {
                    this._FilesUploaded = value;
                }
            }
        }

        public DateTime SyncStartTimeStamp
        {
            get { return this._SyncStartTimeStamp; }
            set
            {
                lock (this.thislock)
                {
                    this._SyncStartTimeStamp = value;
                }
            }
        }
        public DateTime SyncEndTimeStamp
        {
            get { return this._SyncEndTimeStamp; }
            set
            {
                lock (this.thislock)
                {
                    this._SyncEndTimeStamp = value;
                }
            }
        }
        /// <summary>
        /// The flags and message are volatile so that getters, which take no lock, see the latest
        /// write from another thread.
        /// </summary>
        private volatile bool _SyncComplete;
        private volatile bool _SyncInProgress;
        private volatile bool _SyncError;
        private volatile string _SyncErrorMessage = "";
        /// <summary>
        /// The counters and timestamps are plain fields; their setters lock, but their getters do
        /// not.
        /// </summary>
        private long _ChangesDownloaded;
        private long _ChangesUploaded;
        private long _FilesUploaded;
        private long _FilesDownloaded;
        private DateTime _SyncStartTimeStamp = DateTime.UtcNow;
        private DateTime _SyncEndTimeStamp = DateTime.UtcNow;

        /// <summary>
        /// The single lock object guarding every write in this class.
        /// </summary>
        private object thislock = new object();

    }
}
