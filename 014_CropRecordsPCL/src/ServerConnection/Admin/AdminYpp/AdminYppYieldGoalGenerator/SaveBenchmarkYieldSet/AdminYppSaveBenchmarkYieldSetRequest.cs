/*
 * Wraps the given benchmark yield set DTO in a save request and sends it through
 * SimpleServerRequest with no cancellation.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.BenchmarkYieldSets;

namespace CropRecordsPCL.ServerConnection.Admin.AdminYpp.AdminYppYieldGoalGenerator.SaveBenchmarkYieldSet;

public static class AdminYppSaveBenchmarkYieldSetRequest
{
    public static async Task<AdminBenchmarkYieldSetSaveResultDto?> AdminYppSaveBenchmarkYieldSet(this MELLAREXServerConnection serverConnection, BenchmarkYieldSetDto benchmarkYieldSetDto)
    {
        var requestObject = new AdminBenchmarkYieldSetSaveRequestDto(benchmarkYieldSetDto);

        var serverResult = await serverConnection.SimpleServerRequest<AdminBenchmarkYieldSetSaveRequestDto, AdminBenchmarkYieldSetSaveResultDto>(requestObject, System.Threading.CancellationToken.None)
            .ConfigureAwait(false);

        // A failed request returns null, which is different from a returned reply whose Success is
        // false. On success, the null-forgiving operator assumes a Result is present.
        if (!serverResult.Success)
            return null;

        return serverResult.Result!;
    }
}
