/*
 * Holds one crop stage label, with its text sort order and obsolete flag, as an opt-in JSON sync
 * row. RowID mirrors CropStageID.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
#nullable disable
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CropStage_V1 : ISyncObject
    {
        public Guid RowID
        {
            get => CropStageID;
            set => CropStageID = value;
        }

        [JsonProperty] public Guid CropStageID { get; set; }
        [JsonProperty] public string Stage { get; set; }
        [JsonProperty] public string SortOrder { get; set; }
        [JsonProperty] public bool Obsolete { get; set; }

        /// <summary>
        /// Gives non-null defaults, so a partial JSON row yields an empty Stage and SortOrder "0".
        /// </summary>
        public Obj_CropStage_V1()
        {
            CropStageID = Guid.Empty;
            Stage = "";
            SortOrder = "0";
            Obsolete = false;
        }
    }
#nullable disable
}
