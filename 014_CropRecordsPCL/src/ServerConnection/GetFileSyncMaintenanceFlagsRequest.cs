/*
 * Asks for file-sync maintenance flags with an empty request and the caller's cancellation token.
 * It returns null if the wrapper reports failure, and otherwise the result, whose own Errors flag
 * is not checked here.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetFileSyncMaintenanceFlagsRequest
    {
        public async static Task<GetFileSyncMaintenanceFlagsResultDTO> GetFileSyncMaintenanceFlags(this MELLAREXServerConnection serverConnection, CancellationToken cancelToken)
        {
            GetFileSyncMaintenanceFlagsRequestDTO requestDto = new GetFileSyncMaintenanceFlagsRequestDTO();

            SRServerRequestResult<GetFileSyncMaintenanceFlagsResultDTO> result = await serverConnection.SimpleServerRequest<GetFileSyncMaintenanceFlagsRequestDTO, GetFileSyncMaintenanceFlagsResultDTO>(requestDto, cancelToken).ConfigureAwait(false);

            if (!result.Success)
            {
                return null;
            }

            return result.Result;
        }
    }
}
