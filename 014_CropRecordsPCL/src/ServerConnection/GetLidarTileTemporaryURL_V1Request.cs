/*
 * Extension method that sends one lidar index ID to the server and returns the response carrying a
 * temporary URL, or null when the request wrapper reports failure.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetLidarTileTemporaryURL_V1Request
    {
        public static async Task<GetLidarTileTemporaryURL_V1ResultDTO> GetLidarTileTemporaryURL_V1(
            this MELLAREXServerConnection serverConnection,
            Guid lidarIndexID
        )
        {
            var request = new GetLidarTileTemporaryURL_V1RequestDTO()
            {
                LidarIndexID = lidarIndexID
            };

            // With CancellationToken.None the caller cannot cancel the request, and
            // ConfigureAwait(false) lets the rest of the method resume off the captured context.
            var result = await serverConnection.SimpleServerRequest<GetLidarTileTemporaryURL_V1RequestDTO, GetLidarTileTemporaryURL_V1ResultDTO>(request, CancellationToken.None).ConfigureAwait(false);
            if (!result.Success) return null;
            // A non-null result can still hold an empty TemporaryUrl, so check its Success and
            // Errors.
            return result.Result;
        }
    }
}
