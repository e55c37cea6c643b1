/*
 * Gives cumulative runoff in millimetres, straight from the result, with a fixed legend range. The
 * constructor marks it as a production grid and sets the other inherited display and file
 * settings.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;

namespace CropRecordsPCL.WaterModel
{
    public class HydrologyGridType_Dynamic_Runoff_Cummulative__mm : HydrologyGridType_Dynamic
    {
        public HydrologyGridType_Dynamic_Runoff_Cummulative__mm()
        {
            Title = "Runoff [cummulative] (mm)";
            GridUnits = "mm";
            StandardGrid = false;
            EvapoTranspirationConfigured = true;
            FileName = "Runoff_Cummulative-mm";
            ProductionGrid = true;
            TotalGridOperation = TotalGridOperation.Sum;

            LegendSettings.ColorMap = GridColorMapTypes.Desert;

            UsesPercentAvailableWaterDate = false;
            UseMultiLayerWaterModel = true;

        }

        public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {

            var hgd = args.HydrologyGridDepth;

            // Returns Runoff_Cumulative__mm unconverted. The inch version divides this same field
            // by 25.4. The value does not vary with grid depth.
            return args.Evapotranspiration.Runoff_Cumulative__mm;

        }

        public override (double min, double max) GetLegendBoundsFromEvapotranspiration(GetLegendBoundsFromEvapotranspirationArgs args)
        {
            // Fixed range of 0 to 500 mm, independent of soil and depth.
            return (0, 500);
        }

    }
}
