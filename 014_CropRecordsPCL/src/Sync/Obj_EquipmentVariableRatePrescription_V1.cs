/*
 * Serializable link record that joins one equipment machine controller to one variable rate
 * prescription. Its key is EquipmentVariableRatePrescriptionID, which RowID reads and writes, and
 * only the three [JsonProperty] Guids go into the JSON.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_EquipmentVariableRatePrescription_V1 : ISyncObject
    {
        public Guid RowID { get { return EquipmentVariableRatePrescriptionID; } set { EquipmentVariableRatePrescriptionID = value; } }

        [JsonProperty] public Guid EquipmentVariableRatePrescriptionID { get; set; }
        [JsonProperty] public Guid EquipmentMachineControllerID { get; set; }
        [JsonProperty] public Guid VariableRatePrescriptionID { get; set; }

        /// <summary>
        /// A new link refers to nothing until both foreign keys are set.
        /// </summary>
        public Obj_EquipmentVariableRatePrescription_V1()
        {
            EquipmentVariableRatePrescriptionID = Guid.Empty;
            EquipmentMachineControllerID = Guid.Empty;
            VariableRatePrescriptionID = Guid.Empty;
        }
    }
}
