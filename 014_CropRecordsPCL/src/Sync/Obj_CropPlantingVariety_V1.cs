/*
 * Sync record for one variety used in a crop planting. Newtonsoft.Json serializes it in opt-in
 * mode, so only members marked JsonProperty are written. The constructor fills every key and text
 * field with Guid.Empty or "", so a new object serializes without nulls.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CropPlantingVariety_V1 : ISyncObject
    {
        /// <summary>
        /// RowID has no JsonProperty and is not serialized on its own; reading or writing it goes
        /// straight to CropPlantingVarietyID, so the two always hold the same key.
        /// </summary>
        public Guid RowID
        {
            get
            {
                return CropPlantingVarietyID;
            }
            set
            {
                CropPlantingVarietyID = value;
            }
        }

        [JsonProperty]
        public Guid CropPlantingVarietyID { get; set; }

        [JsonProperty]
        public Guid CropPlantingID { get; set; }

        [JsonProperty]
        public Guid CropVarietyID { get; set; }

        [JsonProperty]
        public String CropVarietyDescription { get; set; }

        [JsonProperty]
        public String CropVarietyName { get; set; }

        /// <summary>
        /// Rate is kept as text, and the constructor starts it at "0" rather than "".
        /// </summary>
        [JsonProperty]
        public String Rate { get; set; }
        [JsonProperty]
        public String RateUnit { get; set; }

        public Obj_CropPlantingVariety_V1()
        {
            CropPlantingVarietyID = System.Guid.Empty;
            CropPlantingID = System.Guid.Empty;
            CropVarietyID = System.Guid.Empty;
            CropVarietyDescription = "";
            Rate = "0";
            RateUnit = "";
            CropVarietyName = "";
        }
    }
}
