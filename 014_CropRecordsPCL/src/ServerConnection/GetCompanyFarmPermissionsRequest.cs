/*
 * Fetches a farm's affiliated companies together with the company-farm permission entries from the
 * server. It returns the result DTO, or null when the request wrapper reports failure.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class GetCompanyFarmPermissionsRequest
{
    public static async Task<GetCompanyFarmPermissionsResultDTO?> GetCompanyFarmPermissions(this MELLAREXServerConnection serverConnection, Guid farmID)
    {
        var request = new GetCompanyFarmPermissionsRequestDTO()
        {
            FarmID = farmID,
        };

        var result = await serverConnection.SimpleServerRequest<GetCompanyFarmPermissionsRequestDTO, GetCompanyFarmPermissionsResultDTO>(request).ConfigureAwait(false);

        // This DTO has no Success flag, so a non-null result with Errors false is the only sign of
        // a usable answer.
        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class GetCompanyFarmPermissionsRequestDTO
{
    public Guid FarmID { get; set; } = Guid.Empty;
}

public class GetCompanyFarmPermissionsResultDTO
{
    public bool Errors { get; set; } = false;

    /// <summary>
    /// The companies and the permissions arrive as two separate lists, and matching one to the
    /// other is left to the caller.
    /// </summary>
    public List<ServerSync_GetCompanyFarmPermissions_Company_V1> CompanyAffiliates { get; set; } = new List<ServerSync_GetCompanyFarmPermissions_Company_V1>();
    public List<ServerSync_GetCompanyFarmPermissions_CompanyFarmPermission_V1> CompanyFarmPermissions { get; set; } = new List<ServerSync_GetCompanyFarmPermissions_CompanyFarmPermission_V1>();
}
