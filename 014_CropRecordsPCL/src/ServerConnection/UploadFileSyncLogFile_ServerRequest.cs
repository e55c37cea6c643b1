/*
 * Extension method that wraps a description and the sync log text in a request DTO and sends it.
 * It returns the response, or null when the wrapper's Success is false.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public static class UploadFileSyncLogFile_ServerRequest
    {
        public static async Task<UploadFileSyncLogFileResultDTO> UploadFileSyncLogFile(
            this MELLAREXServerConnection serverConnection,
            string description,
            string logFileText
            )
        {
            // Arguments are assigned as given, so a null logFileText replaces the empty default
            // with null.
            var request = new UploadFileSyncLogFileRequestDTO()
            {
                Description = description,
                LogFileText = logFileText
            };
            var result = await serverConnection.SimpleServerRequest<UploadFileSyncLogFileRequestDTO, UploadFileSyncLogFileResultDTO>(request, CancellationToken.None).ConfigureAwait(false);
            if (!result.Success) return null;
            return result.Result;
        }
    }
}
