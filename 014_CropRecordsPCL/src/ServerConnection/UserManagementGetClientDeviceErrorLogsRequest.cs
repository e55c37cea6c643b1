/*
 * Lists the error logs recorded for a client device. The caller passes the device ID rather than
 * the method reading it from the connection, so it can target a device other than this one.
 * Returns null if the request fails.
 */
using CropRecordsPCL.Sync;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public class UserManagementGetClientDeviceErrorLogsRequestDTO
    {
        public Guid ClientDeviceID { get; set; } = Guid.Empty;
    }

    public class UserManagementGetClientDeviceErrorLogsResultDTO
    {
        public bool Errors { get; set; }

        /// <summary>
        /// Starts as an empty list rather than null.
        /// </summary>
        public List<ServerSync_UserManagement_GetClientDeviceErrorLogs_Result_Log_V1> Logs { get; set; } = new List<ServerSync_UserManagement_GetClientDeviceErrorLogs_Result_Log_V1>();
    }

    public static class UserManagementGetClientDeviceErrorLogsRequest
    {
        /// <returns>null - Error</returns>
        public static async Task<UserManagementGetClientDeviceErrorLogsResultDTO?> UserManagementGetClientDeviceErrorLogs(this MELLAREXServerConnection serverConnection, Guid clientDeviceID)
        {
            var rqDTO = new UserManagementGetClientDeviceErrorLogsRequestDTO();
            rqDTO.ClientDeviceID = clientDeviceID;

            // Passes CancellationToken.None, so the caller cannot cancel this call.
            var rqResult = await serverConnection.SimpleServerRequest<UserManagementGetClientDeviceErrorLogsRequestDTO, UserManagementGetClientDeviceErrorLogsResultDTO>(rqDTO, CancellationToken.None).ConfigureAwait(false);
            if (!rqResult.Success)
            {
                return null;
            }

            return rqResult.Result;
        }
    }

}
