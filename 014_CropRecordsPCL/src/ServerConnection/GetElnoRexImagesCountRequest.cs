/*
 * Asks the server how many ElnoRex images match a filter and returns a reply holding the count as
 * a long, or null on failure.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class GetElnoRexImagesCountRequest
{
    public static async Task<GetElnoRexImagesCountResultDTO?> GetElnoRexImagesCount(this MELLAREXServerConnection serverConnection, ServerSync_ElnoRex_GetImages_RequestFilter_V1 filter)
    {
        var request = new GetElnoRexImagesCountRequestDTO() { Filter = filter };

        var result = await serverConnection.SimpleServerRequest<GetElnoRexImagesCountRequestDTO, GetElnoRexImagesCountResultDTO>(request, cancellationToken: CancellationToken.None).ConfigureAwait(false);

        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class GetElnoRexImagesCountRequestDTO
{
    /// <summary>
    /// Uses the same filter type as the image list request, so one filter object can serve both the
    /// count and the fetch.
    /// </summary>
    public ServerSync_ElnoRex_GetImages_RequestFilter_V1 Filter { get; set; }
}

public class GetElnoRexImagesCountResultDTO
{
    public bool Errors { get; set; }
    public bool Success { get; set; }

    /// <summary>
    /// Being a long, it holds counts beyond int's limit of about 2.1 billion, and it reads 0 when
    /// unset.
    /// </summary>
    public long ElnoRexImagesCount { get; set; }
}
