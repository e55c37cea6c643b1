/*
 * Sets up a static standard field capacity grid in percent by volume, averaged across the grid.
 * The stored fraction is multiplied by 100, and the result is returned as a number for the grid
 * and as a formatted label.
 */
namespace CropRecordsPCL.WaterModel;

public class HydrologyGridType_Static_FieldCapacity_PercentageVolume : HydrologyGridType_Static
{
    public HydrologyGridType_Static_FieldCapacity_PercentageVolume()
    {
            Title = "Field Capacity (%Vol)";
            GridUnits = "%Vol";
            StandardGrid = true;
            EvapoTranspirationConfigured = false;
            FileName = "Field_Capacity-%Vol";
            TotalGridOperation=TotalGridOperation.Average;
            UsesPercentAvailableWaterDate = false;
            LegendSettings.ColorMap= CropRecordsPCL.GIS.GridColorMapTypes.Desert;

    }

        public override double GetHydrologyValueMid(SoilWaterCharacteristics soilWaterCharacteristics, double percentAvailableWaterLKG,
            double percentWaterUsedPerDay)
        {
            // Scales the fraction to percent; for example, 0.32 becomes 32. The percent and rate
            // arguments are not part of the result.
            return soilWaterCharacteristics.FieldCapacity * 100;
        }

        public override string GetCalculatedValue(SoilWaterCharacteristics soilWaterCharacteristics)
        {
            double fieldCapacity = soilWaterCharacteristics.FieldCapacity;
            // Uses the same ×100 scaling as the grid value, to two decimals; for example, 0.3215
            // becomes "32.15 %Vol".
            return $"{fieldCapacity * 100:0.00} %Vol";
        }

}
