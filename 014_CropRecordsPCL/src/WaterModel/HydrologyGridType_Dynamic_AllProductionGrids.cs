/*
 * Sets up the dynamic "All Production Grids" type in mm. Apart from its title, its settings match
 * the All Grids type, including a Sum total and the multi-layer water model, and its
 * evapotranspiration value is fixed at 0.
 */
namespace CropRecordsPCL.WaterModel;

public class HydrologyGridType_Dynamic_AllProductionGrids : HydrologyGridType_Dynamic
{
    public HydrologyGridType_Dynamic_AllProductionGrids()
    {
            Title = "All Production Grids";
            GridUnits = "mm";
            StandardGrid = false;
            EvapoTranspirationConfigured = true;
            // Holds the same FileName value as the All Grids type.
            FileName = "AllGrids";
            ProductionGrid = false;
            TotalGridOperation = TotalGridOperation.Sum;
            LegendSettings.ColorMap = CropRecordsPCL.GIS.GridColorMapTypes.Unknown;
            UsesPercentAvailableWaterDate = false;
            UseMultiLayerWaterModel = true;
    }

        public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {
            // Returns 0 whatever depth or evapotranspiration result is passed in.
            return 0;
        }
}
