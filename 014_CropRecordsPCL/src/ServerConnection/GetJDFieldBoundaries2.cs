/*
 * Requests the field boundaries of one JD field in an organization for a company. The arguments
 * fill GetJDFieldBoundaries2RequestDTO, which is sent through SimpleServerRequest without a
 * cancellation token; the method returns the typed result, or null when the request does not
 * succeed.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class GetJDFieldBoundaries2Request
{
    public async static Task<GetJDFieldBoundaries2ResultDTO?> GetJDFieldBoundaries2(this MELLAREXServerConnection serverConnection, Guid companyID, string orgID, string fieldID)
    {
        var requestDTO = new GetJDFieldBoundaries2RequestDTO()
        {
            CompanyID = companyID,
            OrgID = orgID,
            FieldID = fieldID
        };
        var result = (await serverConnection.SimpleServerRequest<GetJDFieldBoundaries2RequestDTO, GetJDFieldBoundaries2ResultDTO>(requestDTO, cancellationToken: CancellationToken.None).ConfigureAwait(false));
        // Null here means the request itself failed; the DTO's own Errors, Success and
        // ErrorMessage carry problems the server reports.
        if (!result.Success)
            return null;
        return result.Result;
    }
}

public class GetJDFieldBoundaries2RequestDTO
{
    /// <summary>
    /// All identifiers default to empty values, so any property left unset is sent as Guid.Empty or
    /// an empty string.
    /// </summary>
    public Guid CompanyID { get; set; } = Guid.Empty;
    public string OrgID { get; set; } = "";
    public string FieldID { get; set; } = "";
}

public class GetJDFieldBoundaries2ResultDTO
{
    public bool Errors { get; set; }
    public bool Success { get; set; }
    public Guid CompanyID { get; set; } = Guid.Empty;
    public string OrgID { get; set; } = "";
    public string FieldID { get; set; } = "";
    public string ErrorMessage { get; set; } = "";
    public List<ServerSync_JohnDeere_GetFieldOperations_FieldBoundary_Result_V1> FieldBoundaries { get; set; } = new();
}
