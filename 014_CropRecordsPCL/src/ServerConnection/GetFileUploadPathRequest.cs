/*
 * Looks up an upload location for a file reference ID and returns null when the request fails.
 * Unlike the download lookup, it passes the caller's cancellation token through to
 * SimpleServerRequest.
 */
using CropRecordsPCL.Sync;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    #region By Guid

    public class GetFileUploadPathRequestDTO
    {
        public Guid FileReferenceID { get; set; } = Guid.Empty;
    }

    /// <summary>
    /// Has no Errors flag, so callers inspect Result alone once the method returns non-null.
    /// </summary>
    public class GetFileUploadPathResultDTO
    {
        public GetFileUploadURLResult? Result { get; set; }
    }

    public static class GetFileUploadPathRequest
    {
        /// <returns>null - Error</returns>
        public static async Task<GetFileUploadPathResultDTO?> SyncGetFileUploadPath(this MELLAREXServerConnection serverConnection, Guid fileReferenceID, CancellationToken cancellationToken)
        {
            var rqDTO = new GetFileUploadPathRequestDTO();

            rqDTO.FileReferenceID = fileReferenceID;

            // The token is forwarded unchanged.
            var rqResult = await serverConnection.SimpleServerRequest<GetFileUploadPathRequestDTO, GetFileUploadPathResultDTO>(rqDTO, cancellationToken).ConfigureAwait(false);
            if (!rqResult.Success)
            {
                return null;
            }

            return rqResult.Result;
        }
    }

    #endregion
}
