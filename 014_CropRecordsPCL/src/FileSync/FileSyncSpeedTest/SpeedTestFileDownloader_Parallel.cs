/*
 * Downloads a list of S3 objects with up to ten concurrent downloads, using a Dataflow buffer
 * block linked to an action block, and tallies successes, failures, bytes and elapsed time.
 * RunSpeedTest must set the credentials, checksum flag and result object before posting any paths,
 * because the action block reads those fields. Completing the buffer propagates to the action
 * block, so after one run both blocks are finished; a second call would post nothing and return
 * zero counts. The file also defines the download result and its report formatting.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Threading.Tasks.Dataflow;
using System.Web;
using CropRecordsPCL.Models;
using CropRecordsPCL.S3;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.FileSync.FileSyncSpeedTest
{
    public class SpeedTestFileDownloader_Parallel : ISpeedTestFileDownloader
    {
        /// <summary>
        /// Holds up to 100 queued paths; once it is full, SendAsync waits for room instead of
        /// rejecting the path.
        /// </summary>
        readonly BufferBlock<DownloadPathAndCheckSum> downloadpathsBufferBlock;
        readonly ActionBlock<DownloadPathAndCheckSum> downloadFileActionBlock;
        ICRSessionCredentials fileCacheReadCredentials;
        SpeedTestFileDownloader_Result retval;
        bool computeCheckSums;

        public SpeedTestFileDownloader_Parallel(CancellationToken cancellationToken, ICRS3 crS3)
        {

            downloadpathsBufferBlock = new BufferBlock<DownloadPathAndCheckSum>(new DataflowBlockOptions
            {
                CancellationToken = cancellationToken,
                BoundedCapacity = 100
            });


            // The object key is the credentials' folder name joined to the path with "/"; for
            // example, folder "abc" and path "x/y.bin" give "abc/x/y.bin". An empty checksum is
            // passed when checksums are off.
            this.downloadFileActionBlock = new ActionBlock<DownloadPathAndCheckSum>(async downloadFilePath =>
           {
               string objectname = fileCacheReadCredentials.S3FolderName + "/" + downloadFilePath.downloadPath;
               string tempFilePath = Path.GetTempFileName();
               try
               {
                   string checksum = computeCheckSums ? downloadFilePath.sha1checksum : "";
                   var couldDownload = await crS3.DownloadFileREST(fileCacheReadCredentials, objectname, new FilePathApp(tempFilePath), checksum).ConfigureAwait(false);

                   if (couldDownload)
                   {
                       retval.NumberOfSuccessFullDownloads++;

                       var fi = new FileInfo(tempFilePath);
                       // Bytes are counted only if the temp file still exists, and the file is
                       // deleted after it is measured.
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
               catch (Exception ex)
               {

                   // Rethrowing faults the action block, so the awaited Completion in RunSpeedTest
                   // throws and no result is returned.
                   throw;
               }



           }, new ExecutionDataflowBlockOptions
           {
               MaxDegreeOfParallelism = 10,
               BoundedCapacity = 10,
               CancellationToken = cancellationToken

           });

            // PropagateCompletion makes the action block complete once the buffer is completed and
            // drained.
            downloadpathsBufferBlock.LinkTo(downloadFileActionBlock, new DataflowLinkOptions { PropagateCompletion = true });

        }

        public async Task<SpeedTestFileDownloader_Result> RunSpeedTest(CredentialsManager credentialsManager, List<DownloadPathAndCheckSum> downloadPaths, bool computeCheckSums)
        {

            // Timing starts before the credential fetch, so that fetch is included in the elapsed
            // milliseconds.
            Stopwatch s = Stopwatch.StartNew();
            retval = new SpeedTestFileDownloader_Result();
            retval.SpeedTestDescription = "Parallel download speed Test";

            fileCacheReadCredentials = await credentialsManager.GetFileCacheReadCredentials(CancellationToken.None);
            this.computeCheckSums = computeCheckSums;

            foreach (var downloadPath in downloadPaths)
            {
                // The result of SendAsync is ignored; a path the buffer declines, for example
                // after cancellation, is neither counted nor reported.
                _ = await downloadpathsBufferBlock.SendAsync(downloadPath).ConfigureAwait(false);
            }
            downloadpathsBufferBlock.Complete();

            // Waits until every queued download has finished, or throws if any download faulted
            // the block.
            await downloadFileActionBlock.Completion;

            s.Stop();
            retval.ElapsedMilliseconds = s.ElapsedMilliseconds;


            return retval;
        }
    }

    public class SpeedTestFileDownloader_Result
    {
        public long TotalBytesDownloaded { get; set; }
        public long NumberOfSuccessFullDownloads { get; set; }
        public long NumberOfFailedDownloads { get; set; }
        public long ElapsedMilliseconds { get; set; }
        public string SpeedTestDescription { get; set; } = "";

        public string GetResults()
        {
            // Megabytes use 1048576 bytes. For example, 10485760 bytes in 2000 ms gives 10 / 2 = 5
            // MB/s and 40 Mbps. With 0 ms the division yields Infinity, or NaN if no bytes were
            // downloaded either.
            double megaBytesPerSecond = ((Convert.ToDouble(TotalBytesDownloaded) / 1048576) / (Convert.ToDouble(ElapsedMilliseconds) / 1000d));
            double bits = megaBytesPerSecond * 8;
            return SpeedTestDescription + Environment.NewLine + $"Downloaded {NumberOfSuccessFullDownloads}, {TotalBytesDownloaded} bytes in {ElapsedMilliseconds} ms {NumberOfFailedDownloads} Failed, {megaBytesPerSecond.ToString("0.##")} MB/s, {bits.ToString("0.##")} Mbps  ";
        }
    }
}
