/*
 * Turns a file reference ID into a download location. The Guid goes into the request DTO, and the
 * reply wraps a GetFileDownloadURLResult alongside an Errors flag. A failed request yields null; a
 * successful one is returned as is, and its Result may itself be null.
 */
using CropRecordsPCL.Sync;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    #region By Guid

    public class GetFileDownloadPathRequestDTO
    {
        public Guid FileReferenceID { get; set; } = Guid.Empty;
    }

    public class GetFileDownloadPathResultDTO
    {
        public GetFileDownloadURLResult? Result { get; set; }

        public bool Errors { get; set; }
    }

    public static class GetFileDownloadPathRequest
    {
        /// <summary>
        /// Takes a file reference ID and returns a download path.
        /// </summary>
        /// <returns>null - Error</returns>
        public static async Task<GetFileDownloadPathResultDTO?> SyncGetFileDownloadPath(this MELLAREXServerConnection serverConnection, Guid fileReferenceID)
        {
            var rqDTO = new GetFileDownloadPathRequestDTO();

            rqDTO.FileReferenceID = fileReferenceID;

            // Uses CancellationToken.None, so the caller cannot cancel this lookup.
            var rqResult = await serverConnection.SimpleServerRequest<GetFileDownloadPathRequestDTO, GetFileDownloadPathResultDTO>(rqDTO, CancellationToken.None).ConfigureAwait(false);
            if (!rqResult.Success)
            {
                return null;
            }

            return rqResult.Result;
        }
    }

    #endregion
}
