/*
 * Describes the plant actual accessible water grid in mm, with layer values summed and the grid
 * kept out of the standard set. It overrides only the display string, so its numeric cell value
 * comes from the inherited implementation.
 */
namespace CropRecordsPCL.WaterModel
{
    public class HydrologyGridType_Static_PlantActualAccessibleWater_mm : HydrologyGridType_Static
    {
        public HydrologyGridType_Static_PlantActualAccessibleWater_mm()
        {
            Title = "Plant Actual Accessible Water (mm)";
            GridUnits = "mm";
            StandardGrid = false;
            EvapoTranspirationConfigured = false;
            FileName = "Plant_Actual_Accessible_Water-mm";
            TotalGridOperation = TotalGridOperation.Sum;
            UsesPercentAvailableWaterDate = false;

            LegendSettings.ColorMap = GIS.GridColorMapTypes.Desert;
        }

        public override string GetCalculatedValue(SoilWaterCharacteristics soilWaterCharacteristics)
        {
            // The display passes a fixed 4.0 depth, so the text is the same for every soil and
            // ignores the characteristics argument.
            var depth_inches = 4.0;
            return "" + string.Format("{0:0.00} mm", Helper.RootTotalDepth.getMaxRootDepth_cm(depth_inches));
        }
    }
}
