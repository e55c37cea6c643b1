/*
 * Gives the adjusted crop evapotranspiration at the grid date in inches per day, converted from
 * the result's millimetre field, with a fixed legend range. Unlike the runoff and evaporation
 * grids, the constructor does not set ProductionGrid.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.Helper;
using CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;

namespace CropRecordsPCL.WaterModel
{
    public class HydrologyGridType_Dynamic_ReferenceEvapotranspirationAtTime_inches_per_day : HydrologyGridType_Dynamic
    {
        public HydrologyGridType_Dynamic_ReferenceEvapotranspirationAtTime_inches_per_day()
        {
            Title = "Reference Evapotranspiration At Time (inch/day)";
            GridUnits = "inch/day";
            StandardGrid = false;
            EvapoTranspirationConfigured = true;
            FileName = "Ref_Evapotranspiration-in_per_day";
            TotalGridOperation = TotalGridOperation.FirstLayerOnly;

            LegendSettings.ColorMap = GridColorMapTypes.Desert;

            UsesPercentAvailableWaterDate = false;
            UseMultiLayerWaterModel = true;

        }

        public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {

            // Divides ETc_adj__mm by 25.4 mm per inch, so 6.35 mm becomes 0.25 in. The grid depth
            // is never read, so every depth gets the same value.
            return args.Evapotranspiration.ETc_adj__mm.Value / 25.4;

        }

        public override (double min, double max) GetLegendBoundsFromEvapotranspiration(GetLegendBoundsFromEvapotranspirationArgs args)
        {
            // Fixed range of 0 to 1 inch per day, independent of soil and depth.
            return (0, 1);
        }

    }
}
