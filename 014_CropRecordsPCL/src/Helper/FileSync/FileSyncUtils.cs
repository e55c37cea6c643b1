/*
 * Fetches files held in server-side file sync. For a field and file name, it asks the repository
 * for a checksum record and downloads the file from that record's URI into a temp folder named
 * after the local date. For report images, it takes parallel lists of image paths and buckets,
 * gets a download URL for each pair, downloads the bytes and writes a resized JPEG into a
 * directory the caller supplies. The server connection, repository and HTTP wrapper all come in
 * through the constructor and are kept for the object's lifetime.
 */
using CropRecordsClientDB.Http;
using CropRecordsPCL.Helper.SkiaSharp;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.ServerConnection.FileSync.FileSync_GetCheckSumFromFieldAndFilename;
using CropRecordsPCL.ServerConnection.ElnoRex;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Helper.FileSync
{
    [SRDISingleton]
    public class FileSyncUtils
    {
        private readonly MELLAREXServerConnection _serverConnection;
        private readonly IElnoRexServerRequestRepository _elnoRexServerRequestRepository;
        private readonly CRHttpWrapper _httpWrapper;

        public FileSyncUtils(MELLAREXServerConnection serverConnection, IElnoRexServerRequestRepository elnoRexServerRequestRepository, CRHttpWrapper httpWrapper)
        {
            this._serverConnection = serverConnection;
            this._elnoRexServerRequestRepository = elnoRexServerRequestRepository;
            this._httpWrapper = httpWrapper;
        }

        private async Task<string> GetFileSyncFileDownloadPathFromChecksumAndFileSize(string checksum, long fileSize, CancellationToken cancellationToken)
        {
            var dtoAttributes = await GetFileSyncFileDownloadPathRequest.GetFileSyncFileDownloadPath(_serverConnection, checksum, fileSize, cancellationToken);
            return dtoAttributes.FileDownloadPath;
        }

        public async Task<GetCheckSumFromFieldAndFilenameResultDTO> GetFileSyncChecksum(string fileName, Guid fieldId)
        {
            return await _elnoRexServerRequestRepository.GetFileSyncShaFromFieldAndFilename(fieldId, fileName);
        }

        /// <summary>
        /// With imgIdOverride left at Guid.Empty, a new GUID prefixes the local file name; for
        /// example, "map.pdf" becomes "{guid}_map.pdf" inside today's temp folder.
        /// </summary>
        public async Task<string> DownloadFromFileSyncByFileNameAndFieldId(string fileName, Guid fieldId, Guid imgIdOverride = default)
        {
            string tempDirectory = GetTempDirectoryForPdf();
            GetCheckSumFromFieldAndFilenameResultDTO sumDto = await GetFileSyncChecksum(fileName, fieldId).ConfigureAwait(false);

            Guid imgId = Guid.NewGuid();
            if(imgIdOverride != Guid.Empty)
                imgId = imgIdOverride;

            // The download location comes from the checksum record the server returned for this
            // field and file name.
            string filePathToDownload = sumDto.DownloadUri;
            string imageFileName = $"{imgId}_{fileName}";
            string imagePath = Path.Combine(tempDirectory, imageFileName);

            var dlSuccess = await HttpUtils.DownloadFromUriAsync(filePathToDownload, imagePath).ConfigureAwait(false);

            // Any download result other than true returns an empty string instead of a path.
            return dlSuccess is true ? imagePath : string.Empty;
                  
        }

        /// <summary>
        /// Builds the path from the temp path plus CropRecords, TemporaryFiles and the local date
        /// as yyyyMMdd, so each day's files share one folder.
        /// </summary>
        private static string GetTempDirectoryForPdf()
        {
            // Get the temp directory for the user
            string tempDirectory = Path.GetTempPath();

            // Create a path for today's date in yyyyMMdd format
            string todayFolder = DateTime.Now.ToString("yyyyMMdd");

            // Combine the temp directory with "CropRecords/TemporaryFiles/" and today's date folder
            string directoryPath = Path.Combine(tempDirectory, "CropRecords", "TemporaryFiles", todayFolder);
            
            // Check if the directory already exists
            if (!Directory.Exists(directoryPath))
            {
                // CreateDirectory also creates any missing parent folders along the path.
                Directory.CreateDirectory(Path.Combine(directoryPath));
            }
            // Return the created directory path
            return directoryPath;
        }

        /// <summary>
        /// Output entries line up by index with selectedImagePaths, and selectedImageBuckets must
        /// have at least as many entries as there are paths.
        /// </summary>
        public async Task<List<string>> GetZoneImagePaths(
            IReadOnlyList<string> selectedImagePaths,
            IReadOnlyList<string> selectedImageBuckets,
            string tempDirectory,
            float dpi,
            float targetWidthMm)
        {
            List<string> zoneImagePaths = [];

            for (int i = 0; i < selectedImagePaths.Count; i++)
            {
                // A blank path adds an empty entry rather than being skipped, so later images keep
                // their positions.
                if (string.IsNullOrWhiteSpace(selectedImagePaths[i]))
                {
                    zoneImagePaths.Add(string.Empty);
                    continue;
                }

                var downloadUrlResult = await _elnoRexServerRequestRepository.SyncGetFileDownloadUrl(
                    selectedImageBuckets[i], selectedImagePaths[i]);

                // A new GUID file name for each image keeps files from separate calls in the same
                // directory apart.
                string newZoneImagepath = Path.Combine(tempDirectory, Guid.NewGuid() + ".jpg");

                // Download the image and resize it to the target width
                var fileByteArray = await _httpWrapper.DownloadFileAsByteArray(downloadUrlResult.Result.FileDownloadURL!);
                // Resizes the downloaded bytes to targetWidthMm at the given dpi and writes the
                // result to newZoneImagepath.
                SKResizeHelper.ResizeImageToTargetMeasurement(
                    fileByteArray,
                    targetWidthMm,
                    dpi,
                    newZoneImagepath,
                    80);
                     
                zoneImagePaths.Add(newZoneImagepath);
            }

            return zoneImagePaths;
        }


    }
}
