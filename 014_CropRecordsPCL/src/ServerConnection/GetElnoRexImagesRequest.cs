/*
 * Fetches the ElnoRex images that match a filter and returns the reply with its image list, or
 * null when the wrapper reports failure.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class GetElnoRexImagesRequest
{
    public static async Task<GetElnoRexImagesResultDTO?> GetElnoRexImages(this MELLAREXServerConnection serverConnection, ServerSync_ElnoRex_GetImages_RequestFilter_V1 filter)
    {
        var request = new GetElnoRexImagesRequestDTO() { Filter = filter };

        var result = await serverConnection.SimpleServerRequest<GetElnoRexImagesRequestDTO, GetElnoRexImagesResultDTO>(request, cancellationToken: CancellationToken.None).ConfigureAwait(false);

        // On failure the reply is discarded and callers only see null.
        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class GetElnoRexImagesRequestDTO
{
    public ServerSync_ElnoRex_GetImages_RequestFilter_V1 Filter { get; set; }
}

public class GetElnoRexImagesResultDTO
{
    public bool Errors { get; set; }
    public bool Success { get; set; }

    /// <summary>
    /// Empty, not null, on a newly created reply.
    /// </summary>
    public List<ServerSync_ElnoRex_Image_Result_V1> ElnoRexImages { get; set; } = [];
}
