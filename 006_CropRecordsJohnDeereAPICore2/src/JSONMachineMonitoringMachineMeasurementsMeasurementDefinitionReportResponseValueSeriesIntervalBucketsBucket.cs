/*
 * Binds one measured bucket: a double value, the actual start and end times it covers, and a
 * sequence number and count held as strings rather than numbers. A missing date reads
 * DateTime.MinValue and a missing value reads 0.
 */
using System;
using System.Xml.Serialization;

namespace CropRecordsJohnDeereAPICore2
{
    public class JSONMachineMonitoringMachineMeasurementsMeasurementDefinitionReportResponseValueSeriesIntervalBucketsBucket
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
