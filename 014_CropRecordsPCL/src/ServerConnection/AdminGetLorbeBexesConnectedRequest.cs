/*
 * Admin call that fetches the connected LorbeBexes. It posts an empty
 * AdminGetLorbeBexesConnectedRequestDTO through SimpleServerRequest and returns the decoded
 * result, or null on any failure.
 */
using System;
using System.Threading.Tasks;
using CropRecords;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public static class AdminGetLorbeBexesConnectedRequest
    {
        public static async Task<AdminGetLorbeBexesConnectedResultDTO> AdminGetLorbeBexesConnected(this MELLAREXServerConnection serverConnection)
        {
            // The request carries no fields. The server learns what to do only from the
            // requesttype query value, which is taken from this type's name.
            var request = new AdminGetLorbeBexesConnectedRequestDTO
            {
			};
			var requestResult = await serverConnection.SimpleServerRequest<AdminGetLorbeBexesConnectedRequestDTO, AdminGetLorbeBexesConnectedResultDTO>(request, System.Threading.CancellationToken.None).ConfigureAwait(false);
            if (!requestResult.Success)
            {
                return null;
            }

	        return requestResult.Result;
        }
    }
}
