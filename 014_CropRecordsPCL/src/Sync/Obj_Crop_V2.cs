/*
 * Holds one crop like the first crop row plus a Country text, as an opt-in JSON sync row whose
 * RowID aliases CropID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
#nullable disable
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Crop_V2 : ISyncObject
    {
        public Guid RowID { get => CropID; set => CropID = value; }
        [JsonProperty] public Guid CropID { get; set; }
        [JsonProperty] public string CropName { get; set; }
        [JsonProperty] public string PlantGroup { get; set; }
        [JsonProperty] public string CropGroup { get; set; }
        [JsonProperty] public bool Obsolete { get; set; }
        [JsonProperty] public string Country { get; set; }

        /// <summary>
        /// Sets nothing, so any string field absent from the JSON stays null, including Country.
        /// </summary>
        public Obj_Crop_V2()
        {
        }
    }
#nullable disable
}
