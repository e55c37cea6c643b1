/*
 * Opt-in JSON note on soil sampling, scoped to one company, farm and season. It also holds a
 * default sample type as text, and RowID aliases CompanyFarmSoilSamplingNoteID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CompanyFarmSoilSamplingNote_V1 : ISyncObject
    {
        public Guid RowID
        {
            get
            {
                return CompanyFarmSoilSamplingNoteID;
            }
            set
            {
                CompanyFarmSoilSamplingNoteID = value;
            }
        }
        [JsonProperty]
        public Guid CompanyFarmSoilSamplingNoteID { get; set; }
        [JsonProperty]
        public Guid CompanyID { get; set; }
        [JsonProperty]
        public Guid FarmID { get; set; }
        [JsonProperty]
        public string DefaultSampleType { get; set; }
        [JsonProperty]
        public string Season { get; set; }
        [JsonProperty]
        public string Note { get; set; }

        /// <summary>
        /// Sets the Guid keys to Guid.Empty and all three strings to "" so that no serialized
        /// property starts null.
        /// </summary>
        public Obj_CompanyFarmSoilSamplingNote_V1()
        {
            CompanyFarmSoilSamplingNoteID = Guid.Empty;
            CompanyID = Guid.Empty;
            FarmID = Guid.Empty;
            DefaultSampleType = "";
            Season = "";
            Note = "";
        }
    }
}
