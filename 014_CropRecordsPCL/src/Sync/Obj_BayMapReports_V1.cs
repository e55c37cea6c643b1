/*
 * Opt-in JSON header of a bay map report, holding farm, contact, description and report date as
 * ticks. Description stays null until set.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{    
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_BayMapReports_V1
    {
        [JsonProperty]
        public Guid BayMapReportID { get; set; }
        [JsonProperty]
        public Guid FarmID { get; set; }
        [JsonProperty]
        public string Description { get; set; }
        [JsonProperty]
        public Guid FarmContactID { get; set; }
        [JsonProperty]
        public long ReportDateTicks { get; set; }
    }
}
