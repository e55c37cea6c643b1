/*
 * Sets up a dynamic production grid of total available water in mm. It uses a Sum total, the
 * Desert color map and the multi-layer water model, and it returns a constant 0 from
 * evapotranspiration results.
 */
namespace CropRecordsPCL.WaterModel;

public class HydrologyGridType_Dynamic_Avail_Water_Total__mm : HydrologyGridType_Dynamic
{
    public HydrologyGridType_Dynamic_Avail_Water_Total__mm()
    {
            Title = "Avail Water Total (mm)";
            GridUnits = "mm";
            StandardGrid = false;
            EvapoTranspirationConfigured = true;
            FileName = "Avail_Water_Total";
            // Marked as a production grid, unlike the two "All" grid types, which set this flag to
            // false.
            ProductionGrid = true;
            TotalGridOperation = TotalGridOperation.Sum;
            LegendSettings.ColorMap = CropRecordsPCL.GIS.GridColorMapTypes.Desert;
            UsesPercentAvailableWaterDate = false;
            UseMultiLayerWaterModel = true;
    }

        public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {
            // Returns 0 for every depth.
            return 0;
        }
}
