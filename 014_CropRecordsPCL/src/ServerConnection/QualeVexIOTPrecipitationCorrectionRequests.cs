/*
 * Reads and updates precipitation correction data for a serial number and year through the
 * connection's generic request helper. The two read methods return the server's result DTO, or
 * null when the request fails. Those DTOs carry their own Success flag, which the read methods do
 * not inspect. The update method folds both levels of success into a single bool.
 */
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT;

namespace CropRecordsPCL.ServerConnection
{
    public static class QualeVexIOTPrecipitationCorrectionRequests
    {
        public static async Task<QualeVexIOTGetPrecipitationCorrectionResultDTO> GetPrecipitationCorrectionAsync(
            this MELLAREXServerConnection serverConnection,
            int serialNumber,
            int year,
            CancellationToken? ct = null)
        {
            var req = new QualeVexIOTGetPrecipitationCorrectionRequestDTO { SerialNumber = serialNumber, Year = year };

            SRServerRequestResult<QualeVexIOTGetPrecipitationCorrectionResultDTO> result = await serverConnection.SimpleServerRequest<QualeVexIOTGetPrecipitationCorrectionRequestDTO, QualeVexIOTGetPrecipitationCorrectionResultDTO>(req, ct ?? CancellationToken.None).ConfigureAwait(false);

            // A failed request yields null; a successful one hands back the DTO even when that
            // DTO's own Success is false.
            return result.Success ? result.Result : null;
        }

        /// <summary>
        /// Follows the same pattern as GetPrecipitationCorrectionAsync but returns the adjusted
        /// rainfall record list for the year.
        /// </summary>
        public static async Task<QualeVexIOTGetAdjustedPrecipitationResultDTO> GetAdjustedPrecipitationAsync(
            this MELLAREXServerConnection serverConnection,
            int serialNumber,
            int year,
            CancellationToken? ct = null)
        {
            var req = new QualeVexIOTGetAdjustedPrecipitationRequestDTO { SerialNumber = serialNumber, Year = year };

            SRServerRequestResult<QualeVexIOTGetAdjustedPrecipitationResultDTO> result = await serverConnection.SimpleServerRequest<QualeVexIOTGetAdjustedPrecipitationRequestDTO, QualeVexIOTGetAdjustedPrecipitationResultDTO>(req, ct ?? CancellationToken.None).ConfigureAwait(false);

            return result.Success ? result.Result : null;
        }

        public static async Task<bool> UpdatePrecipitationCorrectionAsync(
            this MELLAREXServerConnection serverConnection,
            QualeVexIOTPrecipitationCorrectionDto data,
            CancellationToken? ct = null)
        {
            var req = new QualeVexIOTUpdatePrecipitationCorrectionRequestDTO { Data = data };

            SRServerRequestResult<QualeVexIOTUpdatePrecipitationCorrectionResultDTO> result = await serverConnection.SimpleServerRequest<QualeVexIOTUpdatePrecipitationCorrectionRequestDTO, QualeVexIOTUpdatePrecipitationCorrectionResultDTO>(req, ct ?? CancellationToken.None).ConfigureAwait(false);

            // True only when the request succeeded and the returned DTO reports Success. A null
            // DTO makes the ?. comparison null == true, which is false.
            return result.Success && result.Result?.Success == true;
        }
    }
}
