/*
 * Asks the server for a download path for one file sync file. The file ID and size go into a
 * request DTO sent through SimpleServerRequest with the caller's cancellation token, and the
 * result DTO is returned or null on an unsuccessful request.
 */
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetFileSyncFileDownloadPathRequest
    {
        public static async Task<GetFileSyncFileDownloadPathResultDTO?> GetFileSyncFileDownloadPath(this MELLAREXServerConnection serverConnection, string fileSyncFileID, long fileSize, CancellationToken cancellationToken)
        {
            var req = new GetFileSyncFileDownloadPathRequestDTO()
            {
                FileSyncFileID = fileSyncFileID,
                FileSize = fileSize
            };

            var ret = await serverConnection.SimpleServerRequest<GetFileSyncFileDownloadPathRequestDTO, GetFileSyncFileDownloadPathResultDTO>(req, cancellationToken).ConfigureAwait(false);

            // A non-null result can still have Success false or Errors true, and FileDownloadPath
            // then may be empty.
            if (!ret.Success)
            {
                return null;
            }

            return ret.Result;
        }
    }

    public class GetFileSyncFileDownloadPathRequestDTO
    {
        public long FileSize { get; set; }
        public string FileSyncFileID { get; set; } = "";
    }

    public class GetFileSyncFileDownloadPathResultDTO
    {
        public bool Success { get; set; }
        public bool Errors { get; set; }
        public string FileDownloadPath { get; set; } = "";
        /// <summary>
        /// Defaults to an empty string; the method passes its value through without checking it.
        /// </summary>
        public string FileSourceType { get; set; } = "";
    }
}
