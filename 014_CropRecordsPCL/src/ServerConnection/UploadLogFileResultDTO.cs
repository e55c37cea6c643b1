/*
 * Response payload for the log upload, carrying only a Success flag.
 */
namespace CropRecordsPCL.ServerConnection
{
    public class UploadLogFileResultDTO
    {
        public bool Success { get; set; }
    }
}
