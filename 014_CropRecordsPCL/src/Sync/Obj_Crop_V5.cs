/*
 * Holds one crop with name, groups, country, plant stand and three VR text fields as an opt-in
 * JSON sync row. Only [JsonProperty] members are written or read, and RowID aliases CropID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
#nullable disable
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Crop_V5 : ISyncObject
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
        /// Plain text, not parsed or checked here.
        /// </summary>
        [JsonProperty] public string VRFertLimitGroup { get; set; }
        [JsonProperty] public string VRPrescFileShortName { get; set; }

        /// <summary>
        /// Starts every string as "" and the key as Guid.Empty, so fields the JSON omits come back
        /// empty instead of null.
        /// </summary>
        public Obj_Crop_V5()
        {
            CropID = Guid.Empty;
            CropName = "";
            PlantGroup = "";
            CropGroup = "";
            Obsolete = false;
            Country = "";
            PlantStands = "";
            VRShortName = "";
            VRFertLimitGroup = "";
            VRPrescFileShortName = "";
        }
    }
#nullable disable
}
