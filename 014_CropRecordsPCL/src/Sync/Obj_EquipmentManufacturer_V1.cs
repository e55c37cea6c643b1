/*
 * Serializable lookup entry for an equipment manufacturer, with a category, a sort key and an
 * Obsolete flag. RowID is an alias of EquipmentManufacturerID and has no [JsonProperty], so it is
 * not written to JSON.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_EquipmentManufacturer_V1 : ISyncObject
    {
        public Guid RowID { get { return EquipmentManufacturerID; } set { EquipmentManufacturerID = value; } }

        [JsonProperty] public Guid EquipmentManufacturerID { get; set; }
        [JsonProperty] public string Manufacturer { get; set; }
        [JsonProperty] public string Category { get; set; }
        [JsonProperty] public string SortOrder { get; set; }
        [JsonProperty] public bool Obsolete { get; set; }

        public Obj_EquipmentManufacturer_V1()
        {
            EquipmentManufacturerID = Guid.Empty;
            Manufacturer = "";
            Category = "";
            // SortOrder is text, so it defaults to the string "0" and is serialized as a JSON
            // string, not a number.
            SortOrder = "0";
            Obsolete = false;
        }
    }
}
