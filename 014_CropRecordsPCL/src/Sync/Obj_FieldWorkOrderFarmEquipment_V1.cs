/*
 * Serializable link record that assigns a farm equipment entry to one field work order, with
 * free-text notes. It refers to the equipment by FarmEquipmentID, not EquipmentID. RowID is an
 * alias of FieldWorkOrderFarmEquipmentID and is not written to JSON.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldWorkOrderFarmEquipment_V1 : ISyncObject
    {
        public Guid RowID { get { return FieldWorkOrderFarmEquipmentID; } set { FieldWorkOrderFarmEquipmentID = value; } }

        [JsonProperty] public Guid FieldWorkOrderFarmEquipmentID { get; set; }
        [JsonProperty] public Guid FieldWorkOrderID { get; set; }
        [JsonProperty] public Guid FarmEquipmentID { get; set; }
        [JsonProperty] public String Notes { get; set; }

        public Obj_FieldWorkOrderFarmEquipment_V1()
        {
            FieldWorkOrderFarmEquipmentID = Guid.Empty;
            FieldWorkOrderID = Guid.Empty;
            FarmEquipmentID = Guid.Empty;
            Notes = "";
        }
    }
}
