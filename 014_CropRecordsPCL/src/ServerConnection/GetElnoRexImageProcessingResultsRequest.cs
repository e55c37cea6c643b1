/*
 * Requests image processing results that match an ElnoRex image filter, the same filter type the
 * image and image-count requests take, and returns the reply or null on failure.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class GetElnoRexImageProcessingResultsRequest
{
    public static async Task<GetElnoRexImageProcessingResultsResultDTO?> GetElnoRexImageProcessingResults(this MELLAREXServerConnection serverConnection, ServerSync_ElnoRex_GetImages_RequestFilter_V1 filter)
    {
        var request = new GetElnoRexImageProcessingResultsRequestDTO() { Filter = filter };

        var result = await serverConnection.SimpleServerRequest<GetElnoRexImageProcessingResultsRequestDTO, GetElnoRexImageProcessingResultsResultDTO>(request, cancellationToken: CancellationToken.None).ConfigureAwait(false);

        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class GetElnoRexImageProcessingResultsRequestDTO
{
    /// <summary>
    /// Null unless assigned.
    /// </summary>
    public ServerSync_ElnoRex_GetImages_RequestFilter_V1 Filter { get; set; }
}

public class GetElnoRexImageProcessingResultsResultDTO
{
    public bool Errors { get; set; }
    public bool Success { get; set; }

    /// <summary>
    /// Starts as an empty list, so a reply created without data holds zero results instead of null.
    /// </summary>
    public List<ServerSync_ElnoRex_ImageProcessingResults_Result_V1> ImageProcessingResults { get; set; } = [];
}
