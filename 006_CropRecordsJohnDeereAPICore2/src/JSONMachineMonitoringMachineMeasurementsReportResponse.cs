/*
 * Classes that Newtonsoft.Json fills from a machine measurements report. The response holds links,
 * a total and value records. Each value carries a network type and one series, and each interval
 * in that series spans a start and end date and holds a buckets object. The series and each
 * interval keep their own "@type".
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsJohnDeereAPICore2
{
    public class JSONMachineMonitoringMachineMeasurementsReportResponse
    {
        [JsonProperty("links")]
        public System.Collections.Generic.List<JSONResponseLinkWithoutType> Links { get; set; }
        [JsonProperty("total")]
        public int Total { get; set; }
        [JsonProperty("values")]
        public System.Collections.Generic.List<JSONMachineMonitoringMachineMeasurementsReportResponseValues> Values { get; set; }
    }
    
    public class JSONMachineMonitoringMachineMeasurementsReportResponseValues
    {
        [JsonProperty("@type")]
        public string AtType { get; set; }
        [JsonProperty("networkType")]
        public string NetworkType { get; set; }
        [JsonProperty("series")]
        public JSONMachineMonitoringMachineMeasurementsReportResponseValuesSeries Series { get; set; }
        [JsonProperty("links")]
        public System.Collections.Generic.List<JSONResponseLinkWithoutType> Links { get; set; }
    }
    
    public class JSONMachineMonitoringMachineMeasurementsReportResponseValuesSeries
    {
        [JsonProperty("@type")]
        public string AtType { get; set; }
        [JsonProperty("intervals")]
        public System.Collections.Generic.List<JSONMachineMonitoringMachineMeasurementsReportResponseValuesSeriesInterval> Intervals { get; set; }
        /// <summary>
        /// Kept as text; nothing here checks it against a set of levels.
        /// </summary>
        [JsonProperty("level")]
        public string Level { get; set; }
        [JsonProperty("otherAttributes")]
        public JSONMachineMonitoringMachineMeasurementsReportResponseValuesSeriesOtherAttributes2 OtherAttributes { get; set; }
    }

    public class JSONMachineMonitoringMachineMeasurementsReportResponseValuesSeriesInterval
    {
        [JsonProperty("@type")]
        public string AtType { get; set; }
        /// <summary>
        /// Both interval dates are non-nullable, so a missing one reads as DateTime.MinValue and a
        /// JSON null fails deserialization.
        /// </summary>
        [JsonProperty("intervalStartDate")]
        public System.DateTime IntervalStartDate { get; set; }
        [JsonProperty("intervalEndDate")]
        public System.DateTime IntervalEndDate { get; set; }
        [JsonProperty("buckets")]
        public JSONMachineMonitoringMachineMeasurementsReportResponseValuesSeriesIntervalBuckets Buckets { get; set; }
    }
}
