/*
 * Binds one value of a machine measurement definition report: a type tag, a network type as text,
 * the measurement definition, its time series and a list of links. The definition and the series
 * are separate nested types that Newtonsoft fills through the attribute names. Objects absent from
 * the JSON stay null because no constructor creates them.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsJohnDeereAPICore2
{
    public class JSONMachineMonitoringMachineMeasurementsMeasurementDefinitionReportResponseValueLink2
    {
        [Newtonsoft.Json.JsonPropertyAttribute("@type")]
        public string AtType { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("rel")]
        public string Rel { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("uri")]
        public string Uri { get; set; }
    }

    public class JSONMachineMonitoringMachineMeasurementsMeasurementDefinitionReportResponseValue
    {
        [Newtonsoft.Json.JsonPropertyAttribute("@type")]
        public string AtType { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("machineMeasurementDefinition")]
        public JSONMachineMonitoringMachineMeasurementsMeasurementDefinitionReportResponseValueMachineMeasurementDefinition
                                                                                        MachineMeasurementDefinition { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("networkType")]
        public string NetworkType { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("series")]
        public JSONMachineMonitoringMachineMeasurementsMeasurementDefinitionReportResponseValueSeries
                                                                                        Series { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("links")]
        public List<JSONMachineMonitoringMachineMeasurementsMeasurementDefinitionReportResponseValueLink2> Links { get; set; }
    }
}
