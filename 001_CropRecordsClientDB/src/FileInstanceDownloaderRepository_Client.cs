/*
 * Produces a local copy of a file reference's content for callers that expect an asynchronous
 * download; the copy runs synchronously and its path is wrapped in an already completed task.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using CropRecordsPCL.Models;
using System.Threading;


namespace CropRecordsClientDB
{
    [CropRecordsPCL.SRDISingletonAsInterfaces()]
    public class FileInstanceDownloaderRepository_Client : IFileInstanceDownloaderRepository
    {
        public Task<string> DownloadToFolder(IFileReferenceProperties target, string folder, bool useForwardSlashes = true, CancellationToken? cancellationToken = null)
        {
            string downloadedFilePath = String.Empty;

            // Download the file
            IFileReference fileref = target as IFileReference;
            // When target is not an IFileReference, no copy is made and the result stays an empty
            // string.
            if (fileref != null)
            {
                downloadedFilePath = fileref.CopyToTemporaryFile(folder);

            }

            // just swap all backslashes with forwardslashes
            if (useForwardSlashes == true)
            {
                // An empty result stays empty after the replacement.
                downloadedFilePath = downloadedFilePath.Replace("\\", "/");
            }

            return Task.FromResult(downloadedFilePath);
        }
    }
}
