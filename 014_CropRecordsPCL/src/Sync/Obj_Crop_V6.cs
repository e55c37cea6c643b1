/*
 * Holds one crop with name, groups, country, plant stands with a stand unit, and three VR text
 * fields as an opt-in JSON sync row. RowID aliases CropID and is left out of the JSON.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
#nullable disable
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Crop_V6 : ISyncObject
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
        /// <summary>
        /// Unit text that goes with PlantStands. The two values are not checked against each other
        /// here.
        /// </summary>
        [JsonProperty] public string PlantStandUnit { get; set; }
        [JsonProperty] public string VRShortName { get; set; }
        [JsonProperty] public string VRFertLimitGroup { get; set; }
        [JsonProperty] public string VRPrescFileShortName { get; set; }

        /// <summary>
        /// Every string starts as "", so a JSON row that lacks PlantStandUnit yields an empty unit,
        /// not null.
        /// </summary>
        public Obj_Crop_V6()
        {
            CropID = Guid.Empty;
            CropName = "";
            PlantGroup = "";
            CropGroup = "";
            Obsolete = false;
            Country = "";
            PlantStands = "";
            PlantStandUnit = "";
            VRShortName = "";
            VRFertLimitGroup = "";
            VRPrescFileShortName = "";
        }
    }
#nullable disable
}
