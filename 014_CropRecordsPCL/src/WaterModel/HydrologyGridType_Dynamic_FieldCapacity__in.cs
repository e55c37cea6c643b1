/*
 * Defines a dynamic hydrology grid that reports field-capacity water in inches for one soil depth
 * zone. Values come from the evapotranspiration result's field-capacity millimetre fields, divided
 * by 25.4. Unlike the available-water grids, both legend bounds come from soil properties. The
 * lowest wilting point times a zone thickness gives the minimum, and the highest field capacity
 * times a thickness gives the maximum. Zone thicknesses are Zpr and fixed depths of 10 cm, 30 cm
 * and 2 m, converted to inches.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;
using CropRecordsPCL.WaterModel.SoilWaterPropertiesModels;
using System.Linq;

namespace CropRecordsPCL.WaterModel
{
    public class HydrologyGridType_Dynamic_FieldCapacity__in : HydrologyGridType_Dynamic
    {
        public HydrologyGridType_Dynamic_FieldCapacity__in() : base()
        {
            this.Title = "Field Capacity (in)";
            this.GridUnits = "inches";
            this.StandardGrid = false;
            this.EvapoTranspirationConfigured = true;
            this.FileName = "Field_Capacity-in";
            this.ProductionGrid = true;
            this.TotalGridOperation = TotalGridOperation.Sum;
            this.LegendSettings.ColorMap = GIS.GridColorMapTypes.Desert;
            this.UsesPercentAvailableWaterDate = false;
            UseMultiLayerWaterModel = true;
        }

        /// <summary>
        /// Chooses the field-capacity amount for the depth zone and divides millimetres by 25.4, so
        /// 25.4 mm returns 1 in.
        /// </summary>
        public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {
            var hydrologyGridDepth = args.HydrologyGridDepth;
            var evapotranspiration = args.Evapotranspiration;

            double convertedVal;
            switch (hydrologyGridDepth)
            {
                case EvaporableZoneHydrologyGridDepth x:
                    convertedVal = (evapotranspiration.FCe__mm) / 25.4;
                    break;
                case RootZoneHydrologyGridDepth x:
                    convertedVal = (evapotranspiration.FCr__mm) / 25.4;
                    break;
                case PotentialRootZoneHydrologyGridDepth x:
                    convertedVal = (evapotranspiration.FCpr__mm) / 25.4;
                    break;
                case TotalRootZoneGridDepth x:
                    // The total root zone adds the root-zone and potential-root-zone capacities
                    // before converting.
                    convertedVal = (evapotranspiration.FCr__mm + evapotranspiration.FCpr__mm) / 25.4;
                    break;
                case SubsoilHydrologyGridDepth x:
                    convertedVal = (evapotranspiration.FCs__mm) / 25.4;
                    break;
                case TotalProfileHydrologyGridDepth x:
                    convertedVal = (evapotranspiration.FC_totalprofile__mm) / 25.4;
                    break;
                default:
                    convertedVal = 0;
                    break;
            }

            return convertedVal;
        }

        /// <summary>
        /// Soil properties are used unscaled here, so each one multiplied by a depth in inches
        /// gives the bound directly in inches. Each case returns its pair at once instead of going
        /// through a shared max variable.
        /// </summary>
        public override (double, double) GetLegendBoundsFromEvapotranspiration(GetLegendBoundsFromEvapotranspirationArgs args)
        {
            var hydrologyGridDepth = args.HydrologyGridDepth;
            var evapotranspiration = args.Evapotranspiration;
            var soilWaterPropertiesList = args.SoilWaterPropertiesList;

            double minDrainableWater = soilWaterPropertiesList.Min(swp => swp.SoilWaterCharacteristics.WiltingPoint);
            double maxDrainableWater = soilWaterPropertiesList.Max(swp => swp.SoilWaterCharacteristics.FieldCapacity);
            //m to in conv 39.37        
            double tempRootZone__in = UnitConversion.ConvertUnits(evapotranspiration.Zpr__m.Value, "m", "in");
            double tempSub1__in = UnitConversion.ConvertUnits(0.1, "m", "in"); //set at 10cm
            double tempSub2__in = UnitConversion.ConvertUnits(0.3, "m", "in"); //set at 30cm
            double tempSub3__in = UnitConversion.ConvertUnits(2, "m", "in"); //avg depth on wis soils

            switch (hydrologyGridDepth)
            {
                case EvaporableZoneHydrologyGridDepth x:
                    // The evaporable zone halves the wilting-point bound, and both of its bounds
                    // use the fixed 10 cm depth.
                    return (minDrainableWater / 2 * tempSub1__in, maxDrainableWater * tempSub1__in);
                case RootZoneHydrologyGridDepth x:
                    // Root zone and total root zone share these bounds, with the minimum over the
                    // top 30 cm and the maximum over the full Zpr. Wilting point 0.1, field
                    // capacity 0.3 and a 1 m Zpr (about 39.37 in) give about 1.18 in to 11.81 in.
                    return (minDrainableWater * tempSub2__in, maxDrainableWater * tempRootZone__in);
                case PotentialRootZoneHydrologyGridDepth x:
                    return (minDrainableWater * (tempRootZone__in - tempSub2__in), maxDrainableWater * (tempRootZone__in - tempSub2__in));
                case TotalRootZoneGridDepth x:
                    return (minDrainableWater * tempSub2__in, maxDrainableWater * tempRootZone__in);
                case SubsoilHydrologyGridDepth x:
                    // Subsoil bounds span the 2 m profile less Zpr.
                    return (minDrainableWater * (tempSub3__in - tempRootZone__in), maxDrainableWater * (tempSub3__in - tempRootZone__in));
                case TotalProfileHydrologyGridDepth x:
                    return (minDrainableWater * tempSub3__in, maxDrainableWater * tempSub3__in);
                default:
                    // Unrecognised depth types get a fixed range of 0 to 1000.
                    return (0, 1000);
            }
        }
    }
}
