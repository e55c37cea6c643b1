/*
 * Sends one ElnoRex record to the server as an admin update, using the request and result types
 * declared under ElnoRex.AdminUpdateElnoRexRequest instead of declaring its own.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class AdminUpdateElnoRexRequest
{
    public static async Task<ElnoRex.AdminUpdateElnoRexRequest.AdminUpdateElnoRexResultDto?> AdminUpdateElnoRex(this MELLAREXServerConnection serverConnection, ServerSync_Admin_GetElnoRexs_ElnoRex_Result_V1 elnoRex)
    {
        // The record is put into the request as passed in, and nothing here inspects it first.
        var request = new ElnoRex.AdminUpdateElnoRexRequest.AdminUpdateElnoRexRequestDto { ElnoRex = elnoRex };

        var result = await serverConnection.SimpleServerRequest<ElnoRex.AdminUpdateElnoRexRequest.AdminUpdateElnoRexRequestDto, ElnoRex.AdminUpdateElnoRexRequest.AdminUpdateElnoRexResultDto>(request, cancellationToken: CancellationToken.None).ConfigureAwait(false);

        if (!result.Success)
            return null;

        return result.Result;
    }
}
