/*
 * Fetches, for one farm, the affiliated companies and the GK fields used for file-sync
 * permissions. It returns the result DTO, or null when the request wrapper reports failure.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class GetCompanyFarmFileSyncPermissionsRequest
{
    public static async Task<GetCompanyFarmFileSyncPermissionsResultDTO?> GetCompanyFarmFileSyncPermissions(this MELLAREXServerConnection serverConnection, Guid farmID)
    {
        var request = new GetCompanyFarmFileSyncPermissionsRequestDTO()
        {
            FarmID = farmID,
        };

        var result = await serverConnection.SimpleServerRequest<GetCompanyFarmFileSyncPermissionsRequestDTO, GetCompanyFarmFileSyncPermissionsResultDTO>(request).ConfigureAwait(false);

        // This DTO has no Success flag, so after a non-null return the Errors flag is the only
        // server-side failure signal the caller can read.
        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class GetCompanyFarmFileSyncPermissionsRequestDTO
{
    public Guid FarmID { get; set; } = Guid.Empty;
}

public class GetCompanyFarmFileSyncPermissionsResultDTO
{
    public bool Errors { get; set; } = false;

    public List<ServerSync_GetCompanyFarmFileSyncPermissions_Company_V1> CompanyAffiliates { get; set; } = new List<ServerSync_GetCompanyFarmFileSyncPermissions_Company_V1>();
    public List<ServerSync_GetCompanyFarmFileSyncPermissions_GKField_V1> GKFields { get; set; } = new List<ServerSync_GetCompanyFarmFileSyncPermissions_GKField_V1>();
}
