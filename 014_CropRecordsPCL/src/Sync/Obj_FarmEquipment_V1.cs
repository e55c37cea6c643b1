/*
 * Serializable link record that pairs a farm with a piece of equipment, with separate owner and
 * renter flags that can both be set or both be clear. RowID is an alias of FarmEquipmentID and is
 * not serialized.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FarmEquipment_V1 : ISyncObject
    {
        public Guid RowID { get { return FarmEquipmentID; } set { FarmEquipmentID = value; } }

        [JsonProperty] public Guid FarmEquipmentID { get; set; }
        [JsonProperty] public Guid EquipmentID { get; set; }
        [JsonProperty] public Guid FarmID { get; set; }
        [JsonProperty] public Boolean IsOwner { get; set; }
        [JsonProperty] public Boolean IsRenter { get; set; }

        public Obj_FarmEquipment_V1()
        {
            FarmEquipmentID = Guid.Empty;
            EquipmentID = Guid.Empty;
            FarmID = Guid.Empty;
            IsOwner = false;
            IsRenter = false;
        }
    }
}
