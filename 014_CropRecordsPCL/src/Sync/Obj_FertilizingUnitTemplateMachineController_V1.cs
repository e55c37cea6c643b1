/*
 * Serializable link record that joins a fertilizing unit template to a machine controller type,
 * with a description and an Obsolete flag. RowID is an unserialized alias of
 * FertilizingUnitTemplateMachineControllerID.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FertilizingUnitTemplateMachineController_V1 : ISyncObject
    {
        public Guid RowID { get { return FertilizingUnitTemplateMachineControllerID; } set { FertilizingUnitTemplateMachineControllerID = value; } }

        [JsonProperty] public Guid FertilizingUnitTemplateMachineControllerID { get; set; }

        [JsonProperty] public Guid FertilizingUnitTemplateID { get; set; }
        [JsonProperty] public Guid MachineControllerTypeID { get; set; }

        [JsonProperty] public String Description { get; set; }


        [JsonProperty] public Boolean Obsolete { get; set; }

        /// <summary>
        /// Obsolete is not assigned here, so it keeps the bool default of false.
        /// </summary>
        public Obj_FertilizingUnitTemplateMachineController_V1()
        {
            FertilizingUnitTemplateMachineControllerID = Guid.Empty;
            FertilizingUnitTemplateID = Guid.Empty;
            MachineControllerTypeID = Guid.Empty;

            Description = "";
        }
    }
}
