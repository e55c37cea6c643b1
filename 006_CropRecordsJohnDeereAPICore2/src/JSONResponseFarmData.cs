/*
 * Newtonsoft.Json target for a farm record: its "@type", name, string id and a list of links.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsJohnDeereAPICore2
{
    public class JSONResponseFarmData
    {
        [JsonProperty("@type")]
        public string AtType { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("id")]
        public string FarmID { get; set; }
        [JsonProperty("links")]
        public List<JSONResponseLink> links { get; set; }
    }
}
