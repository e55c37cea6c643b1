/*
 * Defines a dynamic hydrology grid that reports available water in millimetres for one soil depth
 * zone. The settings match the inch grid apart from the title, units and file name. Values are
 * taken straight from the evapotranspiration result's millimetre fields. Legend bounds are worked
 * out in centimetres, so no conversion back to inches is needed. The minimum is fixed at 0, and
 * the maximum is the soil list's drainable water per centimetre times the zone's depth.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;
using CropRecordsPCL.WaterModel.SoilWaterPropertiesModels;
using System.Linq;

namespace CropRecordsPCL.WaterModel
{
    public class HydrologyGridType_Dynamic_Avail_Water_at_date__mm : HydrologyGridType_Dynamic
    {
        public HydrologyGridType_Dynamic_Avail_Water_at_date__mm() : base()
        {
            this.Title = "Avail Water [at date] (mm)";
            this.GridUnits = "mm";
            this.StandardGrid = false;
            this.EvapoTranspirationConfigured = true;
            this.FileName = "Avail_Water-mm";
            this.ProductionGrid = true;
            this.TotalGridOperation = TotalGridOperation.Sum;
            this.LegendSettings.ColorMap = GIS.GridColorMapTypes.Desert;
            this.UsesPercentAvailableWaterDate = false;
            UseMultiLayerWaterModel = true;
        }

        /// <summary>
        /// Returns the millimetre figure for the depth zone unchanged, because the grid's own units
        /// are millimetres.
        /// </summary>
        public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {
            var hydrologyGridDepth = args.HydrologyGridDepth;
            var evapotranspiration = args.Evapotranspiration;

            double convertedVal;
            switch (args.HydrologyGridDepth)
            {
                case EvaporableZoneHydrologyGridDepth x:
                    convertedVal = evapotranspiration.AW_evaporable_zone__mm;
                    break;
                case RootZoneHydrologyGridDepth x:
                    convertedVal = evapotranspiration.AW_rootzone__mm;
                    break;
                case PotentialRootZoneHydrologyGridDepth x:
                    convertedVal = evapotranspiration.AW_potential_rootzone__mm;
                    break;

                case TotalRootZoneGridDepth x:
                    // The total root zone is the sum of the two root-zone amounts, so 30 mm + 20
                    // mm gives 50 mm.
                    convertedVal = evapotranspiration.AW_rootzone__mm + evapotranspiration.AW_potential_rootzone__mm;
                    break;
                case SubsoilHydrologyGridDepth x:
                    convertedVal = evapotranspiration.AW_subsoil__mm;
                    break;
                case TotalProfileHydrologyGridDepth x:
                    convertedVal = evapotranspiration.AW_totalprofile__mm;
                    break;
                default:
                    convertedVal = 0;
                    break;
            }

            return convertedVal;
        }

        /// <summary>
        /// Uses the same legend scheme as the inch grid, but depths are in centimetres and nothing
        /// is divided by 10. As a result drainableWater is taken as millimetres of water per
        /// centimetre of soil.
        /// </summary>
        public override (double, double) GetLegendBoundsFromEvapotranspiration(GetLegendBoundsFromEvapotranspirationArgs args)
        {
            var hydrologyGridDepth = args.HydrologyGridDepth;
            var evapotranspiration = args.Evapotranspiration;
            var soilWaterPropertiesList = args.SoilWaterPropertiesList;

            double min = 0;
            double max;
            double minDrainableWater = soilWaterPropertiesList.Min(swp => swp.SoilWaterCharacteristics.WiltingPoint) * 10;
            double maxDrainableWater = soilWaterPropertiesList.Max(swp => swp.SoilWaterCharacteristics.FieldCapacity) * 10;
            // Example: wilting point 0.1 and field capacity 0.3 give 1 and 3, so 2. With a 90 cm
            // Zpr the root-zone maximum is 180 mm, the potential root zone is 2 × 60 = 120 mm, the
            // subsoil is 2 × 110 = 220 mm and the whole profile is 2 × 200 = 400 mm.
            double drainableWater = (maxDrainableWater - minDrainableWater);
            double tempRootZone__cm = UnitConversion.ConvertUnits(evapotranspiration.Zpr__m.Value, "m", "cm");
            // These fixed depths set the evaporable zone (10 cm), the top layer left out of the
            // potential root zone (30 cm) and the whole profile (200 cm).
            int tempSub1__cm = 10; //set at 10cm
            int tempSub2__cm = 30; //set at 30cm
            int tempSub3__cm = 200; //avg depth on wis soils

            switch (args.HydrologyGridDepth)
            {
                case EvaporableZoneHydrologyGridDepth x:
                    // Precedence scales only the halved minimum by the 10 cm depth before it is
                    // taken from the maximum.
                    max = maxDrainableWater - minDrainableWater / 2 * tempSub1__cm;
                    break;
                case RootZoneHydrologyGridDepth x:
                    max = drainableWater * tempRootZone__cm;
                    break;
                case PotentialRootZoneHydrologyGridDepth x:
                    max = drainableWater * (tempRootZone__cm - tempSub2__cm);
                    break;
                case TotalRootZoneGridDepth x:
                    max = drainableWater * tempRootZone__cm;
                    break;
                case SubsoilHydrologyGridDepth x:
                    max = drainableWater * (tempSub3__cm - tempRootZone__cm);
                    break;
                case TotalProfileHydrologyGridDepth x:
                    max = drainableWater * tempSub3__cm;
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
