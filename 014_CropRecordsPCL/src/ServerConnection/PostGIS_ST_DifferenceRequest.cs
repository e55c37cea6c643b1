/*
 * Extension method that sends two WKT strings to the server and returns the response holding a
 * resulting WKT string, or null when the wrapper's Success is false.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class PostGIS_ST_DifferenceRequest
    {
        public static async Task<PostGIS_ST_DifferenceResultDTO> PostGIS_ST_Difference(
            this MELLAREXServerConnection serverConnection,
            string wkt_A,
            string wkt_B
            )
        {
            // Argument order is kept, so swapping wkt_A and wkt_B changes which geometry is sent
            // as A.
            var request = new PostGIS_ST_DifferenceRequestDTO()
            {
                Wkt_A = wkt_A,
                Wkt_B = wkt_B
            };
            var result = await serverConnection.SimpleServerRequest<PostGIS_ST_DifferenceRequestDTO, PostGIS_ST_DifferenceResultDTO>(request, CancellationToken.None).ConfigureAwait(false);
            return !result.Success ? null : result.Result;
        }
    }
}
