/*
 * Holds one disease recorded for a crop, linked through CropID, as a JSON sync row. Only
 * [JsonProperty] members travel, and RowID mirrors CropDiseaseID.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
#nullable disable
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CropDisease_V1 : ISyncObject
    {
        public Guid RowID
        {
            get => CropDiseaseID;
            set => CropDiseaseID = value;
        }

        [JsonProperty] public Guid CropDiseaseID { get; set; }
        [JsonProperty] public string DiseaseName { get; set; }
        [JsonProperty] public Guid CropID { get; set; }
        /// <summary>
        /// Obsolete defaults to false, so a row whose JSON omits this flag reads as not obsolete.
        /// </summary>
        [JsonProperty] public bool Obsolete { get; set; }

        public Obj_CropDisease_V1()
        {
            CropDiseaseID = Guid.Empty;
            DiseaseName = "";
            CropID = Guid.Empty;
            Obsolete = false;
        }
    }
#nullable disable
}
