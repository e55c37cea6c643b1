/*
 * Response payload for the cropped-tile call: status flags, an error message, a reported tile
 * count and the tile list.
 */
using System.Collections.Generic;
using CropRecordsPCL;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public class GetLidarCroppedTile_V2ResultDTO
    {
        public bool Errors { get; set; }
        public string ErrorMessage { get; set; } = "";
        public bool Success { get; set; }
        /// <summary>
        /// TilesReturned is stored separately from Tiles, and this class does not keep the two in
        /// step.
        /// </summary>
        public int TilesReturned { get; set; }
        public List<ServerSync_Lidar_GetCroppedTile_Tile_Result_V2> Tiles { get; set; } = new List<ServerSync_Lidar_GetCroppedTile_Tile_Result_V2>();
    }
}
