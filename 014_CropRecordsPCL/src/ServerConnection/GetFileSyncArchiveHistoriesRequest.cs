/*
 * Fetches archive history entries for one file sync topic. The topic ID and an operation timestamp
 * go into a request DTO, which SimpleServerRequest sends with the caller's cancellation token. The
 * result DTO comes back, or null when the request is unsuccessful.
 */
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection;

public static class GetFileSyncArchiveHistoriesRequest
{
    public static async Task<GetFileSyncArchiveHistoriesResultDTO?> GetFileSyncArchiveHistories(this MELLAREXServerConnection serverConnection, Guid fileSyncTopicID, long opTimeStamp, CancellationToken cancellationToken)
    {
        var req = new GetFileSyncArchiveHistoriesRequestDTO()
        {
            FileSyncTopicID = fileSyncTopicID,
            OpTimeStamp = opTimeStamp
        };

        var ret = await serverConnection.SimpleServerRequest<GetFileSyncArchiveHistoriesRequestDTO, GetFileSyncArchiveHistoriesResultDTO>(req, cancellationToken).ConfigureAwait(false);

        // A returned DTO can still carry Errors or an ErrorMessage alongside its ArchiveHistories.
        if (!ret.Success)
        {
            return null;
        }

        return ret.Result;
    }
}

public class GetFileSyncArchiveHistoriesRequestDTO
{
    /// <summary>
    /// Has no initializer, so it is 0 unless set; the method always copies the caller's value.
    /// </summary>
    public long OpTimeStamp { get; set; }
    public Guid FileSyncTopicID { get; set; } = Guid.Empty;
}

public class GetFileSyncArchiveHistoriesResultDTO
{
    public bool Errors { get; set; }
    /// <summary>
    /// Starts as an empty list, so a result built without entries still has a non-null
    /// ArchiveHistories.
    /// </summary>
    public List<FileSyncArchiveHistoryEntry_V1> ArchiveHistories { get; set; } = [];
    public string ErrorMessage { get; set; } = "";
}
