/*
 * Asks the server to resend one task bus message, identified by its ID.
 */
using CropRecordsPCL.ServerConnection;

namespace CropRecordsPCL.ServerConnection
{
    public static class AdminResendTaskBusMessageRequest
    {
        public static async Task<AdminResendTaskBusMessageResultDTO> ResendAdminTaskBusMessage(
            this MELLAREXServerConnection serverConnection,
            Guid taskId)
        {
            var requestDTO = new AdminResendTaskBusMessageRequestDTO
            {
                TaskId = taskId
            };

            var result = await serverConnection.SimpleServerRequest
                <AdminResendTaskBusMessageRequestDTO, AdminResendTaskBusMessageResultDTO>(requestDTO).ConfigureAwait(false);

            // Failure is reported in the returned object, with Success false and the fixed message
            // "Server request failed". Callers read ErrorMessage rather than checking for null.
            if (!result.Success)
            {
                return new AdminResendTaskBusMessageResultDTO
                {
                    ErrorMessage = "Server request failed"
                };
            }

            return result.Result;
        }
    }
}
