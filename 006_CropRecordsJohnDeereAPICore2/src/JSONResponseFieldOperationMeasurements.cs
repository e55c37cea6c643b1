/*
 * Binds a paged list of field operation measurements. The constructor creates empty lists, so with
 * Newtonsoft's default handling JSON items are appended to them. A response without values yields
 * an empty list, not null.
 */
using System.Collections.Generic;

namespace CropRecordsJohnDeereAPICore2
{
    public class JSONResponseFieldOperationMeasurements
    {
        [Newtonsoft.Json.JsonPropertyAttribute("links")]
        public List<JSONResponseLinkWithoutType> Links;
        [Newtonsoft.Json.JsonPropertyAttribute("total")]
        public int Total { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("values")]
        public List<JSONResponseFieldOperationMeasurementData> FieldOperationMeasurementData { get; set; }
        public JSONResponseFieldOperationMeasurements()
        {
            Links = new List<JSONResponseLinkWithoutType>();
            Total = 0;
            FieldOperationMeasurementData =
                     new List<JSONResponseFieldOperationMeasurementData>();
        }
    }
}
