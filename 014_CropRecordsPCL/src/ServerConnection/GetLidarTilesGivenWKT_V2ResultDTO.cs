/*
 * Response payload for the WKT tile search: status flags, an error message, a TilesFound count and
 * a tile list that starts empty rather than null.
 */
using System.Collections.Generic;
using CropRecordsPCL;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public class GetLidarTilesGivenWKT_V2ResultDTO
    {
        public bool Errors { get; set; }
        public string ErrorMessage { get; set; } = "";
        public bool Success { get; set; }
        public int TilesFound { get; set; }
        public List<ServerSync_Lidar_GetLidarTilesGivenWKT_Tile_Result_V2> Tiles { get; set; } = new List<ServerSync_Lidar_GetLidarTilesGivenWKT_Tile_Result_V2>();
    }
}
