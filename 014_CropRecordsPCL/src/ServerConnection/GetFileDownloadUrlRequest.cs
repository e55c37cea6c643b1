/*
 * Requests a download URL for a bucket name and path, copying both strings into the request DTO
 * and returning the reply, or null when the request fails.
 */
using CropRecordsPCL.Sync;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public class GetFileDownloadUrlRequestDTO
    {
        public string BucketName { get; set; } = "";
        public string Path { get; set; } = "";
    }

    public class GetFileDownloadUrlResultDTO
    {
        /// <summary>
        /// Declared nullable, so callers should check Result even when the method returns a DTO.
        /// </summary>
        public GetFileDownloadURLResult? Result { get; set; }

        public bool Errors { get; set; }
    }

    public static class GetFileDownloadUrlRequest
    {
        public static async Task<GetFileDownloadUrlResultDTO?> SyncGetFileDownloadUrl(this MELLAREXServerConnection serverConnection, string bucketName, string path)
        {
            var rqDTO = new GetFileDownloadUrlRequestDTO();

            rqDTO.BucketName = bucketName;
            rqDTO.Path = path;

            // ConfigureAwait(false) means the code after this await does not need the caller's
            // synchronization context.
            var rqResult = await serverConnection.SimpleServerRequest<GetFileDownloadUrlRequestDTO, GetFileDownloadUrlResultDTO>(rqDTO, CancellationToken.None).ConfigureAwait(false);
            if (!rqResult.Success)
            {
                return null;
            }

            return rqResult.Result;
        }
    }
}
