/*
 * Holds one crop, with its name, plant group and crop group text, as an opt-in JSON sync row.
 * RowID is an unserialized alias of CropID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
#nullable disable
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Crop_V1 : ISyncObject
    {
        public Guid RowID { get => CropID; set => CropID = value; }
        [JsonProperty] public Guid CropID { get; set; }
        [JsonProperty] public string CropName { get; set; }
        [JsonProperty] public string PlantGroup { get; set; }
        [JsonProperty] public string CropGroup { get; set; }
        [JsonProperty] public bool Obsolete { get; set; }

        /// <summary>
        /// The constructor is empty, so strings missing from the JSON stay null.
        /// </summary>
        public Obj_Crop_V1()
        {
        }
    }
#nullable disable
}
