/*
 * Downloads a URL to a local file in the background and reports progress through one shared
 * CRFileDownloadStatus object. StartDownload fills in the status, starts the transfer and returns
 * that same object at once; the WebClient event handlers then update its byte count and final
 * state and call RaiseChangedEvent so observers can react.
 */
using CropRecordsPCL.FileDownloads;
using System.Net;

namespace CropRecordsClientDB.Http
{
    public class CRHttpFileDownload
    {
        /// <summary>
        /// There is one status object per instance, so a second StartDownload call on the same
        /// instance overwrites the fields of the first.
        /// </summary>
        private CRFileDownloadStatus crFileDownloadStatus = new CRFileDownloadStatus();

        public CRFileDownloadStatus StartDownload(string requestURI, string destinationFileName, CRFileDownloadProcessor processor)
        {
            crFileDownloadStatus.DestinationFileName = destinationFileName;
            crFileDownloadStatus.StartTimeStamp = DateTime.UtcNow;
            crFileDownloadStatus.Processor = processor;
            crFileDownloadStatus.Status = CRFileDownloadStatusEnum.Downloading;

            Thread t = new Thread(() =>
            {
                try
                {
                    WebClient webClient = new WebClient();
                    webClient.DownloadProgressChanged += client_DownloadProgressChanged;
                    webClient.DownloadFileCompleted += client_DownloadFileCompleted;
                    // DownloadFileAsync returns once the transfer is started, so the thread ends
                    // quickly and the event handlers report the outcome later.
                    webClient.DownloadFileAsync(new Uri(requestURI), destinationFileName);
                }
                catch (Exception)
                {
                    throw;
                }
            });

            t.Start();

            // The caller gets the status back before any bytes arrive, with Status already set to
            // Downloading.
            return crFileDownloadStatus;
        }

        private void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Only moves the stored count forward, so an event with a smaller count never lowers
            // it.
            if(e.BytesReceived > crFileDownloadStatus.BytesDownloaded)
            {
                crFileDownloadStatus.BytesDownloaded = e.BytesReceived;
            }

            crFileDownloadStatus.RaiseChangedEvent();
        }

        private void client_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // A download that finished with an error is marked Errors, so it never goes down the
            // processor or Completed path.
            if(e.Cancelled)
            {
                // Download Cancelled
                crFileDownloadStatus.Status = CRFileDownloadStatusEnum.Stopped;
            }
            else if(e.Error != null)
            {
                crFileDownloadStatus.Status = CRFileDownloadStatusEnum.Errors;
            }
            else
            {
                if(crFileDownloadStatus.Processor != null)
                {
                    // Status stays Processing while the processor runs; nothing here changes it
                    // after Process returns, so any later state is left to the processor.
                    crFileDownloadStatus.Status = CRFileDownloadStatusEnum.Processing;
                    crFileDownloadStatus.Processor.Process(crFileDownloadStatus);
                }
                else
                {
                    // Success
                    // Download Completed successfully
                    crFileDownloadStatus.Status = CRFileDownloadStatusEnum.Done;
                }


            }

            crFileDownloadStatus.RaiseChangedEvent();
        }
    }
}
