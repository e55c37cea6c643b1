/*
 * Extension method that sends a description and log text through SimpleServerRequest and returns
 * the response, or null when the wrapper's Success is false.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public static class UploadLogFile_ServerRequest
    {
        public static async Task<UploadLogFileResultDTO> UploadLogFile(
            this MELLAREXServerConnection serverConnection,
            string description,
            string logFileText
            )
        {
            var request = new UploadLogFileRequestDTO()
            {
                Description = description,
                LogFileText = logFileText
            };
            var result = await serverConnection.SimpleServerRequest<UploadLogFileRequestDTO, UploadLogFileResultDTO>(request, CancellationToken.None).ConfigureAwait(false);
            // Same flow as the sync log upload, but with its own request and response types.
            if (!result.Success) return null;
            return result.Result;
        }
    }
}
