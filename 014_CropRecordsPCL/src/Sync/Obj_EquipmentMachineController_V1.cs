/*
 * Serializable record that ties a machine controller of a given type and version to one piece of
 * equipment, with its default directory path and an Obsolete flag. Only [JsonProperty] members
 * reach the JSON, and RowID reads and writes EquipmentMachineControllerID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_EquipmentMachineController_V1 : ISyncObject
    {
        public Guid RowID { get { return EquipmentMachineControllerID; } set { EquipmentMachineControllerID = value; } }

        [JsonProperty] public Guid EquipmentMachineControllerID { get; set; }
        [JsonProperty] public Guid EquipmentID { get; set; }
        [JsonProperty] public Guid MachineControllerTypeID { get; set; }
        [JsonProperty] public string MachineControllerVersion { get; set; }
        [JsonProperty] public string DefaultDirectoryPath { get; set; }
        [JsonProperty] public bool Obsolete { get; set; }
        [JsonProperty] public string Description { get; set; }

        /// <summary>
        /// Every Guid starts as Guid.Empty and every string as "", so a newly built object holds no
        /// nulls in these fields.
        /// </summary>
        public Obj_EquipmentMachineController_V1()
        {
            EquipmentMachineControllerID = Guid.Empty;
            EquipmentID = Guid.Empty;
            MachineControllerTypeID = Guid.Empty;
            MachineControllerVersion = "";
            DefaultDirectoryPath = "";
            Obsolete = false;
            Description = "";
        }
    }
}
