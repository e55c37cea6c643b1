/*
 * Sends the admin request for all crops as an extension method on the server connection.
 * GetAllCrops builds an empty request object and hands it to the private generic helper, which
 * forwards it to SimpleServerRequest with no cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL.ServerConnection.Admin.AdminCrops;

namespace CropRecordsPCL.ServerConnection
{
    public static class AdminCropsServerRequest_Repository
    {
        private static async Task<SRServerRequestResult<ResultType>> SendRequestToServer<RequestType, ResultType>(MELLAREXServerConnection serverConnection, RequestType request)
        {
            return await serverConnection.SimpleServerRequest<RequestType, ResultType>(request, CancellationToken.None).ConfigureAwait(false);
        }

        public static async Task<AdminGetAllCropsResultDTO> GetAllCrops(this MELLAREXServerConnection serverConnection)
        {
            AdminGetAllCropsRequestDTO request = new AdminGetAllCropsRequestDTO();

            SRServerRequestResult<AdminGetAllCropsResultDTO> serverRequestResult = await SendRequestToServer<AdminGetAllCropsRequestDTO, AdminGetAllCropsResultDTO>(serverConnection, request).ConfigureAwait(false);

            // A failed call gives the caller null here, while most sibling admin requests in this
            // folder return an empty result object instead.
            return (serverRequestResult.Success == true) ? serverRequestResult.Result : null;
        }
    }
}
