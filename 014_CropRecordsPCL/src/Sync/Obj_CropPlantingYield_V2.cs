/*
 * Holds one yield reading per planting and variety, like the V1 yield row, and adds grain quality
 * fields and a total harvested quantity. Only [JsonProperty] members go through JSON, and RowID
 * mirrors CropPlantingYieldID.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
#nullable disable
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CropPlantingYield_V2 : ISyncObject
    {
        public Guid RowID
        {
            get => CropPlantingYieldID;
            set => CropPlantingYieldID = value;
        }

        [JsonProperty] public Guid CropPlantingYieldID { get; set; }
        [JsonProperty] public Guid CropPlantingID { get; set; }
        [JsonProperty] public Guid CropPlantingVarietyID { get; set; }
        [JsonProperty] public string Yield { get; set; }
        [JsonProperty] public string Protein { get; set; }
        [JsonProperty] public string YieldUnit { get; set; }
        /// <summary>
        /// Each measurement from here down is text. Where a unit exists, it has its own unit
        /// string, and nothing here parses or checks the values.
        /// </summary>
        [JsonProperty] public string BushelWeight { get; set; }
        [JsonProperty] public string BushelWeightUnit { get; set; }
        [JsonProperty] public string Dockage { get; set; }
        [JsonProperty] public string PercentGreen { get; set; }
        [JsonProperty] public string PercentFusarium { get; set; }
        [JsonProperty] public string TotalQuantity { get; set; }
        [JsonProperty] public string TotalQuantityUnit { get; set; }

        public Obj_CropPlantingYield_V2()
        {
            CropPlantingYieldID = Guid.Empty;
            CropPlantingID = Guid.Empty;
            CropPlantingVarietyID = Guid.Empty;
            // Only Yield starts as "0" and every other measurement starts empty. A JSON row that
            // sends just a bushel weight leaves Dockage, PercentGreen and the totals as "", not
            // null.
            Yield = "0";
            Protein = "";
            YieldUnit = "";
            BushelWeight = "";
            BushelWeightUnit = "";
            Dockage = "";
            PercentGreen = "";
            PercentFusarium = "";
            TotalQuantity = "";
            TotalQuantityUnit = "";
        }
    }
#nullable disable
}
