/*
 * Maps the organisations list reply for Newtonsoft.Json: an envelope of links and a total around
 * the organisation items. Neither class has a constructor, so omitted lists and strings stay null
 * and Member stays false.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CropRecordsJohnDeereAPICore2
{
    public class JSONjdOrganizationListReponse
    {
        [JsonProperty("links")]
        public List<JSONResponseLinkWithoutType> Links { get; set; }

        [JsonProperty("total")]
        public int Total { get; set; }

        [JsonProperty("values")]
        public List<JSONResponseOrgData> OrgData { get; set; }
    }


    /// <summary>
    /// One organisation from an organisations reply; the id is kept as a string.
    /// </summary>
    public class JSONResponseOrgData
    {
        [JsonProperty("@type")]
        public string AtType { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("type")]
        public string Type { get; set; }
        [JsonProperty("member")]
        public bool Member { get; set; }
        [JsonProperty("id")]
        public string OrgID { get; set; }
        /// <summary>
        /// The lower-case property name makes no difference when reading, since the attribute
        /// supplies the JSON key "links".
        /// </summary>
        [JsonProperty("links")]
        public List<JSONResponseLink> links { get; set; }
    }
}
