/*
 * Sets up a dynamic grid of plant available water at field capacity, in mm. It uses a Sum total,
 * the Desert color map and the multi-layer water model, and it returns a constant 0 from
 * evapotranspiration results.
 */
namespace CropRecordsPCL.WaterModel;

public class HydrologyGridType_Dynamic_PlantAvailableWaterAtFieldCapacityAtTime_mm : HydrologyGridType_Dynamic
{
    public HydrologyGridType_Dynamic_PlantAvailableWaterAtFieldCapacityAtTime_mm()
    {
            Title = "Plant Available Water At Field Capacity At Time (mm)";
            GridUnits = "mm";
            StandardGrid = false;
            EvapoTranspirationConfigured = true;
            // The file name differs from the title wording, so anything keyed on FileName must use
            // this exact string.
            FileName = "Plant_Available_Water_AFC-mm";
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
