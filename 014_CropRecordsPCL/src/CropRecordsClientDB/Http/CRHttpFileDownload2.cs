/*
 * Runs a POST download on a separate thread and returns a status object at once, before the
 * download finishes. The caller watches that object's fields and change event as it moves from
 * Downloading to Processing, Done or Errors. On success the response body is written to the
 * destination file, its size is recorded, and an optional processor is run on the same worker
 * thread. Each instance reuses one status object for every call.
 */
using CropRecordsPCL.FileDownloads;

namespace CropRecordsClientDB.Http
{
    public class CRHttpFileDownload2
    {
        /// <summary>
        /// One status per downloader: a second StartDownload on the same instance rewrites the
        /// object handed back by the first call.
        /// </summary>
        CRFileDownloadStatus crFileDownloadStatus = new CRFileDownloadStatus();

        public CRFileDownloadStatus StartDownload<TRequestType>(string requestUri, string destinationFileName, CRFileDownloadProcessor processor, TRequestType request, string token = null)
        {
            crFileDownloadStatus.DestinationFileName = destinationFileName;
            crFileDownloadStatus.StartTimeStamp = DateTime.UtcNow;
            crFileDownloadStatus.Processor = processor;
            // Set before the thread starts, so the caller sees Downloading as soon as the method
            // returns.
            crFileDownloadStatus.Status = CRFileDownloadStatusEnum.Downloading;

            // The thread runs the async lambda only up to its first await; the rest continues on
            // thread-pool threads, and every failure is caught inside and reported through the
            // status.
            Thread myThread = new Thread(async () =>
            {
                try
                {
                    using (HttpClient httpClient = new HttpClient())
                    {
                        var jsonContent = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(Newtonsoft.Json.JsonConvert.SerializeObject(request)), System.Text.Encoding.UTF8, "application/json");

                        using (var httpRequest = new HttpRequestMessage(HttpMethod.Post, requestUri))
                        {
                            // The Bearer header is added only when a token is given.
                            if (token != null)
                            {
                                httpRequest.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
                            }

                            // When the 240-second limit is reached, the failure surfaces as the
                            // TaskCanceledException handled below.
                            httpClient.Timeout = TimeSpan.FromSeconds(240);
                            httpRequest.Content = jsonContent;

                            // With the default completion option, SendAsync returns only after the
                            // whole response body has been buffered.
                            var httpResponse = await httpClient.SendAsync(httpRequest).ConfigureAwait(false);
                            
                            if (httpResponse.IsSuccessStatusCode)
                            {
                                // FileMode.Create overwrites any existing file, and FileShare.None
                                // blocks other opens while it is being written.
                                using (var fileStream = new FileStream(destinationFileName, FileMode.Create, FileAccess.Write, FileShare.None))
                                {
                                    await httpResponse.Content.CopyToAsync(fileStream);
                                    Console.WriteLine($"File downloaded to: {destinationFileName}");
                                    await fileStream.FlushAsync();
                                    fileStream.Close();
                                }

                                // The size is read back from disk after the stream is closed, so
                                // it is the length actually written.
                                var downloadedFileInfo = new FileInfo(destinationFileName);
                                crFileDownloadStatus.BytesDownloaded = downloadedFileInfo.Length;

                                // With a processor, the status becomes Processing and Process runs
                                // synchronously; this method sets no later status after Process
                                // returns.
                                if (crFileDownloadStatus.Processor != null)
                                {
                                    crFileDownloadStatus.Status = CRFileDownloadStatusEnum.Processing;
                                    crFileDownloadStatus.Processor.Process(crFileDownloadStatus);
                                }
                                else
                                {
                                    crFileDownloadStatus.Status = CRFileDownloadStatusEnum.Done;
                                }

                                // Raised once, after either the processor returns or the status is
                                // set to Done.
                                crFileDownloadStatus.RaiseChangedEvent();
                            }
                            else
                            {
                                crFileDownloadStatus.Status = CRFileDownloadStatusEnum.Errors;
                                crFileDownloadStatus.RaiseChangedEvent();
                            }
                        }
                    }
                }
                catch (TaskCanceledException)
                {
                    // A timeout is handled like any other failure: the status becomes Errors and
                    // the change event fires.
                    Console.WriteLine("The request has timed out.");
                    crFileDownloadStatus.Status = CRFileDownloadStatusEnum.Errors;
                    crFileDownloadStatus.RaiseChangedEvent();
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"The download failed: {ex.Message}");
                    crFileDownloadStatus.Status = CRFileDownloadStatusEnum.Errors;
                    crFileDownloadStatus.RaiseChangedEvent();
                }
            });

            myThread.Start();

            return crFileDownloadStatus;
        }
    }
}
