/*
 * Gives runoff at the grid date in millimetres, straight from the result, with a fixed legend
 * range. The constructor marks it as a production grid and sets the other inherited display and
 * file settings.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.Helper;
using CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;

namespace CropRecordsPCL.WaterModel
{
    public class HydrologyGridType_Dynamic_Runoff_at_date__mm : HydrologyGridType_Dynamic
    {
        public HydrologyGridType_Dynamic_Runoff_at_date__mm()
        {
            Title = "Runoff [at date] (mm)";
            GridUnits = "mm";
            StandardGrid = false;
            EvapoTranspirationConfigured = true;
            FileName = "Runoff-mm";
            ProductionGrid = true;
            TotalGridOperation = TotalGridOperation.Sum;

            LegendSettings.ColorMap = GridColorMapTypes.Desert;

            UsesPercentAvailableWaterDate = false;
            UseMultiLayerWaterModel = true;

        }

        public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {

            var hgd = args.HydrologyGridDepth;

            // Returns Runoff__mm unconverted. The inch version divides this same field by 25.4.
            // The value does not vary with grid depth.
            return args.Evapotranspiration.Runoff__mm;

        }

        public override (double min, double max) GetLegendBoundsFromEvapotranspiration(GetLegendBoundsFromEvapotranspirationArgs args)
        {
            // Fixed range of 0 to 50 mm, independent of soil and depth.
            return (0, 50);
        }

    }
}
