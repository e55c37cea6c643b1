/*
 * Two opt-in JSON request shapes for finding lidar tiles by a WKT geometry string; V2 adds
 * GenerateADMSFriendlyTiles, which is true unless set false.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_Lidar_GetLidarTilesGivenWKT_Request_V1
    {
        [JsonProperty]
        public string wkt { get; set; } = string.Empty;
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_Lidar_GetLidarTilesGivenWKT_Request_V2
    {
        [JsonProperty]
        public string wkt { get; set; } = string.Empty;

        [JsonProperty]
        public bool GenerateADMSFriendlyTiles { get; set; } = true;
    }
}
