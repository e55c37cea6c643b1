/*
 * Fetches the JD farms of one organization for a company and returns the result DTO, or null if
 * the server request fails; the call cannot be cancelled.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class GetJDFarms2Request
{
    public async static Task<GetJDFarms2ResultDTO?> GetJDFarms2(this MELLAREXServerConnection serverConnection, Guid companyID, string orgID)
    {
        var requestDTO = new GetJDFarms2RequestDTO()
        {
            CompanyID = companyID,
            JDOrgID = orgID
        };
        var result = (await serverConnection.SimpleServerRequest<GetJDFarms2RequestDTO, GetJDFarms2ResultDTO>(requestDTO, cancellationToken: CancellationToken.None).ConfigureAwait(false));
        if (!result.Success)
            return null;
        return result.Result;
    }
}

public class GetJDFarms2RequestDTO
{
    public Guid CompanyID { get; set; } = Guid.Empty;
    public string JDOrgID { get; set; } = "";
}

public class GetJDFarms2ResultDTO
{
    public bool Errors { get; set; }
    public List<ServerSync_JohnDeere_GetFarms_Farm_Result_V1> Farms { get; set; } = new();
    public bool Success { get; set; }
    public Guid CompanyID { get; set; } = Guid.Empty;
    /// <summary>
    /// The result carries CompanyID and JDOrgID alongside Farms; they default to Guid.Empty and an
    /// empty string when the reply does not fill them in.
    /// </summary>
    public string JDOrgID { get; set; } = "";
    public string ErrorMessage { get; set; } = "";
}
