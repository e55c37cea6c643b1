/*
 * Opt-in JSON note on responsibilities, scoped to one company, farm and season. RowID aliases
 * CompanyFarmResponsibilityNoteID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CompanyFarmResponsibilityNote_V1 : ISyncObject
    {
        public Guid RowID
        {
            get
            {
                return CompanyFarmResponsibilityNoteID;
            }
            set
            {
                CompanyFarmResponsibilityNoteID = value;
            }
        }
        [JsonProperty]
        public Guid CompanyFarmResponsibilityNoteID { get; set; }
        [JsonProperty]
        public Guid CompanyID { get; set; }
        [JsonProperty]
        public Guid FarmID { get; set; }
        [JsonProperty]
        public string Season { get; set; }
        [JsonProperty]
        public string Note { get; set; }

        /// <summary>
        /// Sets the Guid keys to Guid.Empty and Season and Note to "" so that no serialized
        /// property starts null.
        /// </summary>
        public Obj_CompanyFarmResponsibilityNote_V1()
        {
            CompanyFarmResponsibilityNoteID = Guid.Empty;
            CompanyID = Guid.Empty;
            FarmID = Guid.Empty;
            Season = "";
            Note = "";
        }
    }
}
