/*
 * Opt-in JSON result returning the union as a WKT string, with a success flag and an error message
 * beside it.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_PostGIS_ST_Union_Result_V1
    {
        [JsonProperty]
        public bool Success { get; set; }

        [JsonProperty]
        public string wkt { get; set; } = string.Empty;

        [JsonProperty]
        public string ErrorMessage { get; set; } = "";
    }
}
