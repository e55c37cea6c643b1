/*
 * Gives soil evaporation at the grid date in inches, converted from the result's millimetre
 * evaporation, with a fixed legend range. The constructor marks it as a production grid and sets
 * the other inherited display and file settings.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.Helper;
using CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;

namespace CropRecordsPCL.WaterModel
{
    public class HydrologyGridType_Dynamic_Soil_Evaporation_at_date__in : HydrologyGridType_Dynamic
    {
        public HydrologyGridType_Dynamic_Soil_Evaporation_at_date__in()
        {
            Title = "Soil Evaporation [at date] (in)";
            GridUnits = "inches";
            StandardGrid = false;
            EvapoTranspirationConfigured = true;
            FileName = "Soil_Evaporation-in";
            ProductionGrid = true;
            TotalGridOperation = TotalGridOperation.Sum;

            LegendSettings.ColorMap = GridColorMapTypes.Desert;

            UsesPercentAvailableWaterDate = false;
            UseMultiLayerWaterModel = true;

        }

        public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {

            var hgd = args.HydrologyGridDepth;

            // Divides E__mm by 25.4 mm per inch, so 5.08 mm becomes 0.2 in. The grid depth is
            // never read, so every depth shows the same value.
            return args.Evapotranspiration.E__mm / 25.4;

        }

        public override (double min, double max) GetLegendBoundsFromEvapotranspiration(GetLegendBoundsFromEvapotranspirationArgs args)
        {
            // Fixed range of 0 to 0.5 in. The millimetre version's 0 to 10 mm is about 0 to 0.39
            // in.
            return (0, 0.5);
        }

    }
}
