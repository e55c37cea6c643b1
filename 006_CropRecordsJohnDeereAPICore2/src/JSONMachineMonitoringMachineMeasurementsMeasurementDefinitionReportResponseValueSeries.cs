/*
 * Binds the series of one report value: a list of time intervals, a level as text, and an
 * otherAttributes object whose class has no members, so its content is dropped. With no
 * constructor, a missing intervals list stays null.
 */
using System.Collections.Generic;

namespace CropRecordsJohnDeereAPICore2
{
    public class JSONMachineMonitoringMachineMeasurementsMeasurementDefinitionReportResponseValueSeries
    {
        [Newtonsoft.Json.JsonPropertyAttribute("@type")]
        public string AtType { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("intervals")]
        public List<JSONMachineMonitoringMachineMeasurementsMeasurementDefinitionReportResponseValueSeriesInterval>
            Intervals { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("level")]
        public string Level { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("otherAttributes")]
        public JSONMachineMonitoringMachineMeasurementsMeasurementDefinitionReportResponseValueSeriesOtherAttributes3 OtherAttributes { get; set; }
    }
}
