/*
 * Produces a grid of the Ps__mm amount for the chosen date in millimetres, with no conversion and
 * no dependence on the depth zone. The constructor sets the metadata, Sum totalling and a Desert
 * colour map, and the legend range is a constant.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.Helper;
using CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;
using CropRecordsPCL.WaterModel;
using System.ComponentModel.DataAnnotations;

namespace CropRecordsPCL.WaterModel
{
    public class HydrologyGridType_Dynamic_GroundWaterRecharge_at_date__mm : HydrologyGridType_Dynamic
    {
        public HydrologyGridType_Dynamic_GroundWaterRecharge_at_date__mm()
        {
            Title = "GroundWaterRecharge [at date] (mm)";
            GridUnits = "mm";
            StandardGrid = false;
            EvapoTranspirationConfigured = true;
            FileName = "GroundWaterRecharge-mm";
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

            // This is the per-date value, not the running total that the cumulative grid reads
            // from Ps_Cumulative__mm.
            return e.Ps__mm;
        }
        public override (double min, double max) GetLegendBoundsFromEvapotranspiration(GetLegendBoundsFromEvapotranspirationArgs args)
        {
            // A fixed 0–20 mm legend, about 0.79 in, compared with the inch grid's 0–1 in.
            return (0, 20);
        }
    }
}
