/*
 * Holds one map layer summary returned by the server, with every value kept as a string. Under
 * OptIn only the [JsonProperty] members are read or written, and any key missing from the JSON
 * leaves its empty-string default.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_GetMapLayerSummaries_MapLayerSummary_Result_V1
    {
        [JsonProperty]
        public string MapLayerSummaryID { get; set; } = "";
        [JsonProperty]
        public string Title { get; set; } = "";
        [JsonProperty]
        public string SummaryText { get; set; } = "";
        [JsonProperty]
        public string MapType { get; set; } = "";
        [JsonProperty]
        public string MapLayerName { get; set; } = "";
        [JsonProperty]
        public string MapLayerValue { get; set; } = "";
    }
}
