/*
 * Fetches a soil moisture time series for one system serial number between two dates. It returns
 * the result DTO, or null when the server request does not succeed.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class QualeVexIOTGetSoilMoistureForTime
    {
        public static async Task<QualeVexIOTGetSoilMoistureForTimeResultDto> GetSoilMoistureForTimeAsync(this MELLAREXServerConnection srServerConnection, int systemSerialNumber, DateTime startDate, DateTime endDate, CancellationToken? ct = null)
        {
            var req = new QualeVexIOTGetSoilMoistureForTimeRequestDto
            {
                SystemSerialNumber = systemSerialNumber,
                StartDate = startDate,
                EndDate = endDate,
            };


            // Passing no token sends CancellationToken.None to the helper, so the request then
            // runs without any way to cancel it.
            var result = await srServerConnection.SimpleServerRequest<QualeVexIOTGetSoilMoistureForTimeRequestDto, QualeVexIOTGetSoilMoistureForTimeResultDto>(req, ct ?? System.Threading.CancellationToken.None).ConfigureAwait(false);

            if (!result.Success)
                return null;


            return result.Result;
        }
    }
}
