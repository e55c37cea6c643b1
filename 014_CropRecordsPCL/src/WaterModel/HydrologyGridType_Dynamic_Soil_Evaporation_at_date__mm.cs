/*
 * Gives soil evaporation at the grid date in millimetres, straight from the result, with a fixed
 * legend range. The constructor marks it as a production grid and sets the other inherited display
 * and file settings.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.Helper;
using CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;

namespace CropRecordsPCL.WaterModel
{
    public class HydrologyGridType_Dynamic_Soil_Evaporation_at_date__mm : HydrologyGridType_Dynamic
    {
        public HydrologyGridType_Dynamic_Soil_Evaporation_at_date__mm()
        {
            Title = "Soil Evaporation [at date] (mm)";
            GridUnits = "mm";
            StandardGrid = false;
            EvapoTranspirationConfigured = true;
            FileName = "Soil_Evaporation-mm";
            ProductionGrid = true;
            TotalGridOperation = TotalGridOperation.Sum;

            LegendSettings.ColorMap = GridColorMapTypes.Desert;

            UsesPercentAvailableWaterDate = false;
            UseMultiLayerWaterModel = true;

        }

        public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {

            var hgd = args.HydrologyGridDepth;

            // Returns E__mm unconverted. The inch version divides this same field by 25.4. The
            // grid depth is never read, so all depths match.
            return args.Evapotranspiration.E__mm;

        }

        public override (double min, double max) GetLegendBoundsFromEvapotranspiration(GetLegendBoundsFromEvapotranspirationArgs args)
        {
            // Fixed range of 0 to 10 mm, independent of soil and depth.
            return (0, 10);
        }

    }
}
