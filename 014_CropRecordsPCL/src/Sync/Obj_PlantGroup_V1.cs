/*
 * Holds one plant group as a two-field opt-in JSON sync row. RowID reads and writes PlantGroupID,
 * and the constructor leaves Guid.Empty and an empty name for fields the JSON omits.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
#nullable disable
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_PlantGroup_V1 : ISyncObject
    {
        public Guid RowID
        {
            get => PlantGroupID;
            set => PlantGroupID = value;
        }

        [JsonProperty] public Guid PlantGroupID { get; set; }

        [JsonProperty] public string PlantGroupName { get; set; }

        public Obj_PlantGroup_V1()
        {
            PlantGroupID = Guid.Empty;
            PlantGroupName = "";
        }
    }
#nullable disable
}
