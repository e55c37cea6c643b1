/*
 * Extension method that asks the server for a cropped piece of one tile. It fills a request with a
 * bounding box, a tile-format flag and a projection code, adds the single tile path, and returns
 * the response DTO, or null when the wrapper reports failure.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetLidarCroppedTile_V2Request
    {
        public static async Task<GetLidarCroppedTile_V2ResultDTO> GetLidarCroppedTile_V2(
            this MELLAREXServerConnection serverConnection,
            string tilePath,
            double maxX,
            double minX,
            double maxY,
            double minY,
            bool generateADMSFriendlyTiles,
            int epsgprojection
            )
        {
            // FieldRoot__text is not assigned here and stays empty.
            var request = new GetLidarCroppedTile_V2RequestDTO()
            {
                CroppedBoundary_maxX__4326 = maxX,
                CroppedBoundary_minX__4326 = minX,
                CroppedBoundary_maxY__4326 = maxY,
                CroppedBoundary_minY__4326 = minY,
                GenerateADMSFriendlyTiles = generateADMSFriendlyTiles,
                Epsgprojection = epsgprojection
            };
            // The DTO holds a list, but this method always sends exactly one path. The path is
            // appended after construction because the DTO's initializer already creates the list.
            request.HugeTiles__filenamePath.Add(tilePath);
            var result = await serverConnection.SimpleServerRequest<GetLidarCroppedTile_V2RequestDTO, GetLidarCroppedTile_V2ResultDTO>(request, CancellationToken.None).ConfigureAwait(false);
            if (!result.Success) return null;
            return result.Result;
        }
    }
}
