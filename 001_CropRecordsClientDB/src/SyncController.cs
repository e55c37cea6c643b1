/*
 * Owns one background sync run per instance. Configure stores the server, download and status
 * settings. Start resets the shared SyncStatus and resolves a SyncThread, giving it those settings
 * plus this controller's error queue, file-download bag and cancellation source, then runs its
 * Sync on the thread pool. Stop cancels that source, which reaches the running sync through the
 * token SyncThread passes on.
 */
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.DependencyInjection;
using System.Collections.Concurrent;

namespace CropRecordsClientDB
{
    [SRDITransient]
    public class SyncController
    {
        IServiceProvider serviceprovider;

		/// <summary>
		/// Public so a caller can drain the progress and error text written by every sync component
		/// this controller configures.
		/// </summary>
		public ConcurrentQueue<string> ErrorMessages;
        ConcurrentBag<FileDownloadStatus> _fileDownloads;

        Thread? _syncThread = null;
        Task? _syncTask = null;
        /// <summary>
        /// Created once in the constructor and never replaced, so after Stop the token stays
        /// cancelled for any later use of this instance.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        ServerInfo _serverInfo;
        int _maxConcurrentDownloads;
        bool _syncFiles;
        SyncStatus _syncStatus;
        IPasswordEntry _passwordEntry;

        public SyncController(IServiceProvider serviceProvider)
        {
            this.serviceprovider = serviceProvider;
			this.ErrorMessages = new ConcurrentQueue<string>();
            this._fileDownloads = new ConcurrentBag<FileDownloadStatus>();
            this._cancellationTokenSource = new CancellationTokenSource();
        }

        /// <summary>
        /// Must be called before Start; Start passes these values straight into
        /// SyncThread.Configure.
        /// </summary>
        public void Configure(ServerInfo serverInfo, int maxConcurrentDownloads, bool syncFiles, SyncStatus syncStatus, IPasswordEntry passwordEntry)
        {
            this._serverInfo = serverInfo;
            this._maxConcurrentDownloads = maxConcurrentDownloads;
            this._syncFiles = syncFiles;
            this._syncStatus = syncStatus;
            this._passwordEntry = passwordEntry;
        }

        public void Start()
        {
            // Reset clears SyncInProgress, so setting it to true two lines later is a real change
            // that zeroes the counters again.
            this._syncStatus.Reset();
            this._syncStatus.SyncComplete = false;
            this._syncStatus.SyncInProgress = true;
            this._syncStatus.SyncStartTimeStamp = DateTime.UtcNow;

            this.ErrorMessages.Enqueue("Starting Sync Controller");
            // _syncThread is never assigned in this class; the sync task is checked as well. SyncThread.Sync
            // returns before the sync ends, so once started a controller refuses any second Start.
            if( this._syncThread != null || this._syncTask != null)
            {
                this.ErrorMessages.Enqueue("Sync thread could not be started, thread is already running.");
                return;
            }

            var syncThread = this.serviceprovider.GetRequiredService<SyncThread>();
            syncThread.Configure(this.ErrorMessages, this._fileDownloads, this._serverInfo, this._maxConcurrentDownloads, this._syncFiles, this._syncStatus, this._passwordEntry, this._cancellationTokenSource);
            this._syncTask = Task.Run(async () =>
            {
                await syncThread.Sync();
            });
        }

        public void Stop()
        {
            this._cancellationTokenSource.Cancel();
        }

        public void Dispose()
        {
        }
    }
}
