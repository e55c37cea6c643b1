/*
 * Holds the summary of one map layer as read from a JSON reply with Newtonsoft.Json, mixing
 * properties and public fields that all bind; the constructor sets placeholder text, empty lists
 * and 1 January 2000 dates, so absent members are not null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CropRecordsJohnDeereAPICore2
{
    public class JSONResponseMapLayerSummaryData
    {
        [JsonProperty("@type")]
        public string AtType { get; set; }
        [JsonProperty("title")]
        public string Title { get; set; }
        [JsonProperty("text")]
        public string Text { get; set; }
        [JsonProperty("mapType")]
        public string MapType { get; set; }
        /// <summary>
        /// Metadata has no JsonProperty, so Newtonsoft uses the member name, and when reading it
        /// also accepts "metadata" because its name matching falls back to ignoring case.
        /// </summary>
        public List<JSONFileMetadata> Metadata;
        [JsonProperty("dateCreated")]
        public DateTime DateCreated;
        [JsonProperty("lastModifiedDate")]
        public DateTime LastModifiedDate;
        [JsonProperty("id")]
        public string Id;
        [JsonProperty("links")]
        public List<JSONResponseLink> Links;

        public JSONResponseMapLayerSummaryData()
        {
            AtType = "UNDEFINED_ATTYPE";
            Title = "UNDEFINED_TITLE";
            Text = "UNDEFINED_TEXT";
            MapType = "UNDEFINED_MAPTYPE";
            Metadata = [];  
            DateCreated = new(2000, 1, 1);
            LastModifiedDate = new(2000, 1, 1); 
            Id = "UNDEFINED_ID";
            Links = [];
        }
    }
}
