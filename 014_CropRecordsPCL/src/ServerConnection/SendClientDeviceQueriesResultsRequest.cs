/*
 * Sends result rows for this client device. The device ID comes from the connection's
 * ClientDeviceUser and the rows from the caller, and both go into one request DTO. The reply has
 * separate Success and Errors flags, and a failed request returns null.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public class SendClientDeviceQueriesResultsRequestDTO
    {
        public Guid ClientDeviceID { get; set; } = Guid.Empty;

        public List<ServerSync_SendClientDeviceQueriesResults_Request_Row_V1> Results { get; set; } = new List<ServerSync_SendClientDeviceQueriesResults_Request_Row_V1>();
    }

    public class SendClientDeviceQueriesResultsResultDTO
    {
        public bool Success { get; set; }

        public bool Errors { get; set; }
    }

    public static class SendClientDeviceQueriesResultsRequest
    {
        /// <returns>null - Error</returns>
        public static async Task<SendClientDeviceQueriesResultsResultDTO?> SyncSendClientDeviceQueriesResults(this MELLAREXServerConnection serverConnection, List<ServerSync_SendClientDeviceQueriesResults_Request_Row_V1> rows)
        {
            var rqDTO = new SendClientDeviceQueriesResultsRequestDTO();
            // The ID is taken from the connection rather than a parameter, so results are tagged
            // with the current device.
            rqDTO.ClientDeviceID = serverConnection.ClientDeviceUser.ClientDeviceID;
            // The caller's row list is placed in the DTO directly.
            rqDTO.Results = rows;

            var rqResult = await serverConnection.SimpleServerRequest<SendClientDeviceQueriesResultsRequestDTO, SendClientDeviceQueriesResultsResultDTO>(rqDTO, CancellationToken.None).ConfigureAwait(false);
            if (!rqResult.Success)
            {
                return null;
            }

            return rqResult.Result;
        }
    }
}
