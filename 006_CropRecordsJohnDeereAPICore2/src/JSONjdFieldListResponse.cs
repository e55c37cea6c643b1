/*
 * Maps the fields list reply of links, total and field items for Newtonsoft.Json; with no
 * constructor, any list the reply omits stays null rather than empty.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CropRecordsJohnDeereAPICore2
{
    public class JSONjdFieldListResponse
    {
        [JsonProperty("links")]
        public List<JSONResponseLinkWithoutType> Links { get; set; }

        [JsonProperty("total")]
        public int Total { get; set; }

        [JsonProperty("values")]
        public List<JSONResponseFieldData> FieldData { get; set; }
    }
}
