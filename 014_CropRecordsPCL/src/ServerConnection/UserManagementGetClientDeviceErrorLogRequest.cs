/*
 * Fetches one client device error log by its ID. It returns the log's description, upload time in
 * ticks and full log text, or null when the request fails.
 */
using CropRecordsPCL.Sync;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public class UserManagementGetClientDeviceErrorLogRequestDTO
    {
        public Guid ClientDeviceErrorLogID { get; set; } = Guid.Empty;
    }

    public class UserManagementGetClientDeviceErrorLogResultDTO
    {
        public bool Errors { get; set; }

        public Guid ClientDeviceErrorLogID { get; set; } = Guid.Empty;

        public string Description { get; set; } = "";

        /// <summary>
        /// Kept as a raw long tick count, and turning it into a DateTime is left to the caller.
        /// Nothing here states which time kind the ticks use.
        /// </summary>
        public long UploadDateTicks { get; set; }
        public string LogFileText { get; set; } = "";
    }

    public static class UserManagementGetClientDeviceErrorLogRequest
    {
        /// <returns>null - Error</returns>
        public static async Task<UserManagementGetClientDeviceErrorLogResultDTO?> UserManagementGetClientDeviceErrorLog(this MELLAREXServerConnection serverConnection, Guid clientDeviceErrorLogID)
        {
            var rqDTO = new UserManagementGetClientDeviceErrorLogRequestDTO();
            rqDTO.ClientDeviceErrorLogID = clientDeviceErrorLogID;

            // Passes CancellationToken.None, so the caller cannot cancel this call.
            var rqResult = await serverConnection.SimpleServerRequest<UserManagementGetClientDeviceErrorLogRequestDTO, UserManagementGetClientDeviceErrorLogResultDTO>(rqDTO, CancellationToken.None).ConfigureAwait(false);
            if (!rqResult.Success)
            {
                return null;
            }

            return rqResult.Result;
        }
    }

}
