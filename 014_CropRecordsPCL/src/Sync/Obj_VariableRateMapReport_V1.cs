/*
 * Holds a variable rate map report header: farm, contact and logo file ids, a description, a date,
 * and a report body as a JSON string tagged with a data version. These are sent opt-in through
 * Newtonsoft.Json, and RowID aliases the key without being serialized.
 */
using System;
using Newtonsoft.Json;
using System.ComponentModel;
using NodaTime;
using Newtonsoft.Json;

#nullable enable

namespace CropRecordsPCL.Sync
{
    // ─────────────────────────────────────────────────────────────────────
    //  VariableRateMapReport
    // ─────────────────────────────────────────────────────────────────────
    [JsonObject (MemberSerialization.OptIn)]
    public class Obj_VariableRateMapReport_V1 : ISyncObject
    {
        // ── PK ────────────────────────────────────────────────────────────
        public Guid RowID { get { return VariableRateMapReportID; } set { VariableRateMapReportID = value; } }

        [JsonProperty ()] public Guid VariableRateMapReportID { get; set; }

        // ── Records-real (non-PK non-replication-plumbing) ────────────────
        [JsonProperty ()] public Guid FarmID { get; set; }
        [JsonProperty ()] public Guid FarmContactID { get; set; }
        /// <summary>
        /// Guid of a file reference for the report logo; like every id here, it starts as
        /// Guid.Empty.
        /// </summary>
        [JsonProperty ()] public Guid LogoFileReferenceID { get; set; }
        [JsonProperty ()] public string Description { get; set; }
        [JsonProperty ()] public DateTime ReportDate { get; set; }
        [JsonProperty ()] public string ReportDataVersion { get; set; }
        /// <summary>
        /// Unparsed JSON text whose layout ReportDataVersion names.
        /// </summary>
        [JsonProperty ()] public string ReportDataJSON { get; set; }
        public Obj_VariableRateMapReport_V1 ()
        {
            VariableRateMapReportID = Guid.Empty;
            FarmContactID = Guid.Empty;
            LogoFileReferenceID = Guid.Empty;
            FarmID = Guid.Empty;
            Description = "";
            ReportDataVersion = "";
            ReportDataJSON = "";
            // UTC time of construction, which also stands when incoming JSON leaves the date out.
            ReportDate = DateTime.UtcNow;
        }
    }
}
