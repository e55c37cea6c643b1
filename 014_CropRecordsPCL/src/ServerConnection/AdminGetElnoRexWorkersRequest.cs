/*
 * Fetches the ElnoRex worker status list with one extension call on MELLAREXServerConnection,
 * sending an empty request and unwrapping the reply.
 */
using CropRecordsPCL.Models.ElnoRex;

namespace CropRecordsPCL.ServerConnection;

public static class AdminGetElnoRexWorkersRequest
{
    public static async Task<AdminGetElnoRexWorkersStatusResultDTO?> AdminGetElnoRexWorkersStatus(this MELLAREXServerConnection serverConnection)
    {
        var request = new AdminGetElnoRexWorkersStatusRequestDTO();

        var result = await serverConnection.SimpleServerRequest<AdminGetElnoRexWorkersStatusRequestDTO, AdminGetElnoRexWorkersStatusResultDTO>(request, CancellationToken.None).ConfigureAwait(false);

        // Callers get null on failure, with no error detail passed on.
        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class AdminGetElnoRexWorkersStatusRequestDTO
{
}

public class AdminGetElnoRexWorkersStatusResultDTO : BaseResultDTO<List<ElnoRexWorker>>
{
}
