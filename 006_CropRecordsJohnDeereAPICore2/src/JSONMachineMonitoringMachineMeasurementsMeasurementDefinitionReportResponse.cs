/*
 * Binds a paged report of machine measurement definitions: the JSON links, total and values
 * members map through the attributes, and since there is no constructor, any list missing from the
 * JSON stays null.
 */
using System.Collections.Generic;

namespace CropRecordsJohnDeereAPICore2
{
    public class JSONMachineMonitoringMachineMeasurementsMeasurementDefinitionReportResponse
    {
        [Newtonsoft.Json.JsonPropertyAttribute("links")]
        public List<JSONResponseLinkWithoutType> Links { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("total")]
        public int Total { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("values")]
        public List<JSONMachineMonitoringMachineMeasurementsMeasurementDefinitionReportResponseValue> Values { get; set; }
    }
}
