/*
 * Asks the server for the size and hash of the current field map file, passing the caller's
 * cancellation token through. It returns the result DTO, or null when the request wrapper reports
 * failure.
 */
using System.Net.Http.Json;

namespace CropRecordsPCL.ServerConnection;

public static class GetCurrentFieldMapFileRequest
{
    public static async Task<GetCurrentFieldMapFileResultDTO?> GetCurrentFieldMapFileAsync(this MELLAREXServerConnection serverConnection, CancellationToken cancellationToken)
    {
        // The request has no fields, so the call itself is all that tells the server what to
        // report.
        var request = new GetCurrentFieldMapFileRequestDTO();

        var result = await serverConnection.SimpleServerRequest<GetCurrentFieldMapFileRequestDTO, GetCurrentFieldMapFileResultDTO>(request, cancellationToken).ConfigureAwait(false);

        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class GetCurrentFieldMapFileRequestDTO
{
}
public class GetCurrentFieldMapFileResultDTO
{
    public bool Success { get; set; } = false;
    public long FileSize { get; set; } = 0;
    public string FileHash { get; set; } = "";
    public string ErrorMessage { get; set; } = "";
}
