/*
 * Describes a 3D map report for JSON exchange; with opt-in serialization, only the five
 * JsonProperty members, although internal, are read or written.
 */
namespace CropRecordsClientDB
{
    using System;
    using Newtonsoft.Json;

    [JsonObject(MemberSerialization.OptIn)]
    internal class Obj_Map3DReports_V1
    {
        [JsonProperty]
        internal Guid Map3DReportID { get; set; }

        [JsonProperty]
        internal Guid FarmID { get; set; }

        [JsonProperty]
        internal string? Description { get; set; }

        [JsonProperty]
        internal Guid FarmContactID { get; set; }

        [JsonProperty]
        internal long ReportDateTicks { get; set; }
    }
}
