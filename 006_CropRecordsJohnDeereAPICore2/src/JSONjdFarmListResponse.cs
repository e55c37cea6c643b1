/*
 * Binds a list of farms together with paging links and a total. The values are stored in a public
 * field that plain get and set methods also reach, and absent values leave it null.
 */
using System.Collections.Generic;

namespace CropRecordsJohnDeereAPICore2
{
    public class JSONjdFarmListResponse
    {
        [Newtonsoft.Json.JsonPropertyAttribute("values")]
        public List<JSONResponseFarmData> FarmData;
        public List<JSONResponseFarmData> GetfarmData()
        {
            return FarmData;
        }
        public void SetfarmData(List<JSONResponseFarmData> value)
        {
            FarmData = value;
        }
        [Newtonsoft.Json.JsonPropertyAttribute("links")]
        public List<JSONResponseLinkWithoutType> links { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("total")]
        public int Total { get; set; }
    }
}
