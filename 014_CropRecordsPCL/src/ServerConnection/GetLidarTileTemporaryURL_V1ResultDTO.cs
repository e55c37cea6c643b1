/*
 * Response payload with status flags, an error message and a TemporaryUrl that defaults to an
 * empty string.
 */
using CropRecordsPCL;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public class GetLidarTileTemporaryURL_V1ResultDTO
    {
        public bool Errors { get; set; }
        public string ErrorMessage { get; set; } = "";
        public bool Success { get; set; }
        public string TemporaryUrl { get; set; } = "";
    }
}
