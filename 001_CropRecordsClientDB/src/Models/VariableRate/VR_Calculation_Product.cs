/*
 * Works out the zone rates for one product. Calculate passes the target rate and landform
 * modifiers to VRMath.ApplyLandForms and keeps that result as both the before-limits and the final
 * ten-zone rates. It also multiplies four factors into CalculatedMaxRate. Callers fill the inputs
 * before calling Calculate, and TenZoneRate stays null until then.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models.VariableRate
{
    public class VR_Calculation_Product
    {
        public VR_Rate TargetRate { get; set; }

        public string Category { get; set; }
        public string ProductName { get; set; }
        public string VRShortName { get; set; }
        public string Aggressiveness { get; set; }
        public double AggressivenessFactor { get; set; }

        public string SoilMoisture { get; set; }
        public double SoilMoistureFactor { get; set; }

        public List<VR_TenZoneLandformMod> LandFormMods { get; set; }

        public VR_TenZoneRates TenZoneRateBeforeLimits { get; set; }
        public VR_TenZoneRates TenZoneRate { get; set; } // The base rate to use

        // Db Props
        public string CropType { get; set; }
        public string VRFertLimitGroup { get; set; }
        public double MaxAllowedRatePerCropType { get; set; }

        // Calculated
        public double BaseMaxRate { get; set; }
        public double CalculatedMaxRate { get; set; }

        public VR_Calculation_Product()
        {
            TargetRate = new VR_Rate();

            Category = "";
            ProductName = "";
            VRShortName = "";
            Aggressiveness = "";
            AggressivenessFactor = 1.0;
            SoilMoisture = "";
            SoilMoistureFactor = 1.0;

            LandFormMods = new List<VR_TenZoneLandformMod>();

            TenZoneRate = null;

            CropType = "";
            VRFertLimitGroup = "";
            MaxAllowedRatePerCropType = 0;
            BaseMaxRate = 0;
            CalculatedMaxRate = 0;
        }

        public VR_TenZoneRates Calculate()
        {
            TenZoneRateBeforeLimits = VRMath.ApplyLandForms(TargetRate, LandFormMods);
            // A plain product of four factors, e.g. 100 × 1.2 × 1.1 × 0.9 = 118.8; since
            // MaxAllowedRatePerCropType starts at 0, the result is 0 unless that property is set.
            CalculatedMaxRate = BaseMaxRate * MaxAllowedRatePerCropType * AggressivenessFactor * SoilMoistureFactor;

            // Assigns the same object, so a change made through TenZoneRate also shows in
            // TenZoneRateBeforeLimits.
            TenZoneRate = TenZoneRateBeforeLimits;

            return TenZoneRate;
        }

    }
}
