/*
 * Sets up a dynamic production grid of water content at a date, in percent. It is averaged across
 * the grid, uses the Desert color map and the multi-layer water model, and returns a constant 0
 * from evapotranspiration results.
 */
namespace CropRecordsPCL.WaterModel;

public class HydrologyGridType_Dynamic_Water_Content_at_date__percent : HydrologyGridType_Dynamic
{
    public HydrologyGridType_Dynamic_Water_Content_at_date__percent()
    {
            Title = "Water Content [at date] (%)";
            GridUnits = "%";
            StandardGrid = false;
            EvapoTranspirationConfigured = true;
            FileName = "Water_Content";
            // Production flag set, as on the available-water-total grid.
            ProductionGrid = true;
            TotalGridOperation = TotalGridOperation.Average;
            LegendSettings.ColorMap = CropRecordsPCL.GIS.GridColorMapTypes.Desert;
            UsesPercentAvailableWaterDate = false;
            UseMultiLayerWaterModel = true;
    }

        public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {
            // Returns 0 for every depth and input.
            return 0;
        }
}
