/*
 * Carries one crop development stage as an opt-in JSON sync row, tied to its crop by CropID. RowID
 * holds the same value as CropDevelopmentStageID.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
#nullable disable
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CropDevelopmentStage_V1 : ISyncObject
    {
        public Guid RowID
        {
            get => CropDevelopmentStageID;
            set => CropDevelopmentStageID = value;
        }

        [JsonProperty] public Guid CropDevelopmentStageID { get; set; }
        [JsonProperty] public Guid CropID { get; set; }
        [JsonProperty] public string DevelopmentStage { get; set; }
        /// <summary>
        /// SortOrder is text, not a number: compared as strings, "10" orders before "9".
        /// </summary>
        [JsonProperty] public string SortOrder { get; set; }
        [JsonProperty] public bool Obsolete { get; set; }

        public Obj_CropDevelopmentStage_V1()
        {
            CropDevelopmentStageID = Guid.Empty;
            CropID = Guid.Empty;
            DevelopmentStage = "";
            SortOrder = "0";
            Obsolete = false;
        }
    }
#nullable disable
}
