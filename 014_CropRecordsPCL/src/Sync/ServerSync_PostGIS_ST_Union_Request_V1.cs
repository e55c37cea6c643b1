/*
 * Opt-in JSON request carrying two WKT geometries, wkt_A and wkt_B, to be combined by a union.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_PostGIS_ST_Union_Request_V1
    {
        [JsonProperty]
        public string wkt_A { get; set; } = string.Empty;

        [JsonProperty]
        public string wkt_B { get; set; } = string.Empty;
    }
}
