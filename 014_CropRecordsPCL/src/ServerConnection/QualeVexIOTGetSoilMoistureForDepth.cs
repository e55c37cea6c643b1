/*
 * Fetches soil moisture by depth for one system serial number on a single date. It returns the
 * result DTO, whose payload is a set of per-zone depth records, or null on failure.
 */
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class QualeVexIOTGetSoilMoistureForDepth
    {
        public static async Task<QualeVexIOTGetSoilMoistureForDepthResultDTO>
            GetSoilMoistureForDepthAsync(this MELLAREXServerConnection srServerConnection, int systemSerialNumber, DateTime date, System.Threading.CancellationToken? ct = null)
        {
            var req = new QualeVexIOTGetSoilMoistureForDepthRequestDTO
            {
                SystemSerialNumber = systemSerialNumber,
                Date = date,
            };

            // When ct is null, CancellationToken.None is used instead, so the request then cannot
            // be cancelled.
            var result = await srServerConnection.SimpleServerRequest<QualeVexIOTGetSoilMoistureForDepthRequestDTO, QualeVexIOTGetSoilMoistureForDepthResultDTO>(req, ct ?? System.Threading.CancellationToken.None).ConfigureAwait(false);

            if (!result.Success)
                return null;


            return result.Result;
        }
    }
}
