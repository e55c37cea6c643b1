/*
 * Extension method that sends two WKT strings, A and B, to the server. It returns the response
 * whose AContainsB flag holds the answer, or null when the wrapper's Success is false.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL;


namespace CropRecordsPCL.ServerConnection
{
    public static class PostGIS_ST_ContainsRequest
    {
        public static async Task<PostGIS_ST_ContainsResultDTO> PostGIS_ST_Contains(
            this MELLAREXServerConnection serverConnection,
            string wkt_A,
            string wkt_B
            )
        {
            // Arguments map in order, wkt_A to Wkt_A and wkt_B to Wkt_B, so swapping them swaps
            // which geometry is A.
            var request = new PostGIS_ST_ContainsRequestDTO()
            {
                Wkt_A = wkt_A,
                Wkt_B = wkt_B
            };
            var result = await serverConnection.SimpleServerRequest<PostGIS_ST_ContainsRequestDTO, PostGIS_ST_ContainsResultDTO>(request, CancellationToken.None).ConfigureAwait(false);
            if (!result.Success) return null;
            return result.Result;
        }
    }
}
