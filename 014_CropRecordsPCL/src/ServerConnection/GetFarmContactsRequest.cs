/*
 * Fetches the farm contacts for several farms in one call and returns them grouped by farm ID, or
 * null when the request wrapper reports failure.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class GetFarmContactsRequest
{
    public static async Task<GetFarmContactsResultDTO?> GetFarmContactsForFarms(this MELLAREXServerConnection serverConnection, List<Guid> farmIds)
    {
        var request = new GetFarmContactsRequestDTO
        {
            FarmIDs = farmIds
        };

        var result = await serverConnection.SimpleServerRequest<GetFarmContactsRequestDTO, GetFarmContactsResultDTO>(request).ConfigureAwait(false);

        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class GetFarmContactsRequestDTO
{
    public List<Guid> FarmIDs { get; set; } = new();
}

public class GetFarmContactsResultDTO
{
    public bool Errors { get; set; } = false;
    public bool Success { get; set; } = false;
    /// <summary>
    /// Keyed by farm ID, with that farm's contacts as the value. Nothing here guarantees that every
    /// requested ID appears, so look entries up with TryGetValue.
    /// </summary>
    public Dictionary<Guid, List<FarmContactDto>> FarmIdsAndFarmContactDtos { get; set; } = new();
}
