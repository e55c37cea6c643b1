/*
 * Stores a field's soil-properties table as a JSON string nested inside this JSON, along with a
 * version string, keyed by FieldID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldSoilProperties_V1 : ISyncObject
    {
        [JsonProperty]
        public Guid FieldID { get; set; }
        /// <summary>
        /// Because this is a string property, the table is written as one escaped JSON string and
        /// is not parsed here.
        /// </summary>
        [JsonProperty]
        public string SoilPropertiesTableJson { get; set; }
        [JsonProperty]
        public string JsonVersion { get; set; }

        public Guid RowID { get => FieldID; set => FieldID = value; }

        public Obj_FieldSoilProperties_V1()
        {
            this.FieldID = Guid.Empty;
            this.SoilPropertiesTableJson = "";
            this.JsonVersion = "";
        }
    }
}
