/*
 * Sends an empty request for every benchmark yield set, without cancellation, and returns the
 * reply, or null when the request fails. The reply's own Success flag is separate and is left for
 * the caller to check.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;


namespace CropRecordsPCL.ServerConnection.Admin.AdminYpp.AdminYppYieldGoalGenerator.GetBenchmarkYieldSets;

public static class AdminYppGetBenchmarkYieldSetRequest
{
    public static async Task<AdminBenchmarkYieldSetResultDto?> AdminYppGetBenchmarkYieldSets(this MELLAREXServerConnection serverConnection)
    {
        var requestObject = new AdminBenchmarkYieldSetRequestDto();

        var serverResult = await serverConnection.SimpleServerRequest<AdminBenchmarkYieldSetRequestDto, AdminBenchmarkYieldSetResultDto>(requestObject, System.Threading.CancellationToken.None)
            .ConfigureAwait(false);

        if (!serverResult.Success)
            return null;

        return serverResult.Result!;
    }
}
