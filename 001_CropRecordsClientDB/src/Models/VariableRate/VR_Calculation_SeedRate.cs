/*
 * Collects the inputs and outputs of a seed rate calculation for one crop planting variety: IDs
 * and crop names, the base rate, lookup error flags and the ten-zone rates. ApplyLandForms is the
 * one calculation step here: it turns the base VR_Rate and the landform modifiers into ten-zone
 * rates.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB.Models.VariableRate
{
    public class VR_Calculation_SeedRate
    {
        public bool Errors { get; set; }
        public bool ErrorMultipleMatchingSeedRates { get; set; }
        public bool ErrorNoMatchingTKWRates { get; set; }
        public bool ErrorMultipleMatchingTKWRates { get; set; }

        public Guid CropPlantingVarietyID { get; set; }
        public Guid CropVarietyID { get; set; }
        public Guid CropID { get; set; }
        public string CropName { get; set; } = "";
        public string CropVRShortName { get; set; } = "";
        public string CropVRPrescFileShortName { get; set; } = "";
        public string CropVRFertLimitGroup { get; set; } = "";
        public string CropType { get; set; } = "";
        public string CropAndVarietyString { get; set; }
        public VR_Rate VR_Rate { get; set; }
        public Guid FarmSeedingRateID { get; set; }
        public string FarmSeedingRateCategory { get; set; }
        public string FarmSeedingRateSystem { get; set; }

        public List<VR_TenZoneLandformMod> LandFormMods { get; set; }

        public VR_TenZoneRates TenZoneRates_AfterLandForms { get; set; }
        public VR_TenZoneRates TenZoneRates { get; set; }

        /// <summary>
        /// Every string starts empty, and the list and rate objects are all created, so they can be
        /// read before ApplyLandForms runs without being null; Errors and the three specific flags
        /// start false.
        /// </summary>
        public VR_Calculation_SeedRate()
        {
            Errors = false;
            ErrorNoMatchingTKWRates = false;
            ErrorMultipleMatchingTKWRates = false;
            ErrorMultipleMatchingSeedRates = false;
            CropPlantingVarietyID = Guid.Empty;
            CropVarietyID = Guid.Empty;
            CropID = Guid.Empty;
            CropName = "";
            CropVRShortName = "";
            CropVRPrescFileShortName = "";
            CropVRFertLimitGroup = "";
            CropType = "";
            CropAndVarietyString = "";

            LandFormMods = new List<VR_TenZoneLandformMod>();
            
            VR_Rate = new VR_Rate();
            this.FarmSeedingRateID = Guid.Empty;
            this.FarmSeedingRateCategory = "";
            this.FarmSeedingRateSystem = "";

            TenZoneRates_AfterLandForms = new VR_TenZoneRates();
            TenZoneRates = new VR_TenZoneRates();
        }

        /// <summary>
        /// Keeps the caller's list itself, not a copy, so later changes to that list show in
        /// LandFormMods; both rate properties end up pointing at the same VR_TenZoneRates object.
        /// </summary>
        public void ApplyLandForms(List<VR_TenZoneLandformMod> landFormMods)
        {
            this.LandFormMods = landFormMods;
            TenZoneRates_AfterLandForms = VRMath.ApplyLandForms(VR_Rate, landFormMods);
            TenZoneRates = TenZoneRates_AfterLandForms;
        }
    }
}
