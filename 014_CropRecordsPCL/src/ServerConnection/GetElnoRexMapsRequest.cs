/*
 * Fetches ElnoRex maps that match a single filter and returns the reply's flat map list, or null
 * on failure, while the multi-field GetElnoRexMaps overload returns its maps grouped by key
 * instead.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class GetElnoRexMapsRequest
{
    public static async Task<GetElnoRexMapsResultDTO?> GetElnoRexMaps(this MELLAREXServerConnection serverConnection, ServerSync_ElnoRex_GetMaps_RequestFilter_V1 filter)
    {
        var request = new GetElnoRexMapsRequestDTO() { Filter = filter };

        var result = await serverConnection.SimpleServerRequest<GetElnoRexMapsRequestDTO, GetElnoRexMapsResultDTO>(request, cancellationToken: CancellationToken.None).ConfigureAwait(false);

        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class GetElnoRexMapsRequestDTO
{
    public ServerSync_ElnoRex_GetMaps_RequestFilter_V1 Filter { get; set; }
}

public class GetElnoRexMapsResultDTO
{
    public bool Errors { get; set; }
    public bool Success { get; set; }

    /// <summary>
    /// Starts empty, so a reply made without data yields zero maps.
    /// </summary>
    public List<ServerSync_ElnoRex_Map_V1> Maps { get; set; } = [];
}
