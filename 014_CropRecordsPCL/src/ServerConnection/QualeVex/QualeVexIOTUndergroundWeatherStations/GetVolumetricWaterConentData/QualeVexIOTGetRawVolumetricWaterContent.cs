/*
 * Fetches raw volumetric water content records for one system serial number between two dates. The
 * extension method copies its arguments into the request DTO, sends it with SimpleServerRequest,
 * and returns the result DTO, or null when the request reports failure.
 */
namespace CropRecordsPCL.ServerConnection.QualeVex.QualeVexIOTUndergroundWeatherStations.GetVolumetricWaterConentData;

public static class QualeVexIOTGetRawVolumetricWaterContent
{
    public static async Task<QualeVexIOTGetRawVolumetricWaterResultDTO?> GetRawVolumetricWaterContentData(this MELLAREXServerConnection srServerConnection,
        int systemSerialNumber,
        DateTime startDate,
        DateTime endDate,
        CancellationToken? cancellationToken = null)
    {
        QualeVexIOTGetRawVolumetricWaterRequestDTO requestDto = new QualeVexIOTGetRawVolumetricWaterRequestDTO()
        {
            SystemSerialNumber = systemSerialNumber,
            StartDate = startDate,
            EndDate = endDate,
        };

        // A missing token becomes CancellationToken.None, so this call cannot then be cancelled;
        // GraphWidth is left at 0.
        SRServerRequestResult<QualeVexIOTGetRawVolumetricWaterResultDTO> serverRequestResult = await srServerConnection.SimpleServerRequest<
            QualeVexIOTGetRawVolumetricWaterRequestDTO,
            QualeVexIOTGetRawVolumetricWaterResultDTO>(requestDto, cancellationToken ?? CancellationToken.None).ConfigureAwait(false);

        return serverRequestResult is { Success: false }
            ? null
            : serverRequestResult.Result;
    }
}
