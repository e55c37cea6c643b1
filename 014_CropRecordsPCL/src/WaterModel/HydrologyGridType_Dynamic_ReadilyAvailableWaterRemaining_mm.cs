/*
 * Sets up a standard dynamic grid of readily available water remaining, in mm. It uses a Sum
 * total, the Desert color map and the multi-layer water model, and its evapotranspiration method
 * returns a constant 0.
 */
namespace CropRecordsPCL.WaterModel;

public class HydrologyGridType_Dynamic_ReadilyAvailableWaterRemaining_mm : HydrologyGridType_Dynamic
{
    public HydrologyGridType_Dynamic_ReadilyAvailableWaterRemaining_mm()
    {
            Title = "Readily Available Water Remaining At Time (mm)";
            GridUnits = "mm";
            StandardGrid = true;
            EvapoTranspirationConfigured = true;
            // Anything that locates this grid by name uses this file name, not the title.
            FileName = "Readily_Available_Water_Remaining-mm";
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
