/*
 * Sets up a dynamic grid type titled "All Grids" in mm. It uses a Sum total operation, the Unknown
 * color map and the multi-layer water model, and it gives no value from evapotranspiration
 * results.
 */
namespace CropRecordsPCL.WaterModel;

public class HydrologyGridType_Dynamic_AllGrids : HydrologyGridType_Dynamic
{
    public HydrologyGridType_Dynamic_AllGrids()
    {
            Title = "All Grids";
            GridUnits = "mm";
            StandardGrid = false;
            EvapoTranspirationConfigured = true;
            FileName = "AllGrids";
            ProductionGrid = false;
            TotalGridOperation = TotalGridOperation.Sum;
            LegendSettings.ColorMap = CropRecordsPCL.GIS.GridColorMapTypes.Unknown;
            UsesPercentAvailableWaterDate = false;
            UseMultiLayerWaterModel = true;
    }

        public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {
            // Returns 0 for every depth and input; it reads nothing from the evapotranspiration
            // results.
            return 0;
        }
}
