/*
 * Turns wilting-point fractions from the evapotranspiration results into percentages for each
 * hydrology depth. For the total root zone it builds a depth-weighted blend. It also sets legend
 * bounds from the lowest wilting point and the highest field capacity in the soil list, scaled to
 * percent. The System.Linq import supplies Min and Max for those bounds.
 */
using System.Linq;

namespace CropRecordsPCL.WaterModel;

public class HydrologyGridType_Dynamic_WiltingPoint__percent : HydrologyGridType_Dynamic
{
    public HydrologyGridType_Dynamic_WiltingPoint__percent()
    {
            Title = "Wilting Point (%)";
            GridUnits = "%";
            StandardGrid = false;
            EvapoTranspirationConfigured = true;
            FileName = "Wilting_Point-percent";
            ProductionGrid = true;
            // Uses a Sum total operation, although the values are percentages.
            TotalGridOperation = TotalGridOperation.Sum;
            LegendSettings.ColorMap = CropRecordsPCL.GIS.GridColorMapTypes.Desert;
            UsesPercentAvailableWaterDate = false;
            UseMultiLayerWaterModel = true;
    }

        /// <summary>
        /// The depth chosen in args decides which wilting-point fraction is read. Every known arm
        /// multiplies the fraction by 100 to turn it into a percent.
        /// </summary>
        public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {
            QualeVex.HydrologyGrids.HydrologyGridDepths.IHydrologyGridDepth hydrologyGridDepth = args.HydrologyGridDepth;
            var evapotranspiration = args.Evapotranspiration;
            // The total root zone weights the root-zone fraction by Zr and the potential-root-zone
            // fraction by the extra depth Zpr − Zr, then divides by Zpr. For example, WPr 0.10, Zr
            // 0.5, WPpr 0.15 and Zpr 1.0 give (0.05 + 0.075)/1.0*100 = 12.5. A Zpr of 0 divides by
            // zero. The subsoil and total-profile arms use their own fields, and an unknown or
            // null depth returns 0.
            return hydrologyGridDepth switch
            {
                QualeVex.HydrologyGrids.HydrologyGridDepths.EvaporableZoneHydrologyGridDepth => evapotranspiration.WPe__percent * 100,
                QualeVex.HydrologyGrids.HydrologyGridDepths.RootZoneHydrologyGridDepth => evapotranspiration.WPr__percent * 100,
                QualeVex.HydrologyGrids.HydrologyGridDepths.PotentialRootZoneHydrologyGridDepth => evapotranspiration.WPpr__percent * 100,
                QualeVex.HydrologyGrids.HydrologyGridDepths.TotalRootZoneGridDepth => (evapotranspiration.WPr__percent * evapotranspiration.Zr__m.Value +
                                                                                       evapotranspiration.WPpr__percent *
                                                                                       (evapotranspiration.Zpr__m.Value -
                                                                                        evapotranspiration.Zr__m.Value)) / evapotranspiration.Zpr__m.Value * 100,
                QualeVex.HydrologyGrids.HydrologyGridDepths.SubsoilHydrologyGridDepth => evapotranspiration.WPs__percent * 100,
                QualeVex.HydrologyGrids.HydrologyGridDepths.TotalProfileHydrologyGridDepth => evapotranspiration.WP_totalprofile__percent * 100,

                _ => 0
            };
        }

        /// <summary>
        /// Gives the legend's min and max in the same percent units as the grid values, based on
        /// the soil properties passed in args.
        /// </summary>
        public override (double min, double max) GetLegendBoundsFromEvapotranspiration(
            GetLegendBoundsFromEvapotranspirationArgs args)
        {
            QualeVex.HydrologyGrids.HydrologyGridDepths.IHydrologyGridDepth hydrologyGridDepth = args.HydrologyGridDepth;
            var evapotranspiration = args.Evapotranspiration;

            // Lowest wilting point in the list times 100; for example, 0.08 becomes 8.
            var min = args.SoilWaterPropertiesList.Min(swp => swp.SoilWaterCharacteristics.WiltingPoint)*100;
            // Highest field capacity in the list times 100; for example, 0.35 becomes 35. Min and
            // Max each scan the whole list.
            var max = args.SoilWaterPropertiesList.Max(swp => swp.SoilWaterCharacteristics.FieldCapacity)*100;
            // The evaporable zone halves the lower bound, so with the numbers above it gets (4,
            // 35). The other known depths use (8, 35), and any other depth, including null, gets
            // the fixed range (0, 1000).
            return hydrologyGridDepth switch
            {
                QualeVex.HydrologyGrids.HydrologyGridDepths.EvaporableZoneHydrologyGridDepth => (min/2, max),
                QualeVex.HydrologyGrids.HydrologyGridDepths.RootZoneHydrologyGridDepth => (min, max),
                QualeVex.HydrologyGrids.HydrologyGridDepths.PotentialRootZoneHydrologyGridDepth => (min, max),
                QualeVex.HydrologyGrids.HydrologyGridDepths.TotalRootZoneGridDepth => (min, max),
                QualeVex.HydrologyGrids.HydrologyGridDepths.SubsoilHydrologyGridDepth => (min, max),
                QualeVex.HydrologyGrids.HydrologyGridDepths.TotalProfileHydrologyGridDepth => (min, max),

                _ => (0,1000)
            };
        }
}
