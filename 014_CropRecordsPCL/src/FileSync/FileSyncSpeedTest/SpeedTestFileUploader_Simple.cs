/*
 * Uploads each request one after another through the HTTP wrapper, counting successes, failures
 * and bytes, and deletes each source file after its attempt. The stopwatch spans the whole loop,
 * including the deletions.
 */
using BitMiracle.LibTiff.Classic;
using CropRecordsPCL.Models;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Web;

namespace CropRecordsPCL.FileSync.FileSyncSpeedTest
{
    public class SpeedTestFileUploader_Simple : ISpeedTestFileUploader
    {
        public async Task<SpeedTestFileUploader_Result> RunSpeedTest( CRHttpWrapper crHttpWrapper, List<SpeedTestFileUploader_UploadFileRequest> uploadRequests)
        {
            Stopwatch s = Stopwatch.StartNew();
            SpeedTestFileUploader_Result retval = new SpeedTestFileUploader_Result();
            retval.SpeedTestDescription = "Simple sequential upload speed Test";

            foreach (var uploadRequest in uploadRequests)
            {
                try
                {
                    FileInfo fi = new FileInfo(uploadRequest.SourcePath);
                    // A missing source file is skipped without counting it as a failure.
                    if (fi.Exists)
                    {
                      // A false return counts as a failure; only successful uploads add to the
                      // byte total.
                      if (crHttpWrapper.UploadFile( uploadRequest.DestinationURL, new FilePathApp(uploadRequest.SourcePath), fi.Length))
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
                    // An exception counts as a failure, and the loop goes on to the next request.
                    retval.NumberOfFailedUploads++;
                }

                // Deletion sits outside the try block, so it runs after success or a caught
                // failure, but an exception thrown by Delete itself would end the run.
                if (File.Exists(uploadRequest.SourcePath))
                {
                    File.Delete(uploadRequest.SourcePath);
                }

            }
            s.Stop();
            retval.ElapsedMilliseconds = s.ElapsedMilliseconds;


            return retval;
        }
    }

   

}
