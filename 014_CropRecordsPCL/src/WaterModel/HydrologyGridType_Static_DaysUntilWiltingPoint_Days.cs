/*
 * Sets up a static standard days-until-wilting-point grid, summed across the grid and flagged to
 * use a percent-available-water date. The grid value divides the field-capacity-to-wilting-point
 * gap by a daily usage rate, and a separate label is built from the wilting point.
 */
namespace CropRecordsPCL.WaterModel;

public class HydrologyGridType_Static_DaysUntilWiltingPoint_Days: HydrologyGridType_Static
{
    public HydrologyGridType_Static_DaysUntilWiltingPoint_Days()
    {
            Title = "Days Until Wilting Point (days)";
            GridUnits = "days";
            StandardGrid = true;
            EvapoTranspirationConfigured = false;
            FileName = "Days_Until_Wilting_Point-days";
            TotalGridOperation=TotalGridOperation.Sum;
            UsesPercentAvailableWaterDate = true;
            LegendSettings.ColorMap= CropRecordsPCL.GIS.GridColorMapTypes.Desert;
    }

        public override double GetHydrologyValueMid(SoilWaterCharacteristics soilWaterCharacteristics, double percentAvailableWaterLKG, double percentWaterUsedPerDay)
        {
            // For example, FC 0.30, WP 0.10 and a rate of 0.02 give 0.20/0.02 = 10. A rate of 0
            // divides by zero, which in double arithmetic gives infinity or NaN, not an exception.
            // percentAvailableWaterLKG is not part of the formula.
            return (soilWaterCharacteristics.FieldCapacity - soilWaterCharacteristics.WiltingPoint) / percentWaterUsedPerDay;
        }

        public override string GetCalculatedValue(SoilWaterCharacteristics soilWaterCharacteristics)
        {
            // The label does not reuse the grid formula; it is WiltingPoint × 100, so 0.12 becomes
            // 12.
            var  x = soilWaterCharacteristics.WiltingPoint *100;
            // Two decimals plus " Days"; for example, 12 becomes "12.00 Days".
            return $"{x:0.00} Days";
        }

}
