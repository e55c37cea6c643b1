/*
 * Sets up a dynamic volumetric water content grid in mm. It uses a Sum total, the Desert color map
 * and the multi-layer water model, and its evapotranspiration method always returns 0.
 */
namespace CropRecordsPCL.WaterModel;

public class HydrologyGridType_Dynamic_VolumetricWaterContent_mm : HydrologyGridType_Dynamic
{
    public HydrologyGridType_Dynamic_VolumetricWaterContent_mm()
    {
            Title = "Volumetric Water Content At Time (mm)";
            GridUnits = "mm";
            StandardGrid = false;
            EvapoTranspirationConfigured = true;
            FileName = "Volumetric_Water_Content-mm";
            // Sum here, while the %Vol variant averages.
            TotalGridOperation = TotalGridOperation.Sum;
            LegendSettings.ColorMap = CropRecordsPCL.GIS.GridColorMapTypes.Desert;
            UsesPercentAvailableWaterDate = false;
            UseMultiLayerWaterModel = true;
    }


        public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {
            // Returns 0 whatever the depth.
            return 0;
        }
}
