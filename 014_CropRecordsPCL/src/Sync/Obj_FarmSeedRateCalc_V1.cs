/*
 * Carries one seed-rate calculation row for a farm and crop year between the sync layer and JSON,
 * exposing its key through RowID for ISyncObject consumers. Newtonsoft.Json builds it with the
 * parameterless constructor and then assigns only the properties present in the JSON, so absent
 * ones keep the constructor's defaults.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    /// <summary>
    /// Without a JsonObject OptIn attribute, Newtonsoft serializes every public property, so RowID
    /// is written as well, carrying the same Guid as FarmSeedRateCalcID.
    /// </summary>
    public class Obj_FarmSeedRateCalc_V1 : ISyncObject
    {
        public Guid RowID { get { return FarmSeedRateCalcID; } set { FarmSeedRateCalcID = value; } }
        [JsonProperty]
        public Guid FarmSeedRateCalcID { get; set; }
        [JsonProperty]
        public Guid FarmID { get; set; }
        [JsonProperty]
        public int CropYear { get; set; }
        [JsonProperty]
        public Guid CropVarietyID { get; set; }
        [JsonProperty]
        public string CropVarietyName { get; set; }
        [JsonProperty]
        public string SeedLot { get; set; }
        [JsonProperty]
        public double TKW { get; set; }
        [JsonProperty]
        public string TKW_Unit { get; set; }
        [JsonProperty]
        public double DesiredPlantStand { get; set; }
        [JsonProperty]
        public string DesiredPlantStandUnit { get; set; }
        [JsonProperty]
        public double GerminationPct { get; set; }
        [JsonProperty]
        public double MortalityPct { get; set; }
        [JsonProperty]
        public double SeedingRate { get; set; }
        [JsonProperty]
        public string SeedingRateUnit { get; set; }
        [JsonProperty]
        public double AltSeedingRate { get; set; }
        [JsonProperty]
        public string AltSeedingRateUnit { get; set; }

        /// <summary>
        /// Strings start empty rather than null, and the unit strings start as grams and lbs/acre,
        /// so a payload without units still yields values that have a unit.
        /// </summary>
        public Obj_FarmSeedRateCalc_V1()
        {
            FarmSeedRateCalcID = Guid.Empty;
            FarmID = Guid.Empty;
            CropYear = 0;
            CropVarietyID = Guid.Empty;
            CropVarietyName = "";
            SeedLot = "";
            TKW = 0;
            TKW_Unit = "grams";
            DesiredPlantStand = 0;
            DesiredPlantStandUnit = "";
            GerminationPct = 0;
            MortalityPct = 0;
            SeedingRate = 0;
            SeedingRateUnit = "lbs/acre";
            AltSeedingRate = 0;
            AltSeedingRateUnit = "lbs/acre";
        }
    }
}
