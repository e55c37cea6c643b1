/*
 * Opt-in JSON request sending two WKT geometries, wkt_A and wkt_B, for a containment test.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_PostGIS_ST_Contains_Request_V1
    {
        [JsonProperty]
        public string wkt_A { get; set; } = string.Empty;

        [JsonProperty]
        public string wkt_B { get; set; } = string.Empty;
    }
}
