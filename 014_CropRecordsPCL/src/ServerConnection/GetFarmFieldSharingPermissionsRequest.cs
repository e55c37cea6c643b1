/*
 * Fetches, for one farm, the farms it can share with and the farm's own fields, for use with
 * field-sharing permissions. It returns the result DTO, or null when the request wrapper reports
 * failure.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class GetFarmFieldSharingPermissionsRequest
{
    public static async Task<GetFarmFieldSharingPermissionsResultDTO?> GetFarmFieldSharingPermissions(this MELLAREXServerConnection serverConnection, Guid farmID)
    {
        var request = new GetFarmFieldSharingPermissionsRequestDTO()
        {
            FarmID = farmID,
        };

        var result = await serverConnection.SimpleServerRequest<GetFarmFieldSharingPermissionsRequestDTO, GetFarmFieldSharingPermissionsResultDTO>(request).ConfigureAwait(false);

        // This DTO has no Success flag, so Errors is the only failure signal left once a non-null
        // result comes back.
        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class GetFarmFieldSharingPermissionsRequestDTO
{
    public Guid FarmID { get; set; } = Guid.Empty;
}

public class GetFarmFieldSharingPermissionsResultDTO
{
    public bool Errors { get; set; } = false;

    public List<ServerSync_GetFarmFieldSharingPermissions_Farm_V1> FarmsToShareWith { get; set; } = new List<ServerSync_GetFarmFieldSharingPermissions_Farm_V1>();
    public List<ServerSync_GetFarmFieldSharingPermissions_Field_V1> FarmFields { get; set; } = new List<ServerSync_GetFarmFieldSharingPermissions_Field_V1>();
}
