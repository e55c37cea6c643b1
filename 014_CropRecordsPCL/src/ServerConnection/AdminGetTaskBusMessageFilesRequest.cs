/*
 * Lists the input and output file entries stored for one task bus message, looked up by task ID.
 */
using CropRecordsPCL.ServerConnection;

namespace CropRecordsPCL.ServerConnection
{
    public static class AdminGetTaskBusMessageFilesRequest
    {
        public static async Task<AdminGetTaskBusMessageFilesResultDTO> GetAdminTaskBusMessageFiles(
            this MELLAREXServerConnection serverConnection,
            Guid taskId)
        {
            var requestDTO = new AdminGetTaskBusMessageFilesRequestDTO
            {
                TaskId = taskId
            };

            var result = await serverConnection.SimpleServerRequest
                <AdminGetTaskBusMessageFilesRequestDTO, AdminGetTaskBusMessageFilesResultDTO>(requestDTO).ConfigureAwait(false);

            // On failure this returns an empty result with Success false and both lists empty. A
            // caller that checks only the lists sees no files rather than an error.
            if (!result.Success)
            {
                return new AdminGetTaskBusMessageFilesResultDTO();
            }

            return result.Result;
        }
    }
}
