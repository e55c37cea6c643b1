/*
 * Speed-test download request and result. NumPaths starts at 0 here, unlike the upload request's
 * 1, and each returned entry is a DownloadPathAndCheckSum.
 */
using System.Collections.Generic;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public class GetFileSyncSpeedTestDownloadPathsRequestDTO
    {
        public int NumPaths { get; set; }
    }

    public class GetFileSyncSpeedTestDownloadPathsResultDTO
    {
        public bool Errors { get; set; }
        public bool Success { get; set; }
        public string ErrorMessage { get; set; } = "";

        public List<DownloadPathAndCheckSum> DownloadPaths { get; set; } = new List<DownloadPathAndCheckSum>();
    }
}
