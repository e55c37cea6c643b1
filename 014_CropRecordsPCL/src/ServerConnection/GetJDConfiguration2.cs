/*
 * Requests the JD configuration for a company, whose reply lists organizations and CropRecords
 * companies, and returns that result or null when the server request fails. The call always uses
 * CancellationToken.None, so callers cannot cancel it.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class GetJDConfiguration2Request
{
    public async static Task<GetJDConfiguration2ResultDTO?> GetJDConfiguration2(this MELLAREXServerConnection serverConnection, Guid companyID, bool refreshData)
    {
        var requestDTO = new GetJDConfiguration2RequestDTO()
        {
            CompanyID = companyID,
            RefreshData = refreshData
        };
        var result = (await serverConnection.SimpleServerRequest<GetJDConfiguration2RequestDTO, GetJDConfiguration2ResultDTO>(requestDTO, cancellationToken: CancellationToken.None).ConfigureAwait(false));
        if (!result.Success)
            return null;
        return result.Result;
    }
}

public class GetJDConfiguration2RequestDTO
{
    /// <summary>
    /// GetJDConfiguration2 never sets this, so requests sent from it always carry false.
    /// </summary>
    public bool AutoAssignOrgFarmFields { get; set; }
    public Guid CompanyID { get; set; } = Guid.Empty;
    /// <summary>
    /// Defaults to true, but the extension method overwrites it with its refreshData argument.
    /// </summary>
    public bool RefreshData { get; set; } = true;
}

public class GetJDConfiguration2ResultDTO
{
    public bool Errors { get; set; }
    public bool Success { get; set; }
    public Guid CompanyID { get; set; } = Guid.Empty;
    public string ErrorMessage { get; set; } = "";
    public List<ServerSync_JohnDeere_GetConfiguration_Organization_Result_V1> Organizations { get; set; } = new();
    public List<ServerSync_JohnDeere_GetConfiguration_CropRecordsCompany_Result_V1> CropRecordsCompanies = new();
}
