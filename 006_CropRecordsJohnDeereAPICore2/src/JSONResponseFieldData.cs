/*
 * Newtonsoft.Json target for a field record with name, archived flag, id and links.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsJohnDeereAPICore2
{
    public class JSONResponseFieldData
    {
        [JsonProperty("@type")]
        public string AtType { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("archived")]
        public bool Archived { get; set; }
        /// <summary>
        /// The "id" text must parse as a GUID, or deserialization fails.
        /// </summary>
        [JsonProperty("id")]
        public Guid FieldID { get; set; }
        [JsonProperty("links")]
        public List<JSONResponseLink> links { get; set; }
    }
}
