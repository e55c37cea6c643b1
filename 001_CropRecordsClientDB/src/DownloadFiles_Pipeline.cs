/*
 * Downloads files in the background with at most a set number running at once. AddFileReference
 * waits for a semaphore slot, then starts a task that downloads the file and always frees its
 * slot, and records that task in a shared list. WaitForDownloadsToComplete awaits a snapshot of
 * that list. Each download asks the server for a URL, streams the response into a new file
 * instance and saves that instance as ready or failed. A failed download is logged and added to
 * the shared error queue instead of being thrown to the caller.
 */
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using Microsoft.Extensions.Logging;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Downloads the files of file references that have no local instance yet, a set number at a
    /// time. Transient; SetData must be called before the first AddFileReference.
    /// </summary>
    [SRDITransient]
    public class DownloadFiles_Pipeline
    {
        readonly ILogger<DownloadFiles_Pipeline> _logger;
        readonly MELLAREXServerConnection _serverConnection;
        /// <summary>
        /// Guarded by a lock because tasks are added in AddFileReference and snapshotted in
        /// WaitForDownloadsToComplete.
        /// </summary>
        readonly List<Task> _downloads = new List<Task>();

        CancellationToken _cancellationToken;
        SemaphoreSlim _slots;
        ClientDeviceUser _clientDeviceUser;
        SyncStatus _syncStatus;
        ConcurrentQueue<string> _errorMessages;

        public DownloadFiles_Pipeline(ILogger<DownloadFiles_Pipeline> logger, MELLAREXServerConnection serverConnection)
        {
            _logger = logger;
            _serverConnection = serverConnection;
        }

        /// <summary>
        /// maxConcurrentDownloads must not be negative, or SemaphoreSlim throws; with 0, every
        /// AddFileReference waits until the token is cancelled.
        /// </summary>
        public void SetData(CancellationToken cancellationToken, int maxConcurrentDownloads, ClientDeviceUser clientDeviceUser, SyncStatus syncStatus, ConcurrentQueue<string> errorMessages)
        {
            _cancellationToken = cancellationToken;
            _slots = new SemaphoreSlim(maxConcurrentDownloads);
            _clientDeviceUser = clientDeviceUser;
            _syncStatus = syncStatus;
            _errorMessages = errorMessages;
        }

        /// <summary>
        /// Waits for a free slot, then starts the download and returns.
        /// </summary>
        public async Task AddFileReference(FileReference fileReference)
        {
            // Once cancellation is requested, returns at once without starting anything.
            if (_cancellationToken.IsCancellationRequested) { return; }
            // Holds up the caller until a slot frees. If the token is cancelled while waiting,
            // OperationCanceledException reaches the caller and no slot is taken.
            await _slots.WaitAsync(_cancellationToken).ConfigureAwait(false);
            lock (_downloads)
            {
                // AddFileReference returns once the task is recorded; the slot stays taken until
                // the task's finally runs.
                _downloads.Add(Task.Run(async () =>
                {
                    try
                    {
                        if (await DownloadFile(fileReference).ConfigureAwait(false))
                        {
                            // Counted only when DownloadFile returns true; a file the server
                            // reports unavailable returns false and is neither counted nor
                            // reported as an error.
                            _syncStatus?.AddFilesDownloaded(1);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Every exception, including cancellation during the transfer, is logged
                        // and queued here, so the recorded task itself always completes normally.
                        _logger?.LogError($"DownloadFiles_Pipeline FileReferenceID={fileReference.FileReferenceID}, {ex}");
                        _errorMessages?.Enqueue($"File download failed: {fileReference.FileName}");
                    }
                    finally
                    {
                        _slots.Release();
                    }
                }));
            }
        }

        public void DoneAddingFileReferences()
        {
        }

        public async Task WaitForDownloadsToComplete(CancellationToken cancellationToken)
        {
            Task[] downloads;
            lock (_downloads)
            {
                // Snapshot under the lock; tasks added after this point are not awaited, so all
                // AddFileReference calls must have finished first.
                downloads = _downloads.ToArray();
            }
            // Cancelling this token ends only the wait; the downloads keep running.
            await Task.WhenAll(downloads).WaitAsync(cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Asks the server where the file is, writes it as a new instance and marks the instance
        /// ready; a failed download marks it failed, so the file is not asked for again.
        /// </summary>
        private async Task<bool> DownloadFile(FileReference fileReference)
        {
            GetFileDownloadPathResultDTO downloadPath = await _serverConnection.SyncGetFileDownloadPath(fileReference.FileReferenceID).ConfigureAwait(false);
            // A missing result, an error flag, an unavailable file or an empty URL returns false
            // before any file instance is created, so nothing is written or saved.
            if (downloadPath?.Result == null || downloadPath.Errors || !downloadPath.Result.Available || string.IsNullOrEmpty(downloadPath.Result.FileDownloadURL))
            {
                return false;
            }

            FileInstance fileInstance = fileReference.CreateFileInstance();
            try
            {
                using var httpClient = new HttpClient();
                // Five-minute limit per request, in place of HttpClient's default.
                httpClient.Timeout = TimeSpan.FromMinutes(5);
                using var response = await httpClient.GetAsync(downloadPath.Result.FileDownloadURL, _cancellationToken).ConfigureAwait(false);
                // A non-success status throws here and takes the failure path below.
                response.EnsureSuccessStatusCode();
                // Creates the target folder if needed; File.Create then overwrites any file
                // already at that path.
                Directory.CreateDirectory(Path.GetDirectoryName(fileInstance.FullFilePath()));
                await using (var fileStream = File.Create(fileInstance.FullFilePath()))
                {
                    await response.Content.CopyToAsync(fileStream, _cancellationToken).ConfigureAwait(false);
                }
                // Marked ready only after the whole body is copied and the stream is closed.
                fileInstance.Ready = true;
            }
            catch (Exception)
            {
                // Marked failed, then rethrown so the task's catch logs it and queues the message.
                fileInstance.Failed = true;
                throw;
            }
            finally
            {
                // Saves the instance on success and on failure alike.
                fileInstance.Save();
            }
            return true;
        }
    }
}
