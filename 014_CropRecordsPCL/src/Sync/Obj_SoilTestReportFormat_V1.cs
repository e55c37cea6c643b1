/*
 * Describes one soil test report format: an owning contact id, a description, a format string and
 * an obsolete flag. Newtonsoft.Json serializes these opt-in, and RowID is an unserialized alias of
 * the key.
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
    //  SoilTestReportFormat
    // ─────────────────────────────────────────────────────────────────────
    [JsonObject (MemberSerialization.OptIn)]
    public class Obj_SoilTestReportFormat_V1 : ISyncObject
    {
        // ── PK ────────────────────────────────────────────────────────────
        public Guid RowID { get { return SoilTestReportFormatID; } set { SoilTestReportFormatID = value; } }

        [JsonProperty ()] public Guid SoilTestReportFormatID { get; set; }

        // ── Records-real (non-PK non-replication-plumbing) ────────────────
        [JsonProperty ()] public Guid ContactID { get; set; }
        [JsonProperty ()] public string Description { get; set; }
        [JsonProperty ()] public string Format { get; set; }
        [JsonProperty ()] public bool Obsolete { get; set; }
        public Obj_SoilTestReportFormat_V1 ()
        {
            SoilTestReportFormatID = Guid.Empty;
            ContactID = Guid.Empty;
            // Strings start empty rather than null, which keeps them in line with the nullable
            // context. Newtonsoft.Json runs this constructor before it applies JSON, so fields
            // absent from the payload keep these values.
            Description = "";
            Format = "";
            Obsolete = false;
        }
    }
}
