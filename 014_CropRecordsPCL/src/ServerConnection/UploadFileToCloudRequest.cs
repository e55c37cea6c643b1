using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection;

public static class UploadFileToCloudRequest
{
    /// <summary>
    /// Uploads a file to cloud storage via the server's backend.
    /// </summary>
    /// <param name="serverConnection">The server connection.</param>
    /// <param name="fileData">The file data bytes to upload.</param>
    /// <param name="fileName">The filename including extension.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>The upload result with SHA1 hash on success, or null on failure.</returns>
    public static async Task<UploadFileToCloudResultDTO?> UploadFileToCloudAsync(this MELLAREXServerConnection serverConnection, byte[] fileData, string fileName, CancellationToken cancellationToken = default)
    {
        // The whole byte array goes into the request body, so memory use grows with the file size.
        var req = new UploadFileToCloudRequestDTO()
        {
            FileData = fileData,
            FileName = fileName
        };

        // The cancellation token is forwarded so that a long upload can be aborted.
        var ret = await serverConnection.SimpleServerRequest<UploadFileToCloudRequestDTO, UploadFileToCloudResultDTO>(req, cancellationToken).ConfigureAwait(false);

        // Null means the transport failed. A server-side upload failure is reported through
        // Success and ErrorMessage on a non-null result.
        if (!ret.Success)
        {
            return null;
        }

        return ret.Result;
    }
}

public class UploadFileToCloudRequestDTO
{
    /// <summary>
    /// FileData and FileName have no initializers, so a default instance carries nulls.
    /// </summary>
    public byte[] FileData { get; set; }
    public string FileName { get; set; }
}

public class UploadFileToCloudResultDTO
{
    public bool Success { get; set; }
    /// <summary>
    /// FileSHA1 is null unless the server supplies it. Read it only when Success is true.
    /// </summary>
    public string FileSHA1 { get; set; }
    public string ErrorMessage { get; set; }
}
