/*
 * Moves sync files between local disk and a remote file cache. A download builds an S3 key from
 * the file identifier and fetches it with read credentials. An upload asks the server for an
 * upload path, sends the bytes over HTTP, then confirms the upload with the server. Both
 * directions write status text, timestamps and counters to the request and to the shared
 * FileSyncStatusStruct, set flags on the request's cached-file row, and hand that row back in a
 * list. Configure must supply a CredentialsManager before any download.
 */
using CropRecordsPCL;
using CropRecordsPCL.FileSync;
using CropRecordsPCL.S3;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.FileSync
{
  /// <summary>
  /// Registered as a singleton under its interfaces, so every caller shares one instance. All
  /// fields except the credentials manager are fixed by the constructor.
  /// </summary>
  [SRDISingletonAsInterfaces]
  public class FileSyncFileStore_S3 : IFileSyncFileStore
  {
    private readonly ICRS3 _CRS3;

    private readonly ILogger<FileSyncFileStore_S3> _Logger;
    private ICRIO _crio;
    private CRHttpWrapper _httpWrapper;
    private MELLAREXServerConnection _srServerConnection;
    
    public FileSyncFileStore_S3(ICRS3 crS3, ILogger<FileSyncFileStore_S3> logger, ICRIO crio, CRHttpWrapper httpWrapper, MELLAREXServerConnection serverConnection)
    {
      _CRS3 = crS3;
      _Logger = logger;
      _crio = crio;
      _httpWrapper = httpWrapper;
      _srServerConnection = serverConnection;
    }

    /// <summary>
    /// Stays null until Configure runs. DownloadFile dereferences it inside its try block, so an
    /// unconfigured store makes every download log the Error3315 message and return an empty list.
    /// </summary>
    private CredentialsManager _credentialsManager = null;
    public void Configure(CredentialsManager credentialsManager)
    {
      _credentialsManager = credentialsManager;
    }

    /// <summary>
    /// Returns a list holding the request's cached-file row whether the download succeeded or
    /// failed. Any exception thrown along the way, including cancellation, is swallowed and yields
    /// an empty list instead.
    /// </summary>
    public async Task<List<IBaseRow_FastUpdate3>> DownloadFile(CRFileSyncDownloadRequest downloadRequest, bool trace, FileSyncStatusStruct fileSyncStatus, CancellationTokenSource cancellationTokenSource)
    {
      List<IBaseRow_FastUpdate3> retval = new List<IBaseRow_FastUpdate3>();
      try
      {

        var credentials = await _credentialsManager.GetFileCacheReadCredentials(cancellationTokenSource.Token).ConfigureAwait(false);
        if (trace) _Logger?.LogTrace($"CRFileSyncClient-->DownloadS3File FileIdentifier={downloadRequest.FileIdentifier},DestinationFilePath={downloadRequest.DestinationFilePath}");
        // The three prefixes need an identifier of at least six characters; a shorter one throws
        // and ends in the catch. For example, identifier "abcdef99" with folder "F" gives the key
        // "F/ab/abcd/abcdef/abcdef99".
        string Prefix1 = downloadRequest.FileIdentifier.Substring(0, 2);
        string Prefix2 = downloadRequest.FileIdentifier.Substring(0, 4);
        string Prefix3 = downloadRequest.FileIdentifier.Substring(0, 6);
        string S3_SaveKeyName = $"{ credentials.S3FolderName}/{ Prefix1 }/{ Prefix2 }/{ Prefix3 }/{ downloadRequest.FileIdentifier}";

        downloadRequest.DownloadStartTimeStamp = System.DateTime.UtcNow;
        downloadRequest.DownloadStatus = "Starting To Download";
        // The expected SHA1 checksum is passed along with the key and destination, and the
        // returned bool becomes the request's Success.
        downloadRequest.Success = await _CRS3.DownloadFileREST(credentials, S3_SaveKeyName, downloadRequest.DestinationFilePath, downloadRequest.Sha1CheckSum).ConfigureAwait(false);
        downloadRequest.DownloadEndTimeStamp = System.DateTime.UtcNow;
        downloadRequest.DownloadStatus = downloadRequest.Success ? "Download Succeeded" : "Download Failed";

        if (downloadRequest.Success == true)
        {
          // The byte total is taken from the cached row's recorded FileSize, not from anything
          // measured during the transfer.
          await fileSyncStatus.AddToCounter("TotalBytesDownloaded", downloadRequest.fileSyncCachedFile.FileSize).ConfigureAwait(false);
          await fileSyncStatus.IncrementCounter("NumberOfFilesDownloaded").ConfigureAwait(false);

          downloadRequest.fileSyncCachedFile.Downloading = false;
          downloadRequest.fileSyncCachedFile.DownloadError = false;
          downloadRequest.fileSyncCachedFile.Downloaded = true;
          // Marks the row as moving on to the copy-into-directories stage once the download is in
          // place.
          downloadRequest.fileSyncCachedFile.CopyingToDirectories = true;
          if (trace) _Logger?.LogTrace($"CRFileSyncClient-->DownloadS3File done downloading FileIdentifier={downloadRequest.FileIdentifier},DestinationFilePath={downloadRequest.DestinationFilePath}");
        }
        else
        {
          // need to ask the server if the file actually exists, just because it can't download it from Amazon does not mean that it isn't available yet, and the DownloadFileResult can't tell us the difference because the
          // SRServerRequestResult would come out Success=true if the server had correctly checked if the file was available and it isn't available yet, and Success=False if the file was available but we failed to download for some
          // reason.
          List<FileSyncServerFileIDAndAvailability> fileIDAndAvailabilities = new List<FileSyncServerFileIDAndAvailability>();
          // A single-entry request, so only FileList[0] of the reply is ever read.
          fileIDAndAvailabilities.Add(new FileSyncServerFileIDAndAvailability
          {
            FileSyncServerFileID = downloadRequest.FileIdentifier,
            FileSize = downloadRequest.fileSyncCachedFile.FileSize
          });
          bool available = false;
          downloadRequest.AskServerIfFileIsAvailableStatus = "Checking if File is Available";
          downloadRequest.AskServerIfFileIsAvailableStartTimeStamp = System.DateTime.UtcNow;
          var fileSyncFileAvailabilityRequestResult = await GetFileSyncFileAvailabilityRequest.GetFileSyncFileAvailability(_srServerConnection, fileIDAndAvailabilities, cancellationTokenSource.Token);
          var fileSyncFileAvailabilityResult = fileSyncFileAvailabilityRequestResult.Result;
          // When there are no errors this text is only provisional; the Available or Not Available
          // branch below overwrites it.
          downloadRequest.AskServerIfFileIsAvailableStatus = fileSyncFileAvailabilityResult.Errors == true ? "Errors Checking if File is available" : "Checking if file is available";
          downloadRequest.AskServerIfFileIsAvailableEndTimeStamp = System.DateTime.UtcNow;

          // Errors, or an empty FileList, leave available false. A failed check is therefore
          // treated as "not available yet" rather than as a failed download.
          if ((fileSyncFileAvailabilityResult.Errors != true) && (fileSyncFileAvailabilityResult.FileList.Count > 0))
            available = fileSyncFileAvailabilityResult.FileList[0].Available;

          if (available)
          {
            // it is available, but we can't download it for some reason
            downloadRequest.AskServerIfFileIsAvailableStatus = "Available";
            await fileSyncStatus.IncrementCounter("NumberOfFilesFailedToDownload").ConfigureAwait(false);
            var failuresToDownload = await fileSyncStatus.GetValueOfCounter("NumberOfFilesFailedToDownload").ConfigureAwait(false);
            // The counter lives in the shared status object, so it spans all downloads in the
            // sync. The first 100 failures are tolerated; the 101st cancels the shared token
            // source, which every operation holding that source's token observes.
            if(failuresToDownload > 100)
            {
              _Logger?.LogError("CRFileSyncClient DownloadS3File Cancelled because FileSyncStatus.NumberOfFilesFailedToDownload > 100");
              cancellationTokenSource.Cancel();
            }
            // This branch and the "not available" branch leave the row with the same flags. They
            // differ only in the counter they bump and the status text they set.
            downloadRequest.fileSyncCachedFile.Downloading = false;
            downloadRequest.fileSyncCachedFile.DownloadError = true;
            downloadRequest.fileSyncCachedFile.NeedsCopiedToDirectories = false;
          }
          else
          {
            // if it isn't available, hey, we just download it again later if we ever need it again, just make sure that the Downloading flag is set to false
            downloadRequest.AskServerIfFileIsAvailableStatus = "Not Available";
            await fileSyncStatus.IncrementCounter("NumberOfFilesNotAvailableYet").ConfigureAwait(false);
            downloadRequest.fileSyncCachedFile.Downloading = false;
            downloadRequest.fileSyncCachedFile.DownloadError = true;
            downloadRequest.fileSyncCachedFile.NeedsCopiedToDirectories = false;
          }
          if (trace) _Logger?.LogTrace($"CRFileSyncClient-->DownloadS3File failed to download FileIdentifier={downloadRequest.FileIdentifier},DestinationFilePath={downloadRequest.DestinationFilePath}");
        }

        // Reached on both success and failure, so the caller always receives the updated row
        // unless an exception occurred.
        retval.Add(downloadRequest.fileSyncCachedFile);

      }
      catch
      {
        // Any fields already written to downloadRequest before the exception stay as they were;
        // only the empty list signals the failure.
        _Logger?.LogError($"CRFileSyncClient Error3315-->DownloadS3File failed to download FileIdentifier={downloadRequest.FileIdentifier},DestinationFilePath={downloadRequest.DestinationFilePath}");
      }

      return retval;
    }

    /// <summary>
    /// Has no try block, so exceptions from the file system or server calls propagate to the
    /// caller. Every path through the method except an exception adds the cached-file row to the
    /// result exactly once.
    /// </summary>
    public async Task<List<IBaseRow_FastUpdate3>> UploadFile(CRFileSyncUploadRequest uploadRequest, CRFileSyncRequestTiming requestTiming, FileSyncStatusStruct fileSyncStatus, CancellationTokenSource cancellationTokenSource, FileSyncCache fileSyncCache)
    {
      List<IBaseRow_FastUpdate3> retval = new List<IBaseRow_FastUpdate3>();

      bool updated = false;
      FilePathApp fullPath = uploadRequest.SourceFilePath;
      if (_crio.File.Exists(fullPath) == true)
      {
        Stopwatch shaSW = Stopwatch.StartNew();
        string fileID = uploadRequest.FileIdentifier;
        // An empty identifier means the SHA1 of the file contents is used as the ID. The timing
        // entry is recorded even when the hash is skipped.
        if (fileID == "")
          fileID = _crio.File.SHA1CHecksum(fullPath);
        shaSW.Stop();
        requestTiming.AddGeneralTiming("dataContext.IO.File.SHA1Checksum(SourceFilePath)", shaSW.ElapsedMilliseconds);

        var fileInfo = _crio.File.GetFileInfo(fullPath);      

        Stopwatch sw2 = Stopwatch.StartNew();
        // The server is given the ID and length and either reports that it already has the file or
        // returns an upload path. Its own diagnostic timings are merged into requestTiming after
        // the call.
        var getFileSyncFileUploadPath = await GetFileSyncFileUploadPathRequest.GetFileSyncFileUploadPath(_srServerConnection, fileID, fileInfo.Length, cancellationTokenSource.Token).ConfigureAwait(false);
        sw2.Stop();
        var serverUploadPath = getFileSyncFileUploadPath.Result;
        foreach(var timingData in getFileSyncFileUploadPath.DiagnosticTimingData)
          requestTiming.AddGeneralTiming(timingData.Description, timingData.ElapsedMilliseconds);
        requestTiming.AddGeneralTiming("_FSServer.GetFileSyncFileUploadPath", sw2.ElapsedMilliseconds);

        // Checked before Errors, so a file the server already holds is never sent again. It is
        // cleared from NeedsUploaded without being marked Uploaded.
        if(serverUploadPath.AlreadyExists == true)
        {
          uploadRequest.Status = CRFileSyncUploadRequestStatus.FileAlreadyUploaded;
          await fileSyncStatus.IncrementCounter("NumberOfFilesAlreadyUploaded").ConfigureAwait(false);
          uploadRequest.fileSyncCachedFile.NeedsUploaded = false;
          uploadRequest.fileSyncCachedFile.Uploading = false;
          updated = true;
          retval.Add(uploadRequest.fileSyncCachedFile);
        }
        else if (serverUploadPath.Errors != true)
        {
          // A usable answer needs both a non-empty instance ID and an upload URL; otherwise the
          // request fails with "UploadError 334".
          if((serverUploadPath.FileSyncFileInstanceID != System.Guid.Empty) && (serverUploadPath.FileUploadPath != ""))
          {

            Stopwatch uploadFileSW = new Stopwatch();
            uploadFileSW.Start();
            // Called without await and given the file length explicitly; the returned bool alone
            // decides between the confirm step and FailedToUpload.
            bool fileUploaded = _httpWrapper.UploadFile(serverUploadPath.FileUploadPath, fullPath, fileInfo.Length);
            uploadFileSW.Stop();
            requestTiming.AddGeneralTiming("dataContext.UploadFile(", uploadFileSW.ElapsedMilliseconds);

            if(fileUploaded == true)
            {
              Stopwatch sw4 = Stopwatch.StartNew();
              // The upload counts only after the server records the instance as "Uploaded";
              // without that confirmation the row is not marked Uploaded.
              var storeFileSyncFileInstanceResult = await ConfirmFileSyncUploadsRequest.ConfirmFileSyncUploads(_srServerConnection, serverUploadPath.FileSyncFileInstanceID, "Uploaded").ConfigureAwait(false);
              sw4.Stop();
              requestTiming.AddGeneralTiming("_FSServer.ConfirmFileSyncFileUpload", sw4.ElapsedMilliseconds);

              if (storeFileSyncFileInstanceResult.Success == true)
              {
                uploadRequest.Status = CRFileSyncUploadRequestStatus.Success;
                await fileSyncStatus.IncrementCounter("NumberOfFilesUploaded").ConfigureAwait(false);
                await fileSyncStatus.AddToCounter("TotalBytesUploaded", fileInfo.Length).ConfigureAwait(false);
                var fileSyncCachedFile = uploadRequest.fileSyncCachedFile;
                fileSyncCachedFile.NeedsUploaded = false;
                fileSyncCachedFile.Uploading = false;
                fileSyncCachedFile.Uploaded = true;
                updated = true;
                retval.Add(uploadRequest.fileSyncCachedFile);

                // With MinimizeCaching on, the local copy is dropped only after a confirmed
                // upload.
                if(fileSyncCache.MinimizeCaching)
                  fileSyncCache.RemoveFromDisk(uploadRequest.fileSyncCachedFile);
              }
              else
              {
                // Unlike the other failures, this one leaves NeedsUploaded and Uploading as they
                // were and does not increment NumberOfFilesFailedToUpload.
                uploadRequest.Status = CRFileSyncUploadRequestStatus.FailedToConfirm;
                uploadRequest.fileSyncCachedFile.UploadError = true;
                _Logger?.LogError("CRFileSyncClient UploadS3File --> FailedToConfirm");
                updated = true;
                retval.Add(uploadRequest.fileSyncCachedFile);
              }
            }
            else
            {
              uploadRequest.Status = CRFileSyncUploadRequestStatus.FailedToUpload;
              await fileSyncStatus.IncrementCounter("NumberOfFilesFailedToUpload").ConfigureAwait(false);
              uploadRequest.fileSyncCachedFile.UploadError = true;
              _Logger?.LogError($"CRFileSyncClient UploadS3File --> FailedToUpload - {fullPath}");
              updated = true;
              retval.Add(uploadRequest.fileSyncCachedFile);
            }
          }
          else
          {
            uploadRequest.Status = CRFileSyncUploadRequestStatus.Errors;
            await fileSyncStatus.IncrementCounter("NumberOfFilesFailedToUpload").ConfigureAwait(false);
            uploadRequest.fileSyncCachedFile.UploadError = true;
            _Logger?.LogError($"CRFileSyncClient UploadS3File --> UploadError 334");
            updated = true;
            retval.Add(uploadRequest.fileSyncCachedFile);
          }

        }
        else
        {
          // Reached when the server reports errors and does not say the file already exists.
          uploadRequest.Status = CRFileSyncUploadRequestStatus.Errors;
          await fileSyncStatus.IncrementCounter("NumberOfFilesFailedToUpload").ConfigureAwait(false);
          uploadRequest.fileSyncCachedFile.UploadError = true;
          _Logger?.LogError($"CRFileSyncClient UploadS3File --> UploadError 335");
          updated = true;
          retval.Add(uploadRequest.fileSyncCachedFile);
        }


      }
      else
      {
        // The source file is gone, so the row is switched from uploading to copying from
        // directories. NeedsCopiedFromDirectories is set and the upload and copy flags are
        // cleared.
        uploadRequest.Status = CRFileSyncUploadRequestStatus.FileDoesNotExist;
        await fileSyncStatus.IncrementCounter("NumberOfFilesFailedToUpload").ConfigureAwait(false);
        uploadRequest.fileSyncCachedFile.NeedsCopiedFromDirectories = true;
        uploadRequest.fileSyncCachedFile.NeedsUploaded = false;
        uploadRequest.fileSyncCachedFile.Uploading = false;
        uploadRequest.fileSyncCachedFile.CopyingToDirectories = false;
        uploadRequest.fileSyncCachedFile.CopyFromDirectoriesError = false;
        uploadRequest.fileSyncCachedFile.UploadError = true;
        _Logger?.LogError($"CRFileSyncClient UploadS3File --> UploadError 336 --> {fullPath}");
        updated = true;
        retval.Add(uploadRequest.fileSyncCachedFile);
      }
      return retval;
    }


  }
}
