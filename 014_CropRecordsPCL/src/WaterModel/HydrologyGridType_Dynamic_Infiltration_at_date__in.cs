/*
 * Produces a grid of the EffectiveRain__mm amount for the chosen date, converted to inches and the
 * same for every depth zone. The constructor sets display metadata, Sum totalling and a Desert
 * colour map. The legend range is a constant.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.Helper;
using CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;
using CropRecordsPCL.WaterModel;
using System.ComponentModel.DataAnnotations;

namespace CropRecordsPCL.WaterModel
{
    public class HydrologyGridType_Dynamic_Infiltration_at_date__in : HydrologyGridType_Dynamic
    {
        public HydrologyGridType_Dynamic_Infiltration_at_date__in()
        {
            Title = "Infiltration [at date] (in)";
            GridUnits = "inches";
            StandardGrid = false;
            EvapoTranspirationConfigured = true;
            FileName = "Infiltration-in";
            ProductionGrid = true;
            TotalGridOperation = CropRecordsPCL.WaterModel.TotalGridOperation.Sum;
            LegendSettings.ColorMap = GridColorMapTypes.Desert;
            UsesPercentAvailableWaterDate = false;
            UseMultiLayerWaterModel = true;
        }

        public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {
            var hgd = args.HydrologyGridDepth;
            var e = args.Evapotranspiration;

            // This is the per-date value rather than the cumulative field; 25.4 mm becomes 1 in.
            return e.EffectiveRain__mm / 25.4;
        }

        public override (double min, double max) GetLegendBoundsFromEvapotranspiration(GetLegendBoundsFromEvapotranspirationArgs args)
        {
            // A fixed 0–2 in legend, about 0–50.8 mm, in line with the 0–50 mm range of the
            // millimetre grid.
            return (0, 2);
        }

    }
}
