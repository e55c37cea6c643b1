/*
 * Lists the JD field operations recorded for one field of an organization, on behalf of a company.
 * The arguments are copied into GetJDFieldOperationsRequestDTO and sent through
 * SimpleServerRequest without cancellation, and the typed result is returned, or null on failure.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class GetJDFieldOperationsRequest
{
    public async static Task<GetJDFieldOperationsResultDTO?> GetJDFieldOperations(this MELLAREXServerConnection serverConnection, Guid companyID, string orgID, string fieldID)
    {
        var requestDTO = new GetJDFieldOperationsRequestDTO()
        {
            CompanyID = companyID,
            OrgID = orgID,
            FieldID = fieldID
        };
        var result = (await serverConnection.SimpleServerRequest<GetJDFieldOperationsRequestDTO, GetJDFieldOperationsResultDTO>(requestDTO, cancellationToken: CancellationToken.None).ConfigureAwait(false));
        // A failure of the request itself yields null, which differs from a returned DTO whose
        // Errors flag is set.
        if (!result.Success)
            return null;
        return result.Result;
    }
}

public class GetJDFieldOperationsRequestDTO
{
    public Guid CompanyID { get; set; } = Guid.Empty;
    public string OrgID { get; set; } = "";
    public string FieldID { get; set; } = "";
}

public class GetJDFieldOperationsResultDTO
{
    public bool Errors { get; set; }
    public bool Success { get; set; }
    public Guid CompanyID { get; set; } = Guid.Empty;
    public string OrgID { get; set; } = "";
    public string FieldID { get; set; } = "";
    public string ErrorMessage { get; set; } = "";
    /// <summary>
    /// Starts as an empty list; the other IDs in this result default to Guid.Empty and empty
    /// strings.
    /// </summary>
    public List<ServerSync_JohnDeere_GetFieldOperations_FieldOperation_Result_V1> FieldOperations { get; set; } = new();
}
