/*
 * Uploads files through the HTTP wrapper with up to ten concurrent uploads, using a buffer block
 * linked to an action block. It counts successes, failures and bytes, and deletes each source file
 * afterwards whatever the outcome. RunSpeedTest stores the wrapper and a fresh result in fields
 * before posting requests, because the action block reads both. Completing the buffer propagates
 * to the action block, so an instance handles a single run.
 */
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Threading.Tasks.Dataflow;
using System.Web;

namespace CropRecordsPCL.FileSync.FileSyncSpeedTest
{
    public class SpeedTestFileUploader_Parallel : ISpeedTestFileUploader
    {
        readonly BufferBlock<SpeedTestFileUploader_UploadFileRequest> uploadFileRequestsBufferBlock;
        readonly ActionBlock<SpeedTestFileUploader_UploadFileRequest> uploadFileRequestsActionBlock;
        SpeedTestFileUploader_Result retval;
        Models.CRHttpWrapper _crHttpWrapper;
        public SpeedTestFileUploader_Parallel(CancellationToken cancellationToken)
        {

            uploadFileRequestsBufferBlock = new BufferBlock<SpeedTestFileUploader_UploadFileRequest>(new DataflowBlockOptions
            {
                CancellationToken = cancellationToken,
                BoundedCapacity = 100
            });


            // UploadFile is called synchronously, so each of the ten workers holds its thread
            // until its upload returns.
            this.uploadFileRequestsActionBlock = new ActionBlock<SpeedTestFileUploader_UploadFileRequest>(async uploadRequest =>
            {
                try
                {
                    FileInfo fi = new FileInfo(uploadRequest.SourcePath);
                    // A missing source file is skipped and counted as neither a success nor a
                    // failure.
                    if (fi.Exists)
                    {
                        if (_crHttpWrapper.UploadFile(uploadRequest.DestinationURL, new FilePathApp(uploadRequest.SourcePath), fi.Length))
                        {
                            retval.NumberOfSuccessFullUploads++;
                            retval.TotalBytesUploaded += fi.Length;
                        }
                        else
                        {
                            retval.NumberOfFailedUploads++;
                        }
                    }

                }
                catch
                {
                    // Any exception counts as a failed upload and is swallowed, so one bad upload
                    // does not fault the block or stop the others.
                    retval.NumberOfFailedUploads++;
                }
                finally
                {
                    // The finally block removes the source file after success, failure or
                    // exception alike.
                    if (File.Exists(uploadRequest.SourcePath))
                    {
                        File.Delete(uploadRequest.SourcePath);
                    }
                }

            }, new ExecutionDataflowBlockOptions
            {
                MaxDegreeOfParallelism = 10,
                BoundedCapacity = 10,
                CancellationToken = cancellationToken

            });

            uploadFileRequestsBufferBlock.LinkTo(uploadFileRequestsActionBlock, new DataflowLinkOptions { PropagateCompletion = true });

        }

        public async Task<SpeedTestFileUploader_Result> RunSpeedTest(Models.CRHttpWrapper crHttpWrapper, List<SpeedTestFileUploader_UploadFileRequest> uploadRequests)
        {
            _crHttpWrapper = crHttpWrapper;

            Stopwatch s = Stopwatch.StartNew();
            retval = new SpeedTestFileUploader_Result();
            retval.SpeedTestDescription = "Parallel upload speed Test";

            foreach (var uploadRequest in uploadRequests)
            {
                _ = await uploadFileRequestsBufferBlock.SendAsync(uploadRequest).ConfigureAwait(false);
            }
            // No further requests are accepted after this point; completion then flows through to
            // the action block.
            uploadFileRequestsBufferBlock.Complete();

            // Returns once every upload attempt has finished and its file has been handled.
            await uploadFileRequestsActionBlock.Completion;

            s.Stop();
            retval.ElapsedMilliseconds = s.ElapsedMilliseconds;


            return retval;
        }
    }
}
