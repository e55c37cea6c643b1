/*
 * Runs one sync pass off the caller's thread. Configure stores the shared queue, download bag,
 * server info, limits, status and cancellation source. Sync then starts a background task that
 * calls ClientDeviceUser_Sync.Sync with them and records how long the pass took. Errors from that
 * task are written to the message queue rather than raised. Configure must come before Sync, since
 * the pass reads every field it sets.
 */
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using System.Collections.Concurrent;

namespace CropRecordsClientDB
{
    [SRDITransient]

    // Purpose of this class is to read changes from the queue database
    // and send them to the server and process confirmations

    public class SyncThread
    {
        ClientDeviceUser_Sync clientDeviceUser_Sync;


        private ConcurrentQueue<string> _ErrorMessages;
        private ConcurrentBag<FileDownloadStatus> _FileDownloads;
        private ServerInfo _serverinfo;
        private int _MaxConcurrentDownloads;
        private bool _SyncFiles;
        private SyncStatus _SyncStatus;
        private CancellationTokenSource? _cancellationTokenSource;
        IPasswordEntry _passwordEntry;


        public SyncThread(ClientDeviceUser_Sync clientDeviceUser_Sync)
        {
            this.clientDeviceUser_Sync = clientDeviceUser_Sync;
        }

        public void Configure(
            ConcurrentQueue<string> errorMessages,
            ConcurrentBag<FileDownloadStatus> fileDownloads,
            ServerInfo serverInfo,
            int maxConcurrentDownloads,
            bool syncFiles,
            SyncStatus syncStatus,
            IPasswordEntry passwordEntry,
            CancellationTokenSource cancellationTokenSource)
        {
            this._cancellationTokenSource = cancellationTokenSource;
            // Registers a callback to run when the controller's source is cancelled; the same
            // source's token is also passed into ClientDeviceUser_Sync.Sync.
            cancellationTokenSource.Token.Register(() => CancelSync());

            this._ErrorMessages = errorMessages;
            this._serverinfo = serverInfo;
            this._FileDownloads = fileDownloads;
            this._MaxConcurrentDownloads = maxConcurrentDownloads;
            this._SyncFiles = syncFiles;
            this._SyncStatus = syncStatus;
            this._passwordEntry = passwordEntry;
        }

        public async Task Sync()
        {
            this._ErrorMessages.Enqueue("Starting Sync");

            // The task is started and not awaited, so Sync completes as soon as the task is
            // queued, and callers awaiting Sync do not wait for the pass to finish.
            _ = Task.Run(async () =>
            {
                try
                {
                    await TrySyncingWithTiming().ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    // Exceptions from the pass or its timing wrapper end up here, so the
                    // completion message is absent when the pass fails.
                    this._ErrorMessages.Enqueue($"Sync Error: {ex}");
                }
            });
        }

        private async Task TrySyncingWithTiming()
        {
            // Uses local time; only the difference is reported, in seconds.
            DateTime startTimeStamp = DateTime.Now;
            await TrySynching().ConfigureAwait(false);
            TimeSpan TimeTaken = DateTime.Now - startTimeStamp;
            this._ErrorMessages.Enqueue($"Sync Completed in {TimeTaken.TotalSeconds} seconds");
        }

        private async Task TrySynching()
        {
            await this.clientDeviceUser_Sync.Sync(this._ErrorMessages, this._FileDownloads, this._serverinfo, this._MaxConcurrentDownloads, this._SyncFiles, this._SyncStatus, this._cancellationTokenSource.Token, this._passwordEntry).ConfigureAwait(false);
        }

        private void CancelSync()
        {
        }
    }

    public class Sync_EventArgs : CR_EventArgs
    {
        public string SyncState { get; set; } = "";
    }
}
