using CropRecordsPCL.Helper;

namespace CropRecordsPCL.WaterModel;

/// <summary>
/// Sets up a static standard grid of available water holding capacity in inches per foot, summed
/// across the grid. The value is available water times matric bulk density, converted from cm/cm.
/// One method returns the number, and the other returns the same number formatted as a label.
/// </summary>
public class HydrologyGridType_Static_AvailableWaterHoldingCapacity_in_per_ft : HydrologyGridType_Static
{
    public HydrologyGridType_Static_AvailableWaterHoldingCapacity_in_per_ft()
    {
            Title = "Available Water Holding Capacity (in/ft)";
            GridUnits = "in/ft";
            StandardGrid = true;
            EvapoTranspirationConfigured = false;
            FileName = "Available_Water_Holding_Capacity-in_ft";
            TotalGridOperation=TotalGridOperation.Sum;
            UsesPercentAvailableWaterDate = false;
            LegendSettings.ColorMap= CropRecordsPCL.GIS.GridColorMapTypes.Desert;
    }

        public override double GetHydrologyValueMid(SoilWaterCharacteristics soilWaterCharacteristics, double percentAvailableWaterLKG, double percentWaterUsedPerDay)
        {
            // Multiplies before converting. For example, 0.15 × 1.2 = 0.18 cm/cm, which is then
            // passed to ConvertUnits to get in/ft. The percent arguments are not part of the
            // formula.
            return (soilWaterCharacteristics.AvailableWater *
                   soilWaterCharacteristics.MatricBulkDensity).ConvertUnits("cm/cm", "in/ft");
        }

        public override string GetCalculatedValue(SoilWaterCharacteristics soilWaterCharacteristics)
        {
            // This formula duplicates the one in GetHydrologyValueMid, so a change to one needs
            // the same change here to keep the label and the grid in agreement.
            var  x = (soilWaterCharacteristics.AvailableWater * soilWaterCharacteristics.MatricBulkDensity).ConvertUnits("cm/cm", "in/ft");
            // One decimal place; for example, 2.16 is shown as "2.2 in/ft".
            return $"{x:0.0} in/ft";
        }

}
