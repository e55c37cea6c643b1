/*
 * Requests every per-farm additional-service record for one crop year and returns the server's
 * result. When the response reports failure, it returns null instead.
 */
namespace CropRecordsPCL.ServerConnection;
 
 public static class GetAllFarmAdditionalFarmServicesByGrowerRequest
{
    public static async Task<GetAllFarmAdditionalFarmServicesByGrower_ResponseDto> GetAllFarmAdditionalFarmServices(this MELLAREXServerConnection serverConnection, int cropYear)
    {
        var request = new GetAllFarmAdditionalFarmServicesByGrower_RequestDto()
        {
            CropYear = cropYear,
        };
        var response = await serverConnection
            .SimpleServerRequest<GetAllFarmAdditionalFarmServicesByGrower_RequestDto, GetAllFarmAdditionalFarmServicesByGrower_ResponseDto>(
                request)
            .ConfigureAwait(false);
        // Null on failure; callers must check before reading the result.
        if (!response.Success) return null;
        return response.Result;
    }
}

/// <summary>
/// The only parameter is the crop year.
/// </summary>
public class GetAllFarmAdditionalFarmServicesByGrower_RequestDto
{
    public int CropYear { get; set; }
}
