/*
 * Carries one crop stage entry tied to a weed observation as opt-in JSON for sync: the stage text
 * plus the crop planting variety, crop variety and variety name it refers to. RowID forwards to
 * WeedObservationCropStageID and is not serialized.
 */
using System;
using System.Net.Http;

using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_WeedObservationCropStage_V1 : ISyncObject
    {
        public Guid RowID
        {
            get { return WeedObservationCropStageID; }
            set { WeedObservationCropStageID = value; }
        }
        [JsonProperty]
        public Guid WeedObservationCropStageID { get; set; }

        [JsonProperty]
        public Guid WeedObservationID { get; set; }

        [JsonProperty]
        public string CropStage { get; set; }

        [JsonProperty]
        public Guid CropPlantingVarietyID { get; set; }

        [JsonProperty]
        public Guid CropVarietyID { get; set; }

        [JsonProperty]
        public string CropVarietyName { get; set; }

        /// <summary>
        /// Sets the ids to Guid.Empty and CropVarietyName to "", but does not assign CropStage, so
        /// a fresh instance serializes CropStage as null until it is set.
        /// </summary>
        public Obj_WeedObservationCropStage_V1()
        {
            WeedObservationCropStageID = Guid.Empty;
            WeedObservationID = Guid.Empty;
            CropPlantingVarietyID = Guid.Empty;
            CropVarietyID = Guid.Empty;
            CropVarietyName = "";
        }
    }
}
