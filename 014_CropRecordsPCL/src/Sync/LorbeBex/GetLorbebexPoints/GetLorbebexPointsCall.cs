/*
 * Adds a server call that fetches points for one named source within a StartTicks to EndTicks
 * range. It returns null when the request fails.
 */
using CropRecordsPCL.ServerConnection;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Sync.LorbeBex.GetLorbebexPoints
{
    public static class GetLorbebexPointsCall
    {
        public static async Task<GetLorbebexPoints_Result?> GetLorbebexPoints(this MELLAREXServerConnection serverConnection,
            string lorbebexName, long startTicks, long endTicks)
        {
            // The start and end ticks are passed through unchanged; which time base they use and
            // whether the range includes its ends is left to the server.
            var request = new GetLorbebexPoints_Request() { LorbebexName = lorbebexName
                , StartTicks = startTicks, EndTicks = endTicks};
            var serverResult = await serverConnection.SimpleServerRequest<GetLorbebexPoints_Request, GetLorbebexPoints_Result>(request, CancellationToken.None).ConfigureAwait(false);

            return serverResult.Success ? serverResult.Result : null;
        }
    }

   
}
