/*
 * Opt-in JSON result giving whether A contains B, a success flag and an error message; both
 * booleans default to false.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_PostGIS_ST_Contains_Result_V1
    {
        [JsonProperty]
        public bool aContainsB { get; set; }

        [JsonProperty]
        public bool Success { get; set; }

        [JsonProperty]
        public string ErrorMessage { get; set; } = "";
    }
}
