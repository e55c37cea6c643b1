/*
 * Fetches the full ElnoRex crop list with an empty request, returning the reply or null when the
 * wrapper reports failure.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class GetElnoRexCropsRequest
{
    public static async Task<GetElnoRexCropsResultDTO?> GetElnoRexCrops(this MELLAREXServerConnection serverConnection)
    {
        var request = new GetElnoRexCropsRequestDTO();

        // ConfigureAwait(false) lets the rest of the method resume without returning to the
        // caller's synchronization context.
        var result = await serverConnection.SimpleServerRequest<GetElnoRexCropsRequestDTO, GetElnoRexCropsResultDTO>(request, cancellationToken: CancellationToken.None).ConfigureAwait(false);

        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class GetElnoRexCropsRequestDTO
{

}

public class GetElnoRexCropsResultDTO
{
    public bool Errors { get; set; }
    public bool Success { get; set; }

    /// <summary>
    /// Starts as an empty list rather than null when a reply object is created.
    /// </summary>
    public List<ServerSync_ElnoRex_Crops_Result_V1> ElnoRexCrops { get; set; } = [];
}
