/*
 * Fetches pending upload requests as a list of strings using an empty request. It forwards the
 * caller's cancellation token and returns null when the request fails.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection
{
    public class GetFileUploadRequestsRequestDTO
    {
    }

    public class GetFileUploadRequestsResultDTO
    {
        /// <summary>
        /// Starts as an empty list, and the result type has no Errors flag beside it.
        /// </summary>
        public List<string> UploadRequests { get; set; } = new List<string>();
    }

    public static class GetFileUploadRequests
    {
        public static async Task<GetFileUploadRequestsResultDTO?> SyncGetFileUploadRequests(this MELLAREXServerConnection serverConnection, CancellationToken cancellationToken)
        {
            var rqDTO = new GetFileUploadRequestsRequestDTO();

            var rqResult = await serverConnection.SimpleServerRequest<GetFileUploadRequestsRequestDTO, GetFileUploadRequestsResultDTO>(rqDTO, cancellationToken).ConfigureAwait(false);
            if (!rqResult.Success)
            {
                return null;
            }
            return rqResult.Result;
        }
    }
}
