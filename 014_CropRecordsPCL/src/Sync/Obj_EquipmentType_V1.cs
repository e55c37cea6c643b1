/*
 * Serializable lookup entry that names an equipment type, with a text sort key that defaults to
 * "0" and an Obsolete flag. RowID is an alias of EquipmentTypeID and is not serialized.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_EquipmentType_V1 : ISyncObject
    {
        public Guid RowID { get { return EquipmentTypeID; } set { EquipmentTypeID = value; } }

        [JsonProperty] public Guid EquipmentTypeID { get; set; }
        [JsonProperty] public string EquipmentTypeName { get; set; }
        [JsonProperty] public string SortOrder { get; set; }
        [JsonProperty] public bool Obsolete { get; set; }

        public Obj_EquipmentType_V1()
        {
            EquipmentTypeID = Guid.Empty;
            EquipmentTypeName = "";
            SortOrder = "0";
            Obsolete = false;
        }
    }
}
