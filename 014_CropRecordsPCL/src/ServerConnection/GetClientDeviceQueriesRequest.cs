/*
 * Fetches the query rows for this client device. The device ID is read from the connection's
 * ClientDeviceUser, so the caller supplies nothing but the connection. On failure it returns null;
 * otherwise it returns the result with its Requests list.
 */
using CropRecordsPCL.Sync;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public class GetClientDeviceQueriesRequestDTO
    {
        public Guid ClientDeviceID { get; set; } = Guid.Empty;
    }

    public class GetClientDeviceQueriesResultDTO
    {
        public bool Errors { get; set; }

        public List<ServerSync_GetClientDeviceQueries_Result_Row_V1> Requests { get; set; } = new List<ServerSync_GetClientDeviceQueries_Result_Row_V1>();
    }

    public static class GetClientDeviceQueriesRequest
    {
        /// <returns>null - Error</returns>
        public static async Task<GetClientDeviceQueriesResultDTO?> GetClientDeviceQueries(this MELLAREXServerConnection serverConnection)
        {
            var rqDTO = new GetClientDeviceQueriesRequestDTO();
            // The device ID comes from the connection, so the connection must hold the intended
            // ClientDeviceUser before this call.
            rqDTO.ClientDeviceID = serverConnection.ClientDeviceUser.ClientDeviceID;

            var rqResult = await serverConnection.SimpleServerRequest<GetClientDeviceQueriesRequestDTO, GetClientDeviceQueriesResultDTO>(rqDTO, CancellationToken.None).ConfigureAwait(false);
            if (!rqResult.Success)
            {
                return null;
            }

            return rqResult.Result;
        }
    }

}
