/*
 * Response payload with only an error flag and message.
 */
namespace CropRecordsPCL.ServerConnection
{
    public class LastAccessedResultDTO
    {
        public bool Errors { get; set; }
        public string ErrorMessage { get; set; } = "";
    }
}
