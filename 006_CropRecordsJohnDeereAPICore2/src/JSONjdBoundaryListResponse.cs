/*
 * Binds a list of boundaries together with paging links and a total. BoundaryData is a public
 * field with plain get and set methods over it. With no constructor, a response lacking values
 * leaves it null.
 */
using System.Collections.Generic;

namespace CropRecordsJohnDeereAPICore2
{
    public class JSONjdBoundaryListResponse
    {
        [Newtonsoft.Json.JsonPropertyAttribute("values")]
        public List<JSONResponseBoundaryData> BoundaryData;
        public List<JSONResponseBoundaryData> GetBoundaryData()
        {
            return BoundaryData;
        }
        public void SetBoundaryData(List<JSONResponseBoundaryData> value)
        {
            BoundaryData = value;
        }
        [Newtonsoft.Json.JsonPropertyAttribute("links")]
        public List<JSONResponseLinkWithoutType> links { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("total")]
        public int Total { get; set; }
    }
}
