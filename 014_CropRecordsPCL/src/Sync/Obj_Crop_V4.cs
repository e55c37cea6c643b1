/*
 * Holds one crop with name, groups, country, plant stand and VRShortName text as an opt-in JSON
 * sync row. RowID reads and writes CropID and is not serialized.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
#nullable disable
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Crop_V4 : ISyncObject
    {
        public Guid RowID
        {
            get => CropID;
            set => CropID = value;
        }

        [JsonProperty] public Guid CropID { get; set; }
        [JsonProperty] public string CropName { get; set; }
        [JsonProperty] public string PlantGroup { get; set; }
        [JsonProperty] public string CropGroup { get; set; }
        [JsonProperty] public bool Obsolete { get; set; }
        [JsonProperty] public string Country { get; set; }
        [JsonProperty] public string PlantStands { get; set; }
        [JsonProperty] public string VRShortName { get; set; }

        /// <summary>
        /// Unlike the earlier crop rows, every string starts as "". A JSON row that sends only
        /// CropID and CropName leaves the rest empty, not null.
        /// </summary>
        public Obj_Crop_V4()
        {
            CropID = Guid.Empty;
            CropName = "";
            PlantGroup = "";
            CropGroup = "";
            Obsolete = false;
            Country = "";
            PlantStands = "";
            VRShortName = "";
        }
    }
#nullable disable
}
