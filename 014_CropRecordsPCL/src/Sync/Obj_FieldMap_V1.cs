/*
 * Links a field to a file reference with notes and a creation time; RowID aliases FieldMapID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldMap_V1 : ISyncObject
    {
        [JsonProperty]
        public Guid FieldMapID { get; set; }
        [JsonProperty]
        public Guid FieldID { get; set; }
        [JsonProperty]
        public Guid FileReferenceID { get; set; }
        [JsonProperty]
        public string Notes { get; set; }
        [JsonProperty]
        public DateTime DateCreated { get; set; }

        public Guid RowID { get => FieldMapID; set => FieldMapID = value; }

        /// <summary>
        /// Newtonsoft runs this constructor before it applies JSON values, so when DateCreated is
        /// missing from a payload, it keeps the UTC time of deserialization.
        /// </summary>
        public Obj_FieldMap_V1()
        {
            this.FieldMapID = Guid.Empty;
            this.FieldID = Guid.Empty;
            this.FileReferenceID = Guid.Empty;
            this.Notes = "";
            this.DateCreated = DateTime.UtcNow;
        }
    }
}
