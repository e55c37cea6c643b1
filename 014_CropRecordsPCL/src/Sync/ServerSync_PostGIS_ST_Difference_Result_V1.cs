/*
 * Opt-in JSON result with a success flag, the resulting geometry as a WKT string, and an error
 * message, both strings defaulting to empty.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_PostGIS_ST_Difference_Result_V1
    {
        [JsonProperty]
        public bool Success { get; set; }

        [JsonProperty]
        public string wkt { get; set; } = string.Empty;

        [JsonProperty]
        public string ErrorMessage { get; set; } = "";
    }
}
