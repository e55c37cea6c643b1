/*
 * Sets up a dynamic grid of readily available water at field capacity, in mm. It is flagged as a
 * standard grid, uses a Sum total and the multi-layer water model, and returns 0 from
 * evapotranspiration results.
 */
namespace CropRecordsPCL.WaterModel;

public class HydrologyGridType_Dynamic_ReadilyAvailableWaterAtFieldCapacityAtTime_mm : HydrologyGridType_Dynamic
{
    public HydrologyGridType_Dynamic_ReadilyAvailableWaterAtFieldCapacityAtTime_mm()
    {
            Title = "Readily Available Water At Field Capacity At Time (mm)";
            GridUnits = "mm";
            // Standard is true here, while the plant-available-water grid above sets it to false.
            StandardGrid = true;
            EvapoTranspirationConfigured = true;
            FileName = "Readily_Available_Water_AFC-mm";
            TotalGridOperation = TotalGridOperation.Sum;
            LegendSettings.ColorMap = CropRecordsPCL.GIS.GridColorMapTypes.Desert;
            UsesPercentAvailableWaterDate = false;
            UseMultiLayerWaterModel = true;
    }

        public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {
            // Returns 0 regardless of the depth or evapotranspiration values passed in.
            return 0;
        }
}
