/*
 * Fetches or creates the crop planting and its hydrology record for a field in the current crop
 * year, so that SWAT map workflow view models have both records to work with. LoadFieldProperties
 * works out the year and takes the first planting found for that year. It makes sure a hydrology
 * record exists, saving default values when the record is new. If the field has no planting for
 * that year, it first saves a new planting that spans the whole year, then creates its hydrology
 * record. Subclasses must supply ClearGrids.
 */
using DalbeZo.Helper;
using CropRecordsClientDB;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Models;
using System;
namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public abstract class SWATMapsWorkFlowBase : ViewModelBase
    {
        protected abstract void ClearGrids();

        protected (ICropPlanting, ICropPlantingHydrology) LoadFieldProperties(Farm_Desktop farm, Field field)
        {
            // The crop year starts in May, so January to April count toward the previous year: a
            // call in March 2025 uses 2024, and a call in May 2025 uses 2025.
            var year = DateTime.Now.Year; if (DateTime.Now.Month < 5) year = DateTime.Now.Year - 1;
            var cropPlantings = FieldManager.CropPlantingsForYear(field, year);
            if (cropPlantings.Count > 0)
            {
                // When several plantings exist for the year, only the first in the returned list
                // is used and the rest are ignored.
                var cropPlanting = cropPlantings[0];
                var cropPlantingHydrology = cropPlanting.CropPlantingHydrology();
                if (!cropPlantingHydrology.ExistsInDatabase)
                {
                    // Defaults are only applied to a hydrology record not yet in the database, so
                    // values already saved are never overwritten here.
                    SetCropPlantingHydrologyDefaults(cropPlantingHydrology, year); cropPlantingHydrology.Save();
                }

                return (cropPlanting, cropPlantingHydrology);
            }

            var cpNew = new CropRecordsClientDB.CropPlanting(field.DBInfo);
            cpNew.FieldID = field.FieldID;
            cpNew.FarmID = farm.FarmID;
            cpNew.Acres = field.AcresNominal;
            cpNew.AcresLinkedToField = true;
            cpNew.CropYear = year;
            cpNew.StartDate = new DateOnly(year, 01, 01);
            cpNew.EndDate = new DateOnly(year, 12, 31);
            cpNew.Save();
            ICropPlantingHydrology cropHydrology = null;
            cropHydrology = cpNew.CropPlantingHydrology();
            SetCropPlantingHydrologyDefaults(cropHydrology, year);
            cropHydrology.Save();

            return (cpNew, cropHydrology);
        }

        /// <summary>
        /// Zeroes or blanks the measured and estimated values and sets the seed date to 1 January
        /// of the given year. Root zone depth 0.3, ET scaling 0.4 and grid scaling 1.0 are the only
        /// non-zero defaults. It does not save; each caller saves afterwards.
        /// </summary>
        private void SetCropPlantingHydrologyDefaults(ICropPlantingHydrology cph, int year)
        {
            cph.CropSeedType = "";
            cph.CropSeedDate = new DateTime(year, 1, 1);
            cph.EtcPM = 0.0;
            cph.Dei = 0.0;
            cph.DS = 0.0;
            cph.VMC = 0.0;
            cph.CurrentSoilMoistureContent_Guess_fraction = 0.0;
            cph.ECe_Assumed_EC_of_soil_water_dS_per_m = 0.0;
            cph.ECe_Threshold_dS_per_m = 0.0;
            cph.Maximum_theoretical_yield_corresponding_to_Etc_bushels_per_acre = 0.0;
            cph.RootZoneDepthOnFirstDay_m = 0.3;
            cph.ETScalingFactor__unitless = 0.4;
            cph.GridScalingFactor__unitless = 1.0;
            cph.MapSupplementaryText = "";
        }

    }
}
