/*
 * Runs a combined network speed test and returns one text report: all download tests first, then
 * all upload tests. The download phase fetches 20 server-supplied paths once and runs a sequential
 * and then a parallel downloader over them with checksums on. The upload phase requests 10 fresh
 * upload URLs for each uploader and creates a 5 MB random temp file per URL before uploading. Both
 * downloaders share one CredentialsManager built in the constructor from the same connection and
 * S3 client.
 */
using CropRecordsPCL.S3;
using CropRecordsPCL.ServerConnection;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
namespace CropRecordsPCL.FileSync.FileSyncSpeedTest
{
    public class FileSyncSpeedTester
    {
        private readonly MELLAREXServerConnection _serverConnection;
        private readonly ICRS3 _crS3;
        private readonly CredentialsManager credentialsManager;
        private readonly Models.CRHttpWrapper _httpWrapper;

        public FileSyncSpeedTester(Models.IClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection, ICRS3 crS3, Models.CRHttpWrapper httpWrapper)
        {
            this._serverConnection = serverConnection;
            this._crS3 = crS3;
            _httpWrapper = httpWrapper;
            // Built once and passed to each downloader, which asks it for file cache read
            // credentials at the start of its run.
            credentialsManager = new CredentialsManager(serverConnection, crS3);
        }
        public async Task<FileSyncSpeedTesterResult> RunSpeedTest()
        {

            FileSyncSpeedTesterResult retval = new FileSyncSpeedTesterResult();
            // If fetching download paths fails, this section becomes just "errors", and the upload
            // tests still run afterwards.
            retval.ResultText += await TestDownloads().ConfigureAwait(false);

            retval.ResultText += Environment.NewLine;
            retval.ResultText += await TestUploads().ConfigureAwait(false);

            return retval;
        }

        private async Task<string> TestDownloads()
        {
            string retval = "";
            //download files
            GetFileSyncSpeedTestDownloadPathsResultDTO dlresult = await GetFileSyncSpeedTestDownloadPathsRequest.GetFileSyncSpeedTestDownloadPaths(_serverConnection, 20).ConfigureAwait(false);
            // On a server error no downloader runs at all.
            if (dlresult.Errors)
            {
                return "errors";
            }

            var downloadPaths = dlresult.DownloadPaths;


            // The simple downloader runs before the parallel one, and both receive the same path
            // list. Each report is followed by a blank line.
            List<ISpeedTestFileDownloader> speedTestsToRun = new List<ISpeedTestFileDownloader>();
            speedTestsToRun.Add(new SpeedTestFileDownloader_Simple(_crS3));
            speedTestsToRun.Add(new SpeedTestFileDownloader_Parallel(CancellationToken.None, _crS3));
            foreach (var speedTestToRun in speedTestsToRun)
            {
                var downloadspeedtestresult = await speedTestToRun.RunSpeedTest(credentialsManager, downloadPaths, true).ConfigureAwait(false);
                retval += downloadspeedtestresult.GetResults();
                retval += Environment.NewLine;
                retval += Environment.NewLine;
            }
            return retval;
        }

        private async Task<string> TestUploads()
        {
            string retval = "";

            List<ISpeedTestFileUploader> speedTestsToRun = new List<ISpeedTestFileUploader>();
            speedTestsToRun.Add(new SpeedTestFileUploader_Simple());
            speedTestsToRun.Add(new SpeedTestFileUploader_Parallel(CancellationToken.None));
            foreach (var speedTestToRun in speedTestsToRun)
            {
                // Fresh paths and files are requested for each uploader because both uploaders
                // delete their source files once they have tried them.
                var results = await GetFileSyncSpeedTestUploadPathsRequest.GetFileSyncSpeedTestUploadPaths(_serverConnection, 10).ConfigureAwait(false);

                // Returning here discards any text already built in retval. For example, if the
                // second uploader's path request fails, the first uploader's report is lost and
                // only the error string is returned.
                if (results == null)
                    return "TestUploads Communication Error";

                if (results.Errors == true)
                    return "TestUploads Error";

                var uploadPaths = results.UploadPaths;

                List<SpeedTestFileUploader_UploadFileRequest> uploadRequests = CreateFilesToUpload(uploadPaths);

                var uploadSpeedTestResult = await speedTestToRun.RunSpeedTest(_httpWrapper, uploadRequests).ConfigureAwait(false);
                retval += uploadSpeedTestResult.GetResults();
                retval += Environment.NewLine;
                retval += Environment.NewLine;
            }
            return retval;

        }

        /// <summary>
        /// Makes one random temp file per upload URL. If creation fails or throws, that URL is
        /// skipped, so the returned list can be shorter than uploadPaths.
        /// </summary>
        private List<SpeedTestFileUploader_UploadFileRequest> CreateFilesToUpload(List<string> uploadPaths)
        {

            var uploadRequests = new List<SpeedTestFileUploader_UploadFileRequest>();
            foreach (var uploadPath in uploadPaths)
            {
                string tempFilePath = Path.GetTempFileName();
                try
                {
                    //create random data files for upload
                    if (Helper.Files.CreateRandomFileOfSizeMB(5, tempFilePath))
                    {
                        uploadRequests.Add(new SpeedTestFileUploader_UploadFileRequest { SourcePath = tempFilePath, DestinationURL = uploadPath });
                    }
                }
                catch (Exception e)
                {

                }
            }
            return uploadRequests;
        }

    }

    /// <summary>
    /// Holds the accumulated report text; it starts empty so the += appends never act on null.
    /// </summary>
    public class FileSyncSpeedTesterResult
    {
        public string ResultText { get; set; } = "";
    }
}
