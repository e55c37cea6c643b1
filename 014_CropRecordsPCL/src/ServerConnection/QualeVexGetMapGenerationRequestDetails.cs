/*
 * Requests the full details of one map generation request by its Guid, including status and log
 * data. It returns the result DTO, or null when the server request fails.
 */
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class QualeVexGetMapGenerationRequestDetails
    {
        public static async Task<QualeVexGetMapGenerationRequestDetailsResultDTO> GetMapGenerationRequestDetails(
            this MELLAREXServerConnection serverConnection,
            Guid qualeVexMapRequestID
        )
        {
            // Only the request ID is sent; the field, scheduling values and timestamps in the
            // result all come back from the server.
            var request = new QualeVexGetMapGenerationRequestDetailsRequestDTO()
            {
               QualeVexMapRequestID = qualeVexMapRequestID,
            };

            var result = await serverConnection.SimpleServerRequest<QualeVexGetMapGenerationRequestDetailsRequestDTO, QualeVexGetMapGenerationRequestDetailsResultDTO>(request, System.Threading.CancellationToken.None).ConfigureAwait(false);

            if (!result.Success)
                return null;

            return result.Result;

        }


    }
}
