/*
 * Starts a file upload on a background thread and reports its progress through one
 * CRFileUploadStatus object, which StartUpload returns at once. StartUpload stamps the source file
 * name and start time. The thread then hands the file to WebClient.UploadFileAsync. That client's
 * progress and completion events update the same status object and raise its changed event. The
 * caller gets the object before the upload has necessarily begun, so it should follow the changed
 * event rather than read the object once.
 */
using System;
using System.Net;
using System.Threading;
using ICSharpCode.SharpZipLib.BZip2;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Zip;

namespace CropRecordsPCL.Models
{
    public class CRHttpFileUpload
    {
        public CRFileUploadStatus StartUpload(string requestURI, string method, string sourceFileName)
        {
            crFileUploadStatus.SourceFileName = sourceFileName;
            crFileUploadStatus.StartTimeStamp = DateTime.UtcNow;
            Thread thrd = new Thread(() =>
                {
                    // Only exceptions thrown while setting up the upload, such as a malformed URI,
                    // reach this catch. Failures during the transfer arrive later through the
                    // completion handler.
                    try
                    {
                        WebClient webClient = new WebClient();
                        webClient.UploadProgressChanged += new UploadProgressChangedEventHandler(client_UploadProgressChanged);
                        webClient.UploadFileCompleted += new UploadFileCompletedEventHandler(client_UploadFileCompleted);
                        webClient.UploadFileAsync(new Uri(requestURI), method, sourceFileName);
                    }
                    catch (Exception)
                    {
                        crFileUploadStatus.Errors = true;
                        crFileUploadStatus.RaiseChangedEvent();
                    }
                    return;
                });
            thrd.Start();
            return crFileUploadStatus;
        }


        private void client_UploadProgressChanged(object sender, UploadProgressChangedEventArgs e)
        {
            crFileUploadStatus.BytesUploaded = e.BytesSent;
            crFileUploadStatus.BytesToUpload = e.TotalBytesToSend;
            crFileUploadStatus.RaiseChangedEvent();
        }

        private void client_UploadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // Cancellation and a failed upload, which reports through e.Error, are flagged as
            // errors; only a clean finish is marked Complete.
            if (e.Cancelled || e.Error != null)
            {
                crFileUploadStatus.Errors = true;
            }
            else
            {
                crFileUploadStatus.Complete = true;
            }
            crFileUploadStatus.RaiseChangedEvent();
        }
        private CRFileUploadStatus crFileUploadStatus = new CRFileUploadStatus();
    }

}
