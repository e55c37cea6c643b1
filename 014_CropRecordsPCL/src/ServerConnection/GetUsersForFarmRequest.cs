/*
 * Fetches the users attached to one farm from the server. It returns the result DTO, or null when
 * the request wrapper reports failure.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class GetUsersForFarmRequest
{
    public static async Task<GetUsersForFarmResultDTO?> GetUsersForFarm(this MELLAREXServerConnection serverConnection, Guid farmID)
    {
        var request = new GetUsersForFarmRequestDTO()
        {           
            FarmID = farmID,
        };

        var result = await serverConnection.SimpleServerRequest<GetUsersForFarmRequestDTO, GetUsersForFarmResultDTO>(request).ConfigureAwait(false);

        // This DTO has no Success flag, so after a non-null return only Errors tells whether
        // FarmUsers can be relied on.
        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class GetUsersForFarmRequestDTO
{
    public Guid FarmID { get; set; } = Guid.Empty;
}

public class GetUsersForFarmResultDTO
{
    public bool Errors { get; set; } = false;

    public List<ServerSync_GetUsersForFarm_User_V1> FarmUsers { get; set; } = new List<ServerSync_GetUsersForFarm_User_V1>();
}
