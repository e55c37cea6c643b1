/*
 * Two opt-in JSON results for a WKT tile search, differing only in which tile type their list
 * holds. Each starts with an empty tile list and an empty error message, so a default instance can
 * be read without null checks. tilesFound is set independently of the list, and nothing here keeps
 * it equal to tiles.Count.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_Lidar_GetLidarTilesGivenWKT_Result_V1
    {
        [JsonProperty]
        public int tilesFound { get; set; }

        [JsonProperty]
        public bool Success { get; set; }

        [JsonProperty]
        public List<ServerSync_Lidar_GetLidarTilesGivenWKT_Tile_Result_V1> tiles { get; set; } = new List<ServerSync_Lidar_GetLidarTilesGivenWKT_Tile_Result_V1>();

        [JsonProperty]
        public string ErrorMessage { get; set; } = "";
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_Lidar_GetLidarTilesGivenWKT_Result_V2
    {
        [JsonProperty]
        public int tilesFound { get; set; }

        [JsonProperty]
        public bool Success { get; set; }

        [JsonProperty]
        public List<ServerSync_Lidar_GetLidarTilesGivenWKT_Tile_Result_V2> tiles { get; set; } = new List<ServerSync_Lidar_GetLidarTilesGivenWKT_Tile_Result_V2>();

        [JsonProperty]
        public string ErrorMessage { get; set; } = "";
    }
}
