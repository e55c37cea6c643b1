/*
 * Defines a dynamic hydrology grid that reports available water in inches for one soil depth zone,
 * read from an evapotranspiration result. The constructor sets the grid's display and processing
 * settings. GetWaterModelValuesFromEvapotranspiration picks a millimetre figure by the runtime
 * type of the depth object and converts it to inches. GetLegendBoundsFromEvapotranspiration builds
 * a colour-legend range from the soil list's lowest wilting point and highest field capacity,
 * scaled by the zone's thickness in inches. The two methods share no state; an unlisted depth type
 * gives a value of 0 and a range of 0 to 1000.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;
using CropRecordsPCL.WaterModel.SoilWaterPropertiesModels;
using System.Linq;

namespace CropRecordsPCL.WaterModel
{
    public class HydrologyGridType_Dynamic_Avail_Water_at_date__in : HydrologyGridType_Dynamic
    {
        /// <summary>
        /// Marks the grid as evapotranspiration-driven and multi-layer, summed when totals are
        /// taken, and drawn with the desert colour map.
        /// </summary>
        public HydrologyGridType_Dynamic_Avail_Water_at_date__in() : base()
        {
            this.Title = "Avail Water [at date] (in)";
            this.GridUnits = "in";
            this.StandardGrid = false;
            this.EvapoTranspirationConfigured = true;
            this.FileName = "Avail_Water-in";
            this.ProductionGrid = true;
            this.TotalGridOperation = TotalGridOperation.Sum;
            this.LegendSettings.ColorMap = GIS.GridColorMapTypes.Desert;
            this.UsesPercentAvailableWaterDate = false;
            UseMultiLayerWaterModel = true;
        }

        /// <summary>
        /// Pattern-matches on the depth object's runtime type and divides the chosen millimetre
        /// amount by 25.4 to get inches, so 50.8 mm becomes 2 in.
        /// </summary>
        public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {
            var hydrologyGridDepth = args.HydrologyGridDepth;
            var evapotranspiration = args.Evapotranspiration;

            double convertedVal;
            switch (hydrologyGridDepth)
            {
                case EvaporableZoneHydrologyGridDepth x:
                    convertedVal = (evapotranspiration.AW_evaporable_zone__mm) / 25.4;
                    break;
                case RootZoneHydrologyGridDepth x:
                    convertedVal = (evapotranspiration.AW_rootzone__mm) / 25.4;
                    break;
                case PotentialRootZoneHydrologyGridDepth x:
                    convertedVal = (evapotranspiration.AW_potential_rootzone__mm) / 25.4;
                    break;
                case TotalRootZoneGridDepth x:
                    // The total root zone adds the root-zone and potential-root-zone amounts
                    // before converting, so 30 mm + 20 mm gives 50 mm, about 1.97 in.
                    convertedVal = (evapotranspiration.AW_rootzone__mm + evapotranspiration.AW_potential_rootzone__mm) / 25.4;
                    break;
                case SubsoilHydrologyGridDepth x:
                    convertedVal = (evapotranspiration.AW_subsoil__mm) / 25.4;
                    break;
                case TotalProfileHydrologyGridDepth x:
                    convertedVal = (evapotranspiration.AW_totalprofile__mm) / 25.4;
                    break;
                default:
                    // A depth type not listed here yields 0 rather than an error.
                    convertedVal = 0;
                    break;
            }

            return convertedVal;
        }

        /// <summary>
        /// The minimum stays 0, and the maximum is the widest wilting-point-to-field-capacity
        /// spread in the soil list times the thickness of the zone in inches.
        /// </summary>
        public override (double, double) GetLegendBoundsFromEvapotranspiration(GetLegendBoundsFromEvapotranspirationArgs args)
        {
            var hydrologyGridDepth = args.HydrologyGridDepth;
            var evapotranspiration = args.Evapotranspiration;
            var soilWaterPropertiesList = args.SoilWaterPropertiesList;

            double min = 0;
            double max;
            // Min and Max throw InvalidOperationException when the soil list is empty;
            // WiltingPoint and FieldCapacity are multiplied by 10 (mm per cm of soil), and
            // drainableWater takes the 10 back out, so times a depth in inches it gives inches.
            double minDrainableWater = soilWaterPropertiesList.Min(swp => swp.SoilWaterCharacteristics.WiltingPoint) * 10;
            double maxDrainableWater = soilWaterPropertiesList.Max(swp => swp.SoilWaterCharacteristics.FieldCapacity) * 10;
            // Example: wilting point 0.1 and field capacity 0.3 give 1 and 3 after scaling and 0.2
            // here; with a 1 m Zpr, about 39.37 in, the root-zone maximum is about 7.9 in.
            double drainableWater = (maxDrainableWater - minDrainableWater) / 10;
            //m to in conv 39.37        
            double tempRootZone__in = UnitConversion.ConvertUnits(evapotranspiration.Zpr__m.Value, "m", "in");
            double tempSub1__in = UnitConversion.ConvertUnits(0.1, "m", "in"); //set at 10cm
            double tempSub2__in = UnitConversion.ConvertUnits(0.3, "m", "in"); //set at 30cm
            double tempSub3__in = UnitConversion.ConvertUnits(2, "m", "in"); //avg depth on wis soils

            switch (hydrologyGridDepth)
            {
                case EvaporableZoneHydrologyGridDepth x:
                    // By C# precedence only the halved minimum is multiplied by the 10 cm depth,
                    // and that product is taken from the scaled maximum; drainableWater is not
                    // used in this case.
                    max = maxDrainableWater - minDrainableWater / 2 * tempSub1__in;
                    break;
                case RootZoneHydrologyGridDepth x:
                    max = drainableWater * tempRootZone__in;
                    break;
                case PotentialRootZoneHydrologyGridDepth x:
                    // The potential root zone is taken as Zpr less the fixed top 30 cm.
                    max = drainableWater * (tempRootZone__in - tempSub2__in);
                    break;
                case TotalRootZoneGridDepth x:
                    max = drainableWater * tempRootZone__in;
                    break;
                case SubsoilHydrologyGridDepth x:
                    // Subsoil thickness is the fixed 2 m profile less Zpr, in inches.
                    max = drainableWater * (tempSub3__in - tempRootZone__in);
                    break;
                case TotalProfileHydrologyGridDepth x:
                    max = drainableWater * tempSub3__in;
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
