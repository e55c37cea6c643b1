/*
 * Binds the buckets wrapper for an interval of a measurement report value. It has the same shape
 * as the definition report's wrapper but uses its own bucket and otherAttributes classes. The
 * otherAttributes class is empty, so that object's members are discarded.
 */
using System.Collections.Generic;

namespace CropRecordsJohnDeereAPICore2
{
    public class JSONMachineMonitoringMachineMeasurementsReportResponseValuesSeriesIntervalBucketsOtherAttributes
    {
    }
    public class JSONMachineMonitoringMachineMeasurementsReportResponseValuesSeriesIntervalBuckets
    {
        [Newtonsoft.Json.JsonPropertyAttribute("@type")]
        public string AtType { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("buckets")]
        public List<JSONMachineMonitoringMachineMeasurementsReportResponseValuesSeriesIntervalBucketsBucket> Buckets { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("otherAttributes")]
        public JSONMachineMonitoringMachineMeasurementsReportResponseValuesSeriesIntervalBucketsOtherAttributes OtherAttributes { get; set; }
    }
}
