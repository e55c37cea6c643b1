/*
 * Opt-in JSON result holding a success flag, a temporary URL and an error message; both strings
 * default to empty, not null.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_Lidar_GetLidarTileTemporaryURL_Result_V1
    {
        [JsonProperty]
        public bool Success { get; set; } = false;

        [JsonProperty]
        public string TemporaryUrl { get; set; } = "";

        [JsonProperty]
        public string ErrorMessage { get; set; } = "";
    }
}
