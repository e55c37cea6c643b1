/*
 * Classes that Newtonsoft.Json fills from two machine-monitoring report payloads: a device-state
 * report and a machine location history report. Each top-level response holds a list of links, a
 * total and a list of value records. A location value also nests a point with lat and lon. No
 * logic runs here; objects get their data only through deserialization into the public setters.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsJohnDeereAPICore2
{
    public class JSONMachineMonitoringDeviceStateReportResponse
    {
        [JsonProperty("links")]
        public System.Collections.Generic.List<JSONResponseLinkWithoutType> Links { get; set; }
        /// <summary>
        /// Read as-is from "total" and not derived from Values.Count; if the field is missing it
        /// stays 0.
        /// </summary>
        [JsonProperty("total")]
        public int Total { get; set; }
        [JsonProperty("values")]
        public System.Collections.Generic.List<JSONMachineMonitoringDeviceStateReportResponseValues> Values { get; set; }
    }
    public class JSONMachineMonitoringMachineLocationHistoryReportResponse
    {
        [JsonProperty("links")]
        public System.Collections.Generic.List<JSONResponseLinkWithoutType> Links { get; set; }
        [JsonProperty("total")]
        public int Total { get; set; }
        [JsonProperty("values")]
        public System.Collections.Generic.List<JSONMachineMonitoringMachineLocationHistoryReportResponseValues> Values { get; set; }
    }
    
    public class JSONMachineMonitoringMachineLocationHistoryReportResponseValues
    {
        [JsonProperty("@type")]
        public string AtType { get; set; }
        /// <summary>
        /// Has no JsonProperty, so it binds by its own name, which Newtonsoft.Json matches to
        /// "point" without regard to case.
        /// </summary>
        public JSONMachineMonitoringMachineLocationHistoryReportResponseValuesPoint point { get; set; }
        /// <summary>
        /// Non-nullable, so a missing field leaves DateTime.MinValue and a JSON null fails
        /// deserialization.
        /// </summary>
        [JsonProperty("eventTimestamp")]
        public System.DateTime EventTimestamp { get; set; }
        [JsonProperty("gpsFixTimestamp")]
        public System.DateTime GpsFixTimestamp { get; set; }
        [JsonProperty("links")]
        public System.Collections.Generic.List<JSONResponseLink> Links { get; set; }
    }
    public class JSONMachineMonitoringMachineLocationHistoryReportResponseValuesPoint
    {
        [JsonProperty("@type")]
        public string AtType { get; set; }
        [JsonProperty("lat")]
        public double Lat { get; set; }
        [JsonProperty("lon")]
        public double Lon { get; set; }
    }
    public class JSONMachineMonitoringDeviceStateReportResponseValues
    {
        [JsonProperty("@type")]
        public string AtType { get; set; }
        [JsonProperty("startDate")]
        public System.DateTime StartDate { get; set; }
        [JsonProperty("endDate")]
        public System.DateTime EndDate { get; set; }
        /// <summary>
        /// Kept as the raw integer from the payload; nothing here maps it to a named state.
        /// </summary>
        [JsonProperty("engineState")]
        public int EngineState { get; set; }
        [JsonProperty("links")]
        public System.Collections.Generic.List<JSONResponseLink> Links { get; set; }
    }
}
