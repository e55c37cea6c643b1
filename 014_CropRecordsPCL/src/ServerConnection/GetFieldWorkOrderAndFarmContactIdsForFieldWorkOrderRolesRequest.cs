/*
 * Sends a set of farm contact IDs and a season to the server. It gets back a Guid-to-Guid map
 * together with a company ID, or null when the request wrapper reports failure.
 */
using System.Net.Http.Json;

namespace CropRecordsPCL.ServerConnection;

public class GetFieldWorkOrderAndFarmContactIdsForFieldWorkOrderRolesRequestDTO
{
    public List<Guid> FarmContactIds { get; set; } = new List<Guid>();
    /// <summary>
    /// The season is passed as text with an empty default, and nothing here checks its format.
    /// </summary>
    public string Season { get; set; } = string.Empty;
}

public class GetFieldWorkOrderAndFarmContactIdsForFieldWorkOrderRolesResultDTO
{
    public bool Success { get; set; } = false;
    /// <summary>
    /// Unlike the other result types in these requests, Errors starts as true. An instance the
    /// server does not overwrite therefore reads as an error even when Success is checked
    /// separately.
    /// </summary>
    public bool Errors { get; set; } = true;

    public Dictionary<Guid, Guid> FieldWorkOrderAndFarmContactIds { get; set; } = new Dictionary<Guid, Guid>();
    public Guid CompanyId { get; set; } = Guid.Empty;
}

public static class GetFieldWorkOrderIdAndFarmContactsForFieldWorkOrderRolesRequest
{
    public static async Task<GetFieldWorkOrderAndFarmContactIdsForFieldWorkOrderRolesResultDTO?> GetFieldWorkOrderAndFarmContactIdsForFieldWorkOrderRoles(this MELLAREXServerConnection serverConnection, List<Guid> farmContactIds, string season)
    {
        var request = new GetFieldWorkOrderAndFarmContactIdsForFieldWorkOrderRolesRequestDTO()
        {
            FarmContactIds = farmContactIds,
            Season = season
        };

        var result = await serverConnection.SimpleServerRequest<GetFieldWorkOrderAndFarmContactIdsForFieldWorkOrderRolesRequestDTO, GetFieldWorkOrderAndFarmContactIdsForFieldWorkOrderRolesResultDTO>(request).ConfigureAwait(false);

        if (!result.Success)
            return null;

        return result.Result;
    }
}
