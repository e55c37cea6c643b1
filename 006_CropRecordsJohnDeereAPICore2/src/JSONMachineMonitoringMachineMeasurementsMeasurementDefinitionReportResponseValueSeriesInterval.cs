/*
 * Binds one interval of a series: a start and an end as DateTime, plus its buckets wrapper.
 * DateTime is not nullable, so an absent date reads DateTime.MinValue, and Newtonsoft parses ISO
 * 8601 text into these members.
 */
using System;

namespace CropRecordsJohnDeereAPICore2
{
    public class JSONMachineMonitoringMachineMeasurementsMeasurementDefinitionReportResponseValueSeriesInterval
    {
        [Newtonsoft.Json.JsonPropertyAttribute("@type")]
        public string AtType { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("intervalStartDate")]
        public DateTime IntervalStartDate { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("intervalEndDate")]
        public DateTime IntervalEndDate { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("buckets")]
        public JSONMachineMonitoringMachineMeasurementsMeasurementDefinitionReportResponseValueSeriesIntervalBuckets Buckets { get; set; }
    }
}
