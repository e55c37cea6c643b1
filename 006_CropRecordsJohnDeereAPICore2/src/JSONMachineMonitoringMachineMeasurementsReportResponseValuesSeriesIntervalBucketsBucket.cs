/*
 * Binds one bucket of a measurement report interval, matching the definition report's bucket
 * member for member: a double value, actual start and end times, and a sequence number and count
 * as text. An absent date reads DateTime.MinValue.
 */
using System;
using System.Xml.Serialization;

namespace CropRecordsJohnDeereAPICore2
{
    public class JSONMachineMonitoringMachineMeasurementsReportResponseValuesSeriesIntervalBucketsBucket
    {
        [Newtonsoft.Json.JsonPropertyAttribute("@type")]
        public string AtType { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("value")]
        public double Value { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("actualStartDate")]
        public DateTime ActualStartDate { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("actualEndDate")]
        public DateTime ActualEndDate { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("sequenceNumber")]
        public string SequenceNumber { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("count")]
        public string Count { get; set; }
    }
}
