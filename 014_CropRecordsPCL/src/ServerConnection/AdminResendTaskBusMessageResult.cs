/*
 * Defines the task ID sent for a single resend, and the success flag and error message returned.
 */
namespace CropRecordsPCL.ServerConnection
{
    public class AdminResendTaskBusMessageRequestDTO
    {
        public Guid TaskId { get; set; }
    }

    public class AdminResendTaskBusMessageResultDTO
    {
        public bool Success { get; set; }
        public string ErrorMessage { get; set; } = "";
    }
}
