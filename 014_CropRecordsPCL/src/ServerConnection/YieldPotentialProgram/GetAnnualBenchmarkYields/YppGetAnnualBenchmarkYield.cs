/*
 * Fetches annual benchmark yields for a region and a set of crop years. The arguments go into the
 * request DTO's constructor and SimpleServerRequest sends it. The result comes back only when
 * Success is true, so a failed or null response returns null.
 */
namespace CropRecordsPCL.ServerConnection.YieldPotentialProgram.GetAnnualBenchmarkYields;

public static class YppGetAnnualBenchmarkYield
{
    public static async Task<AnnualBenchmarkYieldGetResultDto?> YppGetAnnualBenchmarkYields(this MELLAREXServerConnection serverConnection,
        string region,
        List<int> cropYears)
    {
        AnnualBenchmarkYieldGetRequestDto annualBenchmarkYieldGetRequestDto =
            new AnnualBenchmarkYieldGetRequestDto(region, cropYears);

        SRServerRequestResult<AnnualBenchmarkYieldGetResultDto> serverRequestResult =
            await serverConnection.SimpleServerRequest<AnnualBenchmarkYieldGetRequestDto, AnnualBenchmarkYieldGetResultDto>(
                annualBenchmarkYieldGetRequestDto).ConfigureAwait(false);

        return serverRequestResult is { Success: true } ? serverRequestResult.Result : null;
    }
}
