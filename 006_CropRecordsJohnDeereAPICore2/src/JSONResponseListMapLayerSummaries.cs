/*
 * Binds a paged list of map layer summaries. The constructor starts with empty lists and a total
 * of 0, so members missing from the JSON leave an empty list rather than null.
 */
using System.Collections.Generic;

namespace CropRecordsJohnDeereAPICore2
{
    public class JSONResponseListMapLayerSummaries
    {
        [Newtonsoft.Json.JsonPropertyAttribute("links")]
        public List<JSONResponseLinkWithoutType> Links;
        [Newtonsoft.Json.JsonPropertyAttribute("total")]
        public int Total { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("values")]
        public List<JSONResponseMapLayerSummaryData> MapLayerSummaryData { get; set; }
        public JSONResponseListMapLayerSummaries()
        {
            Links = new List<JSONResponseLinkWithoutType>();
            Total = 0;
            MapLayerSummaryData = new List<JSONResponseMapLayerSummaryData>();
        }
    }
}
