/*
 * Pushes the client's locally recorded changes to the server in batches, then hands off to file
 * uploading. SubmitChanges drives TryToSubmitChanges, which keeps asking
 * SubmitABatchOfChangesToTheServer for batches until one reports done, then runs an
 * UploadFilesThread with the same error queue and status object. Each batch is sent as an
 * asynchronous server request that is polled until it succeeds, fails or runs past five minutes.
 * Confirmations from a successful batch are applied locally and counted in
 * SyncStatus.ChangesUploaded. SetData must be called before SubmitChanges, since progress and
 * error text go into the queue it supplies.
 */
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System.Collections.Concurrent;

namespace CropRecordsClientDB
{
    [SRDITransient]
    public class SubmitChangesThread
    {
        ILogger<SubmitChangesThread>? logger = null;
        ClientDeviceUser clientDeviceUser;
        MELLAREXServerConnection serverConnection;
        ClientDeviceUser_Sync clientDeviceUserSync;
        IServiceProvider serviceProvider;
        /// <summary>
        /// Shared with the caller and later with UploadFilesThread; progress notes and errors are
        /// appended here rather than thrown.
        /// </summary>
        private ConcurrentQueue<string> _ErrorMessages;
        private SyncStatus _SyncStatus;

        public SubmitChangesThread(ILogger<SubmitChangesThread> logger,
            ClientDeviceUser clientDeviceUser,
            MELLAREXServerConnection serverConnection,
            ClientDeviceUser_Sync clientDeviceUserSync,
            IServiceProvider serviceProvider)
        {
            this.logger = logger;
            this.clientDeviceUser = clientDeviceUser;
            this.serverConnection = serverConnection;
            this.clientDeviceUserSync = clientDeviceUserSync;
            this.serviceProvider = serviceProvider;

        }

        /// <summary>
        /// Must run before SubmitChanges; the queue and status are supplied by the caller, so the
        /// caller sees every message and counter update.
        /// </summary>
        public void SetData(
            ConcurrentQueue<string> errorMessages, SyncStatus syncStatus)
        {
            this._ErrorMessages = errorMessages;
            this._SyncStatus = syncStatus;
        }

        public async Task<bool> SubmitChanges(CancellationToken cancellationToken)
        {
            try
            {
                // A token already cancelled returns false without touching the server or the
                // message queue.
                if (cancellationToken.IsCancellationRequested)
                {
                    return false;
                }
                return await this.TryToSubmitChanges(cancellationToken).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // Any exception is logged, enqueued and reported as false. This includes the
                // TaskCanceledException raised by the closing delay when cancellation arrives
                // during it.
                this.logger?.LogError(ex.ToString());
                this._ErrorMessages.Enqueue($"Error in SubmitChangesThread.SubmitChanges():{ex}");
                return false;
            }
        }

        private async Task<bool> TryToSubmitChanges(CancellationToken cancellationToken)
        {
            if (this.clientDeviceUser.Initialized == false)
            {
                return false;
            }
            this._ErrorMessages.Enqueue("Starting to Submit Changes...");
            this.logger?.LogDebug("Starting to Submit Changes...");
            int totalNumberOfSubmitedChanges = 0;
            bool done = false;

            // Batches continue until one returns done. For example, if each confirmed batch drops
            // its rows from the pending set, 25 changes give batches of 10, 10 and 5, and the
            // fourth call finds none and ends the loop.
            while (done == false)
            {
                (done, int changesSubmitted) = await SubmitABatchOfChangesToTheServer();
                // Counts changes sent, not changes confirmed, so a batch that later failed still
                // makes the total non-zero and triggers the closing delay.
                totalNumberOfSubmitedChanges += changesSubmitted;
            }

            if (cancellationToken.IsCancellationRequested)
            {
                return false;
            }

            // Files are uploaded after the change loop whether or not the batches succeeded.
            await this.UploadFiles(cancellationToken);

            if (cancellationToken.IsCancellationRequested)
            {
                return false;
            }
            // if changes were submitted, delay a bit to make sure the server's done receiving them
            if (totalNumberOfSubmitedChanges > 0)
            {
                await Task.Delay(TimeSpan.FromMilliseconds(500), cancellationToken).ConfigureAwait(false);
            }
            return true;
        }

        private async Task<(bool done, int changesSubmitted)> SubmitABatchOfChangesToTheServer()
        {
            // A batch is at most 10 changes, rows that failed before left out; RowIDs from this
            // result are needed later to match confirmations.
            GetLocalChangesResult getLocalChangesResult = this.clientDeviceUserSync.GetLocalChanges2(maxItems: 10, includeRowsWithSyncErrors: false);
            // A failed local read ends the whole submit loop with nothing counted.
            if (getLocalChangesResult.Success == false)
            {
                return (true, 0);
            }
            if (getLocalChangesResult.Changes.Count <= 0)
            {
                this._ErrorMessages.Enqueue("No Changes Found to Submit");
                return (true, 0);
            }

            // there are changes to submit
            // submit them to the server
            int numberOfChangesSubmitted = getLocalChangesResult.Changes.Count;

            var submitChangesAsyncResult = await SubmitChangesAsyncRequest
                .SyncSubmitChangesAsync(this.serverConnection, getLocalChangesResult.Changes)
                .ConfigureAwait(false);

            // An error starting the request ends the loop but still reports the batch size as
            // submitted.
            if (submitChangesAsyncResult.Errors)
            {
                this._ErrorMessages.Enqueue("Submit Changes Had Errors");
                return (true, numberOfChangesSubmitted);
            }

            DateTime submitChangesStartTime = DateTime.UtcNow;
            // Polls every two seconds; each pass ends the batch on error, failure or success, and
            // otherwise keeps waiting.
            while (true)
            {
                await Task.Delay(TimeSpan.FromSeconds(2)).ConfigureAwait(false);

                SubmitChangesAsyncGetResultResultDTO? changesResult = await SubmitChangesAsyncGetResultRequest
                    .SyncSubmitChangesAsyncGetResult(this.serverConnection
                    , submitChangesAsyncResult.SubmitChangesAsyncRequestID).ConfigureAwait(false);

                if (changesResult.Errors)
                {
                    this._ErrorMessages.Enqueue("Submit Changes Had Errors 2");
                    return (true, numberOfChangesSubmitted);
                }

                if (changesResult.Result.Failed)
                {
                    this._ErrorMessages.Enqueue("Submit Changes Had Errors 4");
                    return (true, numberOfChangesSubmitted);
                }

                if (changesResult.Result.Succeeded)
                {
                    // The RowIDs from this batch's local read pair the server's per-change results
                    // with local rows; the returned count, not the batch size, is added to
                    // ChangesUploaded.
                    int synced = this.clientDeviceUserSync
                        .ProcessChangeConfirmations(changesResult.Result.ChangeResults, getLocalChangesResult.RowIDs);

                    this._SyncStatus.ChangesUploaded += synced;

                    // there may still be changes to submit, so the caller asks for another batch
                    return (false, numberOfChangesSubmitted);
                }

                // Elapsed time is measured from just after submission, so with 2-second polls
                // about 150 checks pass before the five-minute limit ends the batch.
                TimeSpan timeElapsed = DateTime.UtcNow - submitChangesStartTime;
                if (timeElapsed.TotalMinutes > 5)
                {
                    this._ErrorMessages.Enqueue("Submit Changes Timed Out");
                    return (true, numberOfChangesSubmitted);
                }
            }

        }


        private async Task UploadFiles(CancellationToken cancellationToken)
        {
            // A fresh transient instance is resolved on each call and given this thread's queue
            // and status, so its messages and FilesUploaded counts land in the same place.
            UploadFilesThread uploadFilesThread = this.serviceProvider.GetRequiredService<UploadFilesThread>();
            uploadFilesThread.SetData(this._ErrorMessages, this._SyncStatus);
            await uploadFilesThread.UploadFiles(cancellationToken);
        }
    }
}
