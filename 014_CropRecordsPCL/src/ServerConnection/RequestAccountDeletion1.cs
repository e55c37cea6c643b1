/*
 * Submits an account deletion request using an empty request DTO. The switch returns the result
 * only when the response is an SRServerRequestResult with Success set. A failed response gives
 * null, and so does a null one, because null matches no type pattern.
 */
using System;
using System.Threading.Tasks;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.DependencyInjection;

namespace CropRecordsPCL.ServerConnection
{
    public static class RequestAccountDeletion1
    {
        public static async Task<ServerSync_RequestAccountDeletion_Result_DTO> RequestAccountDeletion(this MELLAREXServerConnection serverConnection)
        {
            var request = new ServerSync_RequestAccountDeletion_Request_DTO();

            var serverRequestResult = await serverConnection.SimpleServerRequest<ServerSync_RequestAccountDeletion_Request_DTO, ServerSync_RequestAccountDeletion_Result_DTO>(request).ConfigureAwait(false);

            return serverRequestResult switch 
            {
                SRServerRequestResult<ServerSync_RequestAccountDeletion_Result_DTO> successfulResult when successfulResult.Success => successfulResult.Result,
                _ => null
            };
        }
    }
}
