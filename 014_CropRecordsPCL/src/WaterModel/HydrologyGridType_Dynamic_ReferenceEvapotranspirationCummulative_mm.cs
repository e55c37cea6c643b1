/*
 * Gives cumulative adjusted crop evapotranspiration in millimetres, straight from the result, with
 * a fixed legend range. The constructor sets only inherited display and file settings and does not
 * set ProductionGrid.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.Helper;
using CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;

namespace CropRecordsPCL.WaterModel
{
    public class HydrologyGridType_Dynamic_ReferenceEvapotranspirationCummulative_mm : HydrologyGridType_Dynamic
    {
        public HydrologyGridType_Dynamic_ReferenceEvapotranspirationCummulative_mm()
        {
            Title = "Reference Evapotranspiration Cummulative (mm)";
            GridUnits = "mm";
            StandardGrid = false;
            EvapoTranspirationConfigured = true;
            FileName = "Ref_Evapotranspiration-Cummulative-mm";
            TotalGridOperation = TotalGridOperation.FirstLayerOnly;

            LegendSettings.ColorMap = GridColorMapTypes.Desert;

            UsesPercentAvailableWaterDate = false;
            UseMultiLayerWaterModel = true;

        }

        public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {

            // Returns ETc_adj_Cumulative__mm unconverted. The depth is never read, so all depths
            // show the same total.
            return args.Evapotranspiration.ETc_adj_Cumulative__mm.Value;

        }

        public override (double min, double max) GetLegendBoundsFromEvapotranspiration(GetLegendBoundsFromEvapotranspirationArgs args)
        {
            // Fixed range of 0 to 750 mm, about 29.5 in, close to the 0 to 30 in range of the inch
            // version.
            return (0, 750);
        }

    }
}
