/*
 * Runs an upload speed test for a list of upload requests through a given CRHttpWrapper and
 * returns a SpeedTestFileUploader_Result.
 */
using CropRecordsPCL.FileSync;
using CropRecordsPCL.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.FileSync.FileSyncSpeedTest;

public interface ISpeedTestFileUploader
{
    Task<SpeedTestFileUploader_Result> RunSpeedTest(CRHttpWrapper crHttpWrapper, List<SpeedTestFileUploader_UploadFileRequest> uploadRequests);
}
