/*
 * Asks the server to resend several task bus messages in one call, passing the list of task IDs as
 * given.
 */
using CropRecordsPCL.ServerConnection;

namespace CropRecordsPCL.ServerConnection
{
    public static class AdminResendTaskBusMessagesBatchRequest
    {
        public static async Task<AdminResendTaskBusMessagesBatchResultDTO> ResendAdminTaskBusMessagesBatch(
            this MELLAREXServerConnection serverConnection,
            List<Guid> taskIds)
        {
            var requestDTO = new AdminResendTaskBusMessagesBatchRequestDTO
            {
                TaskIds = taskIds
            };

            var result = await serverConnection.SimpleServerRequest
                <AdminResendTaskBusMessagesBatchRequestDTO, AdminResendTaskBusMessagesBatchResultDTO>(requestDTO).ConfigureAwait(false);

            // Failure yields Success false, a ResendCount of zero and the fixed message "Server
            // request failed". Callers can report it through ErrorMessage in the same way as an
            // error the server returns.
            if (!result.Success)
            {
                return new AdminResendTaskBusMessagesBatchResultDTO
                {
                    ErrorMessage = "Server request failed"
                };
            }

            return result.Result;
        }
    }
}
