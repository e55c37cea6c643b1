/*
 * Uploads the files the server asks for. It repeatedly fetches the list of requested file
 * reference IDs, and for each one finds the local completed file instance, asks the server for an
 * upload URL and instance ID, PUTs the file there and sends a JSON confirmation. Successful
 * uploads add to SyncStatus.FilesUploaded, and failures are logged or queued as messages; no
 * exception leaves UploadFiles. SetData must be called first so that messages and counts go to the
 * caller's queue and status. The per-file work is layered as UploadFile, TryUploadFile,
 * UploadTheFile and TryUploadingFile.
 */
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace CropRecordsClientDB
{
    [SRDITransient]
    public class UploadFilesThread
    {
        readonly ILogger<UploadFilesThread>? logger = null;
        ClientDeviceUser clientDeviceUser;
        MELLAREXServerConnection serverConnection;

        /// <summary>
        /// Set by RequestStop; read once at the start of TryUploadingFiles, where a true value
        /// skips the loop.
        /// </summary>
        private volatile bool _shouldStop;
        /// <summary>
        /// Ends the fetch loop; set when the server lists no files or when any file in a round
        /// fails.
        /// </summary>
        bool _done;
        ConcurrentQueue<string> _errorMessages;
        SyncStatus _syncStatus;

        public UploadFilesThread(
            ILogger<UploadFilesThread> logger,
            ClientDeviceUser clientDeviceUser,
            MELLAREXServerConnection serverConnection)
        {
            this.logger = logger;
            this.clientDeviceUser = clientDeviceUser;
            this.serverConnection = serverConnection;
        }

        public void SetData(ConcurrentQueue<string> errorMessages, SyncStatus syncStatus)
        {
            this._errorMessages = errorMessages;
            this._syncStatus = syncStatus;
        }


        public async Task UploadFiles(CancellationToken cancellationToken)
        {
            try
            {
                // Exceptions are only logged, not added to the message queue. This includes the
                // FormatException from an ID string that is not a GUID.
                await TryUploadingFiles(cancellationToken);
            }
            catch (Exception ex)
            {
                this.logger?.LogError(ex.ToString());
            }
        }

        private async Task TryUploadingFiles(CancellationToken cancellationToken)
        {
            if (clientDeviceUser.Initialized == false)
            {
                return;
            }

            this._errorMessages.Enqueue("Starting to Upload Files...");
            this.logger?.LogDebug("Starting to Upload Files...");

            if (this._shouldStop)
            {
                this._done = true;
            }

            // Each round fetches the server's current list again; an empty list queues a message
            // and ends the loop.
            while (this._done == false)
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }

                GetFileUploadRequestsResultDTO getFileUploadRequestsResult = await GetFileUploadRequests
                    .SyncGetFileUploadRequests(this.serverConnection, cancellationToken).ConfigureAwait(false);

                if (getFileUploadRequestsResult.UploadRequests.Count <= 0)
                {
                    this._done = true;
                    this._errorMessages.Enqueue("No Files to Upload...");
                    continue;
                }

                foreach (var FileReferenceID_String in getFileUploadRequestsResult.UploadRequests)
                {
                    var FileReferenceID = new Guid(FileReferenceID_String);
                    bool Success = await UploadFile(FileReferenceID, this.serverConnection, cancellationToken).ConfigureAwait(false);
                    // A failure marks the loop done, but the remaining IDs in this list are still
                    // tried. For example, with three IDs where the second fails, the first and
                    // third can still count as uploaded before the loop stops.
                    if (!Success)
                    {
                        this._errorMessages.Enqueue("File was not uploaded...");
                        this._done = true;
                    }
                    else
                    {
                        this._syncStatus.FilesUploaded += 1;
                    }
                }
            }
        }

        // This method uploads one file and returns true if successful
        private async Task<bool> UploadFile(Guid fileReferenceID, MELLAREXServerConnection srServerConnection, CancellationToken cancellationToken)
        {
            try
            {
                return await TryUploadFile(fileReferenceID, srServerConnection, cancellationToken).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                this.logger?.LogError($"Error10293 at UploadFile FileReferenceID={fileReferenceID}, {ex}");
                return false;
            }
        }

        private async Task<bool> TryUploadFile(Guid fileReferenceID, MELLAREXServerConnection srServerConnection, CancellationToken cancellationToken)
        {
            // With no completed local instance, the server is never asked for a path and the
            // upload counts as failed.
            FileReference fileReference = new(clientDeviceUser.dbinfo, fileReferenceID);
            // Only completed instances count. Only the first instance is sent.
            var FileInstances = FileReference_Manager.FileInstances(fileReference, OnlyCompleted: true);
            if (FileInstances.Count <= 0)
            {
                return false;
            }

            var FileInstance = FileInstances[0];

            GetFileUploadPathResultDTO getFileUploadPathResult = await GetFileUploadPathRequest
                .SyncGetFileUploadPath(srServerConnection, fileReferenceID, cancellationToken).ConfigureAwait(false);

            // The server must return both a URL and a non-empty instance ID; if either is missing,
            // the file fails before any bytes are sent.
            if (getFileUploadPathResult.Result.FileUploadURL == "")
            {
                return false;
            }

            if (getFileUploadPathResult.Result.FileInstanceID == Guid.Empty)
            {
                return false;
            }

            bool Success_TheFileUploadWorked = await UploadTheFile(getFileUploadPathResult.Result.FileUploadURL, FileInstance.FullFilePath(), cancellationToken);

            if (Success_TheFileUploadWorked == false)
            {
                this.logger?.LogError($"Error10292 in UploadFile, File Failed to upload FileReferenceID={fileReferenceID}");
                return false;
            }
                

            // The confirmation carries the server-issued instance ID, tying the uploaded bytes to
            // the path request above.
            FileUploadConfirmation_V1 Confirmation_V1 = new()
            {
                FileInstanceID = getFileUploadPathResult.Result.FileInstanceID,
                FileReferenceID = fileReferenceID,
                Status = "Success"
            };
            string json = JsonConvert.SerializeObject(Confirmation_V1);
            List<string> Confirmations = new List<string>(1)
            {
                json
            };

            var ConfirmResult = await ConfirmUploadsRequest.SyncConfirmUploads(srServerConnection, Confirmations).ConfigureAwait(false);
            // The file counts as uploaded only when the confirmation request also reports no
            // errors.
            return (ConfirmResult.Errors == false);
        }

        // This method uploads a single file and returns true if successful
        private async Task<bool> UploadTheFile(string destinationURL, string sourceFileName, CancellationToken cancellationToken)
        {
            try
            {
                return await TryUploadingFile(destinationURL, sourceFileName, cancellationToken);
            }
            catch (Exception ex)
            {
                this.logger?.LogError(ex.ToString());
                return false;
            }
        }

        private static async Task<bool> TryUploadingFile(string destinationURL, string sourceFileName, CancellationToken cancellationToken)
        {
            if (File.Exists(sourceFileName) == false)
                return false;
            if (destinationURL == "")
                return false;

            // A new client is created per file with a five-minute timeout, and the file is
            // streamed as the request body rather than read into memory.
            using var httpClient = new HttpClient();
            httpClient.Timeout = TimeSpan.FromMinutes(5);

            await using var fileStream = File.OpenRead(sourceFileName);
            using var content = new StreamContent(fileStream);

            HttpResponseMessage response;
            try
            {
                response = await httpClient.PutAsync(destinationURL, content, cancellationToken);
            }
            catch (OperationCanceledException)
            {
                // Cancellation and the client's own timeout both surface as
                // OperationCanceledException and return false here.
                return false;
            }
            if (response.IsSuccessStatusCode == false)
            {
                // A non-success status throws here; UploadTheFile catches it, logs the message
                // with the status code and returns false.
                throw new UnauthorizedAccessException($"File not written to {destinationURL}. HTTP status: {response.StatusCode}");
            }
            return true;
        }

        public void RequestStop()
        {
            this._shouldStop = true;
        }
    }
}
