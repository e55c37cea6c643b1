/*
 * Asks the server for the list of available additional services; returns the result on success, or
 * null when the response reports failure.
 */
namespace CropRecordsPCL.ServerConnection;

public static class GetAdditionalFarmServicesRequest
{
    public static async Task<GetAdditionalFarmServices_ResponseDto> GetAdditionalFarmServices(this MELLAREXServerConnection serverConnection)
    {
        var request = new GetAdditionalFarmServices_RequestDto()
        {
        };
        var response = await serverConnection
            .SimpleServerRequest<GetAdditionalFarmServices_RequestDto, GetAdditionalFarmServices_ResponseDto>(
                request)
            .ConfigureAwait(false);
        // Null on failure, so callers must distinguish it from a successful empty list.
        if (!response.Success) return null;
        return response.Result;
    }
}

/// <summary>
/// Carries no fields; the request needs no parameters.
/// </summary>
public class GetAdditionalFarmServices_RequestDto
{
}

public class GetAdditionalFarmServices_ResponseDto
{
    /// <summary>
    /// Starts as an empty list rather than null.
    /// </summary>
    public List<AdditionalFarmServiceDto> AdditionalFarmServices { get; set; } = [];
}
