/*
 * Carries one severity level of a crop disease as an opt-in JSON sync row, linked through
 * CropDiseaseID. RowID gets and sets CropDiseaseSeverityID.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
#nullable disable
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CropDiseaseSeverity_V1 : ISyncObject
    {
        public Guid RowID
        {
            get => CropDiseaseSeverityID;
            set => CropDiseaseSeverityID = value;
        }

        [JsonProperty] public Guid CropDiseaseSeverityID { get; set; }
        [JsonProperty] public Guid CropDiseaseID { get; set; }
        [JsonProperty] public string Severity { get; set; }
        [JsonProperty] public string SortOrder { get; set; }
        [JsonProperty] public bool Obsolete { get; set; }

        /// <summary>
        /// Json.NET calls this before it applies JSON values, so absent fields stay as set here:
        /// Guid.Empty keys, an empty Severity, SortOrder "0" and Obsolete false.
        /// </summary>
        public Obj_CropDiseaseSeverity_V1()
        {
            CropDiseaseSeverityID = Guid.Empty;
            CropDiseaseID = Guid.Empty;
            Severity = "";
            SortOrder = "0";
            Obsolete = false;
        }
    }
#nullable disable
}
