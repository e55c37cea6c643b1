/*
 * Asks the server for a download URL for one file of a task bus message. The file is selected by
 * task ID, file key and whether it is an input or an output file.
 */
using CropRecordsPCL.ServerConnection;

namespace CropRecordsPCL.ServerConnection
{
    public static class AdminGetTaskBusMessageFileDownloadUrlRequest
    {
        public static async Task<AdminGetTaskBusMessageFileDownloadUrlResultDTO> GetAdminTaskBusMessageFileDownloadUrl(
            this MELLAREXServerConnection serverConnection,
            Guid taskId,
            string fileKey,
            bool isOutput)
        {
            var requestDTO = new AdminGetTaskBusMessageFileDownloadUrlRequestDTO
            {
                TaskId = taskId,
                FileKey = fileKey,
                IsOutput = isOutput
            };

            var result = await serverConnection.SimpleServerRequest
                <AdminGetTaskBusMessageFileDownloadUrlRequestDTO, AdminGetTaskBusMessageFileDownloadUrlResultDTO>(requestDTO).ConfigureAwait(false);

            // A failed request returns a result with Success false, no error message and an empty
            // DownloadUrl. The message text alone does not show that the call itself failed.
            if (!result.Success)
            {
                return new AdminGetTaskBusMessageFileDownloadUrlResultDTO();
            }

            return result.Result;
        }
    }
}
