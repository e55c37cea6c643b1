/*
 * Fetches soil moisture per zone for one system serial number on one date. It returns the result
 * DTO, or null when the server request fails.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class QualeVexIOTGetSoilMoistureForSwatZone
    {
        public static async Task<QualeVexIOTGetSoilMoistureForSwatZoneResultDTO>
            GetSoilMoistureForSwatZoneAsync(this MELLAREXServerConnection srServerConnection, int systemSerialNumber, DateTime date, CancellationToken cancellationToken)
        {
            var req = new QualeVexIOTGetSoilMoistureForSwatZoneRequestDTO
            {
                SystemSerialNumber = systemSerialNumber,
                Date = date,
            };


            // Unlike the other fetch methods in this folder, this one requires the token and
            // passes it straight through, with no CancellationToken.None fallback.
            var result = await srServerConnection.SimpleServerRequest<QualeVexIOTGetSoilMoistureForSwatZoneRequestDTO, QualeVexIOTGetSoilMoistureForSwatZoneResultDTO>(req, cancellationToken).ConfigureAwait(false);

            if (!result.Success) return null;

            return result.Result;
        }
    }
}
