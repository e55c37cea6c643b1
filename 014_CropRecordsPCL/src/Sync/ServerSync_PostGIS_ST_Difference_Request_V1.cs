/*
 * Opt-in JSON request carrying geometries wkt_A and wkt_B as WKT strings, both empty by default.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_PostGIS_ST_Difference_Request_V1
    {
        [JsonProperty]
        public string wkt_A { get; set; } = string.Empty;

        [JsonProperty]
        public string wkt_B { get; set; } = string.Empty;
    }
}
