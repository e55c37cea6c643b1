/*
 * Holds one yield reading for a planting and one of its varieties, keyed by CropPlantingID and
 * CropPlantingVarietyID, as an opt-in JSON sync row. RowID mirrors CropPlantingYieldID.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
#nullable disable
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CropPlantingYield_V1 : ISyncObject
    {
        public Guid RowID
        {
            get => CropPlantingYieldID;
            set => CropPlantingYieldID = value;
        }

        [JsonProperty] public Guid CropPlantingYieldID { get; set; }
        [JsonProperty] public Guid CropPlantingID { get; set; }
        [JsonProperty] public Guid CropPlantingVarietyID { get; set; }
        /// <summary>
        /// Yield is text and defaults to "0", while Protein and YieldUnit default to empty. A JSON
        /// row with no values therefore reads as Yield "0" with a blank protein and unit.
        /// </summary>
        [JsonProperty] public string Yield { get; set; }
        [JsonProperty] public string Protein { get; set; }
        [JsonProperty] public string YieldUnit { get; set; }

        public Obj_CropPlantingYield_V1()
        {
            CropPlantingYieldID = Guid.Empty;
            CropPlantingID = Guid.Empty;
            CropPlantingVarietyID = Guid.Empty;
            Yield = "0";
            Protein = "";
            YieldUnit = "";
        }
    }
#nullable disable
}
