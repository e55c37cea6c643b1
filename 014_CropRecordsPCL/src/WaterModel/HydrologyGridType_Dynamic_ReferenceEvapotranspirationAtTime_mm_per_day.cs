/*
 * Gives the adjusted crop evapotranspiration at the grid date in millimetres per day, straight
 * from the result, with a fixed legend range. The constructor sets only inherited display and file
 * settings and does not set ProductionGrid.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.Helper;
using CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;

namespace CropRecordsPCL.WaterModel
{
    public class HydrologyGridType_Dynamic_ReferenceEvapotranspirationAtTime_mm_per_day : HydrologyGridType_Dynamic
    {
        public HydrologyGridType_Dynamic_ReferenceEvapotranspirationAtTime_mm_per_day()
        {
            Title = "Reference Evapotranspiration At Time (mm/day)";
            GridUnits = "mm/day";
            StandardGrid = false;
            EvapoTranspirationConfigured = true;
            FileName = "Ref_Evapotranspiration-mm_per_day";
            TotalGridOperation = TotalGridOperation.FirstLayerOnly;

            LegendSettings.ColorMap = GridColorMapTypes.Desert;

            UsesPercentAvailableWaterDate = false;
            UseMultiLayerWaterModel = true;

        }

        public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {

            // Returns ETc_adj__mm unconverted. The depth is never read, so all depths show the
            // same value. The inch-per-day grid divides this same field by 25.4.
            return args.Evapotranspiration.ETc_adj__mm.Value;

        }

        public override (double min, double max) GetLegendBoundsFromEvapotranspiration(GetLegendBoundsFromEvapotranspirationArgs args)
        {
            // Fixed range of 0 to 15 mm per day, independent of soil and depth.
            return (0, 15);
        }

    }
}
