/*
 * Binds the buckets wrapper of one interval: the JSON "buckets" list of bucket values and an
 * otherAttributes object. The memberless OtherAttributes2 class makes Newtonsoft ignore all
 * content of that object. A missing list stays null.
 */
using System.Collections.Generic;

namespace CropRecordsJohnDeereAPICore2
{
    public class JSONMachineMonitoringMachineMeasurementsMeasurementDefinitionReportResponseValueSeriesIntervalBucketsOtherAttributes2
    {
    }

    public class JSONMachineMonitoringMachineMeasurementsMeasurementDefinitionReportResponseValueSeriesIntervalBuckets
    {
        [Newtonsoft.Json.JsonPropertyAttribute("@type")]
        public string AtType { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("buckets")]
        public List<JSONMachineMonitoringMachineMeasurementsMeasurementDefinitionReportResponseValueSeriesIntervalBucketsBucket> Buckets { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("otherAttributes")]
        public JSONMachineMonitoringMachineMeasurementsMeasurementDefinitionReportResponseValueSeriesIntervalBucketsOtherAttributes2 OtherAttributes { get; set; }
    }
}
