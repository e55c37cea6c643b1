/*
 * Produces a grid of the Ps__mm amount for the chosen date, converted to inches and the same for
 * every depth zone. The constructor sets display metadata, Sum totalling and a Desert colour map.
 * Unlike the millimetre version, it also selects the UseCustomLimits colour-map mode.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.Helper;
using CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;
using CropRecordsPCL.WaterModel;
using System.ComponentModel.DataAnnotations;

namespace CropRecordsPCL.WaterModel
{
    public class HydrologyGridType_Dynamic_GroundWaterRecharge_at_date__in : HydrologyGridType_Dynamic
    {
        public HydrologyGridType_Dynamic_GroundWaterRecharge_at_date__in()
        {
            Title = "GroundWaterRecharge [at date] (in)";
            GridUnits = "inches";
            StandardGrid = false;
            EvapoTranspirationConfigured = true;
            FileName = "GroundWaterRecharge-in";
            ProductionGrid = true;
            TotalGridOperation = CropRecordsPCL.WaterModel.TotalGridOperation.Sum;
            LegendSettings.ColorMap = GridColorMapTypes.Desert;
            LegendSettings.ColorMapMode = GridColorMapMode.UseCustomLimits;
            UsesPercentAvailableWaterDate = false;
            UseMultiLayerWaterModel = true;
        }

        public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {
            var hgd = args.HydrologyGridDepth;
            var e = args.Evapotranspiration;

            // Dividing by 25.4 mm per inch converts the value, so 12.7 mm on the date gives 0.5
            // in.
            return e.Ps__mm / 25.4;
        }
        public override (double min, double max) GetLegendBoundsFromEvapotranspiration(GetLegendBoundsFromEvapotranspirationArgs args)
        {
            // A fixed 0–1 inch legend, independent of soil and depth.
            return (0, 1);
        }
    }
}
