/*
 * Defines a field-work type as an opt-in JSON sync record, with RowID aliasing FieldWorkTypeID.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldWorkType_V1 : ISyncObject
    {
        public Guid RowID { get { return FieldWorkTypeID; } set { FieldWorkTypeID = value; } }

        [JsonProperty] public Guid FieldWorkTypeID { get; set; }
        [JsonProperty] public string Description { get; set; }
        /// <summary>
        /// SortOrder is a string that defaults to "0", so any sort on the raw value compares text,
        /// where "10" comes before "9".
        /// </summary>
        [JsonProperty] public string SortOrder { get; set; }
        [JsonProperty] public bool Obsolete { get; set; }

        public Obj_FieldWorkType_V1()
        {
            FieldWorkTypeID = Guid.Empty;
            Description = "";
            SortOrder = "0";
            Obsolete = false;
        }
    }
}
