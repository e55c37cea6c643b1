/*
 * Holds one crop with name, groups, country and plant stand text as an opt-in JSON sync row. RowID
 * reads and writes CropID without being serialized.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
#nullable disable
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Crop_V3 : ISyncObject
    {
        public Guid RowID { get => CropID; set => CropID = value; }
        [JsonProperty] public Guid CropID { get; set; }
        [JsonProperty] public string CropName { get; set; }
        [JsonProperty] public string PlantGroup { get; set; }
        [JsonProperty] public string CropGroup { get; set; }
        [JsonProperty] public bool Obsolete { get; set; }
        [JsonProperty] public string Country { get; set; }
        [JsonProperty] public string PlantStands { get; set; }

        /// <summary>
        /// There are no defaults, so omitted strings remain null, including PlantStands.
        /// </summary>
        public Obj_Crop_V3()
        {
        }
    }
#nullable disable
}
