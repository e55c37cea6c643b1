/*
 * Fetches ElnoRex maps for many fields in one call, with the reply grouped under Guid keys, and
 * returns null when the wrapper reports failure.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class GetElnoRexMapsForMultipleFieldsRequest
{
    /// <summary>
    /// Has the same name as the single-filter GetElnoRexMaps, but overload resolution picks it by
    /// the multi-field filter type.
    /// </summary>
    public static async Task<GetElnoRexMapsForMultipleFieldsResultDTO?> GetElnoRexMaps(this MELLAREXServerConnection serverConnection, ServerSync_ElnoRex_GetMapsForMultipleFields_RequestFilter_V1 filter)
    {
        var request = new GetElnoRexMapsForMultipleFieldsRequestDTO() { Filter = filter };

        // No cancellation token is forwarded, so callers cannot stop a slow multi-field request.
        var result = await serverConnection.SimpleServerRequest<GetElnoRexMapsForMultipleFieldsRequestDTO, GetElnoRexMapsForMultipleFieldsResultDTO>(request, cancellationToken: CancellationToken.None).ConfigureAwait(false);

        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class GetElnoRexMapsForMultipleFieldsRequestDTO
{
    public ServerSync_ElnoRex_GetMapsForMultipleFields_RequestFilter_V1 Filter { get; set; }
}

public class GetElnoRexMapsForMultipleFieldsResultDTO
{
    public bool Errors { get; set; }
    public bool Success { get; set; }

    /// <summary>
    /// Each Guid key maps to a list of maps that carry crop data, and the empty collection
    /// expression creates an empty Dictionary.
    /// </summary>
    public Dictionary<Guid, List<ServerSync_ElnoRex_MapWithCrop_V1>> Fields { get; set; } = [];
}
