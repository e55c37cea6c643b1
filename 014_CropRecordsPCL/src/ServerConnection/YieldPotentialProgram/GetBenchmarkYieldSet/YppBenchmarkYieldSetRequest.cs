/*
 * Requests benchmark yield sets without setting any field: the request DTO goes out with every id
 * null and an empty CropGroup. The result is returned unless the response reports failure, in
 * which case the method returns null.
 */
namespace CropRecordsPCL.ServerConnection.YieldPotentialProgram.GetBenchmarkYieldSet;

public static class YppBenchmarkYieldSetRequest
{
    public static async Task<BenchmarkYieldSetResultDto?> YppGetValidBenchmarkYieldSets(this MELLAREXServerConnection serverConnection)
    {
        BenchmarkYieldSetRequestDto benchmarkYieldSetRequestDto = new BenchmarkYieldSetRequestDto()
        {

        };
        
        SRServerRequestResult<BenchmarkYieldSetResultDto> serverRequestResult =
            await serverConnection.SimpleServerRequest<BenchmarkYieldSetRequestDto, BenchmarkYieldSetResultDto>(benchmarkYieldSetRequestDto).ConfigureAwait(false);
        
        return serverRequestResult is { Success: false } ? null : serverRequestResult.Result;

    }
}
