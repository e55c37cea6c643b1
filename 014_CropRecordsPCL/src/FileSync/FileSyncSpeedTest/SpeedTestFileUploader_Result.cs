/*
 * Holds the tallies of an upload speed test and formats them as a report. The file also defines
 * the request that pairs a local source file with its upload URL.
 */
using System;
using System.Web;

namespace CropRecordsPCL.FileSync.FileSyncSpeedTest
{
    public class SpeedTestFileUploader_Result
    {
        public long TotalBytesUploaded { get; set; }
        public long NumberOfSuccessFullUploads { get; set; }
        public long NumberOfFailedUploads { get; set; }
        public long ElapsedMilliseconds { get; set; }
        public string SpeedTestDescription { get; set; } = "";

        public string GetResults()
        {
            // For example, five uploads of 5 MB (26214400 bytes) in 10000 ms give 25 / 10 = 2.5
            // MB/s and 20 Mbps. 0 ms yields Infinity, or NaN when no bytes were uploaded.
            double megaBytesPerSecond = ((Convert.ToDouble(TotalBytesUploaded) / 1048576) / (Convert.ToDouble(ElapsedMilliseconds) / 1000d));
            double bits = megaBytesPerSecond * 8;
            return SpeedTestDescription + Environment.NewLine + $"Uploaded {NumberOfSuccessFullUploads}, {TotalBytesUploaded} bytes in {ElapsedMilliseconds} ms {NumberOfFailedUploads} Failed, {megaBytesPerSecond.ToString("0.##")} MB/s, {bits.ToString("0.##")} Mbps  ";
        }
    }

    public class SpeedTestFileUploader_UploadFileRequest
    {
        /// <summary>
        /// A local file path; the uploaders delete this file once they have tried to upload it.
        /// </summary>
        public string SourcePath { get; set; } = "";
        public string DestinationURL { get; set; } = "";
    }

}
