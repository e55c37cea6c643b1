/*
 * Fetches weather observation records for one system serial number between a start and an end
 * date. It returns the result DTO, or null when the server request fails.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class QualeVexIOTGetWeatherObservations
    {
        public static async Task<QualeVexIOTGetWeatherObservationsResultDTO> GetWeatherObservationsAsync(this MELLAREXServerConnection srServerConnection, int systemSerialNumber,
            DateTime startDate,
            DateTime endDate,
            System.Threading.CancellationToken? ct = null)
        {
            var req = new QualeVexIOTGetWeatherObservationsRequestDTO
            {
                SystemSerialNumber = systemSerialNumber,
                StartDate = startDate,
                EndDate = endDate,
            };

            // The nullable ct lets callers leave out a token; CancellationToken.None is then sent
            // to the helper.
            var result = await srServerConnection.SimpleServerRequest<QualeVexIOTGetWeatherObservationsRequestDTO, QualeVexIOTGetWeatherObservationsResultDTO>(req, ct ?? System.Threading.CancellationToken.None).ConfigureAwait(false);

            if (!result.Success)
                return null;


            return result.Result;
        }
    }
}
