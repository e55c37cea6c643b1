/*
 * Converts the given benchmark yield set properties to a DTO, sends a delete request through
 * SimpleServerRequest without cancellation, and returns the server's reply.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.BenchmarkYieldSets;

namespace CropRecordsPCL.ServerConnection.Admin.AdminYpp.AdminYppYieldGoalGenerator.DeleteBenchmarkYieldSet;

public static class AdminYppDeleteBenchmarkYieldSetRequest
{
    public static async Task<AdminBenchmarkYieldSetDeleteResultDto?> AdminYppDeleteBenchmarkYieldSets(this MELLAREXServerConnection serverConnection, IBenchmarkYieldSetProperties benchmarkYieldSetProperties)
    {
        var requestObject = new AdminBenchmarkYieldSetDeleteRequestDto(benchmarkYieldSetProperties.ToDto());

        var serverResult = await serverConnection.SimpleServerRequest<AdminBenchmarkYieldSetDeleteRequestDto, AdminBenchmarkYieldSetDeleteResultDto>(requestObject, System.Threading.CancellationToken.None)
            .ConfigureAwait(false);

        // A failed request yields null rather than a reply, so callers must tell a null return
        // apart from a reply whose own Success is false.
        if (!serverResult.Success)
            return null;

        return serverResult.Result!;
    }
}
