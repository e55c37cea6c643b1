/*
 * Defines a dynamic hydrology grid that reports available water as a percentage for one soil depth
 * zone. The percent fields of the evapotranspiration result are multiplied by 100. The total root
 * zone is handled differently: it is a depth-weighted blend of the root-zone and
 * potential-root-zone fractions. Legend bounds ignore zone thickness and come only from the soil
 * list's wilting point and field capacity in percentage points.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;
using CropRecordsPCL.WaterModel.SoilWaterPropertiesModels;
using System.Linq;

namespace CropRecordsPCL.WaterModel
{
    public class HydrologyGridType_Dynamic_Avail_Water_at_date__percent : HydrologyGridType_Dynamic
    {
        public HydrologyGridType_Dynamic_Avail_Water_at_date__percent() : base()
        {
            this.Title = "Avail Water [at date] (%)";
            this.GridUnits = "%";
            this.StandardGrid = false;
            this.EvapoTranspirationConfigured = true;
            this.FileName = "Avail_Water-percent";
            this.ProductionGrid = true;
            this.TotalGridOperation = TotalGridOperation.Sum;
            this.LegendSettings.ColorMap = GIS.GridColorMapTypes.Desert;
            this.UsesPercentAvailableWaterDate = false;
            UseMultiLayerWaterModel = true;
        }

        /// <summary>
        /// Each percent field is scaled by 100 before it is returned, so 0.35 reports as 35.
        /// </summary>
        public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {
            var hydrologyGridDepth = args.HydrologyGridDepth;
            var evapotranspiration = args.Evapotranspiration;

            double convertedVal;
            switch (hydrologyGridDepth)
            {
                case EvaporableZoneHydrologyGridDepth x:
                    convertedVal = evapotranspiration.AW_evaporable_zone__percent * 100;
                    break;
                case RootZoneHydrologyGridDepth x:
                    convertedVal = evapotranspiration.AW_rootzone__percent * 100;
                    break;
                case PotentialRootZoneHydrologyGridDepth x:
                    convertedVal = evapotranspiration.AW_potential_rootzone__percent * 100;
                    break;
                case TotalRootZoneGridDepth x:
                    // Weights each fraction by its share of Zpr, with the root zone over Zr and
                    // the rest over Zpr − Zr. Example: 0.6 over 0.3 m and 0.4 over the remaining
                    // 0.6 m of a 0.9 m Zpr give (0.18 + 0.24) / 0.9 × 100 ≈ 46.7. A Zpr of 0 makes
                    // the double division give NaN or infinity instead of throwing.
                    convertedVal = (evapotranspiration.AW_rootzone__percent * evapotranspiration.Zr__m.Value + evapotranspiration.AW_potential_rootzone__percent * (evapotranspiration.Zpr__m.Value - evapotranspiration.Zr__m.Value)) / evapotranspiration.Zpr__m.Value * 100;
                    break;
                case SubsoilHydrologyGridDepth x:
                    convertedVal = evapotranspiration.AW_subsoil__percent * 100;
                    break;
                case TotalProfileHydrologyGridDepth x:
                    convertedVal = evapotranspiration.AW_totalprofile__percent * 100;
                    break;
                default:
                    convertedVal = 0;
                    break;
            }

            return convertedVal;
        }

        /// <summary>
        /// The minimum is 0, and for every listed zone except the evaporable one the maximum is the
        /// widest field-capacity-minus-wilting-point spread, whatever the zone's depth.
        /// </summary>
        public override (double, double) GetLegendBoundsFromEvapotranspiration(GetLegendBoundsFromEvapotranspirationArgs args)
        {
            var hydrologyGridDepth = args.HydrologyGridDepth;
            var evapotranspiration = args.Evapotranspiration;
            var soilWaterPropertiesList = args.SoilWaterPropertiesList;

            double min = 0;
            double max;
            double minDrainableWater = soilWaterPropertiesList.Min(swp => swp.SoilWaterCharacteristics.WiltingPoint) * 100;
            double maxDrainableWater = soilWaterPropertiesList.Max(swp => swp.SoilWaterCharacteristics.FieldCapacity) * 100;
            // Example: wilting point 0.1 and field capacity 0.3 give 10 and 30, so 20.
            double drainableWater = (maxDrainableWater - minDrainableWater);

            switch (args.HydrologyGridDepth)
            {
                case EvaporableZoneHydrologyGridDepth x:
                    // The evaporable zone instead takes half of the minimum from the maximum: 30 −
                    // 10 / 2 = 25.
                    max = maxDrainableWater - minDrainableWater / 2;
                    break;
                case RootZoneHydrologyGridDepth x:
                    max = drainableWater;
                    break;
                case PotentialRootZoneHydrologyGridDepth x:
                    max = drainableWater;
                    break;
                case TotalRootZoneGridDepth x:
                    max = drainableWater;
                    break;
                case SubsoilHydrologyGridDepth x:
                    max = drainableWater;
                    break;
                case TotalProfileHydrologyGridDepth x:
                    max = drainableWater;
                    break;
                default:
                    // Unrecognised depth types get a fixed range of 0 to 1000.
                    max = 1000;
                    break;
            }

            return (min, max);
        }
    }
}
