/*
 * Extension method that sends a WKT geometry string and a tile-format flag to the server. It
 * returns the response listing the tiles found, or null when the wrapper's Success is false.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetLidarTilesGivenWKT_V2Request
    {
        public static async Task<GetLidarTilesGivenWKT_V2ResultDTO> GetLidarTilesGivenWKT_V2(
            this MELLAREXServerConnection serverConnection,
            string wkt,
            bool generateADMSFriendlyTiles = false
        )
        {
            // When omitted, the optional generateADMSFriendlyTiles is false. The wkt value is
            // passed on unchecked, including null.
            var request = new GetLidarTilesGivenWKT_V2RequestDTO()
            {
                Wkt = wkt,
                GenerateADMSFriendlyTiles = generateADMSFriendlyTiles
            };

            var result = await serverConnection.SimpleServerRequest<GetLidarTilesGivenWKT_V2RequestDTO, GetLidarTilesGivenWKT_V2ResultDTO>(request, CancellationToken.None).ConfigureAwait(false);
            if (!result.Success) return null;
            return result.Result;
        }
    }
}
