/*
 * Asks the server for the measurement types of one JD field operation, identified by company,
 * organization and operation ID. The extension method builds the request DTO, sends it with
 * CancellationToken.None, and returns the typed result, or null when SimpleServerRequest reports
 * failure.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class GetJDFieldOperationMeasurementTypes2Request
{
    public async static Task<GetJDFieldOperationMeasurementTypes2ResultDTO?> GetJDFieldOperationMeasurementTypes2(this MELLAREXServerConnection serverConnection, Guid companyID, string orgID, string operationID)
    {
        var requestDTO = new GetJDFieldOperationMeasurementTypes2RequestDTO()
        {
            CompanyID = companyID,
            OrgID = orgID,
            OperationID = operationID
        };
        var result = (await serverConnection.SimpleServerRequest<GetJDFieldOperationMeasurementTypes2RequestDTO, GetJDFieldOperationMeasurementTypes2ResultDTO>(requestDTO, cancellationToken: CancellationToken.None).ConfigureAwait(false));
        // Only the wrapper's Success is checked, so a returned DTO may still report Errors with an
        // ErrorMessage.
        if (!result.Success)
            return null;
        return result.Result;
    }
}

public class GetJDFieldOperationMeasurementTypes2RequestDTO
{
    public Guid CompanyID { get; set; } = Guid.Empty;
    public string OrgID { get; set; } = "";
    public string OperationID { get; set; } = "";
}

public class GetJDFieldOperationMeasurementTypes2ResultDTO
{
    public bool Errors { get; set; }
    public bool Success { get; set; }
    public Guid CompanyID { get; set; } = Guid.Empty;
    public string OrgID { get; set; } = "";
    public string OperationID { get; set; } = "";
    public string ErrorMessage { get; set; } = "";
    /// <summary>
    /// Initialized empty, so a new result never holds a null list.
    /// </summary>
    public List<ServerSync_JohnDeere_GetFieldOperationMeasurementTypes_MeasurementType_Result_V1> MeasurementTypes { get; set; } = new();
}
