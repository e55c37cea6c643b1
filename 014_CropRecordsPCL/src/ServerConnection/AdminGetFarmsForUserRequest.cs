/*
 * Fetches the farms visible to the admin user through a single parameterless request on the shared
 * server connection.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class AdminGetFarmsForUserRequest
    {
        public static async Task<AdminGetFarmsForUserResultDTO> AdminGetFarmsForUser(this MELLAREXServerConnection serverConnection)
        {
            AdminGetFarmsForUserRequestDTO request = new AdminGetFarmsForUserRequestDTO();

            SRServerRequestResult<AdminGetFarmsForUserResultDTO> serverRequestResult = await serverConnection.SimpleServerRequest<AdminGetFarmsForUserRequestDTO, AdminGetFarmsForUserResultDTO>(request, CancellationToken.None).ConfigureAwait(false);

            // A failure returns a new result whose Farms list is empty, so callers can iterate it
            // without a null check.
            return ( serverRequestResult.Success == true ) ? serverRequestResult.Result : new AdminGetFarmsForUserResultDTO();
        }
    }
}
