/*
 * Gives cumulative adjusted crop evapotranspiration in inches, converted from the result's
 * cumulative millimetre field, with a fixed legend range. The constructor sets only inherited
 * display and file settings and does not set ProductionGrid.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.Helper;
using CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;

namespace CropRecordsPCL.WaterModel
{
    public class HydrologyGridType_Dynamic_ReferenceEvapotranspirationCummulative_inches : HydrologyGridType_Dynamic
    {
        public HydrologyGridType_Dynamic_ReferenceEvapotranspirationCummulative_inches()
        {
            Title = "Reference Evapotranspiration Cummulative (inch)";
            GridUnits = "inches";
            StandardGrid = false;
            EvapoTranspirationConfigured = true;
            FileName = "Ref_Evapotranspiration-Cummulative-in";
            TotalGridOperation = TotalGridOperation.FirstLayerOnly;

            LegendSettings.ColorMap = GridColorMapTypes.Desert;

            UsesPercentAvailableWaterDate = false;
            UseMultiLayerWaterModel = true;

        }

        public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {

            // Divides ETc_adj_Cumulative__mm by 25.4 mm per inch, so 508 mm becomes 20 in. The
            // value is the same for every grid depth.
            return args.Evapotranspiration.ETc_adj_Cumulative__mm.Value / 25.4;

        }

        public override (double min, double max) GetLegendBoundsFromEvapotranspiration(GetLegendBoundsFromEvapotranspirationArgs args)
        {
            // Fixed range of 0 to 30 in. The millimetre grid's 750 mm upper bound is about 29.5
            // in, so the two legends roughly match.
            return (0, 30);
        }

    }
}
