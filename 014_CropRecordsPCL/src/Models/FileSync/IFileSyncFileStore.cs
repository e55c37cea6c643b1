/*
 * Storage back end for file transfers. It takes a CredentialsManager through Configure.
 * DownloadFile and UploadFile each return a list of fast-update rows, and both take a status
 * struct and a CancellationTokenSource. The upload also takes request timing and a FileSyncCache.
 */
using NLog;
using System.Collections.Generic;
using CropRecordsPCL.FileSync;
using System.Threading;
using System.Threading.Tasks;
using ValueOf;
using OneOf;
using Microsoft.VisualBasic.FileIO;

namespace CropRecordsPCL.Models.FileSync
{
    public interface IFileSyncFileStore
    {
        void Configure(CredentialsManager credentialsManager);

        /// <summary>
        /// Downloads the file from storage to the directory specified
        /// </summary>
        Task<List<IBaseRow_FastUpdate3>> DownloadFile(CRFileSyncDownloadRequest downloadRequest, bool trace, FileSyncStatusStruct fileSyncStatus, CancellationTokenSource cancellationTokenSource);

        /// <summary>
        /// Uploads the file to storage.
        /// </summary>
        Task<List<IBaseRow_FastUpdate3>> UploadFile(CRFileSyncUploadRequest uploadRequest, CRFileSyncRequestTiming requestTiming, FileSyncStatusStruct fileSyncStatus, CancellationTokenSource cancellationTokenSource, FileSyncCache fileSyncCache);
    }
}
