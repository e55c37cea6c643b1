/*
 * Opt-in JSON row linking a bay map report to a bay map by ID. It implements no ISyncObject and
 * sets no defaults.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{    
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_BayMapReportFields_V1
    {
        [JsonProperty]
        public Guid BayMapReportFieldID { get; set; }
        [JsonProperty]
        public Guid BayMapReportID { get; set; }
        [JsonProperty]
        public Guid BayMapID { get; set; }
    }
}
