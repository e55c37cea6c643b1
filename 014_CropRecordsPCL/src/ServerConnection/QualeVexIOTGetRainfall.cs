/*
 * Fetches rainfall for one system serial number between two dates. It returns the result DTO,
 * which holds rainfall records and normals records, or null when the server request fails.
 */
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class QualeVexIOTGetRainfall
    {
        public static async Task<QualeVexIOTGetRainfallResultDTO>
            GetRainfallAsync(this MELLAREXServerConnection srServerConnection, int systemSerialNumber, DateTime startDate,
                DateTime endDate, System.Threading.CancellationToken? ct = null)
        {
            var req = new QualeVexIOTGetRainfallRequestDTO
            {
                SystemSerialNumber = systemSerialNumber,
                StartDate = startDate,
                EndDate = endDate,
            };

            var result = await srServerConnection.SimpleServerRequest<QualeVexIOTGetRainfallRequestDTO, QualeVexIOTGetRainfallResultDTO>(req, ct ?? System.Threading.CancellationToken.None).ConfigureAwait(false);

            if (!result.Success)
                return null;


            // The result's own Success and ErrorMessage are returned without being checked, so
            // callers must read them.
            return result.Result;
        }
    }
}
