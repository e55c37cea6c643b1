using CropRecordsPCL.Helper;

namespace CropRecordsPCL.WaterModel;

/// <summary>
/// Sets up a static standard grid of available water holding capacity in mm per 30 cm, summed
/// across the grid. The value is available water times matric bulk density, converted from cm/cm.
/// It is returned as a number for the grid and as a formatted label.
/// </summary>
public class HydrologyGridType_Static_AvailableWaterHoldingCapacity_mm_per_30cm : HydrologyGridType_Static
{
    public HydrologyGridType_Static_AvailableWaterHoldingCapacity_mm_per_30cm()
    {
            Title = "Available Water Holding Capacity (mm/30cm)";
            GridUnits = "mm/30cm";
            StandardGrid = true;
            EvapoTranspirationConfigured = false;
            FileName = "Available_Water_Holding_Capacity-mm_30cm";
            TotalGridOperation=TotalGridOperation.Sum;
            UsesPercentAvailableWaterDate = false;
            LegendSettings.ColorMap= CropRecordsPCL.GIS.GridColorMapTypes.Desert;
    }

    public override double GetHydrologyValueMid(SoilWaterCharacteristics soilWaterCharacteristics, double percentAvailableWaterLKG,
            double percentWaterUsedPerDay)
        {
            // The product is in cm/cm before conversion. For example, 0.15 × 1.2 = 0.18, and
            // ConvertUnits then turns that into mm/30cm.
            return (soilWaterCharacteristics.AvailableWater *
                   soilWaterCharacteristics.MatricBulkDensity).ConvertUnits("cm/cm", "mm/30cm");
        }

        public override string GetCalculatedValue(SoilWaterCharacteristics soilWaterCharacteristics)
        {
            // Repeats the grid formula, so the label only matches the grid while both formulas
            // stay identical.
            var  x = (soilWaterCharacteristics.AvailableWater * soilWaterCharacteristics.MatricBulkDensity).ConvertUnits("cm/cm", "mm/30cm");
            // One decimal place followed by the unit text; for example, 54.04 is shown as "54.0
            // mm/30cm".
            return $"{x:0.0} mm/30cm";
        }
}
