/*
 * Fetches the organizations available to one company. The method wraps the company Guid in a
 * request DTO, sends it through SimpleServerRequest, and returns the result DTO, or null when the
 * call wrapper's Success is false. The result echoes the company ID alongside the organization
 * list.
 */
using System.Threading.Tasks;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class GetJDOrganizations2Request
{
    public static async Task<GetJDOrganizations2ResultDTO?> GetJDOrganizations2(
        this MELLAREXServerConnection serverConnection,
        Guid companyID)
    {
        var request = new GetJDOrganizations2RequestDTO
        {
            CompanyID = companyID
        };

        var result = await serverConnection.SimpleServerRequest<GetJDOrganizations2RequestDTO, GetJDOrganizations2ResultDTO>(request)
            .ConfigureAwait(false);

        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class GetJDOrganizations2RequestDTO
{
    public Guid CompanyID { get; set; } = Guid.Empty;
}

public class GetJDOrganizations2ResultDTO
{
    public Guid CompanyID { get; set; } = Guid.Empty;
    public string ErrorMessage { get; set; } = "";
    public bool Errors { get; set; }
    /// <summary>
    /// Starts as an empty list, so callers can enumerate it without a null check.
    /// </summary>
    public List<ServerSync_JohnDeere_GetOrganizations_Organization_Result_V1> Organizations { get; set; } = [ ];
    public bool Success { get; set; }
}
