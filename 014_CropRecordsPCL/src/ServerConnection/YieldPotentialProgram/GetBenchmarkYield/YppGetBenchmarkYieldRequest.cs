/*
 * Fetches one benchmark yield for a yield set, an optional crop and variety, and a crop group. The
 * arguments pass straight into the request DTO constructor and the request goes through
 * SimpleServerRequest. The result comes back only when Success is true; otherwise the method
 * returns null.
 */
namespace CropRecordsPCL.ServerConnection.YieldPotentialProgram.GetBenchmarkYield;

public static class YppGetBenchmarkYieldRequest
{
    public static async Task<BenchmarkYieldGetResultDto?> YppGetBenchmarkYield(this MELLAREXServerConnection serverConnection,
        Guid benchmarkYieldSetId,
        Guid? cropId,
        Guid? cropVarietyId,
        string cropGroup)
    {
        BenchmarkYieldGetRequestDto benchmarkYieldGetRequestDto =
            new BenchmarkYieldGetRequestDto(benchmarkYieldSetId, cropId, cropVarietyId, cropGroup);

        SRServerRequestResult<BenchmarkYieldGetResultDto> serverRequestResult =
            await serverConnection.SimpleServerRequest<BenchmarkYieldGetRequestDto, BenchmarkYieldGetResultDto>(
                benchmarkYieldGetRequestDto).ConfigureAwait(false);

        return serverRequestResult is { Success: true } ? serverRequestResult.Result : null;
    }
}
