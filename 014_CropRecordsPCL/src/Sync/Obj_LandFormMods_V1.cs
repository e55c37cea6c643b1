/*
 * Holds one land-form modification entry for a company, serialized with Json.NET for sync. Its
 * detail sits in a JSON string with a version tag beside it, and an Obsolete flag marks retired
 * entries. RowID is an unserialized alias for LandFormModID.
 */
using CropRecordsPCL;
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_LandFormMods_V1 : ISyncObject
    {
        /// <summary>
        /// For base control
        /// </summary>
        public Guid RowID
        {
            get { return LandFormModID; }
            set { LandFormModID = value; }
        }

        [JsonProperty]
        public Guid LandFormModID { get; set; }
        [JsonProperty]
        public Guid CompanyID { get; set; }
        [JsonProperty]
        public string Description { get; set; }
        [JsonProperty]
        public string Category { get; set; }
        /// <summary>
        /// Kept as a string, so Json.NET writes it as one escaped string value and not a nested
        /// object. Its shape is not checked here, and JsonVersion travels beside it unchanged.
        /// </summary>
        [JsonProperty]
        public string JsonData { get; set; }
        [JsonProperty]
        public string JsonVersion { get; set; }
        [JsonProperty]
        public string Region { get; set; }
        [JsonProperty]
        public bool Obsolete { get; set; }


        public Obj_LandFormMods_V1()
        {
            LandFormModID = Guid.Empty;
            CompanyID = Guid.Empty;
            Description = "";
            Category = "";
            JsonData = "";
            JsonVersion = "";
            Region = "";
            Obsolete = false;

        }
    }
}
