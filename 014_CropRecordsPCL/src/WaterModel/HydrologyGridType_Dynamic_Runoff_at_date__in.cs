/*
 * Gives runoff at the grid date in inches, converted from the result's millimetre runoff, with a
 * fixed legend range. The constructor marks it as a production grid and sets the other inherited
 * display and file settings.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.Helper;
using CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;

namespace CropRecordsPCL.WaterModel
{
    public class HydrologyGridType_Dynamic_Runoff_at_date__in : HydrologyGridType_Dynamic
    {
        public HydrologyGridType_Dynamic_Runoff_at_date__in()
        {
            Title = "Runoff [at date] (in)";
            GridUnits = "inches";
            StandardGrid = false;
            EvapoTranspirationConfigured = true;
            FileName = "Runoff-in";
            ProductionGrid = true;
            TotalGridOperation = TotalGridOperation.Sum;

            LegendSettings.ColorMap = GridColorMapTypes.Desert;

            UsesPercentAvailableWaterDate = false;
            UseMultiLayerWaterModel = true;

        }

        public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {

            var hgd = args.HydrologyGridDepth;

            // Divides Runoff__mm by 25.4 mm per inch, so 12.7 mm becomes 0.5 in. The result is the
            // same for every grid depth.
            return args.Evapotranspiration.Runoff__mm / 25.4;

        }

        public override (double min, double max) GetLegendBoundsFromEvapotranspiration(GetLegendBoundsFromEvapotranspirationArgs args)
        {
            // Fixed range of 0 to 2 in. The millimetre version's 0 to 50 mm is about 0 to 1.97 in.
            return (0, 2);
        }

    }
}
