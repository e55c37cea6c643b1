/*
 * Fetches the JD fields of one farm in an organization for a company, and returns the result DTO
 * with its Fields list, or null when the server request fails; the call cannot be cancelled.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class GetJDFields2Request
{
    /// <summary>
    /// jdOrgID and jdFarmID go into JDOrgID and JDFarmID unchanged, and no check is made for empty
    /// values.
    /// </summary>
    public async static Task<GetJDFields2ResultDTO?> GetJDFields2(this MELLAREXServerConnection serverConnection, Guid companyID, string jdOrgID, string jdFarmID)
    {
        var requestDTO = new GetJDFields2RequestDTO()
        {
            CompanyID = companyID,
            JDOrgID = jdOrgID,
            JDFarmID = jdFarmID
        };
        var result = (await serverConnection.SimpleServerRequest<GetJDFields2RequestDTO, GetJDFields2ResultDTO>(requestDTO, cancellationToken: CancellationToken.None).ConfigureAwait(false));
        if (!result.Success)
            return null;
        return result.Result;
    }
}

public class GetJDFields2RequestDTO
{
    public Guid CompanyID { get; set; } = Guid.Empty;
    public string JDOrgID { get; set; } = "";
    public string JDFarmID { get; set; } = "";
}

public class GetJDFields2ResultDTO
{
    public bool Errors { get; set; }
    public bool Success { get; set; }
    public Guid CompanyID { get; set; } = Guid.Empty;
    public string JDOrgID { get; set; } = "";
    public string JDFarmID { get; set; } = "";
    public string ErrorMessage { get; set; } = "";
    /// <summary>
    /// Empty by default rather than null.
    /// </summary>
    public List<ServerSync_JohnDeere_GetFields_Field_Result_V1> Fields { get; set; } = new();
}
