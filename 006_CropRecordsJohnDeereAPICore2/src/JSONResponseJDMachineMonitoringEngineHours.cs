/*
 * Newtonsoft.Json target for an engine-hours response: links, a total and a list of
 * JSONResponseJDMachineMonitoringValues, with lower-case C# property names.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsJohnDeereAPICore2
{
    public class JSONResponseJDMachineMonitoringEngineHours
    {
        [JsonProperty("links")]
        public List<JSONResponseLinkWithoutType> links { get; set; }
        [JsonProperty("total")]
        public int total { get; set; }
        [JsonProperty("values")]
        public List<JSONResponseJDMachineMonitoringValues> values { get; set; }
    }
}
