/*
 * Requests the map generation details for one field by its Guid. It returns the server's result,
 * with the field's unprocessed and processed request lists, or null when the request does not
 * succeed.
 */
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class QualeVexGetMapGenerationDetailsForField
    {
        public static async Task<QualeVexMapGenerationDetailsForFieldResultDTO> GetMapGenerationDetailsForField(
            this MELLAREXServerConnection serverConnection,
            Guid fieldID
        )
        {
            var request = new QualeVexMapGenerationDetailsForFieldRequestDTO()
            {
                FieldID = fieldID,
            };

            // No cancellation token is accepted, so the call always uses CancellationToken.None.
            var result = await serverConnection.SimpleServerRequest<QualeVexMapGenerationDetailsForFieldRequestDTO, QualeVexMapGenerationDetailsForFieldResultDTO>(request, System.Threading.CancellationToken.None).ConfigureAwait(false);

            if (!result.Success)
                return null;

            return result.Result;

        }
    }
}
