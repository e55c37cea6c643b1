/*
 * Fetches the full detail of one task bus message by its ID.
 */
using CropRecordsPCL.ServerConnection;

namespace CropRecordsPCL.ServerConnection
{
    public static class AdminGetTaskBusMessageDetailRequest
    {
        public static async Task<AdminGetTaskBusMessageDetailResultDTO> GetAdminTaskBusMessageDetail(
            this MELLAREXServerConnection serverConnection,
            Guid taskId)
        {
            var requestDTO = new AdminGetTaskBusMessageDetailRequestDTO
            {
                TaskId = taskId
            };

            var result = await serverConnection.SimpleServerRequest
                <AdminGetTaskBusMessageDetailRequestDTO, AdminGetTaskBusMessageDetailResultDTO>(requestDTO).ConfigureAwait(false);

            // On failure this returns a default result, with Found false and empty strings.
            // Callers should check Found rather than testing for null.
            if (!result.Success)
            {
                return new AdminGetTaskBusMessageDetailResultDTO();
            }

            return result.Result;
        }
    }
}
