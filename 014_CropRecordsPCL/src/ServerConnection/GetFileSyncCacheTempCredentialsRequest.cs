/*
 * Requests temporary credentials for the file sync cache. It sends a request DTO with no data
 * through SimpleServerRequest with the caller's cancellation token, and returns the result DTO or
 * null when the request is unsuccessful.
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

public static class GetFileSyncCacheTempCredentialsRequest
{
    public static async Task<GetFileSyncCacheTempCredentialsResultDTO?> GetFileSyncCacheTempCredentials(this MELLAREXServerConnection serverConnection, CancellationToken cancellationToken)
    {
        var req = new GetFileSyncCacheTempCredentialsRequestDTO();

        var ret = await serverConnection.SimpleServerRequest<GetFileSyncCacheTempCredentialsRequestDTO, GetFileSyncCacheTempCredentialsResultDTO>(req, cancellationToken).ConfigureAwait(false);

        if (!ret.Success)
        {
            return null;
        }

        return ret.Result;
    }
}

public class GetFileSyncCacheTempCredentialsRequestDTO
{
    /// <summary>
    /// Has no properties, so the call needs no input beyond the cancellation token.
    /// </summary>
    public GetFileSyncCacheTempCredentialsRequestDTO()
    {
    }
}

public class GetFileSyncCacheTempCredentialsResultDTO
{
    public bool Errors { get; set; }
    /// <summary>
    /// Initialized to a new object, so it is non-null unless something sets it to null later.
    /// </summary>
    public FileSyncGetFileSyncCacheTempCredentialsResult_V1 Result { get; set; } = new FileSyncGetFileSyncCacheTempCredentialsResult_V1();

}
