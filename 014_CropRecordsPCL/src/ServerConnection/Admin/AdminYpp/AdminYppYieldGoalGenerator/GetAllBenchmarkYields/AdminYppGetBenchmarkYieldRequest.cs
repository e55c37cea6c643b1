/*
 * Requests the benchmark yields of one set by id, with no cancellation, and returns the reply, or
 * null when the request fails. The null-forgiving operator on Result assumes a successful request
 * always carries a reply.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;


namespace CropRecordsPCL.ServerConnection.Admin.AdminYpp.AdminYppYieldGoalGenerator.GetAllBenchmarkYields;

public static class AdminYppGetBenchmarkYieldRequest
{
    public static async Task<AdminBenchmarkYieldsGetResultDto?> AdminYppGetBenchBenchmarkYields(this MELLAREXServerConnection serverConnection, Guid benchmarkYieldSetId)
    {
        var requestObject = new AdminBenchmarkYieldsGetRequestDto(benchmarkYieldSetId);

        var serverResult = await serverConnection.SimpleServerRequest<AdminBenchmarkYieldsGetRequestDto, AdminBenchmarkYieldsGetResultDto>(requestObject, System.Threading.CancellationToken.None)
            .ConfigureAwait(false);

        if (!serverResult.Success)
            return null;

        return serverResult.Result!;
    }
}
