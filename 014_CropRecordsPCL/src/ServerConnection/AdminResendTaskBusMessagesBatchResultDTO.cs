/*
 * Defines the batch resend request, a list of task IDs defaulting to empty, and a result with a
 * success flag, a resend count and a message.
 */
namespace CropRecordsPCL.ServerConnection
{
    public class AdminResendTaskBusMessagesBatchRequestDTO
    {
        public List<Guid> TaskIds { get; set; } = new List<Guid>();
    }

    public class AdminResendTaskBusMessagesBatchResultDTO
    {
        public bool Success { get; set; }
        public int ResendCount { get; set; }
        public string ErrorMessage { get; set; } = "";
    }
}
