/*
 * Requests ElnoRex farm fields filtered by a list of ElnoRex names and a list of farm IDs
 * together, with an optional flag asking for crop names in the reply, which comes back as a
 * BaseResultDTO list or as null on failure.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class GetElnoRexFarmFieldsByFarmRequest
{
    /// <summary>
    /// resultIncludesCropNames defaults to false, so callers that omit it send a request without
    /// crop names asked for.
    /// </summary>
    public static async Task<GetElnoRexFarmFieldsByFarmResultDTO?> GetElnoRexFarmFieldsByFarm(this MELLAREXServerConnection serverConnection, List<string> elnoRexNames, List<Guid> farmIds, bool resultIncludesCropNames = false)
    {
        var request = new GetElnoRexFarmFieldsByFarmRequestDTO() { ElnoRexNames = elnoRexNames, FarmIds = farmIds, ResultIncludesCropNames = resultIncludesCropNames };

        var result = await serverConnection.SimpleServerRequest<GetElnoRexFarmFieldsByFarmRequestDTO, GetElnoRexFarmFieldsByFarmResultDTO>(request, cancellationToken: CancellationToken.None).ConfigureAwait(false);

        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class GetElnoRexFarmFieldsByFarmRequestDTO
{
    public List<string> ElnoRexNames { get; set; }
    public List<Guid> FarmIds { get; set; }
    public bool ResultIncludesCropNames { get; set; }
}

public class GetElnoRexFarmFieldsByFarmResultDTO : BaseResultDTO<List<ServerSync_ElnoRex_FarmFields_Result_V1>>
{ }
