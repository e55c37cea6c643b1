/*
 * Crop reply with a tile count, success and error fields, and a list of tile entries.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_Lidar_GetCroppedTile_Result_V1
    {
        /// <summary>
        /// tilesReturned is set apart from tiles, so nothing here keeps it equal to tiles.Count.
        /// </summary>
        [JsonProperty]
        public int tilesReturned { get; set; } = 0;
        [JsonProperty]
        public bool Success { get; set; } = false;
        [JsonProperty]
        public string ErrorMessage { get; set; } = "";
        [JsonProperty]
        public List<ServerSync_Lidar_GetCroppedTile_Tile_Result_V1> tiles { get; set; } = new List<ServerSync_Lidar_GetCroppedTile_Tile_Result_V1>();

    }
}
