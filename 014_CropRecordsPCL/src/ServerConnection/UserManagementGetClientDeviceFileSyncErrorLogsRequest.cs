/*
 * Requests the file sync error logs of a client device chosen by the caller. It returns the reply
 * as UserManagementGetClientDeviceFileSyncErrorLogsResultDTO, or null when the request fails.
 */
using CropRecordsPCL.Sync;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public class UserManagementGetClientDeviceFileSyncErrorLogsRequestDTO
    {
        public Guid ClientDeviceID { get; set; } = Guid.Empty;
    }

    public static class UserManagementGetClientDeviceFileSyncErrorLogsRequest
    {
        /// <returns>null - Error</returns>
        public static async Task<UserManagementGetClientDeviceFileSyncErrorLogsResultDTO?> UserManagementGetClientDeviceFileSyncErrorLogs(this MELLAREXServerConnection serverConnection, Guid otherClientDeviceID)
        {
            var rqDTO = new UserManagementGetClientDeviceFileSyncErrorLogsRequestDTO();
            // The parameter is named otherClientDeviceID but fills the DTO's ClientDeviceID, so
            // any device ID can be queried, not just this device's.
            rqDTO.ClientDeviceID = otherClientDeviceID;

            var rqResult = await serverConnection.SimpleServerRequest<UserManagementGetClientDeviceFileSyncErrorLogsRequestDTO, UserManagementGetClientDeviceFileSyncErrorLogsResultDTO>(rqDTO, CancellationToken.None).ConfigureAwait(false);
            if (!rqResult.Success)
            {
                return null;
            }

            return rqResult.Result;
        }
    }
}
