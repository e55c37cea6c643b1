/*
 * Newtonsoft.Json target for one machine-monitoring reading, with its report time and links.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsJohnDeereAPICore2
{
    public class JSONResponseJDMachineMonitoringValues
    {
        [JsonProperty("@type")]
        public string AtType { get; set; }
        /// <summary>
        /// reading and reportTime have no JsonProperty and bind by their C# names, matched without
        /// regard to case.
        /// </summary>
        public JSONResponseJDMachineMonitoringValuesReading reading { get; set; }
        public DateTime reportTime { get; set; }
        [JsonProperty("links")]
        public List<JSONResponseLink> Links { get; set; }
    }
}
