/*
 * Sets up a static standard grid of available water in mm per 30 cm, averaged across the grid. It
 * converts the cm/cm value with ConvertUnits from the Helper namespace and returns it as a number
 * and as a formatted label.
 */
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.WaterModel;

public class HydrologyGridType_Static_AvailableWater_mm_per_30cm : HydrologyGridType_Static
{
    public HydrologyGridType_Static_AvailableWater_mm_per_30cm()
    {
            Title = "Available Water (mm/30cm)";
            GridUnits = "mm/30cm";
            StandardGrid = true;
            EvapoTranspirationConfigured = false;
            FileName = "Available_Water-mm_30cm";
            TotalGridOperation=TotalGridOperation.Average;
            LegendSettings.ColorMap= CropRecordsPCL.GIS.GridColorMapTypes.Desert;
            UsesPercentAvailableWaterDate = false;
    }

        public override double GetHydrologyValueMid(SoilWaterCharacteristics soilWaterCharacteristics, double percentAvailableWaterLKG,
            double percentWaterUsedPerDay)
        {
            // Only the available-water fraction is converted; bulk density is not applied here,
            // while the mm/30cm holding-capacity grid does apply it.
            return soilWaterCharacteristics.AvailableWater.ConvertUnits("cm/cm", "mm/30cm");
        }

        public override string GetCalculatedValue(SoilWaterCharacteristics soilWaterCharacteristics)
        {
            // Repeats the grid conversion so the displayed label shows the same number as the
            // grid.
            var x = soilWaterCharacteristics.AvailableWater.ConvertUnits("cm/cm", "mm/30cm"); 
            // Two decimals followed by the unit text; for example, 45.678 becomes "45.68 mm/30cm".
            return $"{x:0.00} mm/30cm";
        }

   
}
