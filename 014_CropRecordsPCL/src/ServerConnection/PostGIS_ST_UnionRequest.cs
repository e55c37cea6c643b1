/*
 * Extension method that sends two WKT strings to the server and returns the response carrying a
 * single resulting WKT string, or null when the wrapper's Success is false.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public static class PostGIS_ST_UnionRequest
    {
        public static async Task<PostGIS_ST_UnionResultDTO> PostGIS_ST_Union(
            this MELLAREXServerConnection serverConnection,
            string wkt_A,
            string wkt_B
            )
        {
            var request = new PostGIS_ST_UnionRequestDTO()
            {
                Wkt_A = wkt_A,
                Wkt_B = wkt_B
            };
            var result = await serverConnection.SimpleServerRequest<PostGIS_ST_UnionRequestDTO, PostGIS_ST_UnionResultDTO>(request, CancellationToken.None).ConfigureAwait(false);
            // Same null-on-failure rule as the other calls, written as a ternary, and a non-null
            // DTO still needs its own Success checked.
            return !result.Success ? null : result.Result;
        }
    }
}
