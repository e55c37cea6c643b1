/*
 * Describes a soil test field area with a name, a text SortOrder and an Obsolete flag. Only
 * JsonProperty members are serialized, so RowID, an alias of SoilTestFieldAreaID, stays out of the
 * JSON.
 */
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_SoilTestFieldArea_V1 : ISyncObject
    {
        public Guid RowID { get => SoilTestFieldAreaID; set => SoilTestFieldAreaID = value; }

        [JsonProperty]
        public Guid SoilTestFieldAreaID { get; set; }
        [JsonProperty]
        public string FieldArea { get; set; }
        [JsonProperty]
        public string SortOrder { get; set; }
        [JsonProperty]
        public bool Obsolete { get; set; }

        public Obj_SoilTestFieldArea_V1()
        {
            SoilTestFieldAreaID = Guid.Empty;
            FieldArea = "";
            // SortOrder starts as the text "0", not as an empty string like FieldArea.
            SortOrder = "0";
            Obsolete = false;
        }
    }
}
