/*
 * Holds one named variety of a crop, linked by CropID, as an opt-in JSON sync row whose RowID
 * mirrors CropVarietyID.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
#nullable disable
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CropVariety_V1 : ISyncObject
    {
        public Guid RowID
        {
            get => CropVarietyID;
            set => CropVarietyID = value;
        }

        [JsonProperty] public Guid CropVarietyID { get; set; }
        [JsonProperty] public Guid CropID { get; set; }
        [JsonProperty] public string CropVariety { get; set; }
        [JsonProperty] public bool Obsolete { get; set; }

        /// <summary>
        /// Sets nothing, so CropVariety stays null when the JSON omits it, while the Guids stay
        /// Guid.Empty.
        /// </summary>
        public Obj_CropVariety_V1()
        {
        }
    }
#nullable disable
}
