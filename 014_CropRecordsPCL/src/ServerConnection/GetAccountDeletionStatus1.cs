/*
 * Queries account deletion status by sending a request DTO that takes no parameters. The switch
 * returns the result only when the response is an SRServerRequestResult whose Success is true. A
 * failed response gives null, and so does a null response, because null matches no type pattern.
 */
using System;
using System.Threading.Tasks;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetAccountDeletionStatus1
    {
        public static async Task<ServerSync_GetAccountDeletionStatus_Result_DTO> GetAccountDeletionStatus(this MELLAREXServerConnection serverConnection)
        {
            var request = new ServerSync_GetAccountDeletionStatus_Request_DTO();

            var serverRequestResult = await serverConnection.SimpleServerRequest<ServerSync_GetAccountDeletionStatus_Request_DTO, ServerSync_GetAccountDeletionStatus_Result_DTO>(request).ConfigureAwait(false);

            return serverRequestResult switch 
            {
                SRServerRequestResult<ServerSync_GetAccountDeletionStatus_Result_DTO> successfulResult when successfulResult.Success => successfulResult.Result,
                _ => null
            };
        }
    }
}
