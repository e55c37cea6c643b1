/*
 * Gives cumulative runoff in inches, converted from the result's cumulative millimetre runoff,
 * with a fixed legend range. The constructor marks it as a production grid and sets the other
 * inherited display and file settings.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;

namespace CropRecordsPCL.WaterModel
{
    public class HydrologyGridType_Dynamic_Runoff_Cummulative__in : HydrologyGridType_Dynamic
    {
        public HydrologyGridType_Dynamic_Runoff_Cummulative__in()
        {
            Title = "Runoff [cummulative] (in)";
            GridUnits = "inches";
            StandardGrid = false;
            EvapoTranspirationConfigured = true;
            FileName = "Runoff_Cummulative-in";
            ProductionGrid = true;
            TotalGridOperation = TotalGridOperation.Sum;

            LegendSettings.ColorMap = GridColorMapTypes.Desert;

            UsesPercentAvailableWaterDate = false;
            UseMultiLayerWaterModel = true;

        }

        public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {

            var hgd = args.HydrologyGridDepth;

            // Divides Runoff_Cumulative__mm by 25.4 mm per inch, so 127 mm becomes 5 in. The
            // result is the same for every grid depth.
            return args.Evapotranspiration.Runoff_Cumulative__mm / 25.4;

        }

        public override (double min, double max) GetLegendBoundsFromEvapotranspiration(GetLegendBoundsFromEvapotranspirationArgs args)
        {
            // Fixed range of 0 to 20 in. The millimetre version's 0 to 500 mm is about 0 to 19.7
            // in.
            return (0, 20);
        }

    }
}
