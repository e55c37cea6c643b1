/*
 * Declares the hydrology settings for one planting, linked by CropPlantingID. They include seed
 * date and type, soil moisture and salinity values, root depth, scaling factors, per-layer
 * multipliers, scheduler and map options, and land-condition strings. Save and Reload return bool,
 * and ExistsInDatabase is read-only.
 */
using System;


namespace CropRecordsPCL.Models
{
    public interface ICropPlantingHydrology
    {
        System.Guid CropPlantingID { get; set; }
        System.DateTime CropSeedDate { get; set; }
        System.String CropSeedType { get; set; }
        /// <summary>
        /// Several names here carry their unit or kind as a suffix, such as _fraction, _dS_per_m,
        /// _m and __unitless.
        /// </summary>
        System.Double CurrentSoilMoistureContent_Guess_fraction { get; set; }
        System.Double Dei { get; set; }
        System.Double DS { get; set; }
        System.Double ECe_Assumed_EC_of_soil_water_dS_per_m { get; set; }
        System.Double ECe_Threshold_dS_per_m { get; set; }
        System.Double EtcPM { get; set; }
        System.Double Maximum_theoretical_yield_corresponding_to_Etc_bushels_per_acre { get; set; }
        System.Double RootZoneDepthOnFirstDay_m { get; set; }
        System.Double VMC { get; set; }
        System.Double ETScalingFactor__unitless { get; set; }
        System.Double GridScalingFactor__unitless { get; set; }
        string MapSupplementaryText { get; set; }
        /// <summary>
        /// Four ET multipliers and four available-water multipliers follow, one per layer named 12,
        /// 24, 36 and 48.
        /// </summary>
        System.Double Layer12ETMultiplier { get; set; }
        System.Double Layer24ETMultiplier { get; set; }
        System.Double Layer36ETMultiplier { get; set; }
        System.Double Layer48ETMultiplier { get; set; }
        System.Double Layer12AvailableWaterMultiplier { get; set; }
        System.Double Layer24AvailableWaterMultiplier { get; set; }
        System.Double Layer36AvailableWaterMultiplier { get; set; }
        System.Double Layer48AvailableWaterMultiplier { get; set; }
        /// <summary>
        /// These two Boolean flags sit beside the per-layer ET and available-water multipliers
        /// above.
        /// </summary>
        System.Boolean TopLayerETOnly { get; set; }
        System.Boolean TopLayerAvailableWaterOnly { get; set; }
        /// <summary>
        /// SchedulerSettings is held as one string rather than as typed fields.
        /// </summary>
        System.String SchedulerSettings { get; set; }
        /// <summary>
        /// AutoGenerateWaterMaps is the flag that the hydrology repository filters on when it lists
        /// records by crop year.
        /// </summary>
        System.Boolean AutoGenerateWaterMaps { get; set; }
        System.String CroppingSystem { get; set; }
        System.String SurfaceManagement { get; set; }
        System.String HydrologicCondition { get; set; }
        System.Double ZoneFactor { get; set; }
        bool ExistsInDatabase { get; }

        bool Save();
        bool Reload();
    }
}
