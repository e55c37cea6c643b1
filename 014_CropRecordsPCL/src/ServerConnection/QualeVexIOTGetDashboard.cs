/*
 * Fetches the dashboard data for one system serial number on one date. It returns the result DTO,
 * or null when the request is not successful.
 */
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class QualeVexIOTGetDashboard
    {
        public static async Task<QualeVexIOTGetDashboardResultDto>
            GetDashboardAsync(this MELLAREXServerConnection srServerConnection, int serialNumber, DateTime date,
                System.Threading.CancellationToken? ct = null)
        {
            var req = new QualeVexIOTGetDashboardRequestDto
            {
                SystemSerialNumber = serialNumber,
                Date = date,
            };

            // A null token is replaced with CancellationToken.None, so leaving out ct makes the
            // request impossible to cancel.
            var result = await srServerConnection.SimpleServerRequest<QualeVexIOTGetDashboardRequestDto, QualeVexIOTGetDashboardResultDto>(req, ct ?? System.Threading.CancellationToken.None).ConfigureAwait(false);

            if (!result.Success)
                return null;

            return result.Result;
        }
    }
}
