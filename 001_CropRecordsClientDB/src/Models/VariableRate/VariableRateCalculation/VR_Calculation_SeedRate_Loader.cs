/*
 * Builds a VR_Calculation_SeedRate for one crop planting variety on a given farm and crop year.
 * Get_VRCalculation_SeedRate first copies the crop's identity and variable-rate names, letting
 * company and then grower crop settings override the crop's own names. Unless only column headers
 * are wanted, it then fills the rate according to the seed rate type. A TKW rate comes from the
 * farm's seed rate calculations for the variety. A system rate comes from the farm's seeding
 * rates, which are loaded once per loader on first use and reused for later calls.
 */
using CropRecordsClientDB.Models;
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsClientDB.Models.VariableRate.VariableRateCalculation
{
    public class VR_Calculation_SeedRate_Loader
    {
        Farm_Desktop farm;
        int cropYear;

        /// <summary>
        /// A flag is used rather than a null check, so a null or empty result from Farm_Manager is
        /// still cached and not fetched again.
        /// </summary>
        bool farmSeedingRatesLoaded = false;
        List<FarmSeedingRate> farmSeedingRates;
        private List<FarmSeedingRate> FarmSeedingRates
        {
            get
            {
                if (!farmSeedingRatesLoaded)
                {
                    farmSeedingRates = Farm_Manager.FarmSeedingRates(farm);
                    farmSeedingRatesLoaded = true;
                }
                return farmSeedingRates;
            }
        }

        public VR_Calculation_SeedRate_Loader(Farm_Desktop farm, int cropYear)
        {
            this.farm = farm;
            this.cropYear = cropYear;
        }

        public VR_Calculation_SeedRate Get_VRCalculation_SeedRate(CropPlantingVariety cropPlantingVariety, List<CompanyCropSetting> companyCropSettings, List<CompanyCropSetting> growerCompanyCropSettings, string seedRateType, bool columnHeadersOnly)
        {
            CropVariety cropVariety = cropPlantingVariety.CropVariety;
            Crop crop = cropVariety.Crop;

            VR_Calculation_SeedRate calcseedrate = new VR_Calculation_SeedRate();

            calcseedrate.CropAndVarietyString = cropVariety.CropAndVarietyString;
            calcseedrate.CropID = crop.CropID;
            calcseedrate.CropName = crop.CropName;

            // Only the first setting per CropID is used from each list. companyCropSettings must
            // not be null, while a null grower list just means no grower override.
            CompanyCropSetting ccs = companyCropSettings.FirstOrDefault(t => t.CropID == crop.CropID);
            CompanyCropSetting growerCCS = null;
            if (growerCompanyCropSettings != null)
            {
                growerCCS = growerCompanyCropSettings.FirstOrDefault(t => t.CropID == crop.CropID);
            }

            calcseedrate.CropVRShortName = crop.VRShortName;
            calcseedrate.CropVRFertLimitGroup = crop.VRFertLimitGroup;
            calcseedrate.CropVRPrescFileShortName = crop.VRPrescFileShortName;
            calcseedrate.CropType = CropType_Manager.GetCropType(calcseedrate.CropName);

            // An empty string means no override, so the crop keeps its own name unless a setting
            // supplies one. Grower settings are applied last and win. For example, crop "CAN",
            // company "CNL" and grower "" give "CNL".
            if (ccs != null)
            {
                if (ccs.VRShortName != "")
                {
                    calcseedrate.CropVRShortName = ccs.VRShortName;
                }
                if (ccs.VRFertLimitGroup != "")
                {
                    calcseedrate.CropVRFertLimitGroup = ccs.VRFertLimitGroup;
                }
                if (ccs.VRPrescFileShortName != "")
                {
                    calcseedrate.CropVRPrescFileShortName = ccs.VRPrescFileShortName;
                }
            }
            if (growerCCS != null)
            {
                if (growerCCS.VRShortName != "")
                {
                    calcseedrate.CropVRShortName = growerCCS.VRShortName;
                }
                if (growerCCS.VRFertLimitGroup != "")
                {
                    calcseedrate.CropVRFertLimitGroup = growerCCS.VRFertLimitGroup;
                }
                if (growerCCS.VRPrescFileShortName != "")
                {
                    calcseedrate.CropVRPrescFileShortName = growerCCS.VRPrescFileShortName;
                }
            }


            calcseedrate.CropPlantingVarietyID = cropPlantingVariety.CropPlantingVarietyID;
            calcseedrate.CropVarietyID = cropVariety.CropVarietyID;

            // With columnHeadersOnly, no rate lookup runs, so the result carries names and IDs but
            // no rate or error flags.
            if (!columnHeadersOnly)
            {
                switch (seedRateType)
                {
                    case "TKW":
                        {
                            GetTKWRate(crop, cropVariety, calcseedrate);
                            break;
                        }
                    // UserCompanyDefaults and GrowerDefaults, like any unlisted type, leave the
                    // rate as constructed.
                    case "UserCompanyDefaults":
                        {
                            break;
                        }
                    case "GrowerDefaults":
                        {
                            break;
                        }
                    case "GrowerSystem":
                        {
                            GetSystemSeedRate(crop, calcseedrate);
                            break;
                        }
                }
            }


            return calcseedrate;

        }

        /// <summary>
        /// Succeeds only when exactly one seed rate calculation matches the variety for this farm
        /// and year. None or several matches set Errors plus the matching specific flag and leave
        /// the rate untouched.
        /// </summary>
        private void GetTKWRate(Crop crop, CropVariety cropVariety, VR_Calculation_SeedRate calcseedrate)
        {
            List<FarmSeedRateCalc> seedrateslist = Farm_Manager.SeedRatesForCropVariety(farm, cropYear, cropVariety);

            if (seedrateslist.Count == 0)
            {
                calcseedrate.Errors = true;
                calcseedrate.ErrorNoMatchingTKWRates = true;
                return;
            }

            if (seedrateslist.Count == 1)
            {
                FarmSeedRateCalc fsr = seedrateslist[0];

                // A non-zero alternative rate is preferred over the standard one and brings its
                // own unit. For example, AltSeedingRate 2.456 gives Rate 2.46.
                if (fsr.AltSeedingRate != 0)
                {
                    calcseedrate.VR_Rate.Rate = Math.Round(fsr.AltSeedingRate, 2);
                    calcseedrate.VR_Rate.RateUnit = fsr.AltSeedingRateUnit;
                }
                else
                {
                    calcseedrate.VR_Rate.Rate = Math.Round(fsr.SeedingRate, 2);
                    calcseedrate.VR_Rate.RateUnit = fsr.SeedingRateUnit;
                }

                return;

            }

            calcseedrate.Errors = true;
            calcseedrate.ErrorMultipleMatchingTKWRates = true;
        }


        private void GetDefaultSeedRate(Crop crop, VR_Calculation_SeedRate calcseedrate)
        {

        }

        private void GetSystemSeedRate(Crop crop, VR_Calculation_SeedRate calcseedrate)
        {
            // Crops whose lower-cased name contains "canola" search the Canola category; all other
            // crops search Cereal.
            string cropname_lowercase = crop.CropName.ToLower();

            //Canola Machinery
            if(cropname_lowercase.Contains("canola"))
            {
                // Category must match exactly. System matches case-insensitively as a substring of
                // the crop name, so crop "Canola Hybrid" matches System "hybrid".
                List<FarmSeedingRate> seedingRate_Canola = FarmSeedingRates.Where(t => t.Category == "Canola").ToList().Where(t => cropname_lowercase.Contains(t.System.ToLower())).ToList();

                if(seedingRate_Canola.Count > 0)
                {
                    // The first match in load order is used. Extra matches only raise
                    // ErrorMultipleMatchingSeedRates and do not set Errors.
                    FarmSeedingRate seedingrate = seedingRate_Canola[0];

                    calcseedrate.FarmSeedingRateID = seedingrate.FarmSeedingRateID;
                    calcseedrate.FarmSeedingRateCategory = seedingrate.Category;
                    calcseedrate.FarmSeedingRateSystem = seedingrate.System;
                    double temp = 0;
                    // Rate text that does not parse leaves temp at 0, so the result gets a zero
                    // rate without any error flag.
                    double.TryParse(seedingrate.Rate, out temp);
                    calcseedrate.VR_Rate.Rate = temp;
                    calcseedrate.VR_Rate.RateUnit = seedingrate.RateUnit;
                    calcseedrate.ErrorMultipleMatchingSeedRates = seedingRate_Canola.Count > 1;
                    return;
                }

                // No match in the category sets only the general Errors flag, with no specific
                // cause recorded.
                calcseedrate.Errors = true;
                return;
            }
            else
            {
                // The cereal branch mirrors the canola one step for step, so the two behave alike
                // except for the category searched.
                List<FarmSeedingRate> seedingRate_Cereal = FarmSeedingRates.Where(t => t.Category == "Cereal").ToList().Where(t => cropname_lowercase.Contains(t.System.ToLower())).ToList();

                if (seedingRate_Cereal.Count > 0)
                {
                    FarmSeedingRate seedingrate = seedingRate_Cereal[0];

                    calcseedrate.FarmSeedingRateID = seedingrate.FarmSeedingRateID;
                    calcseedrate.FarmSeedingRateCategory = seedingrate.Category;
                    calcseedrate.FarmSeedingRateSystem = seedingrate.System;
                    double temp = 0;
                    double.TryParse(seedingrate.Rate, out temp);
                    calcseedrate.VR_Rate.Rate = temp;
                    calcseedrate.VR_Rate.RateUnit = seedingrate.RateUnit;
                    calcseedrate.ErrorMultipleMatchingSeedRates = seedingRate_Cereal.Count > 1;
                    return;
                }
                else
                {
                    calcseedrate.Errors = true;
                    return;
                }
            }
        }
    }
}
