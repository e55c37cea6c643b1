/*
 * Produces a grid of the Ps_Cumulative__mm amount in inches, the same for every depth zone of the
 * multi-layer water model. The constructor sets display and file metadata with Sum totalling and a
 * Desert colour map. The two overrides supply each cell's converted value and a fixed legend
 * range.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.Helper;
using CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;
using CropRecordsPCL.WaterModel;
using System.ComponentModel.DataAnnotations;

namespace CropRecordsPCL.WaterModel
{
    public class HydrologyGridType_Dynamic_GroundWaterRecharge_Cummulative__in : HydrologyGridType_Dynamic
    {
        public HydrologyGridType_Dynamic_GroundWaterRecharge_Cummulative__in()
        {
            Title = "GroundWaterRecharge [cummulative] (in)";
            GridUnits = "inches";
            StandardGrid = false;
            EvapoTranspirationConfigured = true;
            FileName = "GroundWaterRecharge_Cummulative-in";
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

            // Dividing by 25.4 mm per inch converts the millimetre total, so 50.8 mm becomes 2 in.
            // The depth zone is not consulted.
            return e.Ps_Cumulative__mm / 25.4;
        }
        public override (double min, double max) GetLegendBoundsFromEvapotranspiration(GetLegendBoundsFromEvapotranspirationArgs args)
        {
            // The legend is fixed at 0 to 8 inches regardless of soil or depth.
            return (0, 8);
        }
    }
}
