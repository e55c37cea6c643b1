/*
 * Fetches the outcome of an earlier asynchronous change submission. It sends a request ID of the
 * kind SubmitChangesAsyncResultDTO carries. The reply may hold a
 * ServerSync_SubmitChangesAsync_Result_V1, and a failed request returns null.
 */
using CropRecordsPCL.Sync;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public class SubmitChangesAsyncGetResultRequestDTO
    {
        public Guid SubmitChangesAsyncRequestID { get; set; } = Guid.Empty;
    }

    public class SubmitChangesAsyncGetResultResultDTO
    {
        public bool Errors { get; set; }

        /// <summary>
        /// Nullable, so a successful call can still come back with no result object, and callers
        /// must check it before use.
        /// </summary>
        public ServerSync_SubmitChangesAsync_Result_V1? Result { get; set; }
    }

    public static class SubmitChangesAsyncGetResultRequest
    {
        public static async Task<SubmitChangesAsyncGetResultResultDTO?> SyncSubmitChangesAsyncGetResult(this MELLAREXServerConnection serverConnection, Guid submitChangesAsyncRequestID)
        {
            var rqDTO = new SubmitChangesAsyncGetResultRequestDTO();

            rqDTO.SubmitChangesAsyncRequestID = submitChangesAsyncRequestID;

            var rqResult = await serverConnection.SimpleServerRequest<SubmitChangesAsyncGetResultRequestDTO, SubmitChangesAsyncGetResultResultDTO>(rqDTO, CancellationToken.None).ConfigureAwait(false);
            if (!rqResult.Success)
            {
                return null;
            }

            return rqResult.Result;
        }
    }
}
