/*
 * Downloads each path one after another, using the same S3 call, key building, checksum choice and
 * tally rules as the parallel downloader. The stopwatch covers the credential fetch and the whole
 * loop. Each download goes to its own temp file, which is measured and then deleted on success.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL.Models;
using CropRecordsPCL.S3;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.FileSync.FileSyncSpeedTest
{
    public class SpeedTestFileDownloader_Simple : ISpeedTestFileDownloader
    {
        /// <summary>
        /// The S3 client used for every download in the run.
        /// </summary>
        ICRS3 cgl;
        public SpeedTestFileDownloader_Simple(ICRS3 crS3)
        {
            cgl = crS3;
        }

        public async Task<SpeedTestFileDownloader_Result> RunSpeedTest(CredentialsManager credentialsManager, List<DownloadPathAndCheckSum> downloadPaths, bool computeCheckSums)
        {
            Stopwatch s = Stopwatch.StartNew();
            SpeedTestFileDownloader_Result retval = new SpeedTestFileDownloader_Result();
            retval.SpeedTestDescription = "Simple sequential download speed Test";

            var fileCacheReadCredentials = await credentialsManager.GetFileCacheReadCredentials(CancellationToken.None);

            foreach (var downloadPath in downloadPaths)
            {
                string objectname = fileCacheReadCredentials.S3FolderName + "/" + downloadPath.downloadPath;
                string tempFilePath = Path.GetTempFileName();
                string checksum = computeCheckSums ? downloadPath.sha1checksum : "";
                // An exception here is not caught, so it ends the loop and propagates, and the
                // counts gathered so far are lost.
                var couldDownload = await cgl.DownloadFileREST(fileCacheReadCredentials, objectname, new FilePathApp(tempFilePath), checksum).ConfigureAwait(false);
                if (couldDownload)
                {
                    retval.NumberOfSuccessFullDownloads++;

                    var fi = new FileInfo(tempFilePath);
                    // Bytes are counted only when the temp file exists after a successful
                    // download; a failed download adds nothing.
                    if (fi.Exists)
                    {
                        retval.TotalBytesDownloaded += fi.Length;
                        File.Delete(tempFilePath);
                    }
                }
                else
                {
                    retval.NumberOfFailedDownloads++;
                }
            }

            s.Stop();
            retval.ElapsedMilliseconds = s.ElapsedMilliseconds;


            return retval;
        }
    }
}
