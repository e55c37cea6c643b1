/*
 * Holds one air cart machine controller row for JSON sync, linking an air cart, a controller type
 * and a template controller by their Guid keys. Opt-in serialization sends only the marked
 * properties.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
#nullable disable
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_AirCartMachineController_V1 : ISyncObject
    {
        /// <summary>
        /// RowID is another name for AirCartMachineControllerID and has no storage of its own. It
        /// has no [JsonProperty], so it never appears in the JSON.
        /// </summary>
        public Guid RowID { get => AirCartMachineControllerID; set => AirCartMachineControllerID = value; }
        [JsonProperty] public Guid AirCartMachineControllerID { get; set; }
        [JsonProperty] public Guid AirCartID { get; set; }
        /// <summary>
        /// SortOrder is a number here, unlike the text SortOrder on the other sync rows.
        /// </summary>
        [JsonProperty] public long SortOrder { get; set; }
        [JsonProperty] public Guid MachineControllerTypeID { get; set; }
        [JsonProperty] public Guid AirCartTemplateMachineControllerID { get; set; }
        [JsonProperty] public string Description { get; set; }
        [JsonProperty] public bool Obsolete { get; set; }

        public Obj_AirCartMachineController_V1()
        {
            AirCartMachineControllerID = Guid.Empty;
            AirCartID = Guid.Empty;
            AirCartTemplateMachineControllerID = Guid.Empty;
            MachineControllerTypeID = Guid.Empty;
            SortOrder = 0;
            Description = "";
            Obsolete = false;
        }
    }
#nullable disable
}
