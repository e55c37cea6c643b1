/*
 * Sends one request that sets a single additional service on or off for a company and crop year.
 * It returns the server's result object on success and null when the response reports failure.
 */
namespace CropRecordsPCL.ServerConnection;
 
 public static class EditFarmAdditionalFarmServiceRequest
{
    public static async Task<EditFarmAdditionalFarmService_ResponseDto> EditFarmAdditionalFarmService(this MELLAREXServerConnection serverConnection, Guid companyId, Guid additionalFarmServiceId, int cropYear, bool enabled)
    {
        var request = new EditFarmAdditionalFarmService_RequestDto()
        {
            CompanyId = companyId,
            AdditionalFarmServiceId = additionalFarmServiceId,
            CropYear = cropYear,
            Enabled = enabled
        };
        // ConfigureAwait(false) means the code after the await does not have to resume on the
        // caller's synchronization context.
        var response = await serverConnection
            .SimpleServerRequest<EditFarmAdditionalFarmService_RequestDto, EditFarmAdditionalFarmService_ResponseDto>(
                request)
            .ConfigureAwait(false);
        // Callers must check for null, because a failed response yields null instead of a result.
        if (!response.Success) return null;
        return response.Result;
    }
}

/// <summary>
/// Request body: which company, service and crop year to change, and the new enabled state.
/// </summary>
public class EditFarmAdditionalFarmService_RequestDto
{
    public Guid CompanyId { get; set; }
    public Guid AdditionalFarmServiceId { get; set; }
    public int CropYear { get; set; }
    public bool Enabled { get; set; }
}

/// <summary>
/// Server reply carrying the stored per-company service record.
/// </summary>
public class EditFarmAdditionalFarmService_ResponseDto
{
    public FarmAdditionalFarmServiceDto FarmAdditionalFarmServiceDto { get; set; }
}
