/*
 * Submits change strings in one request and returns an ID in SubmitChangesAsyncRequestID, which
 * SyncSubmitChangesAsyncGetResult takes to fetch the outcome. Null means the request failed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public class SubmitChangesAsyncRequestDTO
    {
        public List<string> Changes { get; set; } = new List<string>();
    }

    public class SubmitChangesAsyncResultDTO
    {
        public bool Errors { get; set; }

        public Guid SubmitChangesAsyncRequestID { get; set; } = Guid.Empty;
    }

    public static class SubmitChangesAsyncRequest
    {
        public static async Task<SubmitChangesAsyncResultDTO?> SyncSubmitChangesAsync(this MELLAREXServerConnection serverConnection, List<string> changes)
        {
            var rqDTO = new SubmitChangesAsyncRequestDTO();

            // The caller's list is used directly as the request's Changes.
            rqDTO.Changes = changes;

            // Passes CancellationToken.None, so the submission cannot be cancelled once started.
            var rqResult = await serverConnection.SimpleServerRequest<SubmitChangesAsyncRequestDTO, SubmitChangesAsyncResultDTO>(rqDTO, CancellationToken.None).ConfigureAwait(false);
            if (!rqResult.Success)
            {
                return null;
            }

            return rqResult.Result;
        }
    }
}
