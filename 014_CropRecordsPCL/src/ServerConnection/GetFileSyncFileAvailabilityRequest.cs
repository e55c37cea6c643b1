/*
 * Checks file availability on the server for a batch of files. Each caller entry is reduced to its
 * file ID and size, collected into one request DTO, and sent through SimpleServerRequest with the
 * caller's cancellation token.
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

public static class GetFileSyncFileAvailabilityRequest
{
    /// <summary>
    /// Unlike most calls here, this returns the whole SRServerRequestResult wrapper rather than
    /// only its Result, so callers can read the wrapper as well. It is null when Success is false.
    /// </summary>
    public static async Task<SRServerRequestResult<GetFileSyncFileAvailabilityResultDTO>?> GetFileSyncFileAvailability(this MELLAREXServerConnection serverConnection, List<FileSyncServerFileIDAndAvailability> fileList, CancellationToken cancellationToken)
    {
        var req = new GetFileSyncFileAvailabilityRequestDTO()
        {
            
        };

        // Only FileSyncServerFileID and FileSize are copied from each entry. Rows keep input
        // order, and a null list throws before sending.
        foreach (var entry in fileList)
        {
            var newEntry = new FileSyncServerFileAvailabilityRequestRow_V1() 
            { 
                FileSyncServerFileID = entry.FileSyncServerFileID,
                FileSize = entry.FileSize,
            };
            req.FileList.Add(newEntry);
        }

        var ret = await serverConnection.SimpleServerRequest<GetFileSyncFileAvailabilityRequestDTO, GetFileSyncFileAvailabilityResultDTO>(req, cancellationToken).ConfigureAwait(false);

        if (!ret.Success)
        {
            return null;
        }

        return ret;
    }
}

public class GetFileSyncFileAvailabilityRequestDTO
{
    public List<FileSyncServerFileAvailabilityRequestRow_V1> FileList { get; set; } = new List<FileSyncServerFileAvailabilityRequestRow_V1>();
}

public class GetFileSyncFileAvailabilityResultDTO
{
    public bool Errors { get; set; }
    public bool Success { get; set; }
    public List<FileSyncServerFileAvailabilityRequestResultRow_V1> FileList { get; set; } = new List<FileSyncServerFileAvailabilityRequestResultRow_V1>();
}
