/*
 * Opt-in JSON note on mapping, scoped to one company, farm and season. RowID aliases
 * CompanyFarmMappingNoteID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CompanyFarmMappingNote_V1 : ISyncObject
    {
        public Guid RowID
        {
            get
            {
                return CompanyFarmMappingNoteID;
            }
            set
            {
                CompanyFarmMappingNoteID = value;
            }
        }
        [JsonProperty]
        public Guid CompanyFarmMappingNoteID { get; set; }
        [JsonProperty]
        public Guid CompanyID { get; set; }
        [JsonProperty]
        public Guid FarmID { get; set; }
        [JsonProperty]
        public string Season { get; set; }
        [JsonProperty]
        public string Note { get; set; }

        /// <summary>
        /// Sets the Guid keys to Guid.Empty and the strings to "" so that no serialized property is
        /// null.
        /// </summary>
        public Obj_CompanyFarmMappingNote_V1()
        {
            CompanyFarmMappingNoteID = Guid.Empty;
            CompanyID = Guid.Empty;
            FarmID = Guid.Empty;
            Season = "";
            Note = "";
        }
    }
}
