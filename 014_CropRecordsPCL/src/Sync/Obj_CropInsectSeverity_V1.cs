/*
 * Carries one severity level of a crop insect as an opt-in JSON sync row, linked through
 * CropInsectID. RowID gets and sets CropInsectSeverityID.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
#nullable disable
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CropInsectSeverity_V1 : ISyncObject
    {
        public Guid RowID
        {
            get => CropInsectSeverityID;
            set => CropInsectSeverityID = value;
        }

        [JsonProperty] public Guid CropInsectSeverityID { get; set; }
        [JsonProperty] public Guid CropInsectID { get; set; }
        [JsonProperty] public string Severity { get; set; }
        [JsonProperty] public string SortOrder { get; set; }
        [JsonProperty] public bool Obsolete { get; set; }

        /// <summary>
        /// Runs before Json.NET applies values, so missing fields keep Guid.Empty keys, an empty
        /// Severity, SortOrder "0" and Obsolete false, rather than null strings.
        /// </summary>
        public Obj_CropInsectSeverity_V1()
        {
            CropInsectSeverityID = Guid.Empty;
            CropInsectID = Guid.Empty;
            Severity = "";
            SortOrder = "0";
            Obsolete = false;
        }
    }
#nullable disable
}
