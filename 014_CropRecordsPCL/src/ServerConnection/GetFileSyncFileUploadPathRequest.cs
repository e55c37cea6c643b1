/*
 * Asks the server for an upload path for one file sync file. The file ID and size go into a
 * request DTO sent with the caller's cancellation token.
 */
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection;

public static class GetFileSyncFileUploadPathRequest
{
    /// <summary>
    /// Returns the full SRServerRequestResult wrapper, not just its Result, and returns null when
    /// the wrapper's Success is false.
    /// </summary>
    public static async Task<SRServerRequestResult<GetFileSyncFileUploadPathResultDTO>?> GetFileSyncFileUploadPath(this MELLAREXServerConnection serverConnection, string fileSyncFileID, long fileSize, CancellationToken cancellationToken)
    {
        var req = new GetFileSyncFileUploadPathRequestDTO()
        {
            FileSyncFileID = fileSyncFileID,
            FileSize = fileSize
        };

        var ret = await serverConnection.SimpleServerRequest<GetFileSyncFileUploadPathRequestDTO, GetFileSyncFileUploadPathResultDTO>(req, cancellationToken).ConfigureAwait(false);

        if (!ret.Success)
        {
            return null;
        }

        return ret;
    }
}

/// <summary>
/// Mirrors the download path request: the same two fields, with FileSize 0 and FileSyncFileID empty
/// until set.
/// </summary>
public class GetFileSyncFileUploadPathRequestDTO
{
    public long FileSize { get; set; }
    public string FileSyncFileID { get; set; } = "";
}
