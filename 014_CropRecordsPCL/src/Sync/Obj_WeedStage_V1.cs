/*
 * Holds one growth-stage choice that belongs to a weed through WeedID, with stage text, a text
 * sort key and an Obsolete flag, serialized with Json.NET for sync. RowID is an unserialized alias
 * for WeedStageID.
 */
using CropRecordsPCL;
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_WeedStage_V1 : ISyncObject
    {
        /// <summary>
        /// For base control
        /// </summary>
        public Guid RowID
        {
            get { return WeedStageID; }
            set { WeedStageID = value; }
        }

        [JsonProperty]
        public Guid WeedStageID { get; set; }
        /// <summary>
        /// This is the only link from a stage to its weed, so stages are grouped by this Guid.
        /// </summary>
        [JsonProperty]
        public Guid WeedID { get; set; }
        [JsonProperty]
        public string Stage { get; set; }
        [JsonProperty]
        public string SortOrder { get; set; }
        [JsonProperty]
        public bool Obsolete { get; set; }

        public Obj_WeedStage_V1()
        {
            WeedStageID = Guid.Empty;
            WeedID = Guid.Empty;
            Stage = "";
            SortOrder = "0";
            Obsolete = false;

        }
    }
}
