/*
 * Upload paths returned for a speed test, with the result's own Success, Errors and message; the
 * list starts empty.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection
{
    public class GetFileSyncSpeedTestUploadPathsResultDTO
    {
        public bool Errors { get; set; }
        public bool Success { get; set; }

        public string ErrorMessage { get; set; } = "";

        public List<string> UploadPaths { get; set; } = new List<string>();
    }
}
