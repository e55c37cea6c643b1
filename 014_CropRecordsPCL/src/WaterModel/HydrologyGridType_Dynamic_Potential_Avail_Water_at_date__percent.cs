/*
 * Turns one evapotranspiration result into a percent value for a hydrology grid cell, and works
 * out that grid's legend range. Which result field is read depends on the runtime type of the
 * requested hydrology grid depth. The constructor sets only inherited display and file settings.
 * The two overrides read nothing but their argument objects and change no state, so they do not
 * depend on each other's call order.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.Helper;
using CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;
using System.Linq;

namespace CropRecordsPCL.WaterModel
{
    public class HydrologyGridType_Dynamic_Potential_Avail_Water_at_date__percent : HydrologyGridType_Dynamic
    {
        public HydrologyGridType_Dynamic_Potential_Avail_Water_at_date__percent()
        {
            Title = "Potential Plant Avail Water [at date] (%)";
            GridUnits = "%";
            StandardGrid = false;
            EvapoTranspirationConfigured = true;
            FileName = "Pot_Avail_Water-percent";
            ProductionGrid = true;
            TotalGridOperation = TotalGridOperation.Sum;

            LegendSettings.ColorMap = GridColorMapTypes.Desert;

            UsesPercentAvailableWaterDate = false;
            UseMultiLayerWaterModel = true;

        }

        /// <summary>
        /// Multiplies the fraction stored for the matching depth by 100, so 0.42 becomes 42. The
        /// type tests run top to bottom and the first match wins. A depth of none of the six listed
        /// types returns 0.
        /// </summary>
        public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {
            var hgd = args.HydrologyGridDepth;
            var et = args.Evapotranspiration;

            if (hgd is EvaporableZoneHydrologyGridDepth eZhgd)
            {
                return et.TAW_evaporable_zone__percent * 100;
            }
            else if (hgd is RootZoneHydrologyGridDepth rZhgd)
            {
                return et.TAW_rootzone__percent * 100;
            }
            else if (hgd is PotentialRootZoneHydrologyGridDepth pRZhgd)
            {
                return et.TAW_potential_rootzone__percent * 100;
            }
            else if (hgd is TotalRootZoneGridDepth tRZhgd)
            {
                // Depth-weighted average of the two zones. The root-zone fraction is weighted by
                // Zr, the potential-root-zone fraction by the layer below it (Zpr minus Zr), and
                // the sum is divided by Zpr. Example: 0.5 × 0.3 m + 0.8 × 0.7 m = 0.71 over Zpr
                // 1.0 m gives 71. A zero Zpr__m divides by zero.
                return ((et.TAW_rootzone__percent * et.Zr__m.Value) + (et.TAW_potential_rootzone__percent * (et.Zpr__m.Value - et.Zr__m.Value))) / et.Zpr__m.Value * 100;
            }
            else if (hgd is SubsoilHydrologyGridDepth tsHGD)
            {
                return et.TAW_subsoil__percent * 100;
            }
            else if (hgd is TotalProfileHydrologyGridDepth tpHGD)
            {
                return et.TAW_totalprofile__percent * 100;
            }

            return 0;
        }

        /// <summary>
        /// Returns a lower bound of 0 and an upper bound built from the soil list, except for an
        /// unrecognised depth type.
        /// </summary>
        public override (double min, double max) GetLegendBoundsFromEvapotranspiration(GetLegendBoundsFromEvapotranspirationArgs args)
        {
            var hgd = args.HydrologyGridDepth;
            var et = args.Evapotranspiration;
            var soilWaterPropertiesList = args.SoilWaterPropertiesList;

            var minUnits = 0;

            // Both bounds come from the whole soil list, whatever the depth: the lowest wilting
            // point and the highest field capacity, each multiplied by 200. Example: wilting point
            // 0.1 and field capacity 0.35 give min 20 and max 70, so halfMax is 50.
            var min = soilWaterPropertiesList.Min(swp => swp.SoilWaterCharacteristics.WiltingPoint) * 200;
            var max = soilWaterPropertiesList.Max(swp => swp.SoilWaterCharacteristics.FieldCapacity) * 200;

            var halfMax = max - min;

            if (hgd is EvaporableZoneHydrologyGridDepth eZhgd)
            {
                // Division binds before subtraction, so this is max minus half of min. With the
                // numbers above that is 70 − 10 = 60.
                return (minUnits, max - min / 2);
            }
            else if (hgd is RootZoneHydrologyGridDepth rZhgd)
            {
                // This branch and the four after it share the upper bound max − min (50 in the
                // example). Every listed branch uses 0 as the lower bound.
                return (minUnits, halfMax);
            }
            else if (hgd is PotentialRootZoneHydrologyGridDepth pRZhgd)
            {
                return (minUnits, halfMax);
            }
            else if (hgd is TotalRootZoneGridDepth tRZhgd)
            {
                return (minUnits, halfMax);
            }
            else if (hgd is SubsoilHydrologyGridDepth tsHGD)
            {
                return (minUnits, halfMax);
            }
            else if (hgd is TotalProfileHydrologyGridDepth tpHGD)
            {
                return (minUnits, halfMax);
            }

            // An unrecognised depth type gets a fixed 0 to 1000 range instead of the soil-derived
            // one.
            return (0, 1000);
        }

    }
}
